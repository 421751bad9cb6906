using System;
using System.Net;
using HtmlAgilityPack;
using App.Strings;

namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// Gives the converter between two formats.
    /// </summary>
    public class Factory
    {
        public IConverter GetConverter(string from, string to)
        {
            throw new NotImplementedException(from + " > " + to);
        }

        /// <summary>
        /// Converts a text held in memory; HTML to text is the one conversion known.
        /// </summary>
        public string ConvertString(string text, string from, string to)
        {
            if (from == StringTable.GetString701() && to == StringTable.GetString753())
            {
                return HtmlToText(text);
            }
            throw new NotImplementedException(from + " > " + to);
        }

        /// <summary>
        /// The text of an HTML document without scripts and styles, with entities decoded.
        /// </summary>
        public static string HtmlToText(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            var remove = doc.DocumentNode.SelectNodes("//script|//style");
            if (remove != null)
            {
                foreach (HtmlNode node in remove)
                {
                    node.Remove();
                }
            }
            return WebUtility.HtmlDecode(doc.DocumentNode.InnerText).Trim();
        }
    }
}
