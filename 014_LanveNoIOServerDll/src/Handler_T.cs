/*
 * A queue worker: Put adds items from any thread while the handler runs. Run, on the Handler
 * thread, swaps out the whole queue under the lock and passes it to HandleBatch, which calls
 * Handle for each item. Subclasses override Handle, or HandleBatch, and can use the BeginRun and
 * EndRun hooks around the loop.
 */
using System.Collections.Generic;

namespace LanveNo.IOServerDll
{
    public class Handler_T<T> : Handler
    {//在IO数据处理的时候，在本地缓存，即数据交换。
        private object m_Lock;
        private Queue<T> m_Queue;

        /// <summary>
        /// Back-off steps in milliseconds, used while the queue stays empty.
        /// </summary>
        private readonly int[] SleepTime = new int[] { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024 };

        public Handler_T()
        {
            m_Lock = new object();
            m_Queue = new Queue<T>();
        }

        public void Put(T t)
        {
            // Items put while the handler is not running are discarded.
            if (IsRunning)
            {
                lock (m_Lock)
                {
                    m_Queue.Enqueue(t);
                }
            }
        }

        protected override void Run()
        {
            try
            {
                BeginRun();

                int index = -1;

                while (IsRunning)
                {
                    Queue<T> queue = null;

                    lock (m_Lock)
                    {
                        // The whole queue is swapped for a new one, so Put is blocked only for the
                        // swap, not while the batch is handled.
                        queue = m_Queue;
                        m_Queue = new Queue<T>();
                    }

                    if (queue.Count == 0)
                    {
                        // index starts at -1, so successive empty polls sleep 1, 2, 4 ms and so
                        // on, then stay at 1024 ms. Five empty polls in a row wait 1+2+4+8+16 = 31
                        // ms. A non-empty queue resets index to -1.
                        if (++index >= SleepTime.Length)
                            index = SleepTime.Length - 1;

                        System.Threading.Thread.Sleep(SleepTime[index]);
                        continue;
                    }
                    else
                    {
                        index = -1;
                    }

                    HandleBatch(queue);
                }
            }
            finally
            {
                // EndRun runs even if handling throws, but the exception still ends the thread.
                EndRun();
            }
        }

        protected virtual void BeginRun()
        {
        }

        protected virtual void EndRun()
        {
        }

        protected virtual void HandleBatch(Queue<T> q)
        {
            // Stopping mid-batch leaves the remaining items in the swapped-out queue, which is
            // then discarded.
            while (q.Count > 0 && IsRunning)
            {
                Handle(q.Dequeue());
            }
        }

        protected virtual void Handle(T t)
        {
        }
    }
}
