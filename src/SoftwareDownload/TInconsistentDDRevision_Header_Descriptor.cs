/*
 * Records a DD revision that differs between a header and a device descriptor. The two byte values
 * are fixed at construction and read back through getters. Dispose has nothing to release, because
 * its cleanup step is empty.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.SoftwareDownload {
	public class TInconsistentDDRevision_Header_Descriptor: System.IDisposable {
		private Byte _uchDDRevisionHeader;

		private Byte _uchDDRevisionDeviceDescriptor;

		/// <summary>
		/// The header value comes first, then the device descriptor value, and both bytes are
		/// stored unchanged.
		/// </summary>
		public TInconsistentDDRevision_Header_Descriptor(Byte uchDDRevisionHeader, Byte uchDDRevisionDeviceDescriptor) {
			_uchDDRevisionHeader = uchDDRevisionHeader;
			_uchDDRevisionDeviceDescriptor = uchDDRevisionDeviceDescriptor;
		}

		public Byte DDRevisionHeader {
			get {
				return _uchDDRevisionHeader;
			}
		}

		public Byte DDRevisionDeviceDescriptor {
			get {
				return _uchDDRevisionDeviceDescriptor;
			}
		}

		private void TInconsistentDDRevision_Header_Descriptor_Cleanup() {
		} //TInconsistentDDRevision_Header_Descriptor_Cleanup

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				TInconsistentDDRevision_Header_Descriptor_Cleanup();
			}
		}

		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
