/*
 * Checks that a TCITResetDevice turns native reset-device callbacks into notifications on
 * MessageEvent. A completion carries the error count, and an error carries the invoke ID plus a
 * managed copy of the FF error info. The second test checks that after Reset the object drops
 * calls, that Dispose may run twice, and that GetBase then throws InvalidPointer.
 */
using System.Collections.Generic;
using RENNELIX.LiveList;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class ResetDeviceTests
    {
        [Fact]
        public void ResetResultsAndErrorsReachMessageEvent()
        {
            using (var reset = new TCITResetDevice())
            {
                var received = new List<CNotififier>();
                reset.MessageEvent += received.Add;
                var callback = (TResetDeviceCallback*)reset.GetBase();
                // Error class 5, code 6 and additional code 7, so each field can be traced into
                // the response.
                var error = new FFErrorInfo(5, 6, 7, "refused").Interface<IBLFFErrorInfo>();

                // The second argument, 2, is expected as the response's unErrors.
                Module1.OnResetDeviceComplete(callback, 1, 2);
                Module1.OnResetDeviceError(callback, 3, error);
                ((IBLBase*)error)->Release();

                // The native error info was released on the line above, so the response must hold
                // its own copy of the values.
                Assert.Equal((ushort)2, Assert.IsType<TResetDeviceCompleteResponse>(received[0]).unErrors);
                var response = Assert.IsType<TResetDeviceErrorResponse>(received[1]);
                Assert.Equal(3u, response.InvokeID);
                Assert.Equal(new byte[] { 5, 6, 7 }, new[] { response.ErrorResponse.ErrorClass, response.ErrorResponse.ErrorCode, response.ErrorResponse.AdditionalCode });
                Assert.Equal("refused", response.ErrorResponse.AdditionalDescription);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var reset = new TCITResetDevice();
            var received = new List<CNotififier>();
            reset.MessageEvent += received.Add;
            var callback = (TResetDeviceCallback*)reset.GetBase();

            // Reset before the call, so the completion must not be delivered.
            Module1.Reset(callback);
            Module1.OnResetDeviceComplete(callback, 1, 0);
            reset.Dispose();
            reset.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => reset.GetBase()).Error);
        }
    }
}
