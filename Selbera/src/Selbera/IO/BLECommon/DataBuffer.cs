/*
 * Keeps a bounded first-in first-out queue of items. Write appends items and, when the total would
 * pass BufferSize, first drops the oldest ones. Read hands back either everything or the first
 * count items and removes them. Mutating methods take the same lock. SetBufferSize trims by
 * calling Write with an empty array, and Read empties the queue through Clear.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Selbera.IO.BLECommon
{
    public class DataBuffer<T>
    {
        /// <summary>
        /// 缓存大小
        /// </summary>
        public int BufferSize { get { return bufferSize; } private set { bufferSize = value; } }

        /// <summary>
        /// 已接收到的数据
        /// </summary>
        ConcurrentQueue<T> ReceivedData = new ConcurrentQueue<T>();

        /// <summary>
        /// 数据缓存大小
        /// </summary>
        private int bufferSize = 4096;
        
        public DataBuffer(int bufferSize = 4096)
        {
            BufferSize = bufferSize;
        }

        /// <summary>
        /// 缓存中的数据大小
        /// </summary>
        public int Available { get { return ReceivedData.Count; } }

        /// <summary>
        /// 清空缓存
        /// </summary>
        public void Clear()
        {
            lock (locker)
            {
                T dataFromBle;
                while (ReceivedData.TryDequeue(out dataFromBle))
                {

                }
            }
        }

        /// <summary>
        /// 设置缓存大小
        /// </summary>
        /// <param name="size"></param>
        public void SetBufferSize(int size)
        {
            lock (locker)
            {
                BufferSize = size;
                // An empty write only runs the trimming step. With 10 items queued and a new size
                // of 4, the 6 oldest are dropped.
                Write(new T[] { });
            }
        }

        /// <summary>
        /// 写数据
        /// </summary>
        /// <param name="newData"></param>
        public void Write(T[] newData)
        {
            lock (locker)
            {
                //重置缓冲区
                int lenAfterAdd = newData.Length + ReceivedData.Count;
                // Example: with size 4096 and 4000 items queued, writing 200 gives 4200. The 104
                // oldest items are dequeued, leaving exactly 4096.
                if (lenAfterAdd > bufferSize)
                {
                    //如果超出则丢弃老的数据
                    int overload = lenAfterAdd - bufferSize;

                    for (int i = 0; i < overload; i++)
                    {
                        T rfData;
                        ReceivedData.TryDequeue(out rfData);
                    }
                }
                // Only items already queued can be dropped. A newData longer than BufferSize is
                // still enqueued whole, so the count can end up above BufferSize.
                foreach (var item in newData) ReceivedData.Enqueue(item);
            }
        }

        /// <summary>
        /// 读取所有data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public int Read(out T[] data)
        {
            lock (locker)
            {
                data = null;
                if (ReceivedData.Count > 0)
                {
                    data = new T[ReceivedData.Count];
                    Array.Copy(ReceivedData.ToArray(), 0, data, 0, ReceivedData.Count);
                    // Clear takes locker again, which works because Monitor locks are reentrant on
                    // the same thread.
                    Clear();
                    return data.Length;
                }
                return 0;
            }
        }

        /// <summary>
        /// With 10 items queued and count 4, the first 4 items are copied and dequeued, leaving 6.
        /// A count of 0 returns 0 with data null.
        /// </summary>
        public int Read(out T[] data, int count)
        {
            lock (locker)
            {
                data = null;
                var c = Math.Min(ReceivedData.Count, count);
                if (c == 0) return 0;
                if (ReceivedData.Count > 0)
                {
                    data = new T[c];
                    Array.Copy(ReceivedData.ToArray(), 0, data, 0, c);
                    int index = 0;
                    T t;
                    // The post-increment check runs before TryDequeue, so exactly c items are
                    // removed and no extra one.
                    while (index++ < c && ReceivedData.TryDequeue(out t))
                    { }
                }
                return c;
            }
        }

        /// <summary>
        /// Reads the queue's Count without locker. Unlike Available, it never touches the lock.
        /// </summary>
        public bool IsEmpty()
        {
            return ReceivedData.Count == 0;
        }

        /// <summary>
        /// The field is static, so every DataBuffer of the same T shares one lock, and separate
        /// buffers block each other.
        /// </summary>
        static object locker = new object();
    }
}
