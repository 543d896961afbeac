/*
 * H1 network access properties for a MobiLink device: a serial number and an interface type that
 * can be read and written, plus a channel that can only be written.
 */
using System;
using System.Runtime.InteropServices;
using RENNELIX.Common;

namespace RENNELIX.CommLayerH1 {
	public class TMobiLinkNetworkAccessProperties: TH1NetworkAccessProperties {
		private UInt32 _serialNumber;

		private EnumH1InterfaceType _h1InterfaceType;

		public TMobiLinkNetworkAccessProperties() {
			bool funcSucceded = false;
			try {
				// Until they are set, the serial number is 0 and the interface type is
				// UnknownDevice.
				_serialNumber = 0U;
				_h1InterfaceType = EnumH1InterfaceType.UnknownDevice;
				funcSucceded = true;
			} finally {
				if (!(funcSucceded)) {
					base.Dispose(true);
				}

			}

		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsMobiLinkProperties() {
			return true;
		}

		/// <summary>
		/// Write-only: it stores into the inherited _channel, and there is no getter here.
		/// </summary>
		public UInt32 Channel {
			set {
				_channel = value;
			}
		}

		public UInt32 SerialNumber {
			get {
				return _serialNumber;
			}
			set {
				_serialNumber = value;
			}
		}

		public EnumH1InterfaceType H1InterfaceType {
			get {
				return _h1InterfaceType;
			}
			set {
				_h1InterfaceType = value;
			}
		}
	}
}
