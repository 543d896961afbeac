/*
 * Feeds stack messages through the messager's native callback object. Each one should reach
 * MessageEvent as a TCITMessage with its code, application id and description, and a category
 * chosen by which callback was used. Reset and Dispose silence the callback, and a throwing
 * subscriber does not make the callback throw.
 */
using System.Collections.Generic;
using RENNELIX.Common;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class MessagerTests
    {
        [Fact]
        public void StackMessagesReachMessageEventWithTheirCategory()
        {
            // Native supplies the native strings passed as application id and description, and
            // frees them when it is disposed.
            using (var native = new Native())
            using (var messager = new TCITMessager())
            {
                var received = new List<TCITMessage>();
                messager.MessageEvent += received.Add;
                var callback = (TIBLErrorImpl*)messager.GetBase();

                Module1.OnError(callback, 17, native.Str("SM"), native.Str("node lost"));
                Module1.OnWarning(callback, 18, native.Str("LM"), native.Str("slow"));
                Module1.OnInformation(callback, 19, native.Str("LL"), native.Str("ready"));

                // OnError, OnWarning and OnInformation map to error, warning and informational, in
                // call order.
                Assert.Equal(new[] { TCITMessageCategory.error, TCITMessageCategory.warning, TCITMessageCategory.informational },
                    received.ConvertAll(m => m.Category));
                Assert.Equal(17u, received[0].Code);
                Assert.Equal("SM", received[0].AppId);
                Assert.Equal("node lost", received[0].Description);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            using (var native = new Native())
            {
                var messager = new TCITMessager();
                var received = new List<TCITMessage>();
                messager.MessageEvent += received.Add;
                var callback = (TIBLErrorImpl*)messager.GetBase();

                // After Reset, OnError raises nothing.
                Module1.Reset(callback);
                Module1.OnError(callback, 1, native.Str("A"), native.Str("B"));
                messager.Dispose();
                messager.Dispose();

                Assert.Empty(received);
                Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => messager.GetBase()).Error);
            }
        }

        [Fact]
        public void SubscriberExceptionIsSwallowed()
        {
            using (var native = new Native())
            using (var messager = new TCITMessager())
            {
                messager.MessageEvent += m => throw new System.InvalidOperationException();
                // The test passes only if this call returns without the subscriber's exception
                // escaping.
                Module1.OnError((TIBLErrorImpl*)messager.GetBase(), 1, native.Str("A"), native.Str("B"));
            }
        }
    }
}
