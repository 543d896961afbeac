/*
 * Checks that a TUploadNotifier turns native upload callbacks into TUploadEvent values on
 * UploadNotificationEvent, one per call, in call order. Progress and the completion error count
 * are carried over. An upload error is copied into a managed address, FMS error info and, only
 * when the native info names a block, block information. The last test checks that after Reset the
 * notifier drops calls, that Dispose may run twice, and that GetBase then throws InvalidPointer.
 */
using System.Collections.Generic;
using RENNELIX.Common;
using RENNELIX.Upload;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class UploadTests
    {
        /// <summary>
        /// Builds native upload error info for node 0x20 with the given PD tag and FMS error 6, 5,
        /// 2 "denied". Block data is added only when tagName is not null.
        /// </summary>
        private static IBLBase* UploadError(EnumUploadErrorType type, string pdTag, string tagName)
        {
            var info = new UploadErrorInfo((uint)type, new TCLAddressSpec("0011", "", 1, 0x20, pdTag, ""), new FFErrorInfo(6, 5, 2, "denied"));
            if (tagName != null)
            {
                // Block item MODE_BLK at index 5, subindex 1, which the event is expected to carry
                // unchanged.
                info.Block(tagName, "MODE_BLK", 5, 1);
            }
            return info.Interface<IBLBase>();
        }

        [Fact]
        public void UploadCallbacksReachUploadNotificationEvent()
        {
            using (var notifier = new TUploadNotifier())
            {
                var received = new List<TUploadEvent>();
                notifier.UploadNotificationEvent += received.Add;
                var callback = (TUploadCBImpl*)notifier.GetBase();
                // The PD tag has trailing spaces, to check that the event address trims them.
                var errorInfo = UploadError(EnumUploadErrorType.BlockFMSError, "DEV_A   ", "AI_1");

                Module1.OnUploadStart(callback);
                Module1.OnTopologyUploadFinished(callback);
                Module1.OnBlockInfosUploadFinished(callback);
                Module1.OnItemsUploadProgress(callback, 0.5f);
                Module1.OnUploadError(callback, errorInfo);
                // An error count of 1 is expected as TUploadComplete.ErrorCount.
                Module1.OnUploadComplete(callback, 1);
                // Released before the checks, so the error event must hold its own copy of the
                // address, error and block data.
                errorInfo->Release();

                Assert.Equal(new[] { UploadEventType.UploadStarted, UploadEventType.TopologyUploadFinished, UploadEventType.BlockInfosUploadFinished,
                    UploadEventType.ItemsUploadProgress, UploadEventType.UploadError, UploadEventType.UploadComplete }, received.ConvertAll(e => e.Type));
                Assert.Equal(0.5f, Assert.IsType<TUploadProgress>(received[3]).Progress);
                var error = Assert.IsType<TUploadError>(received[4]);
                // "DEV_A   " arrives as "DEV_A".
                Assert.Equal((EnumUploadErrorType.BlockFMSError, "DEV_A", (byte)0x20), (error.ErrorType, error.Address.PDDTag, error.Address.Node));
                Assert.Equal(((byte)6, (byte)5, (byte)2, "denied"), (error.FmsErrorInfo.ErrorClass, error.FmsErrorInfo.ErrorCode, error.FmsErrorInfo.AdditionalCode, error.FmsErrorInfo.AdditionalDescription));
                Assert.Equal(("AI_1", "MODE_BLK", 5u, 1u), (error.BlockInformation.TagName, error.BlockInformation.ItemName, error.BlockInformation.Index, error.BlockInformation.SubIndex));
                Assert.Equal(1u, Assert.IsType<TUploadComplete>(received[5]).ErrorCount);
            }
        }

        [Fact]
        public void UploadErrorWithoutBlockHasNoBlockInformation()
        {
            using (var notifier = new TUploadNotifier())
            {
                var received = new List<TUploadEvent>();
                notifier.UploadNotificationEvent += received.Add;
                // No tag name, so the native info has no block and BlockInformation must be null.
                var errorInfo = UploadError(EnumUploadErrorType.NetworkError, "DEV_A", null);

                Module1.OnUploadError((TUploadCBImpl*)notifier.GetBase(), errorInfo);
                errorInfo->Release();

                var error = Assert.IsType<TUploadError>(Assert.Single(received));
                Assert.Equal(EnumUploadErrorType.NetworkError, error.ErrorType);
                Assert.Null(error.BlockInformation);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var notifier = new TUploadNotifier();
            var received = new List<TUploadEvent>();
            notifier.UploadNotificationEvent += received.Add;
            var callback = (TUploadCBImpl*)notifier.GetBase();

            // Reset before the call, so OnUploadStart must not be delivered.
            Module1.Reset(callback);
            Module1.OnUploadStart(callback);
            notifier.Dispose();
            notifier.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => notifier.GetBase()).Error);
        }
    }
}
