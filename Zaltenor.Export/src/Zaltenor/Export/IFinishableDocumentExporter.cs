namespace Zaltenor.Export
{
    /// <summary>
    /// An exporter that writes all items into one document, which must be closed at the end.
    /// </summary>
    public interface IFinishableDocumentExporter
    {
        void FinishDocument();
    }
}
