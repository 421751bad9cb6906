/*
 * Contract for controls that track edits and can accept or reject them.
 */
namespace Zaltenor.Forms
{
    public interface INotifiedControl
    {
        bool TrackChanges { get; set; }
        void Deploy();
        void AcceptChanges();
        void RejectChanges();
        void Help();
        void DEBUG();
    }
}
