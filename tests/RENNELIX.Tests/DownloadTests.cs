/*
 * Calls each native download callback once on a TCITDownload. It then checks that MessageEvent
 * delivers one notification per call, in the same order, with the arguments intact. A second test
 * shows that after Module1.Reset neither a plain callback nor a difference report raises anything,
 * and that a disposed download refuses GetBase.
 */
using System.Collections.Generic;
using RENNELIX.Download;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class DownloadTests
    {
        [Fact]
        public void DownloadCallbacksReachMessageEvent()
        {
            // Native supplies the native strings for the callbacks. It is disposed last, after the
            // download and the assertions, so those strings outlive every call.
            using (var native = new Native())
            using (var download = new TCITDownload())
            {
                var received = new List<CNotififier>();
                download.MessageEvent += received.Add;
                var callback = (TIBLDownloadCallback*)download.GetBase();

                Module1.OnDownloadStart(callback);
                Module1.OnDownloadSection(callback, native.Str("FF"), native.Str("Blocks"));
                Module1.OnDownloadItem(callback, native.Str("FF"), native.Str("AI_1"), native.Str("DEV_A"), 1, 256, 2);
                // After the three strings come VFD reference 1, index 256, subindex 2, error class
                // 6, error code 5 and additional code -1, then the additional and the error
                // description.
                Module1.OnDownloadError(callback, native.Str("FF"), native.Str("AI_1"), native.Str("DEV_A"), 1, 256, 2, 6, 5, -1, native.Str("busy"), native.Str("write failed"));
                // Reports 3 objects done out of 10.
                Module1.OnDownloadProgress(callback, 3, 10);
                Module1.OnDownloadComplete(callback, 1);

                Assert.IsType<TDownloadStart>(received[0]);
                var section = Assert.IsType<TDownloadSection>(received[1]);
                Assert.Equal("Blocks", section.strDisplayString);
                var item = Assert.IsType<TDownloadItem>(received[2]);
                Assert.Equal(("FF", "AI_1", "DEV_A", 1u, 256u, 2u), (item.strAppId, item.strName, item.strDevId, item.ulVfdRef, item.ulIndex, item.ulSubIndex));
                var error = Assert.IsType<TDownloadError>(received[3]);
                Assert.Equal((6, 5, (short)-1, "busy", "write failed"), ((int)error.nErrorClass, (int)error.nErrorCode, error.nAddCode, error.strAddDescr, error.strErrorDescr));
                var progress = Assert.IsType<TDownloadProgress>(received[4]);
                Assert.Equal((3u, 10u), (progress.ulObjects, progress.ulObjectCount));
                Assert.Equal(1u, Assert.IsType<TDownloadComplete>(received[5]).ulErrCount);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var download = new TCITDownload();
            var received = new List<CNotififier>();
            download.MessageEvent += received.Add;
            var callback = (TIBLDownloadCallback*)download.GetBase();

            Module1.Reset(callback);
            Module1.OnDownloadStart(callback);
            // Even a difference-report callback with a null report stays silent once reset.
            Module1.OnLoadedDataDiffComplete(callback, 0, 0, null);
            download.Dispose();
            download.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => download.GetBase()).Error);
        }
    }
}
