/*
 * Turns callbacks from a native assignment interface into managed notification objects. The
 * TCITAssignment constructor allocates a native callback block, writes function pointers for its
 * Handle methods into it, and roots the delegates behind those pointers in a GC root stored inside
 * the same block. Native code calls a slot, the matching Handle method copies its arguments into a
 * CNotififier subclass, and Notify passes that object to the MessageEvent subscribers on the
 * calling thread. Exceptions while building or delivering a notification are swallowed. The comm
 * layer given through Commlayer supplies the handle returned to native callers, and Dispose
 * releases the native block.
 */
using System;
using System.Runtime.InteropServices;

using RENNELIX.CommLayer;
using RENNELIX.CommLayerH1;
using RENNELIX.Common;
using a;

namespace RENNELIX.Assignment
{
	#region Delegates (FF delegation - must be compatible with TAssignmentDelegates in TAssignment cs)
	/// <summary>
	/// Delegates for the assignment callbacks
	/// </summary>
	internal class TAssignmentDelegates
	{
		/// <summary>
		/// Native code calls these signatures through raw function pointers, so each must match its
		/// slot exactly; the sbyte* arguments are native strings that the handlers copy before
		/// returning.
		/// </summary>
		public unsafe delegate void TOnHSEDevicePresentDelegate(
			uint ulInvokeId, 
			sbyte* pszIPAddress, 
			sbyte* pszPdTag, 
			ushort unDeviceIndex, 
			uint ulHseRepeatTime, 
			byte uchDeviceRevision, 
			byte uchDDRevision, 
			uint ulStatus
			);
		/// <summary>
		/// Adds manufacturer id, device type and a VCR byte to the first form;
		/// HandleOnHSEDevicePresent2 turns that byte into a bool.
		/// </summary>
		public unsafe delegate void TOnHSEDevicePresent2Delegate(
			uint ulInvokeId, 
			sbyte* pszIPAddress, 
			sbyte* pszPdTag, 
			ushort unDeviceIndex, 
			uint ulHseRepeatTime, 
			uint ulManufacturerId, 
			ushort unDeviceType, 
			byte uchDeviceRevision, 
			byte uchDDRevision, 
			byte bAutomaticVCRCreationEnabled, 
			uint ulStatus
			);
		/// <summary>
		/// Port present
		/// </summary>
		public unsafe delegate void TOnPortPresentDelegate(
			uint ulInvokeId, 
			sbyte* pszIPAddress, 
			ushort unLinkId, 
			byte uchH1Node, 
			uint ulStatus
			);
	
		/// <summary>
		/// H1 Device Present
		/// </summary>
		public unsafe delegate void TOnH1DevicePresentDelegate(
			uint ulInvokeId, 
			sbyte* pszIPAddress, 
			ushort unLinkId, 
			sbyte* pszH1PdTag, 
			byte uchH1Node, 
			byte uchDeviceRevision, 
			byte uchDDRevision, 
			uint ulStatus
			);

		/// <summary>
		/// H1 Device Present
		/// </summary>
		public unsafe delegate void TOnH1DevicePresent2Delegate(	
			uint ulInvokeId, 
			sbyte* pszIPAddress, 
			ushort unLinkId, 
			sbyte* pszH1PdTag, 
			byte uchH1Node, 
			uint ulManufacturerID, 
			ushort unDeviceType, 
			byte uchDeviceRevision, 
			byte uchDDRevision, 
			uint ulStatus
			);

		/// <summary>
		/// Assign HSE Device
		/// </summary>
		public delegate void TOnAssignHSEDeviceDelegate(
			uint ulInvokeId, 
			uint ulHseRepeatTime
			);

		/// <summary>
		/// Assign Port
		/// </summary>
		public delegate void TOnAssignPortDelegate(
			uint ulInvokeId
			);

		/// <summary>
		/// Assign H1 Device
		/// </summary>
		public delegate void TOnAssignH1DeviceDelegate(
			uint ulInvokeId
			);

		/// <summary>
		/// Callback that is called when an error occurs with a call to a
		/// Local Application service function.
		/// </summary>
		/// <param name="ulInvokeId">The InvokeId provided by the Comm Layer Client when
		///		calling the request function.</param>
		/// <param name="uchService">LocalApplication service type</param>
		/// <param name="pErrorInfo">Response data containing error information</param>
		public unsafe delegate void TOnErrorDelegate(
			uint ulInvokeId, 
			LL_SERVICE uchService,
			IBLFFErrorInfo* pErrorInfo
			);
		
		/// <summary>
		/// Callback that is called when a clear device has been requested.
		/// </summary>
		public delegate void TOnClearDeviceDelegate(
			uint handle,
			uint invokeId
			);

		/// <summary>
		/// CommLayer request error
		/// </summary>
		public delegate void TCLOnErrorDelegate(
			uint handle,
			string ipAddress,
			uint fdaAddress, 
			uint invokeId,
			uint commRef,
			CommLayer.TService service,
			byte errorClass, 
			byte errorCode,
			byte additionalCode,
			string additionalDescription
			);
				
		/// <summary>
		/// Obtains handle
		/// </summary>
		public unsafe delegate uint TCLGetHandleDelegate(uint* phCLHandle);

		/// <summary>
		/// The constructor fills these twelve fields and writes their function pointers into the
		/// native block in this same order, at offsets 16 through 60.
		/// </summary>
		public TOnHSEDevicePresentDelegate OnHSEDevicePresent;
		public TOnHSEDevicePresent2Delegate OnHSEDevicePresent2;
		public TOnPortPresentDelegate OnPortPresent;
		public TOnH1DevicePresentDelegate OnH1DevicePresent;
		public TOnH1DevicePresent2Delegate OnH1DevicePresent2;
		public TOnAssignHSEDeviceDelegate OnAssignHSEDevice;
		public TOnAssignPortDelegate OnAssignPort;
		public TOnAssignH1DeviceDelegate OnAssignH1Device;
		public TOnErrorDelegate OnError;
		public TOnClearDeviceDelegate OnClearDevice;
		/// <summary>
		/// Unlike OnError, this callback arrives with managed strings and the comm layer error
		/// fields already split out.
		/// </summary>
		public TCLOnErrorDelegate CLOnError;
		/// <summary>
		/// This is the only callback that returns a value: a status code, with the handle written
		/// through the pointer.
		/// </summary>
		public TCLGetHandleDelegate CLGetHandle;	
	}
	#endregion
	
	/// <summary>
	/// Base wrapper event Class
	/// </summary>
	public class CNotififier
	{
		/// <summary>
		/// Subclass constructors set this; it stays 0 in a notifier whose constructor does not.
		/// </summary>
		protected uint _invokeId = 0;

		public uint InvokeId { get { return _invokeId; } }
	}

	/// <summary>
	/// Wrapper to receive responses and send requests to the assignment interface
	/// </summary>
    public partial class TCITAssignment : IDisposable
    {
		#region attributes
		/// <summary>
		/// Multicast list behind MessageEvent; it is null while nobody is subscribed.
		/// </summary>
		private TCITAssignmentHandler _messageEvent;
		/// <summary>
		/// Read only by Handle; while it is null, native handle requests get 0.
		/// </summary>
		private CommLayer.TCommLayer _commlayer;
		private CommLayerH1.TH1CommLayer _commlayerH1;
		// Unmanaged object
		private unsafe TAssignmentCBImpl* _iblAssignmentCBImpl;
		#endregion
			
		#region Member functions

		/// <summary>
		/// Creates the native assignment callback object that the stack reports through: its two
		/// interfaces (the object and the H1 interface), its slots calling the Handle methods, and
		/// its GC root keeping their delegates.
		/// </summary>
		public unsafe TCITAssignment()
		{
			// Every delegate is created before any pointer is taken, so the GC root can hold all
			// of them through this one object.
			TAssignmentDelegates delegates = new TAssignmentDelegates();
			delegates.OnHSEDevicePresent = new TAssignmentDelegates.TOnHSEDevicePresentDelegate(HandleOnHSEDevicePresent);
			delegates.OnHSEDevicePresent2 = new TAssignmentDelegates.TOnHSEDevicePresent2Delegate(HandleOnHSEDevicePresent2);
			delegates.OnPortPresent = new TAssignmentDelegates.TOnPortPresentDelegate(HandleOnPortPresent);
			delegates.OnH1DevicePresent = new TAssignmentDelegates.TOnH1DevicePresentDelegate(HandleOnH1DevicePresent);
			delegates.OnH1DevicePresent2 = new TAssignmentDelegates.TOnH1DevicePresent2Delegate(HandleOnH1DevicePresent2);
			delegates.OnAssignHSEDevice = new TAssignmentDelegates.TOnAssignHSEDeviceDelegate(HandleOnAssignHSEDevice);
			delegates.OnAssignPort = new TAssignmentDelegates.TOnAssignPortDelegate(HandleOnAssignPort);
			delegates.OnAssignH1Device = new TAssignmentDelegates.TOnAssignH1DeviceDelegate(HandleOnAssignH1Device);
			delegates.OnError = new TAssignmentDelegates.TOnErrorDelegate(HandleOnError);
			delegates.OnClearDevice = new TAssignmentDelegates.TOnClearDeviceDelegate(HandleOnClearDevice);
			delegates.CLOnError = new TAssignmentDelegates.TCLOnErrorDelegate(HandleCLOnError);
			delegates.CLGetHandle = new TAssignmentDelegates.TCLGetHandleDelegate(HandleCLGetHandle);
			// Layout, in PointerScale units: 0 and 4 are zeroed, 8 holds 1, 12 holds the GC root,
			// and 16 to 60 hold one callback pointer every 4 units, so the last slot ends at 64.
			_iblAssignmentCBImpl = (TAssignmentCBImpl*)Module1.@new((nuint)(64 * Module1.PointerScale));
			*(nint*)_iblAssignmentCBImpl = 0;
			*(nint*)((nint)_iblAssignmentCBImpl + 4 * Module1.PointerScale) = 0;
			*(int*)((nint)_iblAssignmentCBImpl + 8 * Module1.PointerScale) = 1;
			// The root has to exist before it is set, and ReleaseResources frees it at the same
			// offset 12, so the two offsets must stay in step.
			Module1.GcRootCreate((AssignmentDelegatesGcRoot*)((nint)_iblAssignmentCBImpl + 12 * Module1.PointerScale));
			// GetFunctionPointerForDelegate does not keep a delegate alive, so rooting the
			// delegates object is what keeps every slot pointer valid until ReleaseResources.
			Module1.GcRootSet((AssignmentDelegatesGcRoot*)((nint)_iblAssignmentCBImpl + 12 * Module1.PointerScale), delegates);
			*(nint*)((nint)_iblAssignmentCBImpl + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnHSEDevicePresent);
			*(nint*)((nint)_iblAssignmentCBImpl + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnHSEDevicePresent2);
			*(nint*)((nint)_iblAssignmentCBImpl + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnPortPresent);
			*(nint*)((nint)_iblAssignmentCBImpl + 28 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnH1DevicePresent);
			*(nint*)((nint)_iblAssignmentCBImpl + 32 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnH1DevicePresent2);
			*(nint*)((nint)_iblAssignmentCBImpl + 36 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnAssignHSEDevice);
			*(nint*)((nint)_iblAssignmentCBImpl + 40 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnAssignPort);
			*(nint*)((nint)_iblAssignmentCBImpl + 44 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnAssignH1Device);
			*(nint*)((nint)_iblAssignmentCBImpl + 48 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnError);
			*(nint*)((nint)_iblAssignmentCBImpl + 52 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnClearDevice);
			*(nint*)((nint)_iblAssignmentCBImpl + 56 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.CLOnError);
			*(nint*)((nint)_iblAssignmentCBImpl + 60 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.CLGetHandle);
		}

		/// <summary>
		/// Releases the resources of this instance
		/// </summary>
		private void Cleanup()
		{
			// The disposing path and the non-disposing path end in the same release.
			ReleaseResources();
		}

		/// <summary>
		/// Releases the native assignment callback object once: clears its slots, frees its GC root
		/// and deletes it. A second call does nothing. The comm layers are only borrowed.
		/// </summary>
		private unsafe void ReleaseResources()
		{
			if (_iblAssignmentCBImpl != null)
			{
				// Reset runs while the root and the block still exist; the root lives inside the
				// block, so it is freed before the block is deleted.
				Module1.Reset(_iblAssignmentCBImpl);
				Module1.GcRootFree((AssignmentDelegatesGcRoot*)((nint)_iblAssignmentCBImpl + 12 * Module1.PointerScale));
				Module1.delete(_iblAssignmentCBImpl);
				// After this, GetBase and GetBaseH1 throw InvalidPointer and GetCBImpl returns
				// null.
				_iblAssignmentCBImpl = null;
			}
		}

        /// <summary>
        /// Returns the unmanaged IBLBase interface to the TAssignmentCBImpl component.
        /// </summary>
        /// <returns>Unmanaged IBLBase* pointer to the TAssignmentCBImpl Component.</returns>
        public unsafe IBLBase* GetBase()
        {
            if (this._iblAssignmentCBImpl == null)
                throw( new TAPIException(TAPIError.InvalidPointer) );

            // The numeric argument picks the interface; GetBaseH1 differs only in passing 221u.
            return Module1.QueryInterface(_iblAssignmentCBImpl, 26u);
        }

		/// <summary>
		/// Returns the unmanaged H1 IBLBase interface to the TAssignmentCBImpl component.
		/// </summary>
		/// <returns>Unmanaged IBLBase* pointer to the TAssignmentCBImpl Component.</returns>
		public unsafe IBLBase* GetBaseH1()
		{
			if (this._iblAssignmentCBImpl == null)
				throw( new TAPIException(TAPIError.InvalidPointer) );

			return Module1.QueryInterface(_iblAssignmentCBImpl, 221u);
		}

        /// <summary>
        /// Gets the unmanaged Callback Implementation object of this instance.
        /// </summary>
        /// <returns>Unmanaged TAssignmentCBImpl* pointer to the TAssignmentCBImpl object</returns>
        public unsafe TAssignmentCBImpl* GetCBImpl()
        {
            // Unlike GetBase, this has no null check, so after disposal it returns null instead of
            // throwing.
            return _iblAssignmentCBImpl;
        }

		/// <summary>
		/// Every Handle method delivers through here, so subscribers run synchronously inside the
		/// native callback.
		/// </summary>
		public void Notify(CNotififier notification)
		{
			raise_MessageEvent(notification);
		}
		#endregion

		#region Accessors

		/// <summary>
		/// Narrows the comm layer handle with a uint cast; HandleCLGetHandle passes this value back
		/// to native callers.
		/// </summary>
		public uint Handle
		{
			get 
			{
				if (_commlayer != null) 
				{ 
					return (uint)_commlayer.Handle;
				}
				else
				{
					return 0;
				}

			}
		}

		/// <summary>
		/// Write-only; set it before native code asks for the handle, or the reply is 0.
		/// </summary>
		public TCommLayer Commlayer
		{
            set
            {
                _commlayer = value;
            }
		}

		public TH1CommLayer CommlayerH1
		{
            set
            {
                _commlayerH1 = value;
            }
		}
		#endregion
						
		#region Event handling infrastructure

		/// <summary>
		/// Combine appends the handler; Remove drops its last occurrence, ignores one that is not
		/// present, and leaves the field null once the last handler is gone.
		/// </summary>
		public event TCITAssignmentHandler MessageEvent {
			add {
				_messageEvent = (TCITAssignmentHandler)System.Delegate.Combine(_messageEvent, value);
			}
            
			remove {
				_messageEvent = (TCITAssignmentHandler)System.Delegate.Remove(_messageEvent, value);
			}
		}

		protected void raise_MessageEvent(CNotififier value0)
		{
			// Copying to a local first means a concurrent unsubscribe between the check and the
			// call cannot make the call hit null.
			TCITAssignmentHandler handler = this._messageEvent;
			if (handler != null) {
				handler(value0);
			}
		}
		#endregion
		
		#region FF handler methodss

		/// <summary>
		/// The IP address is read up to its terminator, but the PD tag is always read as exactly 32
		/// bytes.
		/// </summary>
		unsafe protected virtual void HandleOnHSEDevicePresent(uint ulInvokeId, sbyte* pszIPAddress, sbyte* pszPdTag, ushort unDeviceIndex, uint ulHseRepeatTime, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus) 
		{
			String pdTag = null;
			String ipAddress = null;
            THSEDevicePresentResponse notification = null;
		
			// Any exception, including one thrown by a subscriber, ends here, so nothing
			// propagates back to the native caller and later subscribers are skipped.
			try 
			{
				ipAddress = new String(pszIPAddress);
				pdTag = new String(pszPdTag, 0, 32);
				// An empty array makes TrimEnd strip trailing white space only; for example,
				// "TT101" padded with 27 spaces becomes "TT101", while trailing NUL characters
				// stay.
				char[] trimChars = new char[0];
				pdTag = pdTag.TrimEnd(trimChars);
				notification = new THSEDevicePresentResponse(ulInvokeId, ipAddress, pdTag, unDeviceIndex, ulHseRepeatTime, uchDeviceRevision, uchDDRevision, ulStatus);
				Notify(notification);
			}
			catch (System.Exception) { }      
		}

		unsafe protected virtual void HandleOnHSEDevicePresent2(uint ulInvokeId, sbyte* pszIPAddress, sbyte* pszPdTag, ushort unDeviceIndex, uint ulHseRepeatTime, uint ulManufacturerId, ushort unDeviceType, byte uchDeviceRevision, byte uchDDRevision, byte bAutomaticVCRCreationEnabled, uint ulStatus) 
		{
			String pdTag = null;
			String ipAddress = null;
			THSEDevicePresent2 notification = null;
		
			try 
			{
				ipAddress = new String(pszIPAddress);
				pdTag = new String(pszPdTag,0,32);
				char[] trimChars = new char[0];
				pdTag = pdTag.TrimEnd(trimChars);
				bool vcrCreationEnabled;
				// Only 0xFF counts as enabled; 0x01 or any other nonzero value gives false.
				if (bAutomaticVCRCreationEnabled == 0xFF)
				{ vcrCreationEnabled = true; }
				else
				{ vcrCreationEnabled = false; }
				notification = new THSEDevicePresent2(ulInvokeId, ipAddress, pdTag, unDeviceIndex, ulHseRepeatTime, ulManufacturerId, unDeviceType, uchDeviceRevision, uchDDRevision, vcrCreationEnabled, ulStatus);
				Notify(notification);
			}
			catch (System.Exception) { }      
		}

		/// <summary>
		/// A port report carries no tag, so only the IP address has to be copied from native
		/// memory.
		/// </summary>
		unsafe protected virtual void HandleOnPortPresent(uint ulInvokeId, sbyte* pszIPAddress, ushort unLinkId, byte uchH1Node, uint ulStatus) 
		{
			TPortPresent notification = null;
			String ipAddress = null;

			try 
			{
				ipAddress = new String(pszIPAddress);
				notification = new TPortPresent(ulInvokeId, ipAddress, unLinkId, uchH1Node, ulStatus);
				Notify(notification);
			}
			catch (System.Exception) { }      
		}

		/// <summary>
		/// Same conversion as the HSE handler: a terminated IP address and a fixed 32-byte tag,
		/// trimmed of white space.
		/// </summary>
		unsafe protected virtual void HandleOnH1DevicePresent(uint ulInvokeId, sbyte* pszIPAddress, ushort unLinkId, sbyte* pszH1PdTag, byte uchH1Node, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus) 
		{
			String pdTag = null;
			String ipAddress = null;
			TH1DevicePresent notification = null;
		
			try 
			{
				ipAddress = new String(pszIPAddress);
				pdTag = new String(pszH1PdTag,0,32);
				char[] trimChars = new char[0];
				pdTag = pdTag.TrimEnd(trimChars);
				notification = new TH1DevicePresent(ulInvokeId, ipAddress, unLinkId, pdTag, uchH1Node, uchDeviceRevision, uchDDRevision, ulStatus);
				Notify ( notification );
			}
			catch (System.Exception) { }      
		}

		/// <summary>
		/// Adds manufacturer id and device type to the H1 report; no VCR flag is converted here.
		/// </summary>
		unsafe protected virtual void HandleOnH1DevicePresent2(uint ulInvokeId, sbyte* pszIPAddress, ushort unLinkId, sbyte* pszH1PdTag, byte uchH1Node, uint ulManufacturerID, ushort unDeviceType, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus) 
		{
				String pdTag = null;
				String ipAddress = null;
				TH1DevicePresent2 notification = null;
		
				try 
				{
					ipAddress = new String(pszIPAddress);
					pdTag = new String(pszH1PdTag,0,32);
					char[] trimChars = new char[0];
					pdTag = pdTag.TrimEnd(trimChars);
					notification = new TH1DevicePresent2(ulInvokeId, ipAddress, unLinkId, pdTag, uchH1Node, ulManufacturerID, unDeviceType, uchDeviceRevision, uchDDRevision, ulStatus);
					Notify ( notification );
				}
				catch (System.Exception) { }      
		}

		/// <summary>
		/// The repeat time is passed through unchanged with the invoke id.
		/// </summary>
		protected virtual void HandleOnAssignHSEDevice(uint ulInvokeId, uint ulHseRepeatTime) 
		{
			TAssignHSEDevice notification = null;

			try 
			{
				// Create TAssignHSEDevice
				notification = new TAssignHSEDevice(ulInvokeId, ulHseRepeatTime);
				// Post TAssignHSEDevice
				Notify(notification);
			}
			catch (System.Exception) { }
		}

		/// <summary>
		/// Only the invoke id is delivered, so subscribers match it against their own request.
		/// </summary>
		protected virtual void HandleOnAssignPort(uint ulInvokeId) 
		{
			TAssignPort notification = null;

			try 
			{
				// Create TAssignPort
				notification = new TAssignPort(ulInvokeId);
				// Post TAssignPort
				Notify(notification);
				}
			catch (System.Exception) { }
		}

		/// <summary>
		/// Same shape as HandleOnAssignPort, wrapped in its own type so subscribers can tell the
		/// two apart.
		/// </summary>
		protected virtual void HandleOnAssignH1Device(uint ulInvokeId) 
		{
            TAssignH1Device notification = null;

			try 
			{
				// Create TAssignH1Device
				notification = new TAssignH1Device(ulInvokeId);
				// Post TAssignH1Device
				Notify(notification);
			}
			catch (System.Exception) { }
		}

		/// <summary>
		/// TErrorInfo reads the native error record, and the LL_SERVICE value is reused numerically
		/// as TService.
		/// </summary>
		unsafe protected virtual void HandleOnError(uint ulInvokeId, LL_SERVICE uchService, IBLFFErrorInfo* pErrorInfo)
		{
			TErrorInfo errorInfo = null;
			TErrorResponse notification = null;

			try
			{
				errorInfo = new TErrorInfo(pErrorInfo);
				// The notification takes copies of the decoded fields, so nothing refers back to
				// pErrorInfo after the callback returns.
				notification = new TErrorResponse(ulInvokeId, (TService)uchService, errorInfo.ErrorClass, errorInfo.ErrorCode, errorInfo.AdditionalCode, errorInfo.AdditionalDescription);
				// Post TErrorResponse
				Notify(notification);
			}
			catch (System.Exception) { }
		}

		/// <summary>
		/// The comm layer handle comes first here, unlike the other callbacks, which start with the
		/// invoke id.
		/// </summary>
		protected virtual void HandleOnClearDevice(uint handle, uint invokeId) 
		{
			TClearDevice notification = null;

			try 
			{
				notification = new TClearDevice(handle, invokeId);
				// Post TClearDecice
				Notify(notification);
			}
			catch (System.Exception) { }
		} 

		/// <summary>
		/// The constructor takes the invoke id before the IP address, which is a different order
		/// from this method's parameters.
		/// </summary>
		protected virtual void HandleCLOnError(uint handle, string ipAddress, uint fdaAddress, uint invokeId, uint commRef, CommLayer.TService service, byte errorClass, byte errorCode, byte additionalCode, string additionalDescription)
		{
			TCommLayerErrorResponse notification = null;

			try
			{
				notification = new TCommLayerErrorResponse(handle, invokeId, ipAddress, fdaAddress, commRef, service, errorClass, errorCode, additionalCode, additionalDescription);
				// Post TCommLayerErrorResponse
				Notify(notification);
			}
			catch (System.Exception) { }
		}

		/// <summary>
		/// Returns 0 after writing the handle, or 11 if reading Handle or writing through the
		/// pointer throws; a handle of 0 still returns 0.
		/// </summary>
		unsafe protected virtual uint HandleCLGetHandle(uint* phCLHandle) 
		{
			try 
			{
				*phCLHandle = this.Handle;
				return 0;
			}
			catch (System.Exception) { return 11; }
		} 
		#endregion

		#region FF Dispose method

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches reach ReleaseResources; MessageEvent subscribers stay attached either
			// way.
			if (disposing) 
			{
				Cleanup();
			}
			else
			{
				ReleaseResources();
			}
		} 

		#endregion

		/// <summary>
		/// Implements IDisposable.Dispose() to permit deterministic resource
		/// cleanup.
		/// </summary>
		public void Dispose()
        {
			// The native block is released here, and the native slots must not be called after
			// this returns.
			Dispose(true);
			GC.SuppressFinalize(this);
        }
    }

	#region FF Response classes
	/// <summary>
	/// Immutable snapshot of one HSE device report; the handler has already trimmed its tag.
	/// </summary>
	public class THSEDevicePresentResponse : CNotififier
	{
		#region members

		protected string _pszIPAddress;
		protected string _pszPdTag;
		protected ushort _unDeviceIndex;
		protected uint _ulHseRepeatTime;
		protected byte _uchDeviceRevision;
		protected byte _uchDDRevision;
		protected uint _ulStatus;

		#endregion

		#region constructors

		/// <summary>
		/// Event fired when the Assignment comm note receives a present HSE Device message.
		/// </summary>
		public THSEDevicePresentResponse(uint ulInvokeId, string pszIPAddress, string pszPdTag, ushort unDeviceIndex, uint ulHseRepeatTime, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus)
		{
			_invokeId = ulInvokeId;
			_pszIPAddress = pszIPAddress;
			_pszPdTag = pszPdTag;
			_unDeviceIndex = unDeviceIndex;
			_ulHseRepeatTime = ulHseRepeatTime;
			_uchDeviceRevision = uchDeviceRevision;
			_uchDDRevision = uchDDRevision;
			_ulStatus = ulStatus;
		}
		#endregion

		#region accessors

		/// <summary>
		/// Returns the same value as the inherited InvokeId.
		/// </summary>
		public uint ulInvokeId
		{
			get { return _invokeId; }
		}
		public string pszIPAddress
		{
			get { return _pszIPAddress; }
		}
		public string pszPdTag
		{
			get { return _pszPdTag; }
		}
		public ushort unDeviceIndex
		{
			get { return _unDeviceIndex; }
		}
		public uint ulHseRepeatTime
		{
			get { return _ulHseRepeatTime; }
		}
		public byte uchDeviceRevision
		{
			get { return _uchDeviceRevision; }
		}
		public byte uchDDRevision
		{
			get { return _uchDDRevision; }
		}
		public uint ulStatus
		{
			get { return _ulStatus; }
		}
		#endregion
	}

	/// <summary>
	/// Derives from THSEDevicePresentResponse, so a subscriber that tests types must check for
	/// THSEDevicePresent2 first, or it will handle the extended report as the basic one.
	/// </summary>
	public class THSEDevicePresent2 : THSEDevicePresentResponse
	{
		#region members

		protected uint _manufacturerID;
		protected ushort _deviceType;
		protected bool _automaticVCRCreationEnabled;

		#endregion

		#region constructors

		/// <summary>
		/// The bool is already decoded by the handler: true only when the native byte was 0xFF.
		/// </summary>
		public THSEDevicePresent2(uint invokeId, string ipAddress, string pdTag, ushort deviceIndex, uint hseRepeatTime, uint manufacturerID, ushort deviceType, byte deviceRevision, byte ddRevision, [MarshalAs(UnmanagedType.U1)] bool automaticVCRCreationEnabled, uint status) : 
			base(invokeId, ipAddress, pdTag, deviceIndex, hseRepeatTime, deviceRevision, ddRevision, status)
		{
			_manufacturerID = manufacturerID;
			_deviceType = deviceType;
			_automaticVCRCreationEnabled = automaticVCRCreationEnabled;
		}

		#endregion

		#region accessors

		public uint ManufacturerId
		{
			get { return _manufacturerID; }
		}

		public ushort DeviceType
		{
			get { return _deviceType; }
		}

		public bool AutomaticVCRCreationEnabled
		{
			get { return _automaticVCRCreationEnabled; }
		}
		#endregion


	}

	/// <summary>
	/// Immutable report of one port, with its link id and H1 node.
	/// </summary>
	public class TPortPresent : CNotififier
	{
		#region members

		protected string _pszIPAddress;
		protected ushort _unLinkId;
		protected byte _uchH1Node;
		protected uint _ulStatus;
		#endregion

		#region constructors

		public TPortPresent(uint ulInvokeId, string pszIPAddress, ushort unLinkId, byte uchH1Node, uint ulStatus)
		{
			_invokeId = ulInvokeId;
			_pszIPAddress = pszIPAddress;
			_unLinkId = unLinkId;
			_uchH1Node = uchH1Node;
			_ulStatus = ulStatus;
		}

		#endregion

		#region accessors

		/// <summary>
		/// Returns the same value as the inherited InvokeId.
		/// </summary>
		public uint ulInvokeId
		{
			get { return _invokeId; }
		}
		public string pszIPAddress
		{
			get { return _pszIPAddress; }
		}
		public ushort unLinkId
		{
			get { return _unLinkId; }
		}
		public byte uchH1Node
		{
			get { return _uchH1Node; }
		}
		public uint ulStatus
		{
			get { return _ulStatus; }
		}
		#endregion
	}

	#endregion
}
