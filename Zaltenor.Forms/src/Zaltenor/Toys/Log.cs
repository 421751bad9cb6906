using System;
using log4net;

namespace Zaltenor.Toys
{
    /// <summary>
    /// A logging scope over log4net: while it is open, the scope name is pushed on the thread's
    /// NDC stack, so every line logged inside carries it; disposing pops it again.
    /// </summary>
    public class Log : IDisposable
    {
        static readonly ILog log = LogManager.GetLogger(typeof(Log));
        IDisposable scope;

        public Log(string scope)
        {
            this.scope = ThreadContext.Stacks["NDC"].Push(scope);
        }

        public void Info(string text)
        {
            log.Info(text);
        }

        public void Dispose()
        {
            if (scope != null)
            {
                scope.Dispose();
                scope = null;
            }
        }
    }
}
