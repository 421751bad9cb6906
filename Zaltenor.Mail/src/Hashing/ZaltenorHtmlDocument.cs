/*
 * Turns HTML into plain text by walking the HtmlAgilityPack node tree depth first and writing to a
 * TextWriter. Input can be a browser document object, a raw HTML string or a parsed HtmlDocument,
 * and each path ends in WriteNodeContent. Text nodes have their whitespace collapsed and entities
 * decoded. Elements are matched by name against string-table entries to emit separators, list
 * markers or attribute values around their children. A ConversionState holds whitespace and
 * list-numbering flags for each level, and every state in one conversion shares a single context
 * object.
 */
using System.IO;
using System.Text.RegularExpressions;

using App.Strings;

using HtmlAgilityPack;

using mshtml;

namespace Hashing
{
	public class HtmlTextConverter
	{
		public string ConvertBrowserDocument( object document )
		{
            try
            {
                // Takes the element above body, so the head is part of the markup. Any failure,
                // such as an object that is not an IHTMLDocument2 or has no body, returns an empty
                // string instead of throwing.
                string html = ( (IHTMLDocument2) document ).body.parentElement.outerHTML;
                return ConvertHtml( html );
            }
			catch ( System.Exception )
			{
				return string.Empty;
			}
		}

        public string ConvertHtml(string html)
        {
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);
            return ConvertDocument(htmlDoc);
        }

        public string ConvertDocument( HtmlDocument document )
        {
            using ( StringWriter sw = new StringWriter() )
            {
                WriteNode( document.DocumentNode, sw );
                sw.Flush();
                return sw.ToString();
            }
        }

        internal void WriteChildNodes(HtmlNode htmlNode, TextWriter textWriter, ConversionState state)
        {
            foreach (HtmlNode childNode in htmlNode.ChildNodes)
            {
                WriteNodeContent(childNode, textWriter, state);
            }
        }

        public void WriteNode(HtmlNode htmlNode, TextWriter textWriter)
        {
            // Each call starts from a new state whose shared context is built from false, so
            // nothing carries over between conversions.
            WriteNodeContent(htmlNode, textWriter, new ConversionState(false));
        }

		internal void WriteNodeContent( HtmlNode htmlNode, TextWriter textWriter, ConversionState state )
		{
			switch ( htmlNode.NodeType )
			{
				case HtmlNodeType.Comment:
					return;
                case HtmlNodeType.Document:
				{
                    WriteChildNodes(htmlNode, textWriter, state);
				}
					break;
				case HtmlNodeType.Text:
                {
                    string parentName = htmlNode.ParentNode.Name;
                    // Text directly inside elements named by either of these two table entries is
                    // dropped.
                    if (parentName == StringTable.Text254() || parentName == StringTable.Text255())
                        break;
                    string text = ((HtmlTextNode)htmlNode).Text;

                    if (HtmlNode.IsOverlappedClosingElement(text) || text.Length == 0)
                        break;

					// Leading whitespace is trimmed when the block flag is clear or the previous
					// text ended in whitespace. Text that becomes empty writes nothing and leaves
					// the flags untouched.
					if ( !state.GetStartOfBlock() || state.GetTrailingSpace() )
					{
						text = text.TrimStart( new char[ 0 ] );
						if ( text.Length == 0 )
							break;

						state.SetStartOfBlock( true );
						// The context is shared with every child state, so this records that text
						// has been written anywhere in the conversion.
						state.context.SetState( true );
					}

					// Trailing whitespace is stripped before the pattern replacement and entity
					// decoding, then replaced below by one space. For example, "a  " writes "a"
					// plus one space and sets the trailing flag, so the next text node loses its
					// leading spaces.
					textWriter.Write( HtmlEntity.DeEntitize( Regex.Replace( text.TrimEnd( new char[ 0 ] ), StringTable.Text256(), StringTable.Text40() ) ) );
					bool trailingSpace = char.IsWhiteSpace( text[ text.Length - 1 ] );
					state.SetTrailingSpace( trailingSpace );
					if ( !trailingSpace )
						break;

					textWriter.Write( ' ' );
				}
					break;
				case HtmlNodeType.Element:
				{
					string closing = null;
					bool skipChildren = false;
					bool keepState;
					int listIndex = 0;
					string name = htmlNode.Name;

					if ( name == StringTable.Text257() )
					{
						skipChildren = true;
						keepState = false;
					}
					else if ( name == StringTable.Text258() || name == StringTable.Text259()
						|| name == StringTable.Text260() || name == StringTable.Text261()
						|| name == StringTable.Text262() || name == StringTable.Text263()
						|| name == StringTable.Text264() || name == StringTable.Text265()
						|| name == StringTable.Text266() || name == StringTable.Text267()
						|| name == StringTable.Text268() || name == StringTable.Text269() )
					{
						// The separator is written before the element only once text has been
						// written somewhere. It is always written after the element.
						if ( state.context )
							textWriter.Write( StringTable.Text276() );
						closing = StringTable.Text276();
						keepState = false;
					}
					else if ( name == StringTable.Text270() )
					{
						// Writes a separator in place of the element and clears the block flag on
						// the caller's state, so the next text node has its leading whitespace
						// trimmed.
						textWriter.Write( StringTable.Text276() );
						skipChildren = true;
						state.SetStartOfBlock( false );
						keepState = true;
					}
					else if ( name == StringTable.Text271() )
					{
						if ( htmlNode.Attributes.Contains( StringTable.Text277() ) )
						{
							string value = htmlNode.Attributes[ StringTable.Text277() ].Value.Trim();
							// The attribute value is appended after the children only when the
							// element's inner text does not already contain it, compared
							// case-insensitively.
							if ( htmlNode.InnerText.IndexOf( value, System.StringComparison.InvariantCultureIgnoreCase ) == -1 )
							{
								closing = StringTable.Text92() + value + StringTable.Text35();
							}
						}
						keepState = true;
					}
					else if ( name == StringTable.Text272() )
					{
						// A positive index marks a numbered list: the current number goes through
						// the format string and the next item gets one more. Three items under a
						// list started at 1 are written with 1, 2 and 3.
						if ( state.GetListIndex() > 0 )
						{
							int index = state.GetListIndex();
							state.SetListIndex( index + 1 );
							textWriter.Write( StringTable.Text278(), index );
						}
						else
							textWriter.Write( StringTable.Text279() );
						keepState = false;
					}
					else if ( name == StringTable.Text273() || name == StringTable.Text274() )
					{
						// Only this list name starts numbering at 1. The other leaves it at 0, so
						// its items get the unnumbered marker.
						if ( name == StringTable.Text273() )
							listIndex = 1;
						closing = StringTable.Text276();
						keepState = false;
					}
					else if ( name == StringTable.Text275() )
					{
						if ( htmlNode.Attributes.Contains( StringTable.Text280() ) )
						{
							// One attribute writes text before the children and sets a closing
							// string after them. The other attribute is written inline before the
							// children.
							textWriter.Write( StringTable.Text281() + htmlNode.Attributes[ StringTable.Text280() ].Value );
							closing = StringTable.Text282();
						}
						if ( htmlNode.Attributes.Contains( StringTable.Text283() ) )
							textWriter.Write( StringTable.Text92() + htmlNode.Attributes[ StringTable.Text283() ].Value + StringTable.Text35() );
						keepState = true;
					}
					else
						keepState = true;

					if ( !skipChildren && htmlNode.HasChildNodes )
					{
						ConversionState childState;
						// Children of these elements get a new state with cleared whitespace flags
						// and the chosen list index, sharing only the context. A list item's
						// counter therefore advances on its list's child state.
						if ( !keepState )
						{
							childState = new ConversionState( state.context );
							childState.SetListIndex( listIndex );
						}
						else
							childState = state;
						WriteChildNodes( htmlNode, textWriter, childState );
					}
					if ( closing != null )
						textWriter.Write( closing );
				}
					break;
			}
		}
	}

	/// <summary>
	/// Holds the flags for one level of the conversion. startOfBlock and trailingSpace decide
	/// whether the next text's leading whitespace is trimmed, and listIndex is 0 outside numbered
	/// lists.
	/// </summary>
	internal class ConversionState
	{
		private bool startOfBlock;
		private bool trailingSpace;
		/// <summary>
		/// Shared by reference between a state and every child state created from it.
		/// </summary>
		public readonly BoolBox context;
		private int listIndex;

		public ConversionState( BoolBox context )
		{
			this.context = context;
		}

		public bool GetStartOfBlock()
		{
			return startOfBlock;
		}

		public void SetStartOfBlock( bool value )
		{
			startOfBlock = value;
		}

		public bool GetTrailingSpace()
		{
			return trailingSpace;
		}

		public void SetTrailingSpace( bool value )
		{
			trailingSpace = value;
		}

		public int GetListIndex()
		{
			return listIndex;
		}

		public void SetListIndex( int value )
		{
			listIndex = value;
		}
	}
}
