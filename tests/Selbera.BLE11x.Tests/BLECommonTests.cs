/*
 * Checks two helpers. DataBuffer is a bounded buffer that discards its oldest items when writes
 * exceed its size. AsyncToSyncHelper blocks on an async delegate up to a timeout and gives default
 * on timeout or fault.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Selbera.IO.BLECommon;
using Xunit;

namespace Selbera.BLE11x.Tests
{
    /// <summary>
    /// 007's read buffer and blocking helper, which every BLE exchange goes through.
    /// </summary>
    public class BLECommonTests
    {
        [Fact]
        public void DataBufferDropsTheOldestItemsBeyondItsSize()
        {
            DataBuffer<byte> buffer = new DataBuffer<byte>(4);
            buffer.Write(new byte[] { 1, 2, 3 });
            buffer.Write(new byte[] { 4, 5, 6 });
            // Six bytes written into a size-4 buffer drop 1 and 2, so 3,4,5,6 remain. Reading two
            // below returns 3,4 and leaves 5,6, of which shrinking to one keeps 6.
            Assert.Equal(4, buffer.Available);

            byte[] data;
            Assert.Equal(2, buffer.Read(out data, 2));
            Assert.Equal(new byte[] { 3, 4 }, data);

            // Shrinking keeps the newest.
            buffer.SetBufferSize(1);
            Assert.Equal(1, buffer.Read(out data));
            Assert.Equal(new byte[] { 6 }, data);
            Assert.Equal(0, buffer.Read(out data));
            Assert.Null(data);
            Assert.True(buffer.IsEmpty());
        }

        [Fact]
        public void AsyncToSyncGivesTheResultInTimeAndDefaultAfterTheTimeOutOrAFault()
        {
            Assert.Equal(3, AsyncToSyncHelper.AsyncToSync<int, int>(async x => { await Task.Delay(10); return x + 1; }, 2, 2000));

            Stopwatch watch = Stopwatch.StartNew();
            Assert.Null(AsyncToSyncHelper.AsyncToSync<int, string>(async x => { await Task.Delay(5000); return "late"; }, 0, 200));
            // The elapsed-time range shows the call returned near its 200 ms timeout instead of
            // waiting out the 5000 ms delay.
            Assert.InRange(watch.ElapsedMilliseconds, 150, 2000);

            // This delegate throws before it returns any task, and the helper still yields default
            // rather than letting the exception escape.
            Assert.Null(AsyncToSyncHelper.AsyncToSync<int, string>(x => { throw new InvalidOperationException(); }, 0, 2000));
        }
    }
}
