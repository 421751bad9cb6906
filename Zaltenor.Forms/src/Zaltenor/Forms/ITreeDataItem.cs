/*
 * Base tree entry contract: a name plus folder and browsable flags.
 */
namespace Zaltenor.Forms
{
    public interface ITreeDataItem
    {
        bool IsFolder { get; }
        bool IsBrowsable { get; }
        string Name { get; }
    }
}
