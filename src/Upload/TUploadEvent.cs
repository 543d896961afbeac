/*
 * The base upload event, which carries only its type; subclasses add the data for each kind of
 * event.
 */
using System;
using RENNELIX.Common;

namespace RENNELIX.Upload {
	public class TUploadEvent {
		private UploadEventType _type;

		public TUploadEvent(UploadEventType type) {
			_type = type;
		}

		public UploadEventType Type {
			get {
				return _type;
			}
		}
	}
}
