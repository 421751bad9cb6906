namespace Zaltenor.Export
{
    /// <summary>
    /// The kinds of attachment files known to the export.
    /// </summary>
    public class AttachmentFileTypes
    {
    }
}
