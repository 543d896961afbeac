/*
 * Holds a device revision that differs between a header and a device descriptor, as two bytes
 * fixed at construction and exposed through getters. Disposing releases nothing, because the
 * cleanup step is empty.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.SoftwareDownload {
	public class TInconsistentDeviceRevision_Header_Descriptor: System.IDisposable {
		private Byte _uchDeviceRevisionHeader;

		private Byte _uchDeviceRevisionDeviceDescriptor;

		/// <summary>
		/// The arguments come in the order header value, then device descriptor value. Both are
		/// bytes, so the compiler would not catch them being swapped.
		/// </summary>
		public TInconsistentDeviceRevision_Header_Descriptor(Byte uchDeviceRevisionHeader, Byte uchDeviceRevisionDeviceDescriptor) {
			_uchDeviceRevisionHeader = uchDeviceRevisionHeader;
			_uchDeviceRevisionDeviceDescriptor = uchDeviceRevisionDeviceDescriptor;
		}

		public Byte DeviceRevisionHeader {
			get {
				return _uchDeviceRevisionHeader;
			}
		}

		public Byte DeviceRevisionDeviceDescriptor {
			get {
				return _uchDeviceRevisionDeviceDescriptor;
			}
		}

		private void TInconsistentDeviceRevision_Header_Descriptor_Cleanup() {
		} //TInconsistentDeviceRevision_Header_Descriptor_Cleanup

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				TInconsistentDeviceRevision_Header_Descriptor_Cleanup();
			}
		}

		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
