/*
 * Network access properties for H1 that answer true to IsFFusbProperties, so callers can tell this
 * kind apart from the others.
 */
using System.Runtime.InteropServices;
using RENNELIX.Common;

namespace RENNELIX.CommLayerH1 {
	public class TFFusbNetworkAccessProperties: TH1NetworkAccessProperties {
		public TFFusbNetworkAccessProperties() {
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsFFusbProperties() {
			return true;
		}
	}
}
