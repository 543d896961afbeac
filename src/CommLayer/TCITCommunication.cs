/*
 * Turns callbacks from the native communication stack into managed notifications. The constructor
 * builds a native callback object whose function slots point at the protected Handle methods. When
 * the stack calls a slot, the handler copies the native arguments (zero-terminated strings, fixed
 * 32-byte fields, packed entry arrays, data pointers) into a response object. It hands that object
 * to Notify as a CNotififier, and Notify invokes the MessageEvent subscribers synchronously on the
 * calling thread. HandleGetHandle answers the stack's query with the value stored in Handle.
 * GetBase exposes the native object until Dispose frees it; after that GetBase throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using RENNELIX;
using a;

namespace RENNELIX.CommLayer {
    
    /// <summary>
    /// Carries the handle, invoke id and communication reference shared by every notification
    /// passed to Notify. The response objects built by the handlers are handed over as this type,
    /// and the values are only readable through the properties.
    /// </summary>
    unsafe public class CNotififier
    {
        
        public CNotififier(UInt32 handle,
            uint invokeId,
            uint commRef)
        {
            _handle = handle;
            _invokeId = invokeId;
            _commRef = commRef;
        }
        
        /// <summary>
        /// For notifications without a communication reference; CommRef then reads 0.
        /// </summary>
        public CNotififier(UInt32 handle,
            uint invokeId)
        {
            _handle = handle;
            _invokeId = invokeId;
            _commRef = 0;
        }
        
        public UInt32 handle
        {
            get
            {
                return _handle;
            }
        }
        
        public uint invokeId
        {
            get
            {
                return _invokeId;
            }
        }
        
        public uint CommRef
        {
            get
            {
                return _commRef;
            }
        }
        
        /// <summary>
        /// Protected so derived response types can read them; in the code shown they are assigned
        /// only by the two constructors.
        /// </summary>
        protected UInt32 _handle;
        protected uint _invokeId;
        protected uint _commRef;
    }
    
    unsafe public partial class TCITCommunication : IDisposable
    {
        
        /// <summary>
        /// Creates the native communication callback object that the stack reports through: one
        /// slot per TCommLayerDelegates field, each calling the Handle method of its name, and its
        /// GC root keeps their delegates. The handle starts at 0 until Handle is set.
        /// </summary>
        public TCITCommunication()
        {
            // This object is kept alive through the GC root set below, not through a field.
            // Without that root the garbage collector could collect these delegates while native
            // code still holds the function pointers made from them, and a later callback would
            // land in collected code.
            TCommLayerDelegates delegates = new TCommLayerDelegates();
            delegates.OnAssignDevice = new TCommLayerDelegates.TOnAssignDeviceDelegate(HandleOnAssignDevice);
            delegates.OnClearDevice = new TCommLayerDelegates.TOnClearDeviceDelegate(HandleOnClearDevice);
            delegates.OnOpenConnection = new TCommLayerDelegates.TOnOpenConnectionDelegate(HandleOnOpenConnection);
            delegates.OnConnectionLost = new TCommLayerDelegates.TOnConnectionLostDelegate(HandleOnConnectionLost);
            delegates.OnRead = new TCommLayerDelegates.TOnReadDelegate(HandleOnRead);
            delegates.OnWrite = new TCommLayerDelegates.TOnWriteDelegate(HandleOnWrite);
            delegates.OnDownload = new TCommLayerDelegates.TOnDownloadDelegate(HandleOnDownload);
            delegates.OnGetOd = new TCommLayerDelegates.TOnGetOdDelegate(HandleOnGetOd);
            delegates.OnDeviceAnnunciation = new TCommLayerDelegates.TOnDeviceAnnunciationDelegate(HandleOnDeviceAnnunciation);
            delegates.OnIdentify = new TCommLayerDelegates.TOnIdentifyDelegate(HandleOnIdentify);
            delegates.OnTagReply = new TCommLayerDelegates.TOnTagReplyDelegate(HandleOnTagReply);
            delegates.OnError = new TCommLayerDelegates.TOnErrorDelegate(HandleOnError);
            delegates.OnFmsIdentify = new TCommLayerDelegates.TOnFmsIdentifyDelegate(HandleOnFmsIdentify);
            delegates.OnFmsStatus = new TCommLayerDelegates.TOnFmsStatusDelegate(HandleOnFmsStatus);
            delegates.OnPhysicalRead = new TCommLayerDelegates.TOnPhysicalReadDelegate(HandleOnPhysicalRead);
            delegates.OnPhysicalWrite = new TCommLayerDelegates.TOnPhysicalWriteDelegate(HandleOnPhysicalWrite);
            delegates.GetHandle = new TCommLayerDelegates.TGetHandleDelegate(HandleGetHandle);
            delegates.OnRedundantDevices = new TCommLayerDelegates.TOnRedundantDevicesDelegate(HandleOnRedundantDevices);
            // The block is 84 scaled units. It holds three header slots at offsets 0, 4 and 8 (a
            // pointer-sized zero, an int set to 1, the GC root), then 18 function slots at offsets
            // 12 through 80, one per TCommLayerDelegates field: (3 + 18) × 4 = 84. Every offset is
            // multiplied by Module1.PointerScale, and native code reads the slots by position, so
            // their order and offsets must stay as written.
            _iblCommLayerCBImpl = (TCommLayerCBImpl*)Module1.@new((nuint)(84 * Module1.PointerScale));
            *(nint*)_iblCommLayerCBImpl = 0;
            *(int*)((nint)_iblCommLayerCBImpl + 4 * Module1.PointerScale) = 1;
            // The GC root lives inside the native block at offset 8, so it must be created before
            // GcRootSet stores the delegates in it, and freed before the block is deleted.
            Module1.GcRootCreate((CommLayerDelegatesGcRoot*)((nint)_iblCommLayerCBImpl + 8 * Module1.PointerScale));
            Module1.GcRootSet((CommLayerDelegatesGcRoot*)((nint)_iblCommLayerCBImpl + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblCommLayerCBImpl + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnAssignDevice);
            *(nint*)((nint)_iblCommLayerCBImpl + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnClearDevice);
            *(nint*)((nint)_iblCommLayerCBImpl + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnOpenConnection);
            *(nint*)((nint)_iblCommLayerCBImpl + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnConnectionLost);
            *(nint*)((nint)_iblCommLayerCBImpl + 28 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnRead);
            *(nint*)((nint)_iblCommLayerCBImpl + 32 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnWrite);
            *(nint*)((nint)_iblCommLayerCBImpl + 36 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDownload);
            *(nint*)((nint)_iblCommLayerCBImpl + 40 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnGetOd);
            *(nint*)((nint)_iblCommLayerCBImpl + 44 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDeviceAnnunciation);
            *(nint*)((nint)_iblCommLayerCBImpl + 48 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnIdentify);
            *(nint*)((nint)_iblCommLayerCBImpl + 52 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnTagReply);
            *(nint*)((nint)_iblCommLayerCBImpl + 56 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnError);
            *(nint*)((nint)_iblCommLayerCBImpl + 60 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnFmsIdentify);
            *(nint*)((nint)_iblCommLayerCBImpl + 64 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnFmsStatus);
            *(nint*)((nint)_iblCommLayerCBImpl + 68 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnPhysicalRead);
            *(nint*)((nint)_iblCommLayerCBImpl + 72 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnPhysicalWrite);
            *(nint*)((nint)_iblCommLayerCBImpl + 76 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.GetHandle);
            *(nint*)((nint)_iblCommLayerCBImpl + 80 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnRedundantDevices);
        }
        
        private void ReleaseResources()
        {
            ReleaseUnmanagedResources();
        }
        
        /// <summary>
        /// Releases the native communication callback object once: clears its slots, frees its GC
        /// root and deletes it. A second call does nothing.
        /// </summary>
        private void ReleaseUnmanagedResources()
        {
            if (_iblCommLayerCBImpl != null) {
                // Order matters: the slots are reset first, then the GC root at offset 8 is freed
                // while the block still exists, and only then is the block deleted. Freeing the
                // root after delete would touch released memory.
                Module1.Reset(_iblCommLayerCBImpl);
                Module1.GcRootFree((CommLayerDelegatesGcRoot*)((nint)_iblCommLayerCBImpl + 8 * Module1.PointerScale));
                Module1.delete(_iblCommLayerCBImpl);
                // Nulling the pointer makes a repeated release a no-op and makes GetBase throw
                // TAPIException from then on.
                _iblCommLayerCBImpl = null;
            }
        }
        
        /// <summary>
        /// Multicast list behind MessageEvent; it is changed only inside the synchronized add and
        /// remove accessors.
        /// </summary>
        private TCITCommunicationHandler _event;
        
        /// <summary>
        /// Points to the native communication callback implementation.
        /// </summary>
        private TCommLayerCBImpl* _iblCommLayerCBImpl;
        
        /// <summary>
        /// Value that HandleGetHandle writes back to the stack; it is read and written without
        /// locking.
        /// </summary>
        protected UInt32 _handle;
        
        /// <summary>
        /// Returns the IBLBase view of the callback object for handing to the stack. Throws
        /// TAPIException with TAPIError.InvalidPointer once the object has been released.
        /// </summary>
        public IBLBase* GetBase()
        {
            if (_iblCommLayerCBImpl == null) {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            return Module1.GetBase(_iblCommLayerCBImpl);
        }
        
        /// <summary>
        /// Runs every subscriber synchronously on the caller's thread. The Handle methods call it
        /// from inside native callbacks, so the callback does not return to the stack until all
        /// subscribers have finished.
        /// </summary>
        public void Notify(CNotififier response)
        {
            raise_MessageEvent(response);
        }
        
        public uint Handle
        {
            get
            {
                return _handle;
            }
            set
            {
                _handle = value;
            }
        }
        
        /// <summary>
        /// MethodImplOptions.Synchronized locks on this instance, so concurrent add and remove
        /// calls do not lose each other's changes to _event.
        /// </summary>
        public event TCITCommunicationHandler MessageEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _event = (TCITCommunicationHandler) Delegate.Combine(_event, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _event = (TCITCommunicationHandler) Delegate.Remove(_event, value);
            }
        }
        [SpecialName()]
        unsafe protected void raise_MessageEvent(CNotififier value0)
        {
            // Reading _event once into a local means a subscriber removed on another thread
            // between the null check and the call cannot cause a null call. A handler removed
            // after the read may still run once.
            TCITCommunicationHandler eh = _event;
            if (eh != null) {
                eh(value0);
            }
        }
        
        /// <summary>
        /// Raises no notification; the assign-device callback ends here unless a derived class
        /// overrides it.
        /// </summary>
        virtual protected void HandleOnAssignDevice(UInt32 handle,
            uint invokeId,
            UInt16 maxDeviceIndex,
            uint repeatTime)
        {
        }
        
        virtual protected void HandleOnClearDevice(UInt32 handle,
            uint invokeId)
        {
            TAssignmentClearDevice _response = null;
            // Each handler follows this pattern: build the response, call Notify, and swallow any
            // exception, including one thrown by a MessageEvent subscriber. Nothing propagates
            // back into the native caller; the notification is simply dropped.
            try {
                _response = new TAssignmentClearDevice(handle, invokeId);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        virtual protected void HandleOnOpenConnection(UInt32 handle,
            uint invokeId,
            uint commRef,
            short versionOdCalled,
            UInt16 profileNumberCalled)
        {
            TOpenConnectionResponse _response = null;
            try {
                _response = new TOpenConnectionResponse(handle, invokeId, commRef, versionOdCalled, profileNumberCalled);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleOnConnectionLost(UInt32 handle,
            uint invokeId,
            uint commRef,
            [In()] sbyte* abortDetail,
            byte abortIdentifier,
            byte reasonCode)
        {
            uint length;
            String _abortDetail;

            TConnectionLostResponse _response = null;
            
            try {
                length = 0;
                // Stops at the first zero byte or after 16 bytes, whichever comes first, so
                // abortDetail need not be zero-terminated when all 16 bytes are used. For bytes
                // "AB" followed by zero, length becomes 2 and the detail string is "AB".
                while (length < 16 && abortDetail[length] != 0) {
                    length += 1;
                }
                _abortDetail = new String(abortDetail, 0, ((int)(length)));
                _response = new TConnectionLostResponse(handle, invokeId, commRef, _abortDetail, abortIdentifier, reasonCode);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleOnRead(UInt32 handle,
            uint invokeId,
            uint commRef,
            uint dataLength,
            [In()] byte* data)
        {
            TReadResponse _response = null;
            TDataBuffer _data = null;
            try {
                _data = new TDataBuffer(((IntPtr)(data)), dataLength);
                _response = new TReadResponse(handle, invokeId, commRef, _data);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        virtual protected void HandleOnWrite(UInt32 handle,
            uint invokeId,
            uint commRef)
        {
            TWriteResponse _response = null;
            try {
                _response = new TWriteResponse(handle, invokeId, commRef);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        virtual protected void HandleOnDownload(UInt32 handle,
            uint invokeId,
            uint commRef,
            byte finalResult)
        {
            TDownloadResponse _response = null;
            try {
                _response = new TDownloadResponse(handle, invokeId, commRef, finalResult);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleOnGetOd(UInt32 handle,
            uint invokeId,
            uint commRef,
            byte moreFollows,
            byte numberOfObjectDescr,
            uint dataLength,
            [In()] byte* data)
        {
            TGetODResponse _response = null;

            TDataBuffer _data = null;
            
            try {
                _data = new TDataBuffer(((IntPtr)(data)), dataLength);
                // Any nonzero moreFollows byte becomes true; numberOfObjectDescr and the data
                // buffer are passed through unchanged.
                _response = new TGetODResponse(handle, invokeId, commRef, moreFollows != 0, numberOfObjectDescr, _data);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// Handles device annunciations with the same decoding as HandleOnIdentify and raises the
        /// same TIdentifyResponse type, so subscribers cannot tell the two callbacks apart by type.
        /// </summary>
        unsafe virtual protected void HandleOnDeviceAnnunciation(UInt32 handle,
            [In()] sbyte* ipAddress,
            UInt32 fdaAddress,
            uint invokeId,
            byte state,
            byte deviceType,
            byte deviceRedundancyState,
            byte duplicateDetectionState,
            UInt16 deviceIndex,
            UInt16 maxDeviceIndex,
            [In()] sbyte* opIPAddress,
            [In()] byte* deviceId,
            [In()] byte* pdTag,
            uint hseRepeatTime,
            UInt16 lanRedundancyPort,
            uint annunciationVersionNumber,
            uint hseDeviceVersionNumber,
            uint numberOfEntries,
            [In()] UInt32* entries)
        {
            UInt32 i;
            String _ipAddress = null;

            String _deviceId = null;

            String _PdTag = null;

            String _opIPAddress;

            byte _c1;
            byte _c2;

            UInt16 _addr;

            List<TIdentifyResponseEntry> _entries = null;

            TIdentifyResponseEntry _itr = null;

            TIdentifyResponse _response = null;
            
            try {
                // ipAddress and opIPAddress are zero-terminated strings, each read up to its
                // terminator.
                _ipAddress = new String(ipAddress);
                _opIPAddress = new String(opIPAddress);
                // deviceId and pdTag are fixed 32-byte fields: exactly 32 bytes are read whatever
                // they contain, then trailing white space is trimmed.
                _deviceId = new String(((sbyte*)(deviceId)), 0, 32);
                _deviceId = _deviceId.TrimEnd();
                _PdTag = new String(((sbyte*)(pdTag)), 0, 32);
                _PdTag = _PdTag.TrimEnd();
                _entries = new List<TIdentifyResponseEntry>();
                // A nonzero upper half of fdaAddress switches the entries to a packed 16-bit form.
                // The array is then read as twice as many UInt16 values, each supplying its own
                // two bytes, while the address comes from fdaAddress. Example: fdaAddress
                // 0x00120000 with numberOfEntries 2 reads four UInt16 values, and one of 0x0305
                // gives an entry with address 0x0012, first byte 0x03 and second byte 0x05.
                if ((fdaAddress & 0xFFFF0000) != 0) {
                    numberOfEntries *= 2;
                }
                for (i = 0; i < numberOfEntries; i += 1) {
                    if ((fdaAddress & 0xFFFF0000) != 0) {
                        _addr = ((UInt16)((fdaAddress >> 16) & 0xFFFF));
                        _c1 = ((byte)((((UInt16*)entries)[i] >> 8) & 0xFF));
                        _c2 = ((byte)(((UInt16*)entries)[i] & 0xFF));
                        // In the 16-bit form a value whose high byte is zero adds no entry, so the
                        // list can be shorter than the doubled count.
                        if (_c1 == 0) {
                            continue;
                        }
                    }
                    else {
                        // In the 32-bit form each entry carries its own address: 0x00200307 gives
                        // address 0x0020, first byte 0x03 and second byte 0x07. No entry is
                        // skipped in this form.
                        _addr = ((UInt16)((((entries[i])) >> 16) & 0xFFFF));
                        _c1 = ((byte)((((entries[i])) >> 8) & 0xFF));
                        _c2 = ((byte)((entries[i]) & 0xFF));
                    }
                    _itr = new TIdentifyResponseEntry(handle, invokeId, _addr, _c1, _c2);
                    _entries.Add(_itr);
                }
                _response = new TIdentifyResponse(handle, invokeId, _ipAddress, fdaAddress, state, deviceType, deviceRedundancyState, duplicateDetectionState, deviceIndex, maxDeviceIndex, _opIPAddress, _deviceId, _PdTag, hseRepeatTime, lanRedundancyPort, annunciationVersionNumber, hseDeviceVersionNumber, _entries);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// Decodes its arguments exactly as HandleOnDeviceAnnunciation does. A change to the string
        /// or entry decoding in one should be made in the other so that both keep producing the
        /// same TIdentifyResponse.
        /// </summary>
        unsafe virtual protected void HandleOnIdentify(UInt32 handle,
            [In()] sbyte* ipAddress,
            UInt32 fdaAddress,
            uint invokeId,
            byte state,
            byte deviceType,
            byte deviceRedundancyState,
            byte duplicateDetectionState,
            UInt16 deviceIndex,
            UInt16 maxDeviceIndex,
            [In()] sbyte* opIPAddress,
            [In()] byte* deviceId,
            [In()] byte* pdTag,
            uint hseRepeatTime,
            UInt16 lanRedundancyPort,
            uint annunciationVersionNumber,
            uint hseDeviceVersionNumber,
            uint numberOfEntries,
            [In()] UInt32* entries)
        {
            UInt32 i;

            String _ipAddress = null;

            String _deviceId = null;

            String _pdTag = null;

            String _opIPAddress;

            byte _c1;
            byte _c2;

            UInt16 _addr;

            List<TIdentifyResponseEntry> _entries = null;

            TIdentifyResponseEntry _itr = null;

            TIdentifyResponse _response = null;
            
            try {
                _ipAddress = new String(ipAddress);
                _opIPAddress = new String(opIPAddress);
                _deviceId = new String(((sbyte*)(deviceId)), 0, 32);
                _deviceId = _deviceId.TrimEnd();
                _pdTag = new String(((sbyte*)(pdTag)), 0, 32);
                _pdTag = _pdTag.TrimEnd();
                _entries = new List<TIdentifyResponseEntry>();
                if ((fdaAddress & 0xFFFF0000) != 0) {
                    numberOfEntries *= 2;
                }
                for (i = 0; i < numberOfEntries; i += 1) {
                    if ((fdaAddress & 0xFFFF0000) != 0) {
                        _addr = ((UInt16)((fdaAddress >> 16) & 0xFFFF));
                        _c1 = ((byte)((((UInt16*)entries)[i] >> 8) & 0xFF));
                        _c2 = ((byte)(((UInt16*)entries)[i] & 0xFF));
                        if (_c1 == 0) {
                            continue;
                        }
                    }
                    else {
                        _addr = ((UInt16)((((entries[i])) >> 16) & 0xFFFF));
                        _c1 = ((byte)((((entries[i])) >> 8) & 0xFF));
                        _c2 = ((byte)((entries[i]) & 0xFF));
                    }
                    _itr = new TIdentifyResponseEntry(handle, invokeId, _addr, _c1, _c2);
                    _entries.Add(_itr);
                }
                _response = new TIdentifyResponse(handle, invokeId, _ipAddress, fdaAddress, state, deviceType, deviceRedundancyState, duplicateDetectionState, deviceIndex, maxDeviceIndex, _opIPAddress, _deviceId, _pdTag, hseRepeatTime, lanRedundancyPort, annunciationVersionNumber, hseDeviceVersionNumber, _entries);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleOnTagReply(UInt32 handle,
            [In()] sbyte* ipAddress,
            UInt32 fdaAddress,
            uint invokeId,
            CL_QUERY_TYPE queryType,
            byte h1NodeAddress,
            UInt16 linkId,
            uint vfdReference,
            uint indexOfQueriedObject,
            uint odVersion,
            [In()] byte* deviceId,
            [In()] byte* pdTag,
            byte duplicateDetectionState,
            UInt16 numberOfSelectors,
            [In()] UInt16* selectors)
        {
            UInt16 i;

            String _ipAddress = null;

            String _deviceId = null;

            String _pdTag = null;

            List<UInt16> _selectors = null;

            TTagReplyResponse _response = null;
            
            try {
                _ipAddress = new String(ipAddress);
                _deviceId = new String(((sbyte*)(deviceId)), 0, 32);
                _deviceId = _deviceId.TrimEnd();
                _pdTag = new String(((sbyte*)(pdTag)), 0, 32);
                _pdTag = _pdTag.TrimEnd();
                _selectors = new List<UInt16>();
                // Copies numberOfSelectors 16-bit values in order; a count of 0 gives an empty
                // list and selectors is not read.
                for (i = 0; i < numberOfSelectors; i += 1) {
                    _selectors.Add(selectors[i]);
                }
                // queryType is cast straight to TQueryType, so each native value maps to the
                // TQueryType member with the same number.
                _response = new TTagReplyResponse(handle, invokeId, _ipAddress, fdaAddress, ((TQueryType)(queryType)), h1NodeAddress, linkId, vfdReference, indexOfQueriedObject, odVersion, _deviceId, _pdTag, duplicateDetectionState, _selectors);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleOnFmsIdentify(UInt32 handle,
            uint commRef,
            uint invokeId,
            [In()] sbyte* vendorName,
            [In()] sbyte* modelName,
            [In()] sbyte* revision)
        {
            String _vendorName = null;

            String _modelName = null;

            String _Revision = null;
            TFMSIdentifyResponse _response = null;
            try {
                // The three names are zero-terminated strings, each read up to its terminator.
                _vendorName = new String(vendorName);
                _modelName = new String(modelName);
                _Revision = new String(revision);
                _response = new TFMSIdentifyResponse(handle, invokeId, commRef, _vendorName, _modelName, _Revision);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleOnFmsStatus(UInt32 handle,
            uint commRef,
            uint invokeId,
            byte logicalStatus,
            byte physicalStatus,
            [In()] sbyte* detail,
            uint detailLength)
        {
            TFMSStatusResponse _response = null;
            
            TDataBuffer _detail = null;
            
            try {
                // The detail is passed on as a raw buffer of detailLength bytes, not decoded as
                // text, even though it arrives as an sbyte pointer.
                _detail = new TDataBuffer(((IntPtr)(detail)), detailLength);
                _response = new TFMSStatusResponse(handle, invokeId, commRef, logicalStatus, physicalStatus, _detail);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        unsafe virtual protected void HandleOnPhysicalRead(UInt32 handle,
            uint commRef,
            uint invokeId,
            uint dataLength,
            [In()] byte* data)
        {
            TPhysicalReadResponse _response = null;
            
            TDataBuffer _data = null;
            
            try {
                _data = new TDataBuffer(((IntPtr)(data)), dataLength);
                _response = new TPhysicalReadResponse(handle, invokeId, commRef, _data);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        virtual protected void HandleOnPhysicalWrite(UInt32 handle,
            uint commRef,
            uint invokeId)
        {
            TPhysicalWriteResponse _response = null;
            try {
                _response = new TPhysicalWriteResponse(handle, invokeId, commRef);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// Decodes the error information of a failed request into a TErrorResponse; the native
        /// service is cast to TService.
        /// </summary>
        unsafe virtual protected void HandleOnError(UInt32 handle,
            [In()] sbyte* ipAddress,
            UInt32 fdaAddress,
            uint invokeId,
            uint commRef,
            CL_SERVICE service,
            IBLFFErrorInfo* errorInfo)
        {
            String _ipAddress = null;

            Common.TErrorInfo _errorInfo = null;

            TErrorResponse _response = null;
            
            try {
                _ipAddress = new String(ipAddress);
                // TErrorInfo reads the native error info; only its class, code, additional code
                // and additional description reach the response.
                _errorInfo = new Common.TErrorInfo(errorInfo);
                _response = new TErrorResponse(handle, invokeId, _ipAddress, fdaAddress, commRef, ((TService)(service)), _errorInfo.ErrorClass, _errorInfo.ErrorCode, _errorInfo.AdditionalCode, _errorInfo.AdditionalDescription);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// The two addresses are CLAddressSpec objects of the stack; a null address gives null.
        /// </summary>
        unsafe virtual protected void HandleOnRedundantDevices(UInt32 handle,
            uint invokeId,
            UInt16 status,
            IBLBase* address1,
            IBLBase* address2)
        {
            Common.TCLAddressSpec _address1 = null;

            Common.TCLAddressSpec _address2 = null;

            TRedundantDevicesResponse _response = null;
            
            try {
                // The two addresses are converted independently, and an exception from either
                // conversion drops the whole notification.
                _address1 = Common.TCLAddressSpec.FromNative(address1);
                _address2 = Common.TCLAddressSpec.FromNative(address2);
                _response = new TRedundantDevicesResponse(handle, invokeId, status, _address1, _address2);
                Notify(_response);
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// Writes _handle into the slot the stack passes and returns 0. If the write throws, 11 is
        /// returned instead.
        /// </summary>
        unsafe virtual protected UInt32 HandleGetHandle(UInt32* phCLHandle)
        {
            UInt32 _retVal;
            try {
                phCLHandle[0] = _handle;
                _retVal = 0;
            }
            catch (Exception) {
                _retVal = 11;
            }
            return _retVal;
        }
        
        /// <summary>
        /// Both branches end in ReleaseUnmanagedResources, because ReleaseResources has no managed
        /// cleanup of its own; the native object is freed on either path.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                this.ReleaseResources();
            }
            else {
                this.ReleaseUnmanagedResources();
            }
        }
        
        /// <summary>
        /// Also calls GC.SuppressFinalize, so the runtime skips finalization of this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
