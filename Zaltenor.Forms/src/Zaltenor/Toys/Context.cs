using System.Threading;

namespace Zaltenor.Toys
{
    public static class Context
    {
        /// <summary>
        /// Gives the rest of the current time slice to other threads between units of work.
        /// </summary>
        public static void Yield()
        {
            Thread.Yield();
        }
    }
}
