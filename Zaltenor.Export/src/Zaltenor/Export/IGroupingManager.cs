using Zaltenor.Mail;

namespace Zaltenor.Export
{
    /// <summary>
    /// Decides where in the output each item and its attachments go.
    /// </summary>
    public interface IGroupingManager
    {
        /// <summary>
        /// A path relative to the output, without extension.
        /// </summary>
        string GetPlaceForItem(IMailItem item);

        /// <summary>
        /// Moves on to the next item.
        /// </summary>
        void Next();

        string GetPlaceForAttachments(string itemPath);
    }
}
