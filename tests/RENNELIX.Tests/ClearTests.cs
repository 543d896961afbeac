/*
 * Calls the clear callback of TCITClear through Module1 and checks the result of each call at
 * MessageEvent. Each clear result, and a clear error with its FFErrorInfo, arrives as its own
 * notifier type carrying the invoke ID. A second test shows that after Reset the callback
 * publishes nothing and that after Dispose GetBase throws InvalidPointer.
 */
using System.Collections.Generic;
using RENNELIX.Clear;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class ClearTests
    {
        [Fact]
        public void ClearResultsAndErrorsReachMessageEvent()
        {
            using (var clear = new TCITClear())
            {
                var received = new List<CNotifier>();
                clear.MessageEvent += received.Add;
                var callback = (TClearCBImpl*)clear.GetBase();
                var error = new FFErrorInfo(5, 6, 7, "busy").Interface<IBLFFErrorInfo>();

                Module1.OnClearHSEDevice(callback, 1);
                Module1.OnClearPort(callback, 2);
                Module1.OnClearH1Device(callback, 3);
                // The error object is released right after this call, yet the checks below still
                // read its code and description from the response.
                Module1.OnClearError(callback, 4, error);
                ((IBLBase*)error)->Release();

                Assert.IsType<TOnClearHSEDevice>(received[0]);
                Assert.IsType<TOnClearPort>(received[1]);
                Assert.IsType<TOnClearH1Device>(received[2]);
                var clearError = Assert.IsType<TOnClearError>(received[3]);
                // Invoke IDs 1 to 4 come back in call order, one per response.
                Assert.Equal(new uint[] { 1, 2, 3, 4 }, received.ConvertAll(n => n.InvokeID));
                // Code 6 and "busy" are the second and fourth FFErrorInfo arguments passed above.
                Assert.Equal(6, clearError.ErrorInfo.ErrorCode);
                Assert.Equal("busy", clearError.ErrorInfo.AdditionalDescription);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var clear = new TCITClear();
            var received = new List<CNotifier>();
            clear.MessageEvent += received.Add;
            var callback = (TClearCBImpl*)clear.GetBase();

            Module1.Reset(callback);
            Module1.OnClearPort(callback, 1);
            clear.Dispose();
            // A second Dispose must not throw.
            clear.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => clear.GetBase()).Error);
        }
    }
}
