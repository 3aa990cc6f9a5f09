/*
 * Wraps a string-keyed Dictionary behind a ReaderWriterLockSlim, so many threads can read at once
 * while writes are exclusive. Read and GetKeys take the shared read lock, and Add and Delete take
 * the write lock. AddOrUpdate holds an upgradeable read lock while it checks for the key and
 * enters the write lock only for the change. Every lock is released in a finally block, so
 * exceptions from the dictionary do not leave a lock held.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
namespace LanveNo.Common
{
    public class SynchronizedDictonaryCache<T>
    {
        /// <summary>
        /// The lock uses the default no-recursion policy, so a thread that already holds one of its
        /// locks cannot enter it again.
        /// </summary>
        private ReaderWriterLockSlim cacheLock = new ReaderWriterLockSlim();
        private Dictionary<string, T> innerCache = new Dictionary<string, T>();

        public T Read(string key)
        {
            cacheLock.EnterReadLock();
            try
            {
                // A missing key returns default(T), which callers cannot tell apart from a stored
                // default value such as null or 0.
                if (innerCache.ContainsKey(key))
                    return innerCache[key];
                else
                    return default(T);
            }
            finally
            {
                cacheLock.ExitReadLock();
            }
        }

        public string[] GetKeys()
        {
            cacheLock.EnterReadLock();
            try
            {
                // ToArray copies the keys while the lock is held, so the caller gets a snapshot it
                // can enumerate without locking.
                return innerCache.Keys.ToArray();
            }
            finally
            {
                cacheLock.ExitReadLock();
            }
        }

        public void Add(string key, T value)
        {
            cacheLock.EnterWriteLock();
            try
            {
                // Dictionary.Add throws ArgumentException for an existing key. The finally block
                // still releases the lock before the exception leaves.
                innerCache.Add(key, value);
            }
            finally
            {
                cacheLock.ExitWriteLock();
            }
        }

        public bool AddWithTimeout(string key, T value, int timeout)
        {
            // timeout is in milliseconds, and -1 means wait indefinitely. False means the lock was
            // not obtained and nothing was added. A duplicate key still throws, as in Add.
            if (cacheLock.TryEnterWriteLock(timeout))
            {
                try
                {
                    innerCache.Add(key, value);
                }
                finally
                {
                    cacheLock.ExitWriteLock();
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public AddOrUpdateStatus AddOrUpdate(string key, T value)
        {
            // Only one thread at a time can hold the upgradeable lock, and no writer can enter
            // while it is held. So no other thread can change the key between the check and the
            // write, while plain readers continue alongside.
            cacheLock.EnterUpgradeableReadLock();
            try
            {
                T result;
                if (innerCache.TryGetValue(key, out result))
                {
                    // The upgrade waits until current readers leave. The write lock is released
                    // here, and the upgradeable lock is kept until the outer finally block.
                    cacheLock.EnterWriteLock();
                    try
                    {
                        innerCache[key] = value;
                    }
                    finally
                    {
                        cacheLock.ExitWriteLock();
                    }
                    return AddOrUpdateStatus.Updated;
                }
                else
                {
                    cacheLock.EnterWriteLock();
                    try
                    {
                        innerCache.Add(key, value);
                    }
                    finally
                    {
                        cacheLock.ExitWriteLock();
                    }
                    return AddOrUpdateStatus.Added;
                }
            }
            finally
            {
                cacheLock.ExitUpgradeableReadLock();
            }
        }

        public void Delete(string key)
        {
            cacheLock.EnterWriteLock();
            try
            {
                innerCache.Remove(key);
            }
            finally
            {
                cacheLock.ExitWriteLock();
            }
        }

        public enum AddOrUpdateStatus
        {
            Added,
            Updated,
            Unchanged
        };
    }
}
