namespace Zaltenor.Export.Repositories
{
    /// <summary>
    /// The repository of a single XML document. It closes the document at the end, since the
    /// exporter's own Finish leaves it open.
    /// </summary>
    public class SingleXmlRepository : SingleFileRepository
    {
        IFinishableDocumentExporter document;

        public SingleXmlRepository(ExportProfile profile, ExportManager manager)
            : base(profile, manager, ".xml")
        {
        }

        public override string Store(string path, IExportData data, bool processAttachment, IExporter iexp)
        {
            if (document == null)
            {
                document = iexp as IFinishableDocumentExporter;
            }
            return base.Store(path, data, processAttachment, iexp);
        }

        public override void Finish()
        {
            if (document != null)
            {
                document.FinishDocument();
                document = null;
            }
        }
    }
}
