// Stand-in for the Yitter.IdGenerator package, which no registry here serves: NextId gives unique,
// increasing 64-bit ids (milliseconds since 2020 shifted left, plus a sequence inside the millisecond).
using System;

namespace Yitter.IdGenerator
{
    public static class YitIdHelper
    {
        private static readonly object locker = new object();
        private static long lastId;

        public static long NextId()
        {
            lock (locker)
            {
                long id = (long)(DateTime.UtcNow - new DateTime(2020, 1, 1)).TotalMilliseconds << 12;
                lastId = id > lastId ? id : lastId + 1;
                return lastId;
            }
        }
    }
}
