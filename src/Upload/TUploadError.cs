/*
 * An upload event of type UploadError that carries the error type, the address, the FF error
 * information and, when it is known, the block involved.
 */
using RENNELIX.Common;

namespace RENNELIX.Upload {
	public class TUploadError: TUploadEvent {
		private EnumUploadErrorType _errorType;

		private TCLAddressSpec _address;

		private TUploadBlockInformation _blockInfo;

		private TErrorInfo _fmsError;

		public TUploadError(EnumUploadErrorType errorType, TCLAddressSpec address, TErrorInfo fmsError, TUploadBlockInformation blockInformation): base(UploadEventType.UploadError) {
			_errorType = errorType;
			_address = address;
			_fmsError = fmsError;
			_blockInfo = blockInformation;
		}

		/// <summary>
		/// Used when there is no block information; BlockInformation then returns null.
		/// </summary>
		public TUploadError(EnumUploadErrorType errorType, TCLAddressSpec address, TErrorInfo fmsError): base(UploadEventType.UploadError) {
			_errorType = errorType;
			_address = address;
			_fmsError = fmsError;
			_blockInfo = null;
		}

		public EnumUploadErrorType ErrorType {
			get {
				return _errorType;
			}
		}

		public TCLAddressSpec Address {
			get {
				return _address;
			}
		}

		/// <summary>
		/// This is null when the error came without block information, so check it before use.
		/// </summary>
		public TUploadBlockInformation BlockInformation {
			get {
				return _blockInfo;
			}
		}

		public TErrorInfo FmsErrorInfo {
			get {
				return _fmsError;
			}
		}
	}
}
