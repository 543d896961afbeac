/*
 * Declares the managed signatures for the native stack's callback slots and groups one delegate of
 * each kind in a single object. TCITCommunication fills every field, keeps the object alive
 * through a GC root and turns each delegate into a function pointer. Each signature here must
 * therefore match its native callback parameter for parameter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace RENNELIX.CommLayer {
    /// <summary>
    /// Plain holder with public fields; only the whole object is rooted, and that root keeps each
    /// delegate it references alive.
    /// </summary>
    unsafe internal class TCommLayerDelegates
    {
        /// <summary>
        /// The only callback here that returns a value: it writes the handle into the caller's slot
        /// and returns a status, which TCITCommunication sets to 0 on success.
        /// </summary>
        unsafe
            public delegate UInt32 TGetHandleDelegate(UInt32* phCLHandle);
        
        public delegate void TOnAssignDeviceDelegate(UInt32 handle,
            UInt32 invokeId,
            UInt16 maxDeviceIndex,
            UInt32 repeatTime);
        
        public delegate void TOnClearDeviceDelegate(UInt32 handle,
            UInt32 invokeId);
        
        /// <summary>
        /// TCITCommunication reads abortDetail as at most 16 bytes, so the native buffer need not
        /// be zero-terminated when full.
        /// </summary>
        unsafe
            public delegate void TOnConnectionLostDelegate(UInt32 handle,
            UInt32 invokeId,
            UInt32 commRef,
            sbyte* abortDetail,
            Byte abortIdentifier,
            Byte reasonCode);
        
        /// <summary>
        /// Same parameter list as TOnIdentifyDelegate. deviceId and pdTag point at fixed 32-byte
        /// fields. entries holds numberOfEntries 32-bit values or, when the upper half of
        /// fdaAddress is nonzero, twice that many 16-bit values.
        /// </summary>
        unsafe
            public delegate void TOnDeviceAnnunciationDelegate(UInt32 handle,
            [In()] sbyte* ipAddress,
            UInt32 fdaAddress,
            UInt32 invokeId,
            Byte state,
            Byte deviceType,
            Byte deviceRedundancyState,
            Byte duplicateDetectionState,
            UInt16 deviceIndex,
            UInt16 maxDeviceIndex,
            [In()] sbyte* opIPAddress,
            [In()] Byte* deviceId,
            [In()] Byte* pdTag,
            UInt32 hseRepeatTime,
            UInt16 lanRedundancyPort,
            UInt32 annunciationVersionNumber,
            UInt32 hseDeviceVersionNumber,
            UInt32 numberOfEntries,
            [In()] UInt32* entries);
        
        public delegate void TOnDownloadDelegate(UInt32 handle,
            UInt32 invokeId,
            UInt32 commRef,
            Byte finalResult);
        
        /// <summary>
        /// service and errorInfo keep their native types; the handler converts them to TService and
        /// Common.TErrorInfo.
        /// </summary>
        unsafe
            public delegate void TOnErrorDelegate(UInt32 handle,
            [In()] sbyte* ipAddress,
            UInt32 fdaAddress,
            UInt32 invokeId,
            UInt32 commRef,
            CL_SERVICE service,
            IBLFFErrorInfo* errorInfo);
        
        unsafe
            public delegate void TOnFmsIdentifyDelegate(UInt32 handle,
            UInt32 commRef,
            UInt32 invokeId,
            [In()] sbyte* vendorName,
            [In()] sbyte* modelName,
            [In()] sbyte* revision);
        
        unsafe
            public delegate void TOnFmsStatusDelegate(UInt32 handle,
            UInt32 commRef,
            UInt32 invokeId,
            byte logicalStatus,
            byte physicalStatus,
            [In()] sbyte* detail,
            UInt32 detailLength);
        
        /// <summary>
        /// data points at dataLength bytes; moreFollows is a byte that the handler treats as true
        /// when nonzero.
        /// </summary>
        unsafe
            public delegate void TOnGetOdDelegate(UInt32 handle,
            UInt32 invokeId,
            UInt32 commRef,
            Byte moreFollows,
            Byte numberOfObjectDescr,
            UInt32 dataLength,
            Byte* data);
        
        unsafe
            public delegate void TOnIdentifyDelegate(UInt32 handle,
            [In()] sbyte* ipAddress,
            UInt32 fdaAddress,
            UInt32 invokeId,
            Byte state,
            Byte deviceType,
            Byte deviceRedundancyState,
            Byte duplicateDetectionState,
            UInt16 deviceIndex,
            UInt16 maxDeviceIndex,
            [In()] sbyte* opIPAddress,
            [In()] Byte* deviceId,
            [In()] Byte* pdTag,
            UInt32 hseRepeatTime,
            UInt16 lanRedundancyPort,
            UInt32 annunciationVersionNumber,
            UInt32 hseDeviceVersionNumber,
            UInt32 numberOfEntries,
            [In()] UInt32* entries);
        
        public delegate void TOnOpenConnectionDelegate(UInt32 handle,
            UInt32 invokeId,
            UInt32 commRef,
            Int16 versionOdCalled,
            UInt16 profileNumberCalled);
        
        /// <summary>
        /// Unlike TOnReadDelegate, commRef comes before invokeId here and in the physical-write and
        /// FMS callbacks. The handler signatures must keep that order or the two values arrive
        /// swapped.
        /// </summary>
        unsafe
            public delegate void TOnPhysicalReadDelegate(UInt32 handle,
            UInt32 commRef,
            UInt32 invokeId,
            UInt32 dataLength,
            Byte* data);
        
        public delegate void TOnPhysicalWriteDelegate(UInt32 handle,
            UInt32 commRef,
            UInt32 invokeId);

        unsafe
            public delegate void TOnReadDelegate(UInt32 handle,
            UInt32 invokeId,
            UInt32 commRef,
            UInt32 dataLength,
            Byte* data);
        
        /// <summary>
        /// address1 and address2 are native objects, converted through
        /// Common.TCLAddressSpec.FromNative.
        /// </summary>
        unsafe
            public delegate void TOnRedundantDevicesDelegate(UInt32 handle,
            UInt32 invokeId,
            UInt16 status,
            IBLBase* address1,
            IBLBase* address2);
        
        /// <summary>
        /// selectors points at numberOfSelectors 16-bit values; queryType is mapped to TQueryType
        /// by number.
        /// </summary>
        unsafe
            public delegate void TOnTagReplyDelegate(UInt32 handle,
            [In()] sbyte* ipAddress,
            UInt32 fdaAddress,
            UInt32 invokeId,
            CL_QUERY_TYPE queryType,
            Byte h1NodeAddress,
            UInt16 linkId,
            UInt32 vfdReference,
            UInt32 indexOfQueriedObject,
            UInt32 odVersion,
            [In()] Byte* deviceId,
            [In()] Byte* pdTag,
            Byte duplicateDetectionState,
            UInt16 numberOfSelectors,
            [In()] UInt16* selectors);
        
        public delegate void TOnWriteDelegate(UInt32 handle,
            UInt32 invokeId,
            UInt32 commRef);
        
        /// <summary>
        /// The field order matches the constructor's assignments, but the slot offsets are written
        /// explicitly there, so moving a field here does not move its slot.
        /// </summary>
        public TOnAssignDeviceDelegate OnAssignDevice;
        public TOnClearDeviceDelegate OnClearDevice;
        public TOnOpenConnectionDelegate OnOpenConnection;
        public TOnConnectionLostDelegate OnConnectionLost;
        public TOnReadDelegate OnRead;
        public TOnWriteDelegate OnWrite;
        public TOnDownloadDelegate OnDownload;
        public TOnGetOdDelegate OnGetOd;
        public TOnDeviceAnnunciationDelegate OnDeviceAnnunciation;
        public TOnIdentifyDelegate OnIdentify;
        public TOnTagReplyDelegate OnTagReply;
        public TOnErrorDelegate OnError;
        public TOnFmsIdentifyDelegate OnFmsIdentify;
        public TOnFmsStatusDelegate OnFmsStatus;
        public TOnPhysicalReadDelegate OnPhysicalRead;
        public TOnPhysicalWriteDelegate OnPhysicalWrite;
        public TGetHandleDelegate GetHandle;
        public TOnRedundantDevicesDelegate OnRedundantDevices;
    }
}
