/*
 * Checks that a MobiLink parameter notifier passes native completion calls only to the handler
 * kind it was built with. It turns the raw status into a TAPIError and copies the returned bytes
 * into a managed array. Each test takes the native handler pointer from GetBase and drives it
 * through Module1 entry points, as the native side would. The last test checks that after Reset
 * the notifier drops calls, that Dispose may run twice, and that GetBase then throws
 * InvalidPointer.
 */
using System.Collections.Generic;
using RENNELIX.CommLayerH1;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class MobiLinkTests
    {
        [Fact]
        public void GetResultReachesTheGetHandlerWithStatusAndBytes()
        {
            using (var native = new Native())
            {
                // The get handler records each status here and keeps the last byte array in value,
                // so the test can see both how many calls arrived and what they carried.
                var results = new List<TAPIError>();
                byte[] value = null;
                using (var notifier = new TMobiLinkParameterNotifier(new TH1CommLayer.TOnGetMobiLinkParameterHandler((e, v) => { results.Add(e); value = v; })))
                {
                    var handler = (TMobiLinkParameterHandler*)notifier.GetBase();

                    // Status 0 is expected as TAPIError.Success, and the three native bytes at
                    // length 3 come back as a managed array { 3, 4, 5 }.
                    Module1.OnGetMobiLinkParameter(handler, 1, 12345, 7, 0, native.Bytes(3, 4, 5), 3);
                    // This is a set call on a notifier built for get results, so it must not reach
                    // the handler and results keeps one entry.
                    Module1.OnSetMobiLinkParameter(handler, 1, 12345, 7, 0);

                    Assert.Equal(new[] { TAPIError.Success }, results);
                    Assert.Equal(new byte[] { 3, 4, 5 }, value);
                }
            }
        }

        [Fact]
        public void SetResultReachesTheSetHandlerWithStatus()
        {
            var results = new List<TAPIError>();
            using (var notifier = new TMobiLinkParameterNotifier(new TH1CommLayer.TOnSetMobiLinkParameterHandler(results.Add)))
            {
                var handler = (TMobiLinkParameterHandler*)notifier.GetBase();

                // Raw status 3 is expected to arrive as TAPIError.InvalidPointer.
                Module1.OnSetMobiLinkParameter(handler, 1, 12345, 7, 3);
                // A get call with null data and length 0 goes to a notifier built for set results
                // and must be dropped.
                Module1.OnGetMobiLinkParameter(handler, 1, 12345, 7, 0, null, 0);

                Assert.Equal(new[] { TAPIError.InvalidPointer }, results);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var results = new List<TAPIError>();
            var notifier = new TMobiLinkParameterNotifier(new TH1CommLayer.TOnSetMobiLinkParameterHandler(results.Add));
            var handler = (TMobiLinkParameterHandler*)notifier.GetBase();

            // Reset comes before the call, so the set call after it must not reach the handler.
            Module1.Reset(handler);
            Module1.OnSetMobiLinkParameter(handler, 1, 12345, 7, 0);
            // The second Dispose must not throw.
            notifier.Dispose();
            notifier.Dispose();

            Assert.Empty(results);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => notifier.GetBase()).Error);
        }
    }
}
