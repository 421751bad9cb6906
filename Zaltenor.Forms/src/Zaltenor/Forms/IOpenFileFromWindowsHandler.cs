/*
 * Receives a collection of file paths to open in a single call.
 */
using System.Collections.Generic;

namespace Zaltenor.Forms
{
    public interface IOpenFileFromWindowsHandler
    {
        void HadleOpeningFilesFromWindows(ICollection<string> paths);
    }
}
