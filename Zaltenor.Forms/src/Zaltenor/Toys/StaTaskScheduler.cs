/*
 * Queues tasks in one blocking collection that a fixed set of worker threads, created and started
 * in the constructor, drain for as long as the process runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Zaltenor.Toys
{
    /// <summary>
    /// Runs tasks on a fixed number of background threads that ask for the single-threaded
    /// apartment (where the platform has none, as under Mono on Linux, they run without it).
    /// </summary>
    public sealed class StaTaskScheduler : TaskScheduler
    {
        /// <summary>
        /// Never marked complete, so each worker's loop blocks waiting for more work instead of
        /// ending; as background threads, the workers do not keep the process alive.
        /// </summary>
        readonly BlockingCollection<Task> tasks = new BlockingCollection<Task>();
        readonly List<Thread> threads;

        public StaTaskScheduler(int numberOfThreads)
        {
            if (numberOfThreads < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(numberOfThreads));
            }

            threads = Enumerable.Range(0, numberOfThreads).Select(i =>
            {
                var thread = new Thread(() =>
                {
                    foreach (var t in tasks.GetConsumingEnumerable())
                    {
                        TryExecuteTask(t);
                    }
                });
                thread.IsBackground = true;
                // The result is ignored: where the apartment cannot be set, the thread still runs
                // tasks.
                thread.TrySetApartmentState(ApartmentState.STA);
                return thread;
            }).ToList();

            threads.ForEach(t => t.Start());
        }

        protected override void QueueTask(Task task)
        {
            tasks.Add(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            // A snapshot of the queued tasks that no worker has taken yet.
            return tasks.ToArray();
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Inlining happens only on one of this scheduler's own threads that is in STA;
            // elsewhere the task waits in the queue.
            return Thread.CurrentThread.GetApartmentState() == ApartmentState.STA && threads.Contains(Thread.CurrentThread) && TryExecuteTask(task);
        }

        public override int MaximumConcurrencyLevel
        {
            get { return threads.Count; }
        }
    }
}
