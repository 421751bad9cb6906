using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;
using MimeKit.Text;

namespace EMailLibrary.PST.Readers;

/// <summary>
/// Renders a message to one HTML string, after the HtmlPreviewVisitor of MimeKit's documentation:
/// text/html is preferred in multipart/alternative, other text is converted to HTML, and images
/// of a multipart/related part are inlined as "data:" urls.
/// </summary>
internal class HtmlPreviewVisitor : MimeVisitor
{
    readonly List<MultipartRelated> stack = new List<MultipartRelated>();
    string body;

    public string HtmlBody
    {
        get { return body ?? string.Empty; }
    }

    protected override void VisitMultipartAlternative(MultipartAlternative alternative)
    {
        // The last part is the most faithful one, so the parts are tried backwards.
        for(int i = alternative.Count - 1; i >= 0 && body == null; i--)
            alternative[i].Accept(this);
    }

    protected override void VisitMultipartRelated(MultipartRelated related)
    {
        var root = related.Root;
        stack.Add(related);
        root.Accept(this);
        stack.RemoveAt(stack.Count - 1);
    }

    bool TryGetImage(string url, out MimePart image)
    {
        UriKind kind;
        int index;
        Uri uri;

        if(Uri.IsWellFormedUriString(url, UriKind.Absolute))
            kind = UriKind.Absolute;
        else if(Uri.IsWellFormedUriString(url, UriKind.Relative))
            kind = UriKind.Relative;
        else
            kind = UriKind.RelativeOrAbsolute;

        try
        {
            uri = new Uri(url, kind);
        }
        catch
        {
            image = null;
            return false;
        }

        for(int i = stack.Count - 1; i >= 0; i--)
        {
            if((index = stack[i].IndexOf(uri)) == -1)
                continue;

            image = stack[i][index] as MimePart;
            return image != null;
        }

        image = null;
        return false;
    }

    static string GetDataUri(MimePart image)
    {
        using(var memory = new MemoryStream())
        {
            image.Content.DecodeTo(memory);
            var base64 = Convert.ToBase64String(memory.GetBuffer(), 0, (int)memory.Length);
            return string.Format("data:{0};base64,{1}", image.ContentType.MimeType, base64);
        }
    }

    void HtmlTagCallback(HtmlTagContext ctx, HtmlWriter htmlWriter)
    {
        if(ctx.TagId == HtmlTagId.Image && !ctx.IsEndTag && stack.Count > 0)
        {
            ctx.WriteTag(htmlWriter, false);

            // Sources that name a part of the related stack become inline data.
            foreach(var attribute in ctx.Attributes)
            {
                MimePart image;
                if(attribute.Id == HtmlAttributeId.Src && TryGetImage(attribute.Value, out image))
                {
                    htmlWriter.WriteAttributeName(attribute.Name);
                    htmlWriter.WriteAttributeValue(GetDataUri(image));
                }
                else
                {
                    htmlWriter.WriteAttribute(attribute);
                }
            }
        }
        else
        {
            ctx.WriteTag(htmlWriter, true);
        }
    }

    protected override void VisitTextPart(TextPart entity)
    {
        TextConverter converter;

        // Text after the body is an attachment.
        if(body != null)
            return;

        if(entity.IsHtml)
        {
            converter = new HtmlToHtml { HtmlTagCallback = HtmlTagCallback };
        }
        else if(entity.IsFlowed)
        {
            var flowed = new FlowedToHtml();
            string delsp;

            if(entity.ContentType.Parameters.TryGetValue("delsp", out delsp))
                flowed.DeleteSpace = delsp.ToLowerInvariant() == "yes";

            converter = flowed;
        }
        else
        {
            converter = new TextToHtml();
        }

        body = converter.Convert(entity.Text);
    }

    protected override void VisitMessagePart(MessagePart entity)
    {
        // A forwarded message is an attachment; its body is not rendered.
    }
}
