using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using a;

namespace RENNELIX.Upload {
	public partial class TUploadNotifier: System.IDisposable {
		public event TUploadNotificationHandler UploadNotificationEvent;

		unsafe private TUploadCBImpl* _iblUploadCBImpl;

		private void TUploadNotifier_Cleanup() {
			TUploadNotifier_Cleanup_OwnObjects();
		} //TUploadNotifier_Cleanup

		/// <summary>
		/// Releases the native upload callback object once: clears its slots, frees its GC root and
		/// deletes it. A second call does nothing.
		/// </summary>
		unsafe private void TUploadNotifier_Cleanup_OwnObjects() {
			if (_iblUploadCBImpl != null) {
				Module1.Reset(_iblUploadCBImpl);
				Module1.GcRootFree((ade*)((nint)_iblUploadCBImpl + 8 * Module1.PointerScale));
				Module1.delete(_iblUploadCBImpl);
				_iblUploadCBImpl = null;
			}
		} //TUploadNotifier_Cleanup_OwnObjects

		/// <summary>
		/// The handler is copied to a local first, so an unsubscribe on another thread between the
		/// check and the call cannot cause a null call.
		/// </summary>
		[SpecialName]
		protected void raise_UploadNotificationEvent(TUploadEvent value0) {
			TUploadNotificationHandler ev = null;
			ev = UploadNotificationEvent;
			if (ev != null) {
				ev(value0);
			}

		}

		/// <summary>
		/// Throws if the native callback object was never created or has already been released.
		/// </summary>
		unsafe public IBLBase* GetBase() {
			IBLBase* funcResult_ = default(IBLBase*);
			if (_iblUploadCBImpl == null) {
				throw new TAPIException(TAPIError.InvalidPointer);
			}

			funcResult_ = (IBLBase*)_iblUploadCBImpl;
			return funcResult_;
		} //GetBase

		public void Notify(TUploadEvent uploadEvent) {
			raise_UploadNotificationEvent(uploadEvent);
		}

		/// <summary>
		/// Exceptions from subscribers are swallowed so they never propagate back into the native
		/// caller.
		/// </summary>
		protected void HandleOnUploadStart() {
			TUploadEvent e = null;
			try {
				e = new TUploadEvent(UploadEventType.UploadStarted);
				Notify(e);
			} catch (System.Exception) {
			}

		}

		protected void HandleOnUploadComplete(UInt32 ulErrorCount) {
			TUploadComplete e = null;
			try {
				e = new TUploadComplete(ulErrorCount);
				Notify(e);
			} catch (System.Exception) {
			}

		}

		protected void HandleOnTopologyUploadFinished() {
			TUploadEvent e = null;
			try {
				e = new TUploadEvent(UploadEventType.TopologyUploadFinished);
				Notify(e);
			} catch (System.Exception) {
			}

		}

		protected void HandleOnBlockInfosUploadFinished() {
			TUploadEvent e = null;
			try {
				e = new TUploadEvent(UploadEventType.BlockInfosUploadFinished);
				Notify(e);
			} catch (System.Exception) {
			}

		}

		/// <summary>
		/// A failure in one progress handler is dropped in the same way; the next progress call
		/// still goes out.
		/// </summary>
		protected void HandleOnItemsUploadProgress(float fProgress) {
			TUploadProgress e = null;
			try {
				e = new TUploadProgress(fProgress);
				Notify(e);
			} catch (System.Exception) {
			}

		}

		/// <summary>
		/// Both branches release the native callback object, so it is freed even when only the
		/// finalizer runs.
		/// </summary>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				TUploadNotifier_Cleanup();
			} else {
				TUploadNotifier_Cleanup_OwnObjects();
			}

		}

		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
