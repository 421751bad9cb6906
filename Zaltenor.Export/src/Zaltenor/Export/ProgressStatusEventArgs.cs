/*
 * Event data for export progress: a status object with a total, a step and a text, plus a flag a
 * handler sets to cancel.
 */
using System;

namespace Zaltenor.Export
{
    public class ProgressStatusEventArgs : EventArgs
    {
        public class ProgressStatus
        {
            public int Total;
            public int Step;
            public string Text;
        }

        public ProgressStatusEventArgs()
        {
            Status = new ProgressStatus();
        }

        /// <summary>
        /// Created in the constructor and never replaced from outside, so handlers change its
        /// fields rather than swap the object.
        /// </summary>
        public ProgressStatus Status { get; private set; }

        /// <summary>
        /// Set by a handler to stop the export.
        /// </summary>
        public bool Canceled { get; set; }
    }
}
