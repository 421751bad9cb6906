/*
 * Pairs a property context's BTH header with its records, kept as a lazy sequence that is read
 * from the heap only when enumerated.
 */
using EMailLibrary.PST.LTP.Structs;
using System.Collections.Generic;

namespace EMailLibrary.PST.LTP.Higher
{
  /// <summary>
  /// https://msdn.microsoft.com/en-us/library/ff387003.aspx
  /// </summary>
  internal class PropertyContext
  {
    internal BTHHEADER BTHHEADER { get; set; }
    internal IEnumerable<PCBTHRecord> PCBTHRecords { get; set; }

    public PropertyContext(BTHHEADER bTHHEADER, IEnumerable<PCBTHRecord> pCBTHRecords)
    {
      this.BTHHEADER = bTHHEADER;
      this.PCBTHRecords = pCBTHRecords;
    }
  }
}
