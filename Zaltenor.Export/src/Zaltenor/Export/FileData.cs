namespace Zaltenor.Export
{
    /// <summary>
    /// A stored file: its full path and its size in bytes.
    /// </summary>
    public class FileData
    {
        public string name;
        public long size;
    }
}
