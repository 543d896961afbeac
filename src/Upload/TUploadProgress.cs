/*
 * An upload event of type ItemsUploadProgress that carries the progress value from the native
 * callback unchanged.
 */
using System;
using RENNELIX.Common;

namespace RENNELIX.Upload {
	public class TUploadProgress: TUploadEvent {
		private float _progress;

		public TUploadProgress(float progress): base(UploadEventType.ItemsUploadProgress) {
			_progress = progress;
		}

		public float Progress {
			get {
				return _progress;
			}
		}
	}
}
