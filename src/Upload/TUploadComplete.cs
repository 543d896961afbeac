/*
 * An upload event of type UploadComplete that also carries the error count from the native
 * completion callback.
 */
using System;
using RENNELIX.Common;

namespace RENNELIX.Upload {
	public class TUploadComplete: TUploadEvent {
		private UInt32 _errorCount;

		public TUploadComplete(UInt32 errorCount): base(UploadEventType.UploadComplete) {
			_errorCount = errorCount;
		}

		public UInt32 ErrorCount {
			get {
				return _errorCount;
			}
		}
	}
}
