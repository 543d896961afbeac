using System;
using System.Security;

namespace RENNELIX
{
  /// <summary>
  /// Exception thrown by the API.
  /// </summary>
  public class TAPIException : Exception
  {
    /// <summary>
    /// The error that caused this exception.
    /// </summary>
    protected TAPIError _error;

    /// <summary>
    /// Creates a <see cref="TAPIException"/> object.
    /// </summary>
    /// <param name="error">The error that caused this exception.</param>
    public TAPIException(TAPIError error)
    {
      // The error is stored as given and is returned unchanged by Error.
      _error = error;
    }

    /// <summary>
    /// The error that caused this exception.
    /// </summary>
    public virtual TAPIError Error {
      get {
        return _error;
      }
    }
  }
}

namespace RENNELIX.Common
{
  /// <summary>
  /// Contains information about component versions.
  /// </summary>
  public abstract class TVersion : IVersion, IDisposable
  {
    /// <summary>
    /// Returns the unmanaged part of the version component.
    /// </summary>
    protected abstract unsafe IBLBase* GetVersionBaseInterface();

    /// <summary>
    /// Creates a <see cref="TVersion"/> object.
    /// </summary>
    public TVersion()
    {
    }

    #region IDisposable methods
    /// <summary>
    /// Handles the resources allocated by this object.
    /// </summary>
    private void Internal_Dispose()
    {
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // Managed cleanup runs only on an explicit Dispose; on the finalizer path other managed
      // objects may already be collected.
      if (disposing) {
        Internal_Dispose();
      }
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // After an explicit Dispose nothing is left for a finalizer to do, so finalization is
      // suppressed.
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable methods
  }

  /// <summary>
  /// Contains a communication layer address specification. The specified communication
  /// address is used to identify a device.
  /// </summary>
  public class TCLAddressSpec
  {
    /// <summary>
    /// The device identifier.
    /// </summary>
    protected string _DeviceID = null;
    /// <summary>
    /// The hardware address of the master FF Interface Unit (FF-IU).
    /// </summary>
    protected string _HostString = null;
    /// <summary>
    /// The link identifier.
    /// </summary>
    protected ushort _LinkID = 0;
    /// <summary>
    /// Identifies the FF-IU whithin an FF-IU network (1 is typical for PC server control).
    /// </summary>
    protected byte _Node = 0;
    /// <summary>
    /// The physical device (PD) tag.
    /// </summary>
    protected string _PDTag;
    /// <summary>
    /// The HSE tag.
    /// </summary>
    protected string _HSETag;

    /// <summary>
    /// Creates a new <see cref="TCLAddressSpec"/> object.
    /// </summary>
    public TCLAddressSpec()
    {
    }

    /// <summary>
    /// Creates a new <see cref="TCLAddressSpec"/> object.
    /// </summary>
    public TCLAddressSpec(string DeviceID, string HostString, ushort LinkID, byte Node, string PDTag, string HSETag)
    {
      // All values are stored without validation, so null tags or a zero link or node are accepted
      // as given.
      _DeviceID = DeviceID;
      _HostString = HostString;
      _LinkID = LinkID;
      _Node = Node;
      _PDTag = PDTag;
      _HSETag = HSETag;
    }

    /// <summary>
    /// Clones this <see cref="TCLAddressSpec"/> onject.
    /// </summary>
    /// <returns>A clone of this <see cref="TCLAddressSpec"/> object.</returns>
    public TCLAddressSpec Clone()
    {
      // The PD tag is read through PDDTag, whose getter returns _PDTag, so the clone carries the
      // same tag. Strings are immutable, so sharing the references still gives an independent
      // copy.
      TCLAddressSpec result = new TCLAddressSpec(this.DeviceID,
                                                 this.HostString,
                                                 this.LinkID,
                                                 this.Node,
                                                 this.PDDTag,
                                                 this.HSETag);
      return result;
    }

    /// <summary>
    /// Builds the library's native address object (CLAddressSpec) for this address, with one
    /// reference; Module1.Release frees it. Device id and tags are stored as 32 characters padded
    /// with spaces, as the stack keeps them; null strings are stored empty.
    /// </summary>
    internal unsafe CLAddressSpec* ToNative()
    {
      CLAddressSpec* result = (CLAddressSpec*)Module1.@new((nuint)(28 * Module1.PointerScale));
      Module1.memset(result, 0, (nuint)(28 * Module1.PointerScale));
      *(int*)((nint)result + 4 * Module1.PointerScale) = 1;
      *(sbyte**)((nint)result + 8 * Module1.PointerScale) = NewTag(_DeviceID);
      *(sbyte**)((nint)result + 12 * Module1.PointerScale) = Module1.NewString(_HostString ?? string.Empty);
      *(ushort*)((nint)result + 16 * Module1.PointerScale) = _LinkID;
      *(byte*)((nint)result + 18 * Module1.PointerScale) = _Node;
      *(sbyte**)((nint)result + 20 * Module1.PointerScale) = NewTag(_PDTag);
      *(sbyte**)((nint)result + 24 * Module1.PointerScale) = NewTag(_HSETag);
      return result;
    }

    /// <summary>
    /// Reads an address the stack passes (a CLAddressSpec behind pAddress) through Module1's
    /// getters; the trailing spaces of device id and tags are trimmed. Null gives null.
    /// </summary>
    internal static unsafe TCLAddressSpec FromNative(IBLBase* pAddress)
    {
      if (pAddress == null) {
        return null;
      }
      CLAddressSpec* address = (CLAddressSpec*)pAddress;
      sbyte* tag = stackalloc sbyte[33];
      TCLAddressSpec result = new TCLAddressSpec();
      Module1.GetDeviceId(address, tag);
      result._DeviceID = new string(tag).TrimEnd(' ');
      uint size = 0;
      Module1.GetHostString(address, null, &size);
      sbyte* host = stackalloc sbyte[(int)size];
      Module1.GetHostString(address, host, &size);
      result._HostString = new string(host);
      ushort linkId = 0;
      Module1.GetLinkId(address, &linkId);
      result._LinkID = linkId;
      byte node = 0;
      Module1.GetNode(address, &node);
      result._Node = node;
      Module1.GetPdTag(address, tag);
      result._PDTag = new string(tag).TrimEnd(' ');
      Module1.GetHseTag(address, tag);
      result._HSETag = new string(tag).TrimEnd(' ');
      return result;
    }

    /// <summary>
    /// A native 32-character field (33 bytes with the terminating zero) holding value padded with
    /// spaces.
    /// </summary>
    private static unsafe sbyte* NewTag(string value)
    {
      sbyte* source = Module1.NewString(value ?? string.Empty);
      sbyte* result = (sbyte*)Module1.@new(33);
      Module1.CopyPadded(result, source, 33, (sbyte)' ');
      Module1.delete(source);
      return result;
    }

    #region properties
    /// <summary>
    /// The device identifier.
    /// </summary>
    public string DeviceID {
      get {
        return _DeviceID;
      }
      set {
        _DeviceID = value;
      }
    }

    /// <summary>
    /// The hardware address of the master FF Interface Unit (FF-IU).
    /// </summary>
     public string HostString {
      get {
        return _HostString;
      }
      set {
        _HostString = value;
      }
    }

    /// <summary>
    /// The link identifier.
    /// </summary>
    public ushort LinkID {
      get {
        return _LinkID;
      }
      set {
        _LinkID = value;
      }
    }

    /// <summary>
    /// Identifies the FF-IU whithin an FF-IU network (1 is typical for PC server control).
    /// </summary>
    public byte Node {
      get {
        return _Node;
      }
      set {
        _Node = value;
      }
    }

    /// <summary>
    /// The physical device (PD) tag.
    /// </summary>
    public string PDDTag {
      get {
        return _PDTag;
      }
      set {
        _PDTag = value;
      }
    }

    /// <summary>
    /// The HSE tag.
    /// </summary>
    public string HSETag {
      get {
        return _HSETag;
      }
      set {
        _HSETag = value;
      }
    }
    #endregion properties
  }

  /// <summary>
  /// Contains information about errors occurring while accessing the field with
  /// the FF-IU, e.g. data transmission errors.
  /// </summary>
  /// <internalDoc name="TErrorInfo" type="class" />
  public class TErrorInfo : IDisposable
  {
    /// <summary>
    /// The error class, identifies the source of the error.
    /// </summary>
    protected byte _errorClass;
    /// <summary>
    /// The error code. The error code combined with the error class provides
    /// a detailed information about the type of error.
    /// </summary>
    protected byte _errorCode;
    /// <summary>
    /// Contains supplemental information about the error.
    /// </summary>
    protected byte _additionalCode;
    /// <summary>
    /// This field can be set to indicate that additional information about the
    /// error condition is included in this structure.
    /// </summary>
    protected string _additionalDescription;
    /// <summary>
    /// Human readable description of type of error. This is derived from what
    /// source was found in the <see cref="TErrorInfo.ErrorClass"/>, <see cref="TErrorInfo.ErrorCode"/>
    /// and <see cref="TErrorInfo.AdditionalCode"/> and will thus never be set
    /// by a call to EDD (if nothing was found it is set to "Unrecognized").
    /// </summary>
    protected string _decodedErrorInfo;

    /// <summary>
    /// The decoded error text is not set here, so DecodedErrorInformation returns null for objects
    /// built with this constructor.
    /// </summary>
    public TErrorInfo(byte errorClass, byte errorCode, byte additionalCode, string additionalDescription)
    {
      // errorClass
      _errorClass = errorClass;
      // errorCode
      _errorCode = errorCode;
      // additionalCode
      _additionalCode = additionalCode;
      // additionalDescription
      _additionalDescription = additionalDescription;
    }
    
    /// <summary>
    /// Reads an FF error the stack reports: class, code, additional code and description. Null
    /// throws InvalidPointer.
    /// </summary>
    internal unsafe TErrorInfo(IBLFFErrorInfo* pErrorInfo)
    {
      if (pErrorInfo == null) {
        throw new TAPIException(TAPIError.InvalidPointer);
      }
      byte value = 0;
      pErrorInfo->GetErrorClass(&value);
      _errorClass = value;
      pErrorInfo->GetErrorCode(&value);
      _errorCode = value;
      pErrorInfo->GetAdditionalCode(&value);
      _additionalCode = value;
      uint size = 0;
      pErrorInfo->GetAdditionalDescription(null, &size);
      sbyte* description = stackalloc sbyte[(int)size];
      pErrorInfo->GetAdditionalDescription(description, &size);
      _additionalDescription = new string(description);
    }

    #region IDisposable methods
    /// <summary>
    /// Handles the resources allocated by this object.
    /// </summary>
    private void Internal_Dispose()
    {
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // Only an explicit Dispose runs the managed cleanup; the finalizer path skips it.
      if (disposing) {
        Internal_Dispose();
      }
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable methods

    #region properties
    /// <summary>
    /// The error class, identifies the source of the error.
    /// </summary>
    public byte ErrorClass {
      get {
        return _errorClass;
      }
    }

    /// <summary>
    /// The error code. The error code combined with the error class provides
    /// a detailed information about the type of error.
    /// </summary>
    public byte ErrorCode {
      get {
        return _errorCode;
      }
    }

    /// <summary>
    /// Contains supplemental information about the error.
    /// </summary>
    public byte AdditionalCode {
      get {
        return _additionalCode;
      }
    }

    /// <summary>
    /// This field can be set to indicate that additional information about the
    /// error condition is included in this structure.
    /// </summary>
    public string AdditionalDescription {
      get {
        return _additionalDescription;
      }
    }
    #endregion properties

    #region Internal Properties
    // see descritption of _decodedErrorInfo
    public string DecodedErrorInformation {
      // Read-only; nothing shown assigns _decodedErrorInfo.
      get {
        return _decodedErrorInfo;
      }
    }
    #endregion Internal Properties
  }

  /// <summary>
  /// Encapsulates fieldbus messages and error information returned from EDD.
  /// </summary>
  public class TErrorDescription
  {
    private string _description;
    private bool _isFMSError;
    private TErrorInfo _errorInfo;
    #region properties
    public string Description {
      get{
        return _description;
      }
    }
    public bool IsFMSError {
      get{
        return _isFMSError;
      }
    }
    public TErrorInfo FMSError {
      get{
        return _errorInfo;
      }
    }
    #endregion properties
    /// <summary>
    /// Creates a <see cref="TErrorDescription"/> object.
    /// </summary>
    /// <param name="description">The detailed description.</param>
    /// <param name="isFMSError">Flags indicating whether this is an FMS error returned from EDD.</param>
    /// <param name="errorInfo">Coded information returned from EDD (if isFMSError is true then <see cref="TErrorInfo"/> can not be null).</param>
    public TErrorDescription(string description, bool isFMSError, TErrorInfo errorInfo)
    {
      _description = description;
      _isFMSError = isFMSError;
      _errorInfo = errorInfo;

      // Fields are assigned before the check, but a throw here still leaves no usable object to
      // the caller. An FMS error must carry its coded information, so a null errorInfo is rejected
      // only when isFMSError is true. When isFMSError is false, errorInfo may be null or not and
      // is kept as given.
      if (isFMSError && (errorInfo == null)) {
        throw new TAPIException(TAPIError.InvalidArgument);
      }
    }
  }

  /// <summary>
  /// Base component for all Common components.
  /// </summary>
  public abstract class TComponentBase : RENNELIX.Common.TVersion, IDisposable, ITraceConfig
  {
    /// <summary>
    /// Creates a <see cref="TComponentBase"/> object.
    /// </summary>
    public TComponentBase() {}

    /// <summary>
    /// Makes one interface with the component factory: writes it, with one reference, to its
    /// argument and returns the status.
    /// </summary>
    internal unsafe delegate uint TCreateInterface<T>(IBLComponentFactory* factory, T** ppInterface) where T : unmanaged;

    /// <summary>
    /// Gets the component factory from the native stack, given the library's custom environment
    /// object when TLibrary has a custom environment (else null), makes an interface with create,
    /// then releases the factory and frees the environment object. Returns the interface with one
    /// reference; a status other than Success, of the factory or of create, is thrown as a
    /// TAPIException. Components and their sub-components get their interfaces through it.
    /// </summary>
    internal static unsafe T* CreateInterface<T>(TCreateInterface<T> create) where T : unmanaged
    {
      IBLComponentFactory* factory = null;
      T* result = null;
      CCustomEnvironment* environment = TLibrary.NewNativeEnvironment();
      uint status = Module1.GetComponentFactory((IBLEnvironment*)environment, &factory);
      if (status == 0) {
        status = create(factory, &result);
        ((IBLBase*)factory)->Release();
      }
      TLibrary.DeleteNativeEnvironment(environment);
      if (status != 0) {
        throw new TAPIException((TAPIError)status);
      }
      return result;
    }

    #region IDisposable methods
    /// <summary>
    /// Handels the resources allocated by this object.
    /// </summary>
    private void Internal_Dispose()
    {
    }

    /// <summary>
    /// Releases the resources used by this object.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing) {
        try {
          Internal_Dispose();
        } finally {
          // The finally makes the base cleanup run even if this class's own cleanup throws. On the
          // finalizer path (disposing false) only the base is told to release, and with false, so
          // managed members are not touched there.
          base.Dispose(true);
        }
      } else {
        base.Dispose(false);
      }
    }
    #endregion IDisposable methods
  }
}
