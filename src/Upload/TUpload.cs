using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using RENNELIX.Common;

namespace RENNELIX.Upload {
	public partial class TUpload: TComponentBase {
		/// <summary>
		/// Raw native pointers are kept alongside the managed notifier; they must stay valid while
		/// native callbacks can arrive.
		/// </summary>
		private TUploadNotifier _notifier;

		private TCITMessager _messager;

		unsafe private IBLUpload* _iblUpload;

		unsafe private IBLBase* _iblUploadCB;

		unsafe private IBLBase* _iblErrorCB;

		/// <summary>
		/// Gets the upload interface from the component factory, creates Notifier and Messager and
		/// registers their callback objects with the interface.
		/// </summary>
		unsafe public TUpload() {
			_iblUpload = CreateInterface<IBLUpload>((factory, ppInterface) => factory->CreateUpload(ppInterface));
			_notifier = new TUploadNotifier();
			_messager = new TCITMessager();
			IBLBase* uploadCB = _notifier.GetBase();
			uint status = _iblUpload->AddListener(uploadCB);
			if (status != 0) {
				throw new TAPIException((TAPIError)status);
			}
			_iblUploadCB = uploadCB;
			IBLBase* errorCB = _messager.GetBase();
			status = _iblUpload->AddListener(errorCB);
			if (status != 0) {
				throw new TAPIException((TAPIError)status);
			}
			_iblErrorCB = errorCB;
		} //TUpload

		private void TUpload_Cleanup() {
			TUpload_Cleanup_OwnObjects();
		} //TUpload_Cleanup

		/// <summary>
		/// Releases what the upload holds, once: unregisters the notifier's and the messager's
		/// callbacks from the upload interface, disposes the messager and the notifier, then
		/// releases the interface.
		/// </summary>
		unsafe private void TUpload_Cleanup_OwnObjects() {
			if (_iblErrorCB != null) {
				_iblUpload->RemoveListener(_iblErrorCB);
				_iblErrorCB = null;
			}
			if (_iblUploadCB != null) {
				_iblUpload->RemoveListener(_iblUploadCB);
				_iblUploadCB = null;
			}
			if (_messager != null) {
				_messager.Dispose();
				_messager = null;
			}
			if (_notifier != null) {
				_notifier.Dispose();
				_notifier = null;
			}
			if (_iblUpload != null) {
				((IBLBase*)_iblUpload)->Release();
				_iblUpload = null;
			}
		} //TUpload_Cleanup_OwnObjects

		/// <summary>
		/// The upload interface; throws InvalidPointer when there is none.
		/// </summary>
		unsafe internal IBLUpload* GetUploadInterface() {
			if (_iblUpload == null) {
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			return _iblUpload;
		} //GetUploadInterface

		public TUploadNotifier Notifier {
			get {
				return _notifier;
			}
		}

		public TCITMessager Messager {
			get {
				return _messager;
			}
		}

		/// <summary>
		/// The native upload interface is exposed as its base interface for the shared version
		/// query.
		/// </summary>
		protected unsafe override IBLBase* GetVersionBaseInterface() {
			return (IBLBase*)GetUploadInterface();
		} //GetVersionBaseInterface

		/// <summary>
		/// The finally blocks make sure the base class is disposed even if the upload cleanup
		/// throws.
		/// </summary>
		protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				try {
					TUpload_Cleanup();
				} finally {
					base.Dispose(true);
				}

			} else {
				try {
					TUpload_Cleanup_OwnObjects();
				} finally {
					base.Dispose(false);
				}

			}

		}
	}
}
