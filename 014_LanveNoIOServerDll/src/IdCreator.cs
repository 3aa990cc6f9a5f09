/*
 * Hands out sequential ints starting at 0 under a lock, so concurrent callers never get the same
 * value before the counter wraps. App uses these values as keys for control replies. In the
 * default unchecked context, the next value after int.MaxValue is int.MinValue.
 */
namespace LanveNo.IOServerDll
{
    /// <summary>
    /// Id创建类
    /// </summary>
    public static class IdCreator
    {
        private static int UniqueId = 0;
        private static object UniqueIdLock = new object();

        public static int GetUniqueId()
        {
            lock (UniqueIdLock)
            {
                return UniqueId++;
            }
        }
    }
}
