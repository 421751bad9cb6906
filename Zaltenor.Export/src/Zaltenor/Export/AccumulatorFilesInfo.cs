using System.Collections.Generic;

namespace Zaltenor.Export
{
    /// <summary>
    /// The items of an export in their order, for repositories that merge per-item output into
    /// one file.
    /// </summary>
    public class AccumulatorFilesInfo
    {
        public LinkedList<AccumulatorTempFileInfo> filesList = new LinkedList<AccumulatorTempFileInfo>();
    }
}
