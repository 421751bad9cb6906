using System;
using System.Windows.Forms;

using log4net;

namespace Zaltenor.Toys
{
    /// <summary>
    /// Writes debug lines and exceptions to the log (log4net); an exception can also be shown to the user.
    /// </summary>
    public static class Tracer
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Tracer));

        public static void TraceDebug(string message)
        {
            log.Debug(message);
        }

        public static void TraceException(Exception ex, bool show, ErrorLevel level)
        {
            if (level == ErrorLevel.Warning)
                log.Warn(ex.Message, ex);
            else
                log.Error(ex.Message, ex);

            if (show)
                MessageBox.Show(ex.Message, level.ToString(), MessageBoxButtons.OK,
                    level == ErrorLevel.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
        }
    }
}
