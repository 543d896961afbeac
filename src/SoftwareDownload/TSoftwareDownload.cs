using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using RENNELIX.Common;

namespace RENNELIX.SoftwareDownload {
	public partial class TSoftwareDownload: TComponentBase {
		/// <summary>
		/// Raw pointer to the native software download interface; it is not reference-counted by
		/// the garbage collector.
		/// </summary>
		private unsafe IBLSoftwareDownload* _iblSoftwareDownload;

		private unsafe IBLBase* _iblBase;

		private unsafe IBLBase* _iblErrorCB;

		private Byte _commLayerId;

		private bool _hasListener;

		private TCITSoftwareDownload _softwaredownload;

		private TCITMessager _messager;

		/// <summary>
		/// Gets the software download interface from the component factory, creates
		/// pSoftwareDownload and Messager and registers pSoftwareDownload's and the Messager's
		/// callback objects with the interface.
		/// </summary>
		unsafe public TSoftwareDownload() {
			_iblSoftwareDownload = CreateInterface<IBLSoftwareDownload>((factory, ppInterface) => factory->CreateSoftwareDownload(ppInterface));
			_softwaredownload = new TCITSoftwareDownload();
			_messager = new TCITMessager();
			_iblBase = _softwaredownload.GetBase();
			uint status = _iblSoftwareDownload->AddListener(_iblBase);
			if (status != 0) {
				throw new TAPIException((TAPIError)status);
			}
			_hasListener = true;
			IBLBase* errorCB = _messager.GetBase();
			status = _iblSoftwareDownload->AddListener(errorCB);
			if (status != 0) {
				throw new TAPIException((TAPIError)status);
			}
			_iblErrorCB = errorCB;
		} //TSoftwareDownload

		private void TSoftwareDownload_Cleanup() {
			TSoftwareDownload_Cleanup_OwnObjects();
		} //TSoftwareDownload_Cleanup

		/// <summary>
		/// Releases what the software download holds, once: unregisters the messager's and its own
		/// listener from the software download interface, disposes the messager and the
		/// TCITSoftwareDownload, then releases the interface.
		/// </summary>
		unsafe private void TSoftwareDownload_Cleanup_OwnObjects() {
			if (_iblErrorCB != null) {
				_iblSoftwareDownload->RemoveListener(_iblErrorCB);
				_iblErrorCB = null;
			}
			if (_hasListener) {
				_iblSoftwareDownload->RemoveListener(_iblBase);
				_hasListener = false;
			}
			if (_messager != null) {
				_messager.Dispose();
				_messager = null;
			}
			if (_softwaredownload != null) {
				_softwaredownload.Dispose();
				_softwaredownload = null;
			}
			if (_iblSoftwareDownload != null) {
				((IBLBase*)_iblSoftwareDownload)->Release();
				_iblSoftwareDownload = null;
			}
		} //TSoftwareDownload_Cleanup_OwnObjects

		/// <summary>
		/// The software download interface; throws InvalidPointer when there is none.
		/// </summary>
		unsafe internal IBLSoftwareDownload* GetSoftwareDownloadInterface() {
			if (_iblSoftwareDownload == null) {
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			return _iblSoftwareDownload;
		} //GetSoftwareDownloadInterface

		public TCITSoftwareDownload pSoftwareDownload {
			get {
				return _softwaredownload;
			}
		}

		public TCITMessager Messager {
			get {
				return _messager;
			}
		}

		/// <summary>
		/// The native software download interface is handed back as its base interface, which the
		/// shared component base uses to query the version.
		/// </summary>
		protected unsafe override IBLBase* GetVersionBaseInterface() {
			return (IBLBase*)GetSoftwareDownloadInterface();
		} //GetVersionBaseInterface

		/// <summary>
		/// The finally blocks make sure the base class is disposed even if the local cleanup
		/// throws.
		/// </summary>
		protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				try {
					TSoftwareDownload_Cleanup();
				} finally {
					base.Dispose(true);
				}

			} else {
				try {
					TSoftwareDownload_Cleanup_OwnObjects();
				} finally {
					base.Dispose(false);
				}

			}

		}
	}
}
