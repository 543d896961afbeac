/*
 * Turns native upload callbacks into managed upload events. The constructor builds a native
 * callback object whose function pointer slots call the Handle methods, and GetBase hands that
 * object to the upload interface as an IBLBase pointer. Each Handle method wraps its arguments in
 * a TUploadEvent or one of its subclasses and raises it through Notify to the
 * UploadNotificationEvent subscribers. Any exception is swallowed so that none leaves the
 * callback. Dispose clears, unroots and deletes the native object, and after that GetBase throws
 * InvalidPointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using a;
using RENNELIX.Common;

namespace RENNELIX.Upload {
	public partial class TUploadNotifier: System.IDisposable {
		/// <summary>
		/// Subscribers receive every kind of upload event through this one event, so they tell the
		/// kinds apart by Type or by subclass.
		/// </summary>
		public event TUploadNotificationHandler UploadNotificationEvent;

		/// <summary>
		/// GetBase and the cleanup both test this for null, which is its state after disposal.
		/// </summary>
		unsafe private TUploadCBImpl* _iblUploadCBImpl;

		/// <summary>
		/// Creates the native upload callback object that the stack reports through: its slots call
		/// the Handle methods below, and its GC root keeps their delegates.
		/// </summary>
		unsafe public TUploadNotifier() {
			TUploadDelegates delegates = new TUploadDelegates();
			delegates.OnUploadStart = new TUploadDelegates.TOnUploadStartDelegate(HandleOnUploadStart);
			delegates.OnUploadComplete = new TUploadDelegates.TOnUploadCompleteDelegate(HandleOnUploadComplete);
			delegates.OnTopologyUploadFinished = new TUploadDelegates.TOnTopologyUploadFinishedDelegate(HandleOnTopologyUploadFinished);
			delegates.OnBlockInfosUploadFinished = new TUploadDelegates.TOnBlockInfosUploadFinishedDelegate(HandleOnBlockInfosUploadFinished);
			delegates.OnItemsUploadProgress = new TUploadDelegates.TOnItemsUploadProgressDelegate(HandleOnItemsUploadProgress);
			delegates.OnUploadError = new TUploadDelegates.TOnUploadErrorDelegate(HandleOnUploadError);
			// Makes room for a zeroed first word, an int set to 1, the GC root, and then six
			// function pointer slots at 12 to 32 times PointerScale.
			_iblUploadCBImpl = (TUploadCBImpl*)Module1.@new((nuint)(36 * Module1.PointerScale));
			*(nint*)_iblUploadCBImpl = 0;
			*(int*)((nint)_iblUploadCBImpl + 4 * Module1.PointerScale) = 1;
			// The root is created empty and then set. It keeps the delegates alive so that their
			// function pointers stay valid.
			Module1.GcRootCreate((UploadDelegatesGcRoot*)((nint)_iblUploadCBImpl + 8 * Module1.PointerScale));
			Module1.GcRootSet((UploadDelegatesGcRoot*)((nint)_iblUploadCBImpl + 8 * Module1.PointerScale), delegates);
			*(nint*)((nint)_iblUploadCBImpl + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnUploadStart);
			*(nint*)((nint)_iblUploadCBImpl + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnUploadComplete);
			*(nint*)((nint)_iblUploadCBImpl + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnTopologyUploadFinished);
			*(nint*)((nint)_iblUploadCBImpl + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnBlockInfosUploadFinished);
			*(nint*)((nint)_iblUploadCBImpl + 28 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnItemsUploadProgress);
			*(nint*)((nint)_iblUploadCBImpl + 32 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnUploadError);
		} //TUploadNotifier

		private void TUploadNotifier_Cleanup() {
			TUploadNotifier_Cleanup_OwnObjects();
		} //TUploadNotifier_Cleanup

		/// <summary>
		/// Releases the native upload callback object once: clears its slots, frees its GC root and
		/// deletes it. A second call does nothing.
		/// </summary>
		unsafe private void TUploadNotifier_Cleanup_OwnObjects() {
			if (_iblUploadCBImpl != null) {
				// Reset runs first; then the root is freed at the offset where it was created, and
				// then the memory is deleted.
				Module1.Reset(_iblUploadCBImpl);
				Module1.GcRootFree((UploadDelegatesGcRoot*)((nint)_iblUploadCBImpl + 8 * Module1.PointerScale));
				Module1.delete(_iblUploadCBImpl);
				_iblUploadCBImpl = null;
			}
		} //TUploadNotifier_Cleanup_OwnObjects

		[SpecialName]
		protected void raise_UploadNotificationEvent(TUploadEvent value0) {
			// Because the handler is copied to a local, a subscriber removed between the null
			// check and the call cannot turn the call into a null call.
			TUploadNotificationHandler ev = null;
			ev = UploadNotificationEvent;
			if (ev != null) {
				ev(value0);
			}

		}

		unsafe public IBLBase* GetBase() {
			if (_iblUploadCBImpl == null) {
				throw new TAPIException(TAPIError.InvalidPointer);
			}

			return (IBLBase*)_iblUploadCBImpl;
		} //GetBase

		/// <summary>
		/// This is public, so managed code can also raise an event to the same subscribers.
		/// </summary>
		public void Notify(TUploadEvent uploadEvent) {
			raise_UploadNotificationEvent(uploadEvent);
		}

		protected void HandleOnUploadStart() {
			TUploadEvent e = null;
			// Any exception from building or raising the event, including one thrown by a
			// subscriber, is caught and dropped so it does not unwind into the native caller.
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
		/// fProgress is passed through unchanged, with no range enforced here.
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
		/// The stack's upload error information is read through its interface: error type, address,
		/// FF error and, where the error involves a block, the block information.
		/// </summary>
		unsafe protected void HandleOnUploadError(IBLBase* pUploadErrorInfo) {
			TUploadError e = null;
			IBLUploadErrorInfo* info = (IBLUploadErrorInfo*)pUploadErrorInfo;
			uint errorType = 0;
			IBLBase* address = null;
			IBLFFErrorInfo* errorInfo = null;
			sbyte* tagName = null;
			sbyte* itemName = null;
			uint index = 0;
			uint subIndex = 0;
			try {
				// The status codes of these three getters are not checked; only the status of
				// GetBlockInformation decides which kind of event is built.
				info->GetErrorType(&errorType);
				info->GetAddress(&address);
				info->GetErrorInfo(&errorInfo);
				// A status of 0 means block information exists. The two native strings are then
				// copied into managed strings and a TUploadBlockInformation is attached; otherwise
				// BlockInformation stays null.
				if (info->GetBlockInformation(&tagName, &itemName, &index, &subIndex) == 0) {
					e = new TUploadError((EnumUploadErrorType)errorType, TCLAddressSpec.FromNative(address), new TErrorInfo(errorInfo), new TUploadBlockInformation(new String(tagName), new String(itemName), index, subIndex));
				} else {
					e = new TUploadError((EnumUploadErrorType)errorType, TCLAddressSpec.FromNative(address), new TErrorInfo(errorInfo));
				}
				Notify(e);
			} catch (System.Exception) {
			}

		}

		/// <summary>
		/// Both branches reach the same release, because TUploadNotifier_Cleanup only calls the
		/// _OwnObjects step.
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
