/*
 * Carries one H1 validation code, given at construction and read back through Result, and marks
 * itself as an H1 result through IsH1ValidationResult.
 */
using System.Runtime.InteropServices;
using RENNELIX.Common;

namespace RENNELIX.CommLayerH1 {
	public class TH1NetworkAccessPropertiesValidationResult: TNetworkAccessPropertiesValidationResult, INetworkAccessPropertiesValidationResult {
		/// <summary>
		/// Result reads _resultCode, not this public field.
		/// </summary>
		public EnumH1NetworkAccessPropertiesValidationResult m_EnumH1NetworkAccessPropertiesValidationResult;

		protected EnumH1NetworkAccessPropertiesValidationResult _resultCode;

		public TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult code) {
			bool funcSucceded = false;
			try {
				_resultCode = code;
				funcSucceded = true;
			} finally {
				// If the body threw before funcSucceded was set, the base part is disposed before
				// the exception leaves the constructor.
				if (!(funcSucceded)) {
					base.Dispose(true);
				}

			}
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool IsH1ValidationResult() {
			return true;
		}

		public EnumH1NetworkAccessPropertiesValidationResult Result {
			get {
				return _resultCode;
			}
		}
	} // TH1NetworkAccessPropertiesValidationResult
} // RENNELIX.CommLayerH1
