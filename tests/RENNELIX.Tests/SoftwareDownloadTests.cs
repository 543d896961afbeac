/*
 * Checks that a TCITSoftwareDownload turns each native software download callback into its own
 * typed notification on MessageEvent, in call order. Native strings, floats, result codes, FF
 * error info and enumerated domain infos become managed fields. Null error info must give a null
 * ErrorInfo, not a failure. The last test checks that after Reset the object drops calls, that
 * Dispose may run twice, and that GetBase then throws InvalidPointer.
 */
using System.Collections.Generic;
using RENNELIX.SoftwareDownload;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class SoftwareDownloadTests
    {
        [Fact]
        public void SoftwareDownloadCallbacksReachMessageEvent()
        {
            using (var native = new Native())
            using (var download = new TCITSoftwareDownload())
            {
                var received = new List<CNotifier>();
                download.MessageEvent += received.Add;
                var callback = (TIBLSoftwareDownloadCallback*)download.GetBase();
                // Class 8, code 2 and additional code 1; each event below checks a different one
                // of these fields.
                var error = new FFErrorInfo(8, 2, 1, "no device").Interface<IBLFFErrorInfo>();
                // Two domains that differ in revision, software name, domain name and instance, so
                // the test can see each field came from the right entry.
                var main = new DomainInfo("001E6D", "0815", "0001", 3, 1, "2.1", "MAIN", "DOMAIN_1", "0");
                var boot = new DomainInfo("001E6D", "0815", "0001", 3, 1, "1.0", "BOOT", "DOMAIN_2", "1");
                // The enumerator yields main first, then boot; DomainInfos must keep that order.
                var domains = new Enumerator((nint)main.Interface<IBLDomainInfo>(), (nint)boot.Interface<IBLDomainInfo>()).Interface<IBLEnumerator>();

                // Every callback uses download ID 7, which the events carry as SwDwnlID.
                Module1.OnPrepare(callback, 7, (uint)E_SW_DL_PREPARE_RESULT.MULTI_DOMAIN_DEVICE, error, domains);
                Module1.OnSoftwareDownloadProgress(callback, 7, native.Str("/sw/main.ffd"), 42.5f);
                Module1.OnSoftwareDownloadFileComplete(callback, 7, native.Str("/sw/main.ffd"));
                // Three distinct negative codes, so a swapped field in the complete event would
                // show.
                Module1.OnSoftwareDownloadComplete(callback, 7, (uint)E_SW_DL_DOWNLOAD_RESULT.DOWNLOAD_FAILED, -1, -2, -3);
                Module1.OnSoftwareDownloadError(callback, 7, native.Str("/sw/boot.ffd"), error, native.Str("write failed"));
                Module1.OnCancel(callback, 7, 1, error);
                // Finish gets null as its last argument and must still be delivered.
                Module1.OnFinish(callback, 7, 2, error, null);
                ((IBLBase*)domains)->Release();
                // The checks below run after these releases, so they read only what the events
                // copied or held during the callbacks.
                main.Release();
                boot.Release();
                ((IBLBase*)error)->Release();

                var prepare = Assert.IsType<TOnPrepare>(received[0]);
                Assert.Equal((7u, E_SW_DL_PREPARE_RESULT.MULTI_DOMAIN_DEVICE, (byte)8, "no device"), (prepare.SwDwnlID, prepare.Result, prepare.ErrorInfo.ErrorClass, prepare.ErrorInfo.AdditionalDescription));
                // The domain list keeps enumerator order: MAIN, then BOOT.
                Assert.Equal(new[] { "MAIN", "BOOT" }, prepare.DomainInfos.ConvertAll(d => d.SoftwareName));
                var domain = prepare.DomainInfos[1];
                Assert.Equal(("001E6D", "0815", "0001", (byte)3, (byte)1, "1.0", "DOMAIN_2", "1"),
                    (domain.ManufacturerID, domain.DeviceFamily, domain.DeviceType, domain.DeviceRevision, domain.DDRevision, domain.SoftwareRevision, domain.DomainName, domain.MultidomainInstance));
                var progress = Assert.IsType<TOnSoftwareDownloadProgress>(received[1]);
                Assert.Equal(("/sw/main.ffd", 42.5f), (progress.DownloadFilePath, progress.Percent));
                Assert.Equal("/sw/main.ffd", Assert.IsType<TOnSoftwareDownloadFileComplete>(received[2]).DownloadFilePath);
                var complete = Assert.IsType<TOnSoftwareDownloadComplete>(received[3]);
                Assert.Equal((E_SW_DL_DOWNLOAD_RESULT.DOWNLOAD_FAILED, -1, -2, -3), (complete.Result, complete.DomainErrorCode, complete.MultidomainErrorCode, complete.MultidomainAdditionalCode));
                var failure = Assert.IsType<TOnSoftwareDownloadError>(received[4]);
                Assert.Equal(("/sw/boot.ffd", "write failed", (byte)2), (failure.DownloadFilePath, failure.ErrorDescr, failure.ErrorInfo.ErrorCode));
                var cancel = Assert.IsType<TOnCancel>(received[5]);
                // The cancel result 1 and the error's additional code 1 are checked together.
                Assert.Equal((1u, (byte)1), ((uint)cancel.Result, cancel.ErrorInfo.AdditionalCode));
                var finish = Assert.IsType<TOnFinish>(received[6]);
                Assert.Equal((7u, 2u, (byte)8), (finish.SwDwnlID, finish.Result, finish.ErrorInfo.ErrorClass));
            }
        }

        [Fact]
        public void SuccessWithoutErrorInfoReachesMessageEvent()
        {
            using (var download = new TCITSoftwareDownload())
            {
                var received = new List<CNotifier>();
                download.MessageEvent += received.Add;
                var callback = (TIBLSoftwareDownloadCallback*)download.GetBase();

                // Null error info and a null domain enumerator must both be accepted.
                Module1.OnPrepare(callback, 7, (uint)E_SW_DL_PREPARE_RESULT.MULTI_DOMAIN_DEVICE, null, null);
                Module1.OnCancel(callback, 7, 0, null);
                Module1.OnFinish(callback, 7, 0, null, null);

                // All three calls arrive even with nothing to copy.
                Assert.Equal(3, received.Count);
                Assert.Null(Assert.IsType<TOnPrepare>(received[0]).ErrorInfo);
                Assert.Null(Assert.IsType<TOnCancel>(received[1]).ErrorInfo);
                Assert.Null(Assert.IsType<TOnFinish>(received[2]).ErrorInfo);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var download = new TCITSoftwareDownload();
            var received = new List<CNotifier>();
            download.MessageEvent += received.Add;
            var callback = (TIBLSoftwareDownloadCallback*)download.GetBase();

            // Reset before the call, so OnCancel must not be delivered.
            Module1.Reset(callback);
            Module1.OnCancel(callback, 7, 0, null);
            download.Dispose();
            download.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => download.GetBase()).Error);
        }
    }
}
