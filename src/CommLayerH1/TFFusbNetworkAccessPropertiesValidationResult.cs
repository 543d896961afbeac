/*
 * A network access properties validation result that answers true to IsFFusbValidationResult,
 * letting callers tell this kind of result apart from the others.
 */
using System.Runtime.InteropServices;
using RENNELIX.Common;

namespace RENNELIX.CommLayerH1 {
	public class TFFusbNetworkAccessPropertiesValidationResult: TNetworkAccessPropertiesValidationResult, INetworkAccessPropertiesValidationResult {
		public TFFusbNetworkAccessPropertiesValidationResult() {
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsFFusbValidationResult() {
			return true;
		}
	}
}
