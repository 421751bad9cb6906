/*
 * Tree item that also carries a path and can be refreshed.
 */
namespace Zaltenor.Forms
{
    public interface IFolderTreeNodeItem : ITreeDataItem
    {
        string Path { get; }
        void Refresh();
    }
}
