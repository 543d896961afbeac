/*
 * Builds each high-level component, holds the native interface it obtained with the Stack helper,
 * and drives the callbacks registered there through Module1 using the recorded listener pointers.
 * Assertions cover the settings a component passes to its interface, which events the callbacks
 * reach, and that Dispose lets go of every interface held. The live list owns seven
 * sub-components, checked in one loop. The assignment component relays only clear-device and error
 * callbacks from a comm layer, and only while that layer is attached.
 */
using System.Collections.Generic;
using RENNELIX.Assignment;
using RENNELIX.Common;
using RENNELIX.CommLayer;
using RENNELIX.CommLayerH1;
using RENNELIX.DDImport;
using RENNELIX.Download;
using RENNELIX.LiveList;
using RENNELIX.SoftwareDownload;
using RENNELIX.Upload;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// Components get their interfaces from the stand-in's component factory, register their
    /// notifiers and messagers with them, and let go of both on Dispose.
    /// </summary>
    public unsafe class ComponentTests
    {
        [Fact]
        public void CommLayerGivesTheStackItsPropertiesAndGetsItsHandle()
        {
            // The nine HSE values reach the stack in this order: max data size, buffers, sessions,
            // VCRs, two local IP addresses, inactive close time, transmit delay and max message
            // length; the comm layer id 2 is passed separately.
            var properties = new THseProperties(1024, 10, 4, 20, "192.168.0.5", "192.168.1.5", 60, 2, 300);
            var commLayer = new TCommLayer(properties, 2);
            var iface = commLayer.GetCommLayerInterface();
            var stack = Stack.Hold<HseCommLayer>(iface);
            var alarm = commLayer.Alarm;
            // The alarm object holds its own subscribe interface in _iblCLSubscribe, checked
            // separately for its single listener and its release.
            var subscribe = Stack.Field(alarm, "_iblCLSubscribe");
            var subscribeStack = Stack.Hold(subscribe);
            var received = new List<object>();
            commLayer.CommLayer.MessageEvent += n => received.Add(n);
            var callback = (TCommLayerCBImpl*)Assert.Single(stack.Listeners);
            uint handle = 0;

            // The handle the callback reports is fed straight back into OnClearDevice, so the call
            // carries the stack's own handle.
            Module1.GetHandle(callback, &handle);
            Module1.OnClearDevice(callback, handle, 7);

            // ServiceTimeout, 70, is not one of the nine values passed to THseProperties.
            Assert.Equal(new object[] { (byte)2, 1024u, 10u, 4u, 20u, "192.168.0.5", "192.168.1.5", (ushort)60, 2u, 300u, 70u },
                new object[] { stack.CommLayerId, stack.MaxDataSize, stack.MaxBuffers, stack.MaxSessions, stack.MaxVcr, stack.LocalIpAddress1,
                    stack.LocalIpAddress2, stack.InactiveCloseTime, stack.TransmitDelayTime, stack.MaxMessageLength, stack.ServiceTimeout });
            // The handle is nonzero, and the same value is seen by the stack, by the component's
            // Handle and by the callback's GetHandle.
            Assert.NotEqual(0u, stack.Handle);
            Assert.Equal(stack.Handle, (uint)commLayer.Handle);
            Assert.Equal(stack.Handle, handle);
            Assert.Equal(7u, Assert.IsType<TAssignmentClearDevice>(Assert.Single(received)).invokeId);
            // The alarm callback is the only listener registered on the subscribe interface.
            Assert.Equal((nint)alarm.AlarmCB.GetBase(), Assert.Single(subscribeStack.Listeners));
            commLayer.Dispose();
            Stack.AssertLetGo(stack, iface);
            Stack.AssertLetGo(subscribeStack, subscribe);
            // Dispose also clears the alarm's callback reference.
            Assert.Null(alarm.AlarmCB);
        }

        [Fact]
        public void H1CommLayerRegistersItsNotifierAndIsNotOpen()
        {
            var properties = new TFFusbNetworkAccessProperties();
            // Automatic VCR configuration is switched on before construction; the test then asks
            // NewAutoVCRConnectionProperties for VFD 4 and gets VFDNumber 4.
            properties.AutomaticVCRConfiguration = true;
            var commLayer = new TH1CommLayer(properties, TH1CommLayer.FFusbCommLayerId);
            var iface = commLayer.GetCommLayerInterface();
            var stack = Stack.Hold<H1CommLayer>(iface);
            var received = new List<TH1CommLayerEvent>();
            commLayer.CommLayerNotifier.H1CommLayerNotificationEvent += received.Add;

            // The H1 callback is the stack's only listener, and its clear-device result reaches
            // H1CommLayerNotificationEvent as TClearDeviceResponse.
            Module1.OnClearDevice((TH1CommLayerCBImpl*)Assert.Single(stack.Listeners), 0, 9);

            Assert.Equal(TH1CommLayer.FFusbCommLayerId, stack.CommLayerId);
            Assert.IsType<TClearDeviceResponse>(Assert.Single(received));
            // Creating the layer does not leave it open.
            Assert.False(commLayer.IsOpen());
            Assert.Equal(4, commLayer.NewAutoVCRConnectionProperties(4).VFDNumber);
            commLayer.Dispose();
            Stack.AssertLetGo(stack, iface);
        }

        [Fact]
        public void LiveListCreatesItsSubComponentsAndDisposeReachesThemAll()
        {
            var liveList = new TLiveList();
            var iface = liveList.GetLiveListInterface();
            var stack = Stack.Hold(iface);
            var assignment = liveList.Assignment;
            var assignmentH1 = liveList.AssignmentH1;
            var clear = liveList.Clear;
            var busPara = liveList.BusPara;
            var resetDevice = liveList.ResetDevice;
            var replacement = liveList.DeviceReplacement;
            var information = liveList.DeviceInformation;
            // These three arrays run in parallel: the sub-component, the name of the field holding
            // its interface, and the callback pointer expected as that interface's only listener.
            var subComponents = new object[] { assignment, assignmentH1, clear, busPara, resetDevice, replacement, information };
            var fields = new[] { "_iblAssignment", "_iblAssignmentH1", "_iblClear", "_iblLLBusPara", "_iblResetDevice", "_iblDeviceReplacement", "_iblDeviceInformation" };
            var listeners = new nint[] { (nint)assignment.Assignment.GetBase(), (nint)assignmentH1.Assignment.GetBaseH1(), (nint)clear.ClearEventNotifier.GetBase(),
                (nint)busPara.CitBusPara.GetBase(), (nint)resetDevice.CitResetDevice.GetBase(), (nint)replacement.DeviceReplacementNotifier.GetBase(),
                (nint)information.DeviceInformationNotifier.GetBase() };
            var ifaces = new List<nint>();
            var stacks = new List<StackComponent>();
            for (int i = 0; i < subComponents.Length; i++)
            {
                ifaces.Add((nint)Stack.Field(subComponents[i], fields[i]));
                // Each interface is held before Dispose so the second loop can check its release.
                stacks.Add(Stack.Hold((void*)ifaces[i]));
                Assert.Equal(listeners[i], Assert.Single(stacks[i].Listeners));
            }
            var received = new List<int>();
            // The handler records only the count of the changed list, so the empty enumerator
            // below gives 0.
            liveList.LiveListEventer.LiveListChangedEvent += l => received.Add(l.Count);
            var entries = new Enumerator().Interface<IBLEnumerator>();

            Module1.OnLiveListChanged((TLiveListObserver*)Assert.Single(stack.Listeners), entries);

            Assert.Equal(0, Assert.Single(received));
            // A new live list is not scanning, and CollectPeriod reads back the value set.
            Assert.False(liveList.IsScanning);
            liveList.CollectPeriod = 500;
            Assert.Equal(500u, liveList.CollectPeriod);
            liveList.Dispose();
            Stack.AssertLetGo(stack, iface);
            for (int i = 0; i < subComponents.Length; i++)
            {
                Stack.AssertLetGo(stacks[i], (void*)ifaces[i]);
            }
            // Dispose clears the live list's Clear reference and the sub-components' own callback
            // references as well.
            Assert.Null(liveList.Clear);
            Assert.Null(assignment.Assignment);
            Assert.Null(information.DeviceInformationNotifier);
            ((IBLBase*)entries)->Release();
        }

        [Fact]
        public void AssignmentForwardsItsCommLayersClearDeviceAndErrorMessages()
        {
            using (var native = new Native())
            using (var commLayer = new TCommLayer(new THseProperties(), 1))
            using (var assignment = new TAssignment())
            {
                var received = new List<object>();
                assignment.Assignment.MessageEvent += n => received.Add(n);
                var callback = (TCommLayerCBImpl*)commLayer.CommLayer.GetBase();
                var errorInfo = new FFErrorInfo(2, 3, 4, "no resource").Interface<IBLFFErrorInfo>();

                // While this comm layer is attached, its clear-device and error callbacks are
                // relayed but the read callback is not; after RemoveCommLayerInternal,
                // clear-device with ID 8 is no longer relayed.
                assignment.AddCommLayerInternal(commLayer);
                Module1.OnClearDevice(callback, 1, 5);
                Module1.OnError(callback, 1, native.Str("10.0.0.3"), 0x10, 6, 30, (CL_SERVICE)5, errorInfo);
                Module1.OnRead(callback, 1, 7, 30, 1, native.Bytes(1));
                assignment.RemoveCommLayerInternal();
                Module1.OnClearDevice(callback, 1, 8);

                Assert.Equal(new[] { typeof(TClearDevice), typeof(TCommLayerErrorResponse) }, received.ConvertAll(r => r.GetType()));
                // TClearDevice carries the handle 1 passed to the callback and invoke ID 5.
                Assert.Equal(new uint[] { 1, 5 }, new[] { ((TClearDevice)received[0]).handle, ((TClearDevice)received[0]).invokeId });
                var error = (TCommLayerErrorResponse)received[1];
                Assert.Equal(new object[] { 6u, "10.0.0.3", 0x10u, 30u, (RENNELIX.CommLayer.TService)5, (byte)2, (byte)3, (byte)4, "no resource" },
                    new object[] { error.invokeId, error.IPAddress, error.FDAAddress, error.CommRef, error.Service, error.ErrorClass, error.ErrorCode, error.AdditionalCode, error.AdditionalDescription });
                ((IBLBase*)errorInfo)->Release();
            }
        }

        [Fact]
        public void UploadRegistersItsNotifierAndItsMessager()
        {
            using (var native = new Native())
            {
                var upload = new TUpload();
                var iface = upload.GetUploadInterface();
                var stack = Stack.Hold(iface);
                var events = new List<TUploadEvent>();
                var messages = new List<TCITMessage>();
                upload.Notifier.UploadNotificationEvent += events.Add;
                upload.Messager.MessageEvent += messages.Add;

                // Upload registers two listeners: index 0 is its upload callback, and index 1 is
                // the message callback feeding Messager.
                Module1.OnUploadStart((TUploadCBImpl*)stack.Listeners[0]);
                Module1.OnInformation((TIBLErrorImpl*)stack.Listeners[1], 4, native.Str("UP"), native.Str("uploading"));

                Assert.Equal(2, stack.Listeners.Count);
                Assert.Equal(UploadEventType.UploadStarted, Assert.Single(events).Type);
                Assert.Equal("uploading", Assert.Single(messages).Description);
                upload.Dispose();
                Stack.AssertLetGo(stack, iface);
            }
        }

        [Fact]
        public void DownloadHandsOptionsAndRetriesToTheLoader()
        {
            using (var native = new Native())
            {
                var download = new TDownload();
                var iface = download.GetLoaderInterface();
                var stack = Stack.Hold<DeviceLoader>(iface);
                var received = new List<object>();
                var messages = new List<TCITMessage>();
                download.pDownload.MessageEvent += n => received.Add(n);
                download.Messager.MessageEvent += messages.Add;

                // Options 5 and ConnectRetries 3 show up on the loader as Option and Retries.
                download.Options = (DLD_OPTIONS)5;
                download.ConnectRetries = 3;
                Module1.OnDownloadStart((TIBLDownloadCallback*)stack.Listeners[0]);
                Module1.OnInformation((TIBLErrorImpl*)stack.Listeners[1], 4, native.Str("DL"), native.Str("downloading"));

                Assert.Equal(new uint[] { 5, 3 }, new[] { stack.Option, stack.Retries });
                Assert.IsType<TDownloadStart>(Assert.Single(received));
                Assert.Equal("downloading", Assert.Single(messages).Description);
                download.Dispose();
                Stack.AssertLetGo(stack, iface);
            }
        }

        [Fact]
        public void SoftwareDownloadRegistersItsNotifierAndItsMessager()
        {
            using (var native = new Native())
            {
                var softwareDownload = new TSoftwareDownload();
                var iface = softwareDownload.GetSoftwareDownloadInterface();
                var stack = Stack.Hold(iface);
                var received = new List<CNotifier>();
                var messages = new List<TCITMessage>();
                softwareDownload.pSoftwareDownload.MessageEvent += received.Add;
                softwareDownload.Messager.MessageEvent += messages.Add;

                // As with upload, listener 0 is the software-download callback and listener 1 the
                // message callback, so the OnError text reaches Messager.
                Module1.OnSoftwareDownloadComplete((TIBLSoftwareDownloadCallback*)stack.Listeners[0], 1, 0, 0, 0, 0);
                Module1.OnError((TIBLErrorImpl*)stack.Listeners[1], 5, native.Str("SWDL"), native.Str("no domain"));

                Assert.IsType<TOnSoftwareDownloadComplete>(Assert.Single(received));
                Assert.Equal("no domain", Assert.Single(messages).Description);
                softwareDownload.Dispose();
                Stack.AssertLetGo(stack, iface);
            }
        }

        [Fact]
        public void DDImportRegistersItsMessager()
        {
            using (var native = new Native())
            {
                var import = new TDDImport();
                var iface = import.GetCFFInterface();
                var stack = Stack.Hold(iface);
                var messages = new List<TCITMessage>();
                import.Messager.MessageEvent += messages.Add;

                // DD import registers a single message callback, and a warning call becomes a
                // message in the warning category.
                Module1.OnWarning((TIBLErrorImpl*)Assert.Single(stack.Listeners), 3, native.Str("CFF"), native.Str("old revision"));

                Assert.Equal(TCITMessageCategory.warning, Assert.Single(messages).Category);
                import.Dispose();
                Stack.AssertLetGo(stack, iface);
            }
        }
    }
}
