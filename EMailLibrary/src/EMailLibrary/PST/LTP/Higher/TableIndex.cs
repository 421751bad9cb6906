/*
 * Bundles what GetTableIndex reads for a table context: its TCINFO, the row index BTH header and
 * the row-ID records listed from that index.
 */
using EMailLibrary.PST.LTP.Structs;
using System.Collections.Generic;

namespace EMailLibrary.PST.LTP.Higher
{
  internal class TableIndex<TCROWIDType>
  {
    internal TCINFO TCINFO { get; set; }
    internal BTHHEADER BTHHEADER { get; set; }
    internal List<TCROWIDType> TCROWIDs { get; set; }

    public TableIndex(TCINFO tCINFO, BTHHEADER bTHHEADER, List<TCROWIDType> tCROWIDs)
    {
      this.TCINFO = tCINFO;
      this.BTHHEADER = bTHHEADER;
      this.TCROWIDs = tCROWIDs;
    }
  }
}
