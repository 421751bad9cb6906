/*
 * Reads a heap-on-node spread over a list of data blocks and builds property contexts and table
 * contexts from it. A HID is split into a block index and a 1-based allocation index, which is
 * resolved through that block's allocation offset table (RgibAlloc) with bounds checks before any
 * slice. ReadProperties walks a property context's BTH records into a list of properties.
 * GetTableContext reads the row index BTH, then the row matrix, either held in the heap or in
 * subnode blocks fetched through a callback, and lazily yields one messaging object per row.
 */
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.LTP.Higher
{
  internal class HeapOnNode
  {
    #region Private Fields

    /// <summary>
    /// Set at construction and passed into every HID split and size call and into the property
    /// filters.
    /// </summary>
    private bool _isOST2013;

    #endregion Private Fields

    #region Internal Properties

    /// <summary>
    /// The first block carries the heap header read by BClientSig and HIDUserRoot; a HID's block
    /// index selects the list entry.
    /// </summary>
    internal List<HeapOnNodeDataBlock> HNBlocks { get; set; }

    #endregion Internal Properties

    #region Public Constructors

    public HeapOnNode(List<HeapOnNodeDataBlock> hNBlocks, bool isOST2013)
    {
      this.HNBlocks = hNBlocks;
      this._isOST2013 = isOST2013;
    }

    #endregion Public Constructors

    #region Internal Properties

    /// <summary>
    /// Client signature from the first block's header, telling whether the heap holds a property
    /// context or a table context; throws InvalidOperationException on an empty block list.
    /// </summary>
    internal BClientSigTypes BClientSig
    {
      get
      {
        if (HNBlocks.Any())
        {
          return (BClientSigTypes)HNBlocks.First().Hndr.BClientSig.Value;
        }
        else
        {
          throw new InvalidOperationException();
        }
      }
    }

    /// <summary>
    /// Root allocation of the heap's client: for a table context it holds the TCINFO, for a
    /// property context the BTH header.
    /// </summary>
    internal HID? HIDUserRoot
    {
      get
      {
        if (HNBlocks.Any())
        {
          return HNBlocks.First().Hndr.HIDUserRoot;
        }
        else
        {
          throw new InvalidOperationException();
        }
      }
    }

    #endregion Internal Properties

    #region Internal Methods

    /// <summary>
    /// Returns the bytes of one heap allocation, or null when the allocation index is 0; the size
    /// comes from the block's allocation table and the slice is checked to stay within the block
    /// data.
    /// </summary>
    internal byte[] GetHIDData(HID hid)
    {
      var blockIndex = hid.GetHidBlockIndex(_isOST2013);
      HeapOnNodeDataBlock theHeapOnNodeDataBlock = GetHeapBlock(blockIndex);

      if (hid.GetHidIndex(_isOST2013) != 0)
      {
        int dataOffset = GetAllocOffset(theHeapOnNodeDataBlock, hid.GetHidIndex(_isOST2013));

        int count = hid.Size(theHeapOnNodeDataBlock.RgibAlloc, _isOST2013);

        // The cast to long keeps offset + count from overflowing int before the comparison.
        if (count < 0 || (long)dataOffset + count > theHeapOnNodeDataBlock.BlockData.Length)
        {
          throw new InvalidDataException("Heap allocation exceeds the block data.");
        }

        return DataHelper.GetBufferPart(theHeapOnNodeDataBlock.BlockData, dataOffset, count);
      }

      return null;
    }

    /// <summary>
    /// For a table context the user root points at the TCINFO, which is parsed from the start of
    /// that allocation in its block.
    /// </summary>
    private TCINFO GetTCINFO()
    {
      var firstBlock = HNBlocks.First();

      HID hidUserRoot = HIDUserRoot.Value;

      uint hidBlockIndex = hidUserRoot.GetHidBlockIndex(_isOST2013);
      HeapOnNodeDataBlock theHeapOnNodeDataBlock = GetHeapBlock(hidBlockIndex);

      int hidIndex = hidUserRoot.GetHidIndex(_isOST2013);
      int offset = GetAllocOffset(theHeapOnNodeDataBlock, hidIndex);

      return new TCINFO(theHeapOnNodeDataBlock.BlockData, offset);
    }

    /// <summary>
    /// The table's row index is a BTH whose header sits at TCINFO.hidRowIndex; the header size is
    /// checked before it is copied out as a struct.
    /// </summary>
    private BTHHEADER GetRowIDXBTHHeader(TCINFO tCINFO)
    {
      HID hidBTHHeader = tCINFO.hidRowIndex;

      uint hidBlockIndex = hidBTHHeader.GetHidBlockIndex(_isOST2013);
      HeapOnNodeDataBlock theHeapOnNode = GetHeapBlock(hidBlockIndex);

      int hidIndex = hidBTHHeader.GetHidIndex(_isOST2013);
      int offset = GetAllocOffset(theHeapOnNode, hidIndex);
      EnsureRange(theHeapOnNode, offset, Marshal.SizeOf(typeof(BTHHEADER)));

      return DataHelper.ByteArrayToStructFromOffset<BTHHEADER>(theHeapOnNode.BlockData, offset);
    }

    /// <summary>
    /// Lists every row-ID record of the row index BTH, walking intermediate levels down to the
    /// leaves.
    /// </summary>
    private List<TCROWIDType> GetTCROWIDs<TCROWIDType>(BTHHEADER bTHHEADER) where TCROWIDType : new()
    {
      var hidRoot = bTHHEADER.hidRoot;

      return GetBTHRecords<TCROWIDType>(hidRoot, bTHHEADER.bIdxLevels, bTHHEADER.cbKey);
    }

    /// <summary>
    /// Returns null when the row index BTH has an empty root, which callers treat as a table with
    /// no rows.
    /// </summary>
    internal TableIndex<TCROWIDType> GetTableIndex<TCROWIDType>() where TCROWIDType : new()
    {
      TCINFO tCINFO = GetTCINFO();

      var bTHHEADER = GetRowIDXBTHHeader(tCINFO);

      if (bTHHEADER.hidRoot.IsEmpty)
      {
        return null;
      }

      var tcROWIDs = GetTCROWIDs<TCROWIDType>(bTHHEADER);

      return new TableIndex<TCROWIDType>(tCINFO, bTHHEADER, tcROWIDs);
    }

    /// <summary>
    /// Row data lives either in one heap allocation or in a subnode whose blocks the callback
    /// returns; both paths end as a list of row blocks. Returns null rather than an empty sequence
    /// when the table has no row index.
    /// </summary>
    internal IEnumerable<MessagingObjectType> GetTableContext<MessagingObjectType, TCROWIDType, BLOCKTRAILERType>(SubnodeBTree subnodeBTree, uint blockSize, Func<SubnodeBTree, uint, IEnumerable<byte[]>> getNIDDataBlocksCallback, byte[] messageStoreProviderUID)
      where MessagingObjectType : MessagingObject, new()
      where TCROWIDType : Structs.ITCROWID, new()
    {
      // Throws ArgumentException when the heap is not a table context.
      if (BClientSig != BClientSigTypes.bTypeTC)
      {
        throw new ArgumentException(string.Format("{0} encountered while BClientSigTypes.bTypeTC expected.", BClientSig));
      }

      var tableIndex = GetTableIndex<TCROWIDType>();
      if (tableIndex == null)
      {
        return null;
      }

      IEnumerable<byte[]> dataBlocks = null;
      if (tableIndex.TCINFO.hnidRows.IsHID)
      {
        dataBlocks = new List<byte[]>
        {
          GetHIDData(tableIndex.TCINFO.hnidRows.HID.Value)
        };
      }
      else
      {
        dataBlocks = getNIDDataBlocksCallback(subnodeBTree, tableIndex.TCINFO.hnidRows.NID.Value.Value);
      }

      return ReadTableRowMatrix<MessagingObjectType, TCROWIDType, BLOCKTRAILERType>(dataBlocks.ToList(), tableIndex.TCINFO, tableIndex.TCROWIDs, subnodeBTree, blockSize, getNIDDataBlocksCallback, messageStoreProviderUID);
    }

    /// <summary>
    /// An iterator: nothing, including the checks below, runs until the caller enumerates the
    /// result, and each row is built as it is reached.
    /// </summary>
    private IEnumerable<MessagingObjectType> ReadTableRowMatrix<MessagingObjectType, TCROWIDType, BLOCKTRAILERType>(List<byte[]> dataBlocks, TCINFO tcInfo, List<TCROWIDType> tCROWIDs, SubnodeBTree subnodeBTree, uint blockSize, Func<SubnodeBTree, uint, IEnumerable<byte[]>> getNIDDataBlocksCallback, byte[] messageStoreProviderUID)
      where MessagingObjectType : MessagingObject, new()
      where TCROWIDType : Structs.ITCROWID
    {
      if (tcInfo.TCI_bm == 0)
      {
        throw new InvalidDataException("Table row size must not be 0.");
      }

      // The computation assumes each block holds a whole number of rows after the trailer space is
      // removed. Example: blockSize 8192, a 16-byte trailer and TCI_bm 64 give (8192 - 16) / 64 =
      // 127 rows per block.
      long rowsPerBlock = (blockSize - Marshal.SizeOf(typeof(BLOCKTRAILERType))) / tcInfo.TCI_bm;

      if (rowsPerBlock <= 0)
      {
        throw new InvalidDataException("Table row size exceeds the block size.");
      }

      foreach (var row in tCROWIDs)
      {
        var properties = new List<BaseProperty>();

        // With 127 rows per block, row 300 falls in block 2 (300 / 127) as row 46 within it (300 %
        // 127), at byte offset 46 * 64 = 2944.
        long blockIndexValue = row.DwRowIndex / rowsPerBlock;
        if (blockIndexValue < 0 || blockIndexValue >= dataBlocks.Count)
        {
          throw new InvalidDataException(string.Format("Row index {0} is out of range.", row.DwRowIndex));
        }

        int blockIndex = (int)blockIndexValue;
        var theDataBlocks = dataBlocks[blockIndex];

        long rowIndex = (row.DwRowIndex % rowsPerBlock) * tcInfo.TCI_bm;

        // TCI_bm is the row size and TCI_1b is where the cell existence bitmap starts, so the
        // bitmap is the row's tail from TCI_1b up to TCI_bm.
        if (theDataBlocks == null || rowIndex + tcInfo.TCI_bm > theDataBlocks.Length || tcInfo.TCI_1b > tcInfo.TCI_bm)
        {
          throw new InvalidDataException(string.Format("Row index {0} exceeds the row data.", row.DwRowIndex));
        }

        var rowDataSize = tcInfo.TCI_bm - tcInfo.TCI_1b;

        var rgbCEB = DataHelper.GetBufferPart(theDataBlocks, rowIndex + tcInfo.TCI_1b, rowDataSize);

        var propertyIDFilter = MessagingObject.GetPropertyIDFilter<MessagingObjectType>(PropertyLocation.TC, this._isOST2013);

        foreach (var col in tcInfo.rgTCOLDESC)
        {
          if (col.iBit / 8 >= rgbCEB.Length)
          {
            throw new InvalidDataException("Column existence bit is out of range.");
          }

          // Column bits count from the most significant bit of each byte: iBit 10 tests byte 1
          // against mask 1 << 5, which is 0x20.
          if ((rgbCEB[col.iBit / 8] & (1 << (7 - col.iBit % 8))) != 0)
          {
            // Only columns present in this row and either listed in the type's filter or allowed
            // by the global ReadAllProperties switch are read.
            if (MessagingObject.ReadAllProperties || propertyIDFilter.Any(x => x == col.WPropId))
            {
              BaseProperty property = null;

              try
              {
                property = ValueReader.ReadTableCell(theDataBlocks, col, rowIndex, this, subnodeBTree, getNIDDataBlocksCallback);
              }
              catch (Exception ex)
              {
                // On a read error a string property holding the message stands in, so one bad cell
                // does not drop the whole row.
                property = new Property<string> { ID = col.WPropId, Value = "Unable to read property value: " + ex.Message };
              }
              properties.Add(property);
            }
          }
        }

        // The row ID becomes the created object's node ID.
        yield return MessagingObjectFactory<MessagingObjectType>.Create(properties, new NodeID(row.DwRowID), messageStoreProviderUID);
      }
    }

    /// <summary>
    /// For a property context the user root points directly at the BTH header, which is checked for
    /// size before it is copied.
    /// </summary>
    private BTHHEADER GetPCBTHHeader()
    {
      HID hidPropertyContextRoot = HIDUserRoot.Value;

      uint hidBlockIndex = hidPropertyContextRoot.GetHidBlockIndex(_isOST2013);
      HeapOnNodeDataBlock theHeapOnNode = GetHeapBlock(hidBlockIndex);

      int hidIndex = hidPropertyContextRoot.GetHidIndex(_isOST2013);

      int offset = GetAllocOffset(theHeapOnNode, hidIndex);
      EnsureRange(theHeapOnNode, offset, Marshal.SizeOf(typeof(BTHHEADER)));

      return DataHelper.ByteArrayToStructFromOffset<BTHHEADER>(theHeapOnNode.BlockData, offset);
    }

    /// <summary>
    /// The root allocation is cut into fixed-size records and any trailing partial record is
    /// dropped; as an iterator, the range check runs only once enumeration starts.
    /// </summary>
    private IEnumerable<PCBTHRecord> GetPCBTHRecords(BTHHEADER bTHHEADER)
    {
      HeapOnNodeDataBlock rootBlock = GetHeapBlock(bTHHEADER.hidRoot.GetHidBlockIndex(_isOST2013));

      int rootSize = bTHHEADER.hidRoot.Size(rootBlock.RgibAlloc, _isOST2013);

      int pCBTHRecordRecordCount = rootSize / Marshal.SizeOf(typeof(PCBTHRecord));

      int pCBTHRecordOffset = GetAllocOffset(rootBlock, bTHHEADER.hidRoot.GetHidIndex(_isOST2013));

      if (pCBTHRecordRecordCount > 0)
      {
        // Checked as long, so count times record size cannot overflow.
        EnsureRange(rootBlock, pCBTHRecordOffset, (long)pCBTHRecordRecordCount * Marshal.SizeOf(typeof(PCBTHRecord)));
      }

      for (var i = 0; i < pCBTHRecordRecordCount; i++)
      {
        var pCBTHRecord = DataHelper.ByteArrayToStructFromStructIndex<PCBTHRecord>(rootBlock.BlockData, i, pCBTHRecordOffset);

        yield return pCBTHRecord;
      }
    }

    /// <summary>
    /// The records stay a lazy sequence, so they are decoded only when ReadProperties enumerates
    /// them.
    /// </summary>
    private PropertyContext GetPropertyContext()
    {
      var bTHHEADER = GetPCBTHHeader();
      var pCBTHRecords = GetPCBTHRecords(bTHHEADER);

      return new PropertyContext(bTHHEADER, pCBTHRecords);
    }

    /// <summary>
    /// Lets the caller replace a named property after it is read, or set it to null, in which case
    /// it is left out of the list.
    /// </summary>
    internal delegate void NamedPropertyHandler(ref BaseProperty baseProperty);

    /// <summary>
    /// Keeps each record whose ID the type's filter lists or that is a named property, or every
    /// record when ReadAllProperties is set.
    /// </summary>
    internal List<BaseProperty> ReadProperties<MOType>(SubnodeBTree subnodeBTree, Func<SubnodeBTree, uint, byte[]> getNIDDataCallback, NamedPropertyHandler namedPropertyHandler = null, int propertyLoadingStage = -1)
      where MOType : new()
    {
      if (BClientSig != BClientSigTypes.bTypePC)
      {
        throw new ArgumentException(string.Format("{0} encountered while BClientSigTypes.bTypePC was expected", BClientSig));
      }

      // A HID index of 0 names no allocation, so there would be no BTH header to read.
      if (!HIDUserRoot.HasValue || HIDUserRoot.Value.GetHidIndex(_isOST2013) == 0)
      {
        throw new Exception("hidIndex must not be 0.");
      }

      var propertyIDFilter = MessagingObject.GetPropertyIDFilter<MOType>(PropertyLocation.PC, this._isOST2013);

      var propertyContext = GetPropertyContext();

      var properties = new List<BaseProperty>();

      foreach (var pCBTHRecord in propertyContext.PCBTHRecords)
      {
        bool isPropIDPresent = propertyIDFilter.Any(x => x == pCBTHRecord.WPropId);
        bool isNamedProperty = NamedProperty.IsNamedProperty(pCBTHRecord.WPropId);
        if (MessagingObject.ReadAllProperties || isPropIDPresent || isNamedProperty)
        {
          BaseProperty currentProperty = null;

          try
          {
            currentProperty = ValueReader.GetPropertyValue(pCBTHRecord, this, subnodeBTree, getNIDDataCallback, this._isOST2013);
          }
          catch (Exception ex)
          {
            // As with table cells, the property ID is kept and the error text becomes its value.
            currentProperty = new Property<string> { ID = pCBTHRecord.WPropId, Value = "Unable to read property value: " + ex.Message };
          }

          if (isNamedProperty && namedPropertyHandler != null)
          {
            namedPropertyHandler(ref currentProperty);
          }

          if (currentProperty != null)
          {
            properties.Add(currentProperty);
          }
        }
      }

      return properties;
    }

    #endregion Internal Methods

    #region Private Methods

    /// <summary>
    /// Rejects a block index past the block list with InvalidDataException, before the list indexer
    /// is reached.
    /// </summary>
    private HeapOnNodeDataBlock GetHeapBlock(uint blockIndex)
    {
      if (blockIndex >= HNBlocks.Count)
      {
        throw new InvalidDataException(string.Format("Heap block index {0} is out of range.", blockIndex));
      }

      return HNBlocks[(int)blockIndex];
    }

    /// <summary>
    /// HID indexes are 1-based into RgibAlloc, so index 1 reads RgibAlloc[0]. An offset equal to
    /// the data length passes, which covers an empty allocation at the very end.
    /// </summary>
    private int GetAllocOffset(HeapOnNodeDataBlock block, int hidIndex)
    {
      if (hidIndex < 1 || hidIndex > block.RgibAlloc.Length)
      {
        throw new InvalidDataException(string.Format("HID index {0} is out of range.", hidIndex));
      }

      int offset = block.RgibAlloc[hidIndex - 1];

      if (offset < 0 || offset > block.BlockData.Length)
      {
        throw new InvalidDataException(string.Format("Heap allocation offset {0} is out of range.", offset));
      }

      return offset;
    }

    /// <summary>
    /// offset + length is computed as long, so a large length cannot wrap around.
    /// </summary>
    private void EnsureRange(HeapOnNodeDataBlock block, int offset, long length)
    {
      if (offset < 0 || length < 0 || offset + length > block.BlockData.Length)
      {
        throw new InvalidDataException("Heap data exceeds the block data.");
      }
    }

    /// <summary>
    /// Starts a fresh visited set for one BTH walk.
    /// </summary>
    private List<HigherLevelType> GetBTHRecords<HigherLevelType>(HID hid, byte bIdxLevels, byte cbKey) where HigherLevelType : new()
    {
      return GetBTHRecords<HigherLevelType>(hid, bIdxLevels, cbKey, new HashSet<HID>());
    }

    /// <summary>
    /// Each HID may be entered once per walk, so BTH nodes that refer back to each other fail
    /// instead of recursing forever.
    /// </summary>
    private List<HigherLevelType> GetBTHRecords<HigherLevelType>(HID hid, byte bIdxLevels, byte cbKey, HashSet<HID> visitedHids) where HigherLevelType : new()
    {
      if (!visitedHids.Add(hid))
      {
        throw new InvalidDataException("BTH node is referenced more than once.");
      }

      HeapOnNodeDataBlock theHeapOnNode = GetHeapBlock(hid.GetHidBlockIndex(_isOST2013));

      var tCROWIDs = new List<HigherLevelType>();

      var dataBuffer = GetHIDData(hid);

      // At level 0 the allocation is a leaf of fixed-size records read from the start of the
      // returned buffer; a trailing partial record is ignored.
      if (bIdxLevels == 0)
      {
        int bTHRecordsCount = hid.Size(theHeapOnNode.RgibAlloc, _isOST2013) / Marshal.SizeOf(typeof(HigherLevelType));

        int offset = GetAllocOffset(theHeapOnNode, hid.GetHidIndex(_isOST2013));

        for (var i = 0; i < bTHRecordsCount; i++)
        {
          var tcROWID = DataHelper.ByteArrayToStructFromStructIndex<HigherLevelType>(dataBuffer, i, 0);

          tCROWIDs.Add(tcROWID);
        }

        return tCROWIDs;
      }

      int hidCount = hid.Size(theHeapOnNode.RgibAlloc, _isOST2013);

      // An intermediate record is a cbKey-byte key followed by a HID; if that makes 8 bytes, a
      // 24-byte allocation holds 3 records.
      int sizeOfBTHIntermediateRecord = cbKey + Marshal.SizeOf(typeof(HID));

      int bTHRecordIntermediateCount = hidCount / sizeOfBTHIntermediateRecord;

      var theRecords = new List<HigherLevelType>();

      for (var i = 0; i < bTHRecordIntermediateCount; i++)
      {
        var bTHRecordIntermediate = BTHRecordIntermediate.FromData(cbKey, dataBuffer, i * sizeOfBTHIntermediateRecord);

        // Child HIDs with allocation index 0 point at nothing and are skipped; the others are
        // walked one level lower and their leaf records appended in order.
        if (bTHRecordIntermediate.hidNextLevel.GetHidIndex(_isOST2013) != 0)
        {
          var theNextLevelRecords = GetBTHRecords<HigherLevelType>(bTHRecordIntermediate.hidNextLevel, (byte)(bIdxLevels - 1), cbKey, visitedHids);

          theRecords.AddRange(theNextLevelRecords);
        }
      }

      return theRecords;
    }

    #endregion Private Methods
  }
}
