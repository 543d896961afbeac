/*
 * Turns the H1 comm layer's native callbacks into managed events. TH1CommLayerNotifier builds a
 * native callback object whose slots hold function pointers to delegates bound to its Handle
 * methods. Each handler reads the raw native arguments (pointers, NUL-terminated strings,
 * enumerators, property interfaces) and builds one TH1CommLayerEvent subclass from them. It then
 * raises H1CommLayerNotificationEvent synchronously, inside the native call. Responses to requests
 * carry a handle and invoke id, and the connection-level ones also carry a comm ref; the
 * connection-lost and live-list responses mark their invoke id invalid. Dispose releases the
 * native object together with the GC root that keeps the delegates reachable.
 */
using System;
using System.Collections.Generic;
using a;

namespace RENNELIX.CommLayerH1
{
    ////////////////////////////////////////////////////////////
    //
    //  TH1CommLayerEvent
    //
    ////////////////////////////////////////////////////////////
	public abstract class TH1CommLayerEvent
	{
        protected UInt16 _handle;
        protected UInt32 _invokeId;
        /// <summary>
        /// Zero means the response carries no connection reference; IsCommRefValid tests exactly
        /// this, and the two-argument constructor stores 0.
        /// </summary>
        protected UInt32 _commRef;

        /// <summary>
        /// Used by responses that belong to an open connection (open, read, write, download, error
        /// and the FMS replies), so CommRef holds the native value.
        /// </summary>
        public TH1CommLayerEvent(UInt16 handle, UInt32 invokeId, UInt32 commRef)
        { _invokeId = invokeId; _handle = handle; _commRef = commRef; }

        /// <summary>
        /// For responses with no connection context; CommRef is then 0 and IsCommRefValid returns
        /// false.
        /// </summary>
        public TH1CommLayerEvent(UInt16 handle, UInt32 invokeId)
        { _invokeId = invokeId; _handle = handle; _commRef = 0; }

        /// <summary>
        /// With the two-argument constructor this is always false, e.g. for
        /// TCloseConnectionResponse, even though that response concerns a connection.
        /// </summary>
        public virtual Boolean IsCommRefValid() { return _commRef != 0; }
        /// <summary>
        /// The base rule treats every invoke id as valid; TConnectionLostResponse and
        /// TLiveListChangedResponse override it to false.
        /// </summary>
        public virtual Boolean IsInvokeIdValid() { return true; }

        /// <summary>
        /// Subscribers switch on this value and then cast the event to the matching subclass to
        /// read its extra properties.
        /// </summary>
        public abstract EnumH1CommLayerResponseType GetResponseType();

        public UInt32 CommRef { get { return _commRef; } }
        public UInt16 Handle { get { return _handle; } }
        /// <summary>
        /// Throws TAPIException(InvalidInvokeId) when IsInvokeIdValid is false, so call
        /// IsInvokeIdValid first on events that may be unsolicited; their stored value is 0 but
        /// can't be read here.
        /// </summary>
        public UInt32 InvokeId { get { if (!IsInvokeIdValid()) throw new TAPIException(TAPIError.InvalidInvokeId);  return _invokeId; } }
	}

	////////////////////////////////////////////////////////////
    //
    //  TAssignDeviceResponse
    //
    ////////////////////////////////////////////////////////////
	public class TAssignDeviceResponse : TH1CommLayerEvent
	{
        public TAssignDeviceResponse(UInt16 handle, UInt32 invokeId) : base(handle, invokeId)
        {}

        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.AssignDevice; }
	}

	////////////////////////////////////////////////////////////
    //
    //  TClearDeviceResponse
    //
    ////////////////////////////////////////////////////////////
	public class TClearDeviceResponse : TH1CommLayerEvent
	{
        public TClearDeviceResponse(UInt16 handle, UInt32 invokeId) : base(handle, invokeId)
        { }

        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.ClearDevice; }
	}

	////////////////////////////////////////////////////////////
    //
    //  TOpenConnectionResponse
    //
    ////////////////////////////////////////////////////////////
	public class TOpenConnectionResponse : TH1CommLayerEvent
	{
        /// <summary>
        /// The only reply built from the open-connection callback; its commRef is the value that
        /// callback received.
        /// </summary>
        public TOpenConnectionResponse(UInt16 handle, UInt32 invokeId, UInt32 commRef)
            : base(handle, invokeId, commRef)
        { }

        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.OpenConnection; }
	}

	////////////////////////////////////////////////////////////
    //
    //  TCloseConnectionResponse
    //
    ////////////////////////////////////////////////////////////
	public class TCloseConnectionResponse : TH1CommLayerEvent
	{
        public TCloseConnectionResponse(UInt16 handle, UInt32 invokeId) : base(handle, invokeId)
        { }

        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.CloseConnection; }
	}
    
    ////////////////////////////////////////////////////////////
    //
    //  TConnectionLostResponse
    //
    ////////////////////////////////////////////////////////////
    public class TConnectionLostResponse : TH1CommLayerEvent 
    {
        /// <summary>
        /// Holds at most 16 characters; HandleOnConnectionLost stops at the first NUL or after 16
        /// bytes.
        /// </summary>
        protected string _abortDetail;
        protected byte _abortIdentifier;
        protected byte _reasonCode;
        /// <summary>
        /// True only when the native flag byte was exactly 0xFF.
        /// </summary>
        protected Boolean _local;

        /// <summary>
        /// No request triggered this event, so invokeId is fixed to 0 and made unreadable through
        /// IsInvokeIdValid.
        /// </summary>
        public TConnectionLostResponse(UInt16 handle, UInt32 commRef, byte abortIdentifier, byte reasonCode, string abortDetail, Boolean local) 
        : base(handle, 0, commRef)
        { _abortDetail = abortDetail; _abortIdentifier = abortIdentifier; _reasonCode = reasonCode; _local = local; }

        /// <summary>
        /// Reading InvokeId on a connection-lost event therefore always throws.
        /// </summary>
        public override Boolean IsInvokeIdValid()
        { return false; }
        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.ConnectionLost; }

        public string AbortDetail { get { return _abortDetail; } }
        public byte AbortIdentifier { get { return _abortIdentifier; } }
        public byte ReasonCode { get { return _reasonCode; } }
        public Boolean Local { get { return _local; } }

    }

    ////////////////////////////////////////////////////////////
    //
    //  TIdentifyResponse
    //
    ////////////////////////////////////////////////////////////
	public class TIdentifyResponse : TH1CommLayerEvent
	{
        /// <summary>
        /// A private copy of the list: the constructor copies its argument and the property returns
        /// another copy, so callers never share this list, though the TDeviceIdentInfo items
        /// themselves are shared.
        /// </summary>
        private List<TDeviceIdentInfo> _identInfoList;

		public TIdentifyResponse(UInt16 handle, UInt32 invokeId, List<TDeviceIdentInfo> identInfoList)
            : base(handle, invokeId)
		{ _identInfoList = new List<TDeviceIdentInfo>(identInfoList); }

		public override EnumH1CommLayerResponseType GetResponseType() 
		{ return EnumH1CommLayerResponseType.Identify; }

        /// <summary>
        /// Each read allocates a new list, so adding or removing items on the result doesn't change
        /// this response; keep the result in a local rather than reading the property in a loop.
        /// </summary>
        public List<TDeviceIdentInfo> IdentInfoList { get { return new List<TDeviceIdentInfo>(_identInfoList); } }
	}

    ////////////////////////////////////////////////////////////
    //
    //  TLiveListChangedResponse
    //
    ////////////////////////////////////////////////////////////
    public class TLiveListChangedResponse : TH1CommLayerEvent 
    {
        protected byte _node;
        protected E_LIVELIST_H1_DEVICE_STATE _state;

        /// <summary>
        /// The handle is read from the live-list properties rather than passed by the callback;
        /// invokeId is fixed to 0.
        /// </summary>
        public TLiveListChangedResponse(UInt16 handle, byte nodeAddress, E_LIVELIST_H1_DEVICE_STATE state)
        : base(handle, 0)
        { _node = nodeAddress; _state = state; }

        /// <summary>
        /// An unsolicited change has no request to match, so InvokeId throws for this type.
        /// </summary>
        public override Boolean IsInvokeIdValid()
        { return false; }
        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.LiveListChanged; }

        public byte NodeAddress { get { return _node; } }
        public E_LIVELIST_H1_DEVICE_STATE DeviceState { get { return _state; } }
    }

    ////////////////////////////////////////////////////////////
    //
    //  TErrorResponse
    //
    ////////////////////////////////////////////////////////////
    public class TErrorResponse : TH1CommLayerEvent 
    {
        protected byte _errorClass;
        protected byte _errorCode;
        protected byte _additionalCode;
        protected string _additionalDescription;

        /// <summary>
        /// HandleOnError fills the four error values from Common.TErrorInfo, built on the native
        /// error info pointer.
        /// </summary>
        public TErrorResponse(UInt16 handle, UInt32 invokeId, UInt32 commRef, byte errorClass, byte errorCode, byte additionalCode, string additionalDescription)
        : base(handle, invokeId, commRef)
        { _errorClass = errorClass; _errorCode = errorCode; _additionalCode = additionalCode; _additionalDescription = additionalDescription; }

        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.Error; }

        public byte ErrorClass { get { return _errorClass; } }
        public byte ErrorCode { get { return _errorCode; } }
        public byte AdditionalCode { get { return _additionalCode; } }
        public string AdditionalDescription { get { return _additionalDescription; } }
    }

	////////////////////////////////////////////////////////////
    //
    //  TReadResponse
    //
    ////////////////////////////////////////////////////////////
	public class TReadResponse : TH1CommLayerEvent
	{
		/// <summary>
		/// Wraps the dataLength bytes at the pointer the read callback received.
		/// </summary>
		protected TDataBuffer _data;

        public TReadResponse(UInt16 handle, UInt32 invokeId, UInt32 commRef, TDataBuffer data) 
        : base(handle, invokeId, commRef)
        { _data = data; }
    
        public TDataBuffer Data { get { return _data; } }
        
        public override EnumH1CommLayerResponseType GetResponseType() 
        { return EnumH1CommLayerResponseType.Read; }
	}

	////////////////////////////////////////////////////////////
    //
    //  TWriteResponse
    //
    ////////////////////////////////////////////////////////////
	public class TWriteResponse : TH1CommLayerEvent
	{
		public TWriteResponse(UInt16 handle, UInt32 invokeId, UInt32 commRef) : base(handle, invokeId, commRef)
        {}

        public override EnumH1CommLayerResponseType GetResponseType() 
		{ return EnumH1CommLayerResponseType.Write; }
	}

	////////////////////////////////////////////////////////////
    //
    //  TDownloadResponse
    //
    ////////////////////////////////////////////////////////////
	public class TDownloadResponse : TH1CommLayerEvent
	{
        protected Boolean _finalResult;
        
        /// <summary>
        /// The native layer reports the result as a byte; only its zero or non-zero state is kept.
        /// </summary>
        public TDownloadResponse(UInt16 handle, UInt32 invokeId, UInt32 commRef, byte finalResult)
        : base(handle, invokeId, commRef)
        {
            // Any non-zero byte counts as true: 0 gives false, while 1 and 0xFF both give true.
            if (finalResult != 0)
                _finalResult = true;
            else
                _finalResult = false;
        }

        public Boolean FinalResult { get { return _finalResult; } }

        public override EnumH1CommLayerResponseType GetResponseType() 
		{ return EnumH1CommLayerResponseType.Download; }
    }

    ////////////////////////////////////////////////////////////
    //
    //  TGetODResponse
    //
    ////////////////////////////////////////////////////////////
    public class TGetODResponse : TH1CommLayerEvent
    {
        protected TDataBuffer _data;
        /// <summary>
        /// Field list decoded from the native record enumerator; Data keeps the raw bytes next to
        /// it.
        /// </summary>
        protected FFConverter.TRecord _decodedRecord;

        public TGetODResponse(UInt16 handle, UInt32 invokeId, UInt32 commRef, FFConverter.TRecord decodedRecord, TDataBuffer data) 
        : base(handle, invokeId, commRef)
        { _data = data; _decodedRecord = decodedRecord; }
    
        public TDataBuffer Data { get { return _data; } }
        public FFConverter.TRecord DecodedRecord { get { return _decodedRecord; } }

        public override EnumH1CommLayerResponseType GetResponseType() 
        { return EnumH1CommLayerResponseType.GetOD; }
    }

    ////////////////////////////////////////////////////////////
    //
    //  TFMSIdentifyResponse
    //
    ////////////////////////////////////////////////////////////
    public class TFMSIdentifyResponse : TH1CommLayerEvent
    {
        /// <summary>
        /// Vendor, model and revision are read from NUL-terminated native strings by
        /// HandleOnFMSIdentify.
        /// </summary>
        private string _vendor;
        private string _model;
        private string _revision;

        public TFMSIdentifyResponse(UInt16 handle, UInt32 invokeId, UInt32 commRef, string vendor, string model, string revision)
        : base(handle, invokeId, commRef)
        {
            _vendor = vendor;
            _model = model;
            _revision = revision;
        }

        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.FMSIdentify; }

        public string Vendor { get { return _vendor; } }
        public string Model { get { return _model; } }
        public string Revision { get { return _revision; } }
    }

    ////////////////////////////////////////////////////////////
    //
    //  TFMSStatusResponse
    //
    ////////////////////////////////////////////////////////////
    public class TFMSStatusResponse : TH1CommLayerEvent
    {
        private byte _logicalStatus;
        private byte _physicalStatus;
        /// <summary>
        /// Null when the native detail pointer was null or its size was 0, never an empty buffer.
        /// </summary>
        private TDataBuffer _detail;

        public TFMSStatusResponse(UInt16 handle, UInt32 invokeId, UInt32 commRef, byte logicalStatus,
                                  byte physicalStatus, TDataBuffer detail)
        : base(handle, invokeId, commRef)
        {
            _logicalStatus = logicalStatus;
            _physicalStatus = physicalStatus;
            _detail = detail;
        }

        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.FMSStatus; }

        public byte LogicalStatus { get { return _logicalStatus; } }
        public byte PhysicalStatus { get { return _physicalStatus; } }
        /// <summary>
        /// May be null; see the field.
        /// </summary>
        public TDataBuffer Detail { get { return _detail; } }
    }

    ////////////////////////////////////////////////////////////
    //
    //  TFindTagResponse
    //
    ////////////////////////////////////////////////////////////
    public class TFindTagResponse : TH1CommLayerEvent
    {
        private CommLayer.TQueryType _queryType;
        private string _deviceId;
        private byte _node;
        /// <summary>
        /// The success form fills these from the tag-reply properties; the failure form leaves them
        /// all at 0.
        /// </summary>
        private UInt32 _vfdRef;
        private UInt16 _versionOD;
        private UInt32 _index;
        private List<UInt16> _selectors;
        private TAPIError _error;

        /// <summary>
        /// Failure form: Error carries the reason, QueryType defaults to PrimaryPDTag, DeviceID and
        /// Selectors are null and the numeric fields are 0, so check Error before using the others.
        /// </summary>
        public TFindTagResponse(UInt16 handle, UInt32 invokeId, TAPIError error)
            : base(handle, invokeId)
        {
            _deviceId = null;
            _node = 0;
            _queryType = CommLayer.TQueryType.PrimaryPDTag;
            _vfdRef = 0;
            _versionOD = 0;
            _index = 0;
            _selectors = null;
            _error = error;
        }


        /// <summary>
        /// Success form: Error is TAPIError.Success, and selectors is stored as the given list, not
        /// copied, unlike TIdentifyResponse.
        /// </summary>
        public TFindTagResponse(UInt16 handle, UInt32 invokeId, CommLayer.TQueryType queryType, string devId, byte node,
                                UInt32 vfdRef, UInt16 ODVersion, UInt32 index, List<UInt16> selectors)
            : base(handle, invokeId)
        {
            _deviceId = devId;
            _node = node;
            _queryType = queryType;
            _vfdRef = vfdRef;
            _versionOD = ODVersion;
            _index = index;
            _selectors = selectors;
            _error = TAPIError.Success;
        }

        public override EnumH1CommLayerResponseType GetResponseType()
        { return EnumH1CommLayerResponseType.FindTag; }

        public TAPIError Error { get { return _error; } }
        public CommLayer.TQueryType QueryType { get { return _queryType; } }
        public string DeviceID { get { return _deviceId; } }
        public byte Node { get { return _node; } }
        public UInt32 VFDReference { get { return _vfdRef; } }
        public UInt16 ODVersion { get { return _versionOD; } }
        public UInt32 ObjectIndex { get { return _index; } }
        /// <summary>
        /// Null in the failure form and possibly empty in the success form when the reply lists no
        /// selectors.
        /// </summary>
        public List<UInt16> Selectors { get { return _selectors; } }
    }

    ////////////////////////////////////////////////////////////
    //
    //  TDeviceIdentInfo
    //
    ////////////////////////////////////////////////////////////
    public class TDeviceIdentInfo : IDisposable
    {
        /// <summary>
        /// Immutable description of one device from an identify reply; its values come from a
        /// CLAddressSpec.
        /// </summary>
        private string _deviceId;
        private string _pdTag;
        private byte _node;
        private UInt16 _linkId;

        public TDeviceIdentInfo(string deviceId, string pdTag, byte node, UInt16 linkId)
        {
            _deviceId = deviceId;
            _pdTag = pdTag;
            _node = node;
            _linkId = linkId;
        }

        public string DeviceId { get { return _deviceId; } }
        public string PdTag { get { return _pdTag; } }
        public byte NodeAddress { get { return _node; } }
        public UInt16 LinkId { get { return _linkId; } }

        #region IDisposable Members

        /// <summary>
        /// Holds no resources; the empty body exists so subclasses can override the standard
        /// dispose pattern.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
        }

        /// <summary>
        /// Dispose(true) followed by SuppressFinalize, in the usual IDisposable pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    ////////////////////////////////////////////////////////////
    //
    //  TH1CommLayerDelegates
    //
    ////////////////////////////////////////////////////////////
    internal class TH1CommLayerDelegates
    {
        /* Delegates  */
        public delegate void TOnAssignDeviceDelegate(UInt16 handle, UInt32 invokeId);
        /// <summary>
        /// These delegate types define the native callback signatures; the notifier stores their
        /// function pointers in the native object in the order the instance fields are declared
        /// below.
        /// </summary>
        public delegate void TOnClearDeviceDelegate(UInt16 handle, UInt32 invokeId);
        public delegate void TOnOpenConnectionDelegate(UInt16 handle, UInt32 invokeId, UInt32 commRef);
        public delegate void TOnCloseConnectionDelegate(UInt16 handle, UInt32 invokeId);
        /// <summary>
        /// abortDetail is a native char pointer of which at most 16 bytes are read, and local is a
        /// byte flag compared against 0xFF.
        /// </summary>
        unsafe public delegate void TOnConnectionLostDelegate(UInt16 handle, UInt32 commRef, byte abortIdentifier, byte reasonCode, sbyte* abortDetail, byte local);
        unsafe public delegate void TOnSMIdentifyDelegate(UInt16 handle, UInt32 invokeId, IBLEnumerator* enumerator);  
        /// <summary>
        /// Unlike the other callbacks there is no handle argument; the handler reads it from the
        /// properties interface.
        /// </summary>
        unsafe public delegate void TOnLiveListChangedDelegate(UInt32 propertiesID, IBLBase* pLiveListProperties);
        unsafe public delegate void TOnErrorDelegate(UInt16 handle, UInt32 invokeId, UInt32 commRef, IBLFFErrorInfo* errorInfo);
        /// <summary>
        /// data and dataLength describe the same native buffer and are always passed together into
        /// TDataBuffer.
        /// </summary>
        unsafe public delegate void TOnReadDelegate(UInt16 handle, UInt32 invokeId, UInt32 commRef, UInt32 dataLength, byte* data);
        public delegate void TOnWriteDelegate(UInt16 handle, UInt32 invokeId, UInt32 commRef);
        public delegate void TOnDownloadDelegate(UInt16 handle, UInt32 invokeId, UInt32 commRef, byte finalResult);
        unsafe public delegate void TOnGetODDelegate(UInt16 handle, UInt32 invokeId, UInt32 commRef, IBLRecordEnumerator* pEnum, UInt32 dataLength, byte* data);
        unsafe public delegate void TOnFMSIdentifyDelegate(UInt16 handle, UInt32 invokeId, UInt32 commRef,
                                                           sbyte* vendorName, sbyte* modelName, sbyte* revision);
        unsafe public delegate void TOnFMSStatusDelegate(UInt16 handle, UInt32 invokeId, UInt32 commRef, byte logicalStatus,
                                                         byte physicalStatus, byte* localDetail, UInt32 sizeLocalDetail);
        /// <summary>
        /// pTagReplyProperties may be null, and the handler turns that into the failure form of
        /// TFindTagResponse.
        /// </summary>
        unsafe public delegate void TOnSMTagReplyDelegate(UInt16 handle, UInt32 invokeId, UInt32 propertiesID, IBLBase* pTagReplyProperties);

        /* Delegate instances */
        public TOnAssignDeviceDelegate OnAssignDevice;
        /// <summary>
        /// The declaration order of these fields matches the slot order the constructor writes,
        /// from OnAssignDevice first to OnSMTagReply last.
        /// </summary>
        public TOnClearDeviceDelegate OnClearDevice;
        public TOnOpenConnectionDelegate OnOpenConnection;
        public TOnCloseConnectionDelegate OnCloseConnection;
        public TOnConnectionLostDelegate OnConnectionLost;
        public TOnSMIdentifyDelegate OnSMIdentify;
        public TOnLiveListChangedDelegate OnLiveListChanged;
        public TOnErrorDelegate OnError;
        public TOnReadDelegate OnRead;
        public TOnWriteDelegate OnWrite;
        public TOnDownloadDelegate OnDownload;
        public TOnGetODDelegate OnGetOD;
        public TOnFMSIdentifyDelegate OnFMSIdentify;
        public TOnFMSStatusDelegate OnFMSStatus;
        public TOnSMTagReplyDelegate OnSMTagReply;
    }


    ////////////////////////////////////////////////////////////
    //
    //  TH1CommLayerNotifier
    //
    ////////////////////////////////////////////////////////////
	public partial class TH1CommLayerNotifier : System.IDisposable
	{
        /// <summary>
        /// Null before construction ends and after FreeNativeResources; GetBase and
        /// FreeNativeResources both check it.
        /// </summary>
        unsafe private TH1CommLayerCBImpl * _iblCommLayerCBImpl;

		/// <summary>
		/// Raised synchronously from each Handle method, so subscribers run inside the native
		/// callback.
		/// </summary>
		public event TH1CommLayerNotificationHandler H1CommLayerNotificationEvent;

        /// <summary>
        /// Creates the native H1 callback object that the stack reports through: one slot per
        /// TH1CommLayerDelegates field, each calling the Handle method of its name, and its GC root
        /// keeps their delegates.
        /// </summary>
        unsafe public TH1CommLayerNotifier()
        {
            // This object is referenced only through the GC root set below; without that root the
            // delegates could be collected after the constructor returns and the function pointers
            // given to native code would point at freed thunks.
            TH1CommLayerDelegates delegates = new TH1CommLayerDelegates();
            delegates.OnAssignDevice = new TH1CommLayerDelegates.TOnAssignDeviceDelegate(HandleOnAssignDevice);
            delegates.OnClearDevice = new TH1CommLayerDelegates.TOnClearDeviceDelegate(HandleOnClearDevice);
            delegates.OnOpenConnection = new TH1CommLayerDelegates.TOnOpenConnectionDelegate(HandleOnOpenConnection);
            delegates.OnCloseConnection = new TH1CommLayerDelegates.TOnCloseConnectionDelegate(HandleOnCloseConnection);
            delegates.OnConnectionLost = new TH1CommLayerDelegates.TOnConnectionLostDelegate(HandleOnConnectionLost);
            delegates.OnSMIdentify = new TH1CommLayerDelegates.TOnSMIdentifyDelegate(HandleOnSMIdentify);
            delegates.OnLiveListChanged = new TH1CommLayerDelegates.TOnLiveListChangedDelegate(HandleOnLiveListChanged);
            delegates.OnError = new TH1CommLayerDelegates.TOnErrorDelegate(HandleOnError);
            delegates.OnRead = new TH1CommLayerDelegates.TOnReadDelegate(HandleOnRead);
            delegates.OnWrite = new TH1CommLayerDelegates.TOnWriteDelegate(HandleOnWrite);
            delegates.OnDownload = new TH1CommLayerDelegates.TOnDownloadDelegate(HandleOnDownload);
            delegates.OnGetOD = new TH1CommLayerDelegates.TOnGetODDelegate(HandleOnGetOD);
            delegates.OnFMSIdentify = new TH1CommLayerDelegates.TOnFMSIdentifyDelegate(HandleOnFMSIdentify);
            delegates.OnFMSStatus = new TH1CommLayerDelegates.TOnFMSStatusDelegate(HandleOnFMSStatus);
            delegates.OnSMTagReply = new TH1CommLayerDelegates.TOnSMTagReplyDelegate(HandleOnSMTagReply);
            // The block spans 72 units of Module1.PointerScale, and every offset written below is
            // scaled by the same factor; the fifteen function pointers go at units 12, 16, … 68,
            // one for each delegate field in declaration order.
            _iblCommLayerCBImpl = (TH1CommLayerCBImpl*)Module1.@new((nuint)(72 * Module1.PointerScale));
            *(nint*)_iblCommLayerCBImpl = 0;
            *(int*)((nint)_iblCommLayerCBImpl + 4 * Module1.PointerScale) = 1;
            // The root is stored inside the native block at unit 8, so its lifetime is tied to the
            // block; it must be created before GcRootSet stores the delegates in it.
            Module1.GcRootCreate((H1CommLayerDelegatesGcRoot*)((nint)_iblCommLayerCBImpl + 8 * Module1.PointerScale));
            // After this, the delegates stay reachable until FreeNativeResources frees the root.
            Module1.GcRootSet((H1CommLayerDelegatesGcRoot*)((nint)_iblCommLayerCBImpl + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblCommLayerCBImpl + 12 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnAssignDevice);
            *(nint*)((nint)_iblCommLayerCBImpl + 16 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnClearDevice);
            *(nint*)((nint)_iblCommLayerCBImpl + 20 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnOpenConnection);
            *(nint*)((nint)_iblCommLayerCBImpl + 24 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnCloseConnection);
            *(nint*)((nint)_iblCommLayerCBImpl + 28 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnConnectionLost);
            *(nint*)((nint)_iblCommLayerCBImpl + 32 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnSMIdentify);
            *(nint*)((nint)_iblCommLayerCBImpl + 36 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnLiveListChanged);
            *(nint*)((nint)_iblCommLayerCBImpl + 40 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnError);
            *(nint*)((nint)_iblCommLayerCBImpl + 44 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnRead);
            *(nint*)((nint)_iblCommLayerCBImpl + 48 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnWrite);
            *(nint*)((nint)_iblCommLayerCBImpl + 52 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnDownload);
            *(nint*)((nint)_iblCommLayerCBImpl + 56 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnGetOD);
            *(nint*)((nint)_iblCommLayerCBImpl + 60 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnFMSIdentify);
            *(nint*)((nint)_iblCommLayerCBImpl + 64 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnFMSStatus);
            *(nint*)((nint)_iblCommLayerCBImpl + 68 * Module1.PointerScale) = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegates.OnSMTagReply);
        }

		#region IDisposable Membres
    	
        /// <summary>
        /// Both Dispose paths end in FreeNativeResources, so there is one release routine for the
        /// native block.
        /// </summary>
        private void InternalDispose()
        { 
            FreeNativeResources();
        }

        /// <summary>
        /// Releases the native H1 callback object once: clears its slots, frees its GC root and
        /// deletes it. A second call does nothing.
        /// </summary>
        unsafe private void FreeNativeResources()
        {
            if (_iblCommLayerCBImpl != null)
            {
                // Order matters here: the GC root lives inside the block, so it has to be freed
                // before delete releases that memory.
                Module1.Reset(_iblCommLayerCBImpl);
                Module1.GcRootFree((H1CommLayerDelegatesGcRoot*)((nint)_iblCommLayerCBImpl + 8 * Module1.PointerScale));
                Module1.delete(_iblCommLayerCBImpl);
                // Nulling the pointer makes a repeated call a no-op and makes GetBase throw
                // InvalidPointer from now on.
                _iblCommLayerCBImpl = null;
            }
        }

		#region IDisposable Members

        /// <summary>
        /// disposing true goes through InternalDispose and false calls FreeNativeResources
        /// directly; both branches release the same native block.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
		{
			if (disposing)
				InternalDispose();
			else
                FreeNativeResources();
		}

		/// <summary>
		/// SuppressFinalize runs after the native block is freed, so a finalizer declared for this
		/// class won't free it again.
		/// </summary>
		public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
		#endregion

		#endregion

		/// <summary>
		/// Throws InvalidPointer after disposal; the returned pointer comes from the native block,
		/// so it must not be kept past Dispose.
		/// </summary>
		unsafe public IBLBase * GetBase()
        {
            if (_iblCommLayerCBImpl == null)
                throw new TAPIException(TAPIError.InvalidPointer);
            return Module1.GetBase(_iblCommLayerCBImpl);
        }

        /// <summary>
        /// Every handler passes its response through here, and other code holding the notifier can
        /// also inject an event.
        /// </summary>
        public void Notify(TH1CommLayerEvent h1CommLayerEvent)
        {
            raise_H1CommLayerNotificationEvent(h1CommLayerEvent);
        }

        protected void raise_H1CommLayerNotificationEvent(TH1CommLayerEvent h1CommLayerEvent)
        {
            // Copying the delegate to a local first means that a subscriber removed between the
            // null check and the call cannot cause a null invocation.
            TH1CommLayerNotificationHandler handler = H1CommLayerNotificationEvent;
            if (handler != null)
                handler(h1CommLayerEvent);
        }

        /* Handlers */
        protected void HandleOnAssignDevice(UInt16 handle, UInt32 invokeId)
        {
            // Every handler follows this shape: build the response inside try, call Notify, and
            // catch any exception, including those thrown by subscribers, so that nothing
            // propagates back into the native caller.
            TAssignDeviceResponse r = null;

            try
            {
                r = new TAssignDeviceResponse(handle, invokeId);
                // A subscriber that throws ends delivery here; subscribers after it in the
                // invocation list are not called for this event.
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        protected void HandleOnClearDevice(UInt16 handle, UInt32 invokeId)
        {
            TClearDeviceResponse r = null;

            try
            {
                r = new TClearDeviceResponse(handle, invokeId);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        protected void HandleOnOpenConnection(UInt16 handle, UInt32 invokeId, UInt32 commRef)
        {
            TOpenConnectionResponse r = null;

            try
            {
                // The comm ref passed here is the one IsCommRefValid and CommRef report to
                // subscribers.
                r = new TOpenConnectionResponse(handle, invokeId, commRef);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        protected void HandleOnCloseConnection(UInt16 handle, UInt32 invokeId)
        {
            TCloseConnectionResponse r = null;

            try
            {
                // Built with the two-argument base, so this event's CommRef is 0.
                r = new TCloseConnectionResponse(handle, invokeId);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        unsafe protected void HandleOnConnectionLost(UInt16 handle, UInt32 commRef, byte abortIdentifier, byte reasonCode, sbyte* abortDetail, byte local)
        {
            int length;
            Boolean pLocal;
            string pAbortDetail = null;
            TConnectionLostResponse r = null;

            try
            {
                // Default when the flag byte isn't 0xFF.
                pLocal = false;

                // Determines the size of the string
                length = 0;
                // The scan stops at the first NUL or at 16 bytes: "ABC\0" gives 3, and 16 non-NUL
                // bytes give 16, in which case no terminator is read.
                while (length < 16)
                {
                    if (abortDetail[length] == 0)
                        break;
                    length++;
                }

                // The string is built from exactly length bytes, so bytes after the NUL or past 16
                // are never read.
                pAbortDetail = new string(abortDetail, 0, length);

                // Only 0xFF counts as local: 0x01 gives false here, whereas TDownloadResponse
                // treats every non-zero byte as true.
                if (local == 0xFF)
                    pLocal = true;

                r = new TConnectionLostResponse(handle, commRef, abortIdentifier, reasonCode, pAbortDetail, pLocal);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        unsafe protected void HandleOnSMIdentify(UInt16 handle, UInt32 invokeId, IBLEnumerator* enumerator)
        {
            List<TDeviceIdentInfo> identInfoList = null;
            TIdentifyResponse r = null;

            try
            {
                // Each item is a CLAddressSpec naming one device: device id, PD tag (both
                // trimmed), node address and link id.
                identInfoList = TNativeEnumerator.ToList<TDeviceIdentInfo>(enumerator, item =>
                {
                    // Each enumerator item is reinterpreted as an IBLBase pointer before it is
                    // converted.
                    Common.TCLAddressSpec address = Common.TCLAddressSpec.FromNative((IBLBase*)item);
                    return new TDeviceIdentInfo(address.DeviceID, address.PDDTag, address.Node, address.LinkID);
                });
                // TIdentifyResponse copies identInfoList, so later changes to this local list are
                // not visible through the response.
                r = new TIdentifyResponse(handle, invokeId, identInfoList);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        /// <summary>
        /// The live-list properties carry the comm-layer handle, the node address and its new
        /// state.
        /// </summary>
        unsafe protected void HandleOnLiveListChanged(UInt32 propertiesID, IBLBase* pLiveListProperties)
        {
            UInt16 handle;
            byte node;
            E_LIVELIST_H1_DEVICE_STATE state;
            IBLH1LiveListProperties* properties = null;
            TLiveListChangedResponse r = null;

            try
            {
                // The getters' return values are not checked; these zeros are what a getter that
                // writes nothing leaves in the response.
                handle = 0;
                node = 0;
                state = 0;
                properties = (IBLH1LiveListProperties*)pLiveListProperties;
                // The handle comes from the properties object because this callback has no handle
                // argument.
                properties->GetHandle(&handle);
                properties->GetNode(&node);
                properties->GetState(&state);
                r = new TLiveListChangedResponse(handle, node, state);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        unsafe protected void HandleOnError(UInt16 handle, UInt32 invokeId, UInt32 commRef, IBLFFErrorInfo* errorInfo)
        {
            Common.TErrorInfo info = null;
            TErrorResponse r = null;

            try
            {
                // TErrorInfo reads class, code, additional code and description from the native
                // error info.
                info = new Common.TErrorInfo(errorInfo);
                r = new TErrorResponse(handle, invokeId, commRef, info.ErrorClass, info.ErrorCode, info.AdditionalCode, info.AdditionalDescription);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        unsafe protected void HandleOnRead(UInt16 handle, UInt32 invokeId, UInt32 commRef, UInt32 dataLength, byte* data)
        {
            TReadResponse r = null;
            TDataBuffer buffer = null;

            try
            {
                // The buffer wraps the pointer and length exactly as the callback passed them.
                buffer = new TDataBuffer((IntPtr)data, dataLength);
                r = new TReadResponse(handle, invokeId, commRef, buffer);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        protected void HandleOnWrite(UInt16 handle, UInt32 invokeId, UInt32 commRef)
        {
            TWriteResponse r = null;

            try
            {
                // Carries the comm ref but no data; only the event type signals that the write
                // completed.
                r = new TWriteResponse(handle, invokeId, commRef);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        protected void HandleOnDownload(UInt16 handle, UInt32 invokeId, UInt32 commRef, byte finalResult)
        {
            TDownloadResponse r = null;

            try
            {
                // TDownloadResponse turns the finalResult byte into a flag.
                r = new TDownloadResponse(handle, invokeId, commRef, finalResult);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        unsafe protected void HandleOnGetOD(UInt16 handle, UInt32 invokeId, UInt32 commRef, IBLRecordEnumerator* pEnum, UInt32 dataLength, byte* data)
        {
            FFConverter.TRecord record = null;
            TDataBuffer buffer = null;
            TGetODResponse r = null;

            try
            {
                // The decoded record lists the fields of the object description; the data keeps
                // its dataLength bytes as received.
                record = new FFConverter.TRecord(pEnum);
                // The buffer is built independently of the record, so subscribers get both the
                // decoded fields and the raw bytes.
                buffer = new TDataBuffer((IntPtr)data, dataLength);
                r = new TGetODResponse(handle, invokeId, commRef, record, buffer);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        
        unsafe protected void HandleOnFMSIdentify(UInt16 handle, UInt32 invokeId, UInt32 commRef, sbyte* vendorName, sbyte* modelName, sbyte* revision)
        {
            TFMSIdentifyResponse r = null;
            string vendor;
            string model; 
            string rev;

            vendor = null; model = null; rev = null;
            try
            {
                r = null;
                // Each string is read up to its NUL terminator; the three pointers are read
                // separately in this order.
                vendor = new string(vendorName);
                model = new string(modelName);
                rev = new string(revision);
                r = new TFMSIdentifyResponse(handle, invokeId, commRef, vendor, model, rev);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        unsafe protected void HandleOnFMSStatus(UInt16 handle, UInt32 invokeId, UInt32 commRef, byte logicalStatus, byte physicalStatus, byte* localDetail, UInt32 sizeLocalDetail)
        {
            TDataBuffer localPv = null;
            TFMSStatusResponse r = null;

            try
            {
                r = null;
                localPv = null;

                // Both checks are needed: a null pointer or a zero size each leave Detail null.
                if ((localDetail != null) && (sizeLocalDetail > 0))
                    localPv = new TDataBuffer((IntPtr)localDetail, sizeLocalDetail);

                // logicalStatus and physicalStatus are passed through as raw bytes.
                r = new TFMSStatusResponse(handle, invokeId, commRef, logicalStatus, physicalStatus, localPv);
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }

        /// <summary>
        /// Without tag-reply properties (no device answered) the response takes its failure form
        /// with InvalidPointer; otherwise its success form, the device id trimmed.
        /// </summary>
        unsafe protected void HandleOnSMTagReply(UInt16 handle, UInt32 invokeId, UInt32 propertiesID, IBLBase* pTagReplyProperties)
        {
            H1CL_QUERY_TYPE queryType;
            // A fixed 33-byte stack buffer for GetDeviceId to write into; it is only valid within
            // this call, which is why it is turned into a string before the response is built.
            sbyte* deviceId = stackalloc sbyte[33];
            byte node;
            UInt32 vfdRef;
            UInt16 odVersion;
            UInt32 index;
            UInt16 count;
            UInt16 selector;
            List<UInt16> selectors = null;
            IBLH1TagReplyProperties* properties = null;
            TFindTagResponse r = null;

            try
            {
                // A null properties pointer is reported as a FindTag event with an error, not as a
                // dropped callback.
                if (pTagReplyProperties == null)
                {
                    r = new TFindTagResponse(handle, invokeId, TAPIError.InvalidPointer);
                }
                else
                {
                    // The getter results are not checked, so these zeros are what a getter that
                    // writes nothing leaves behind.
                    queryType = 0;
                    node = 0;
                    vfdRef = 0;
                    odVersion = 0;
                    index = 0;
                    count = 0;
                    properties = (IBLH1TagReplyProperties*)pTagReplyProperties;
                    properties->GetQueryType(&queryType);
                    properties->GetDeviceId(deviceId);
                    properties->GetNode(&node);
                    properties->GetVfdReference(&vfdRef);
                    properties->GetOdVersion(&odVersion);
                    properties->GetIndex(&index);
                    // count gives the number of selectors to fetch one by one with GetSelector.
                    properties->GetSelectorCount(&count);
                    // With count 0 the list stays empty but not null, unlike the failure form.
                    selectors = new List<UInt16>();
                    // i has the same UInt16 type as count, so the comparison never has to widen
                    // and cover a larger range.
                    for (UInt16 i = 0; i < count; i++)
                    {
                        // Reset before each call so that a getter which writes nothing adds 0
                        // rather than the previous selector.
                        selector = 0;
                        properties->GetSelector(i, &selector);
                        selectors.Add(selector);
                    }
                    // The native query type is cast straight to TQueryType, as for the HSE tag
                    // reply.
                    r = new TFindTagResponse(handle, invokeId, (CommLayer.TQueryType)queryType, new string(deviceId).TrimEnd(), node, vfdRef, odVersion, index, selectors);
                }
                // Both the failure and success forms go through the same Notify call.
                Notify(r);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return;
            }
        }
	}

}
