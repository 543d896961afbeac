/*
 * Drives the bus-parameter callback of TCITBusPara directly through Module1's entry points and
 * checks what reaches MessageEvent. Each test takes the native callback pointer from GetBase and
 * calls OnGetParameter, OnSetParameter or OnExportComplete with an invoke ID and native result
 * objects. It then reads the list filled by its subscriber. The tests also show that a null set
 * result publishes nothing and that a throwing second subscriber does not stop the call. They
 * check that Reset silences the callback and that Dispose makes GetBase throw.
 */
using System.Collections.Generic;
using System.Text;
using RENNELIX.LiveList;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class BusParaTests
    {
        [Fact]
        public void ReadWriteAndExportResultsReachMessageEvent()
        {
            using (var busPara = new TCITBusPara())
            {
                var received = new List<CNotififier>();
                busPara.MessageEvent += received.Add;
                // GetBase hands out the callback structure that each Module1 entry point takes as
                // its first argument.
                var callback = (TLLBusParaCallback*)busPara.GetBase();
                var errorInfo = new FFErrorInfo(5, 6, 7, "out of range").Interface<IBLFFErrorInfo>();
                // This parameter carries a two-byte value for filter 1, so its response entry has
                // Size 2 and no error.
                var good = new LLPara(1, new byte[] { 0x00, 0x2A }).Interface<IBLLLPara>();
                // This parameter has filter 2 and an error object in place of a value, so its
                // response entry must report HasError with a null Value.
                var bad = new LLPara(2, 1, errorInfo).Interface<IBLLLPara>();
                // The enumerator yields the two parameter pointers in this order, which is why the
                // response list is checked as filters 1 then 2.
                var parameters = new Enumerator((nint)good, (nint)bad).Interface<IBLLLEnumPara>();
                var stream = new ByteStream(Encoding.ASCII.GetBytes("LINK 1\nNODE 17")).Interface<IBLStream>();

                // Invoke IDs 7, 8 and 9 tie each response to its call, and responses arrive in
                // call order, so received[0], [1] and [2] line up with these three calls.
                Module1.OnGetParameter(callback, 7, parameters);
                Module1.OnSetParameter(callback, 8, good);
                Module1.OnExportComplete(callback, 9, stream);

                var read = Assert.IsType<TGetParameterResponse>(received[0]);
                Assert.Equal(7u, read.InvokeID);
                Assert.Equal(new uint[] { 1, 2 }, read.BusParameterList.ConvertAll(p => p.ulFilter));
                Assert.False(read.BusParameterList[0].HasError());
                Assert.Equal(2u, read.BusParameterList[0].Size);
                Assert.Equal(new byte[] { 0x00, 0x2A }, read.BusParameterList[0].Value.ReadByteArray(0, 2));
                Assert.True(read.BusParameterList[1].HasError());
                Assert.Null(read.BusParameterList[1].Value);
                // Error code 6 is the second FFErrorInfo constructor argument, and the description
                // passes through unchanged.
                Assert.Equal(6, read.BusParameterList[1].ErrorResponse.ErrorCode);
                Assert.Equal("out of range", read.BusParameterList[1].ErrorResponse.AdditionalDescription);
                var written = Assert.IsType<TSetParameterResponse>(received[1]);
                Assert.Equal(8u, written.InvokeID);
                Assert.Equal(1u, written.BusParameter.ulFilter);
                // The exported stream's bytes come back as the same ASCII text, newline included.
                Assert.Equal("LINK 1\nNODE 17", Assert.IsType<TExportCompleteResponse>(received[2]).strStream);

                ((IBLBase*)stream)->Release();
                ((IBLBase*)parameters)->Release();
                ((IBLBase*)bad)->Release();
                ((IBLBase*)good)->Release();
                ((IBLBase*)errorInfo)->Release();
            }
        }

        [Fact]
        public void NullResultAndSubscriberExceptionAreSwallowed()
        {
            using (var busPara = new TCITBusPara())
            {
                var received = new List<CNotififier>();
                busPara.MessageEvent += received.Add;
                var callback = (TLLBusParaCallback*)busPara.GetBase();

                var parameters = new Enumerator().Interface<IBLLLEnumPara>();

                // A null result for a set call produces no message: the only entry received is the
                // get response below.
                Module1.OnSetParameter(callback, 1, null);
                // This subscriber is added after the collecting one and throws on every message;
                // the next call still returns, and the collecting handler has already run.
                busPara.MessageEvent += m => throw new System.InvalidOperationException();
                Module1.OnGetParameter(callback, 2, parameters);

                // An empty enumerator still gives a response, whose parameter list is empty.
                Assert.Empty(Assert.IsType<TGetParameterResponse>(Assert.Single(received)).BusParameterList);
                ((IBLBase*)parameters)->Release();
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var busPara = new TCITBusPara();
            var received = new List<CNotififier>();
            busPara.MessageEvent += received.Add;
            var callback = (TLLBusParaCallback*)busPara.GetBase();

            // After Reset the callback drops incoming calls, so the set call below publishes
            // nothing.
            Module1.Reset(callback);
            Module1.OnSetParameter(callback, 1, null);
            busPara.Dispose();
            // A second Dispose must not throw; afterwards GetBase reports InvalidPointer.
            busPara.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => busPara.GetBase()).Error);
        }
    }
}
