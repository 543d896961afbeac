/*
 * Passes native MobiLink parameter callbacks on to a managed get or set handler. A constructor
 * stores one handler, then InitDelegates builds a native callback object whose function pointer
 * slots call HandleOnGetMobiLinkParameter and HandleOnSetMobiLinkParameter. GetBase hands that
 * object out as an IBLBase pointer. Each Handle method casts the native result code to TAPIError
 * and calls its stored handler if there is one. Dispose, with either argument, clears, unroots and
 * deletes the native object, and after that GetBase throws.
 */
using System;
using System.Runtime.InteropServices;
using RENNELIX.Common;
using a;

namespace RENNELIX.CommLayerH1 {
	public partial class TMobiLinkParameterNotifier: System.IDisposable {
		/// <summary>
		/// GetBase and the cleanup both test this for null, which is its state after disposal.
		/// </summary>
		unsafe private TMobiLinkParameterHandler* _iblMobiLinkParameterHandler;

		private TH1CommLayer.TOnGetMobiLinkParameterHandler _onGetMobiLinkParameterHandler;

		private TH1CommLayer.TOnSetMobiLinkParameterHandler _onSetMobiLinkParameterHandler;

		/// <summary>
		/// Only the set handler is stored and the get handler stays null, so get callbacks reach no
		/// one.
		/// </summary>
		public TMobiLinkParameterNotifier(TH1CommLayer.TOnSetMobiLinkParameterHandler onSetMobiLinkParameterHandler) {
			_onGetMobiLinkParameterHandler = null;
			_onSetMobiLinkParameterHandler = onSetMobiLinkParameterHandler;
			InitDelegates();
		}

		/// <summary>
		/// Only the get handler is stored, so set callbacks reach no one.
		/// </summary>
		public TMobiLinkParameterNotifier(TH1CommLayer.TOnGetMobiLinkParameterHandler onGetMobiLinkParameterHandler) {
			_onGetMobiLinkParameterHandler = onGetMobiLinkParameterHandler;
			_onSetMobiLinkParameterHandler = null;
			InitDelegates();
		}

		/// <summary>
		/// Binds a TMobiLinkParametersDelegates to the Handle methods and creates the native callback
		/// object that calls them: reference count 1, its GC root holding the delegates, and one
		/// function pointer slot per delegate field in field order.
		/// </summary>
		unsafe private void InitDelegates() {
			TMobiLinkParametersDelegates delegates = new TMobiLinkParametersDelegates();
			delegates.OnGetMobiLinkParameterDelegate = new TMobiLinkParametersDelegates.TOnGetMobiLinkParameterDelegate(HandleOnGetMobiLinkParameter);
			delegates.OnSetMobiLinkParameterDelegate = new TMobiLinkParametersDelegates.TOnSetMobiLinkParameterDelegate(HandleOnSetMobiLinkParameter);

			TMobiLinkParameterHandler* handler = (TMobiLinkParameterHandler*)Module1.@new((nuint)(20 * Module1.PointerScale));
			*(nint*)handler = 0;
			*(int*)((nint)handler + 4 * Module1.PointerScale) = 1;
			// The GC root keeps the delegates reachable, because the function pointers written
			// next stay valid only while their delegates are alive.
			Module1.GcRootCreate((MobiLinkParametersDelegatesGcRoot*)((nint)handler + 8 * Module1.PointerScale), delegates);
			*(nint*)((nint)handler + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnGetMobiLinkParameterDelegate);
			*(nint*)((nint)handler + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnSetMobiLinkParameterDelegate);
			_iblMobiLinkParameterHandler = handler;
		}

		private void TMobiLinkParameterNotifier_Cleanup() {
			TMobiLinkParameterNotifier_Cleanup_OwnObjects();
		} //TMobiLinkParameterNotifier_Cleanup

		/// <summary>
		/// Releases the native callback object once: clears its slots, frees its GC root and
		/// deletes it. A second call does nothing.
		/// </summary>
		unsafe private void TMobiLinkParameterNotifier_Cleanup_OwnObjects() {
			if (_iblMobiLinkParameterHandler != null) {
				Module1.Reset(_iblMobiLinkParameterHandler);
				// The root is freed at the same offset where InitDelegates created it.
				Module1.GcRootFree((MobiLinkParametersDelegatesGcRoot*)((nint)_iblMobiLinkParameterHandler + 8 * Module1.PointerScale));
				Module1.delete(_iblMobiLinkParameterHandler);
				_iblMobiLinkParameterHandler = null;
			}
		}

		unsafe public IBLBase* GetBase() {
			if (_iblMobiLinkParameterHandler == null) {
				throw new TAPIException(TAPIError.InvalidPointer);
			}

			return (IBLBase*)_iblMobiLinkParameterHandler;
		}

		/// <summary>
		/// channel, serialNumber and parameterId are not passed on; the handler receives only the
		/// result and the bytes.
		/// </summary>
		unsafe protected void HandleOnGetMobiLinkParameter(System.Int32 channel, System.UInt32 serialNumber, System.UInt16 parameterId, System.UInt32 result, Byte* pData, System.UInt32 dataLength) {
			UInt32 i;
			Byte[] data = null;

			//Check for null:
			if (_onGetMobiLinkParameterHandler != null) {

				//Get the data (assuming there is any):
				data = new Byte[dataLength];
				// Copies dataLength bytes out of native memory so the handler gets a managed
				// array. With a dataLength of 0 the array is empty and pData is not read.
				for (i = 0U; i < dataLength; i++) {
					data[(int)i] = pData[(int)i];
				}

				//And send the event:
				_onGetMobiLinkParameterHandler((TAPIError)result, data);

			}

		}

		protected void HandleOnSetMobiLinkParameter(System.Int32 channel, System.UInt32 serialNumber, System.UInt16 parameterId, System.UInt32 result) {

			//Check for null:
			if (_onSetMobiLinkParameterHandler != null) {
				_onSetMobiLinkParameterHandler((TAPIError)result);
			}

		}

		/// <summary>
		/// Both branches reach the same release, because the _Cleanup step only calls
		/// _Cleanup_OwnObjects.
		/// </summary>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				TMobiLinkParameterNotifier_Cleanup();
			} else {
				TMobiLinkParameterNotifier_Cleanup_OwnObjects();
			}

		}

		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
