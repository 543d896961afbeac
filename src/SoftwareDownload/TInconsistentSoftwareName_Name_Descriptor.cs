/*
 * Holds a software name that differs between a file name and a domain descriptor, as two strings
 * fixed at construction and exposed through getters. Disposing releases nothing, because the
 * cleanup step is empty.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.SoftwareDownload {
	public class TInconsistentSoftwareName_Name_Descriptor: System.IDisposable {
		private string _strSoftwareNameFileName;

		private string _strSoftwareNameDomainDescriptor;

		/// <summary>
		/// The strings are stored exactly as given, null included, with no trimming or comparison;
		/// the file name side comes first.
		/// </summary>
		public TInconsistentSoftwareName_Name_Descriptor(string strSoftwareNameFileName, string strSoftwareNameDomainDescriptor) {
			_strSoftwareNameFileName = strSoftwareNameFileName;
			_strSoftwareNameDomainDescriptor = strSoftwareNameDomainDescriptor;
		}

		public string SoftwareNameFileName {
			get {
				return _strSoftwareNameFileName;
			}
		}

		public string SoftwareNameDomainDescriptor {
			get {
				return _strSoftwareNameDomainDescriptor;
			}
		}

		private void TInconsistentSoftwareName_Name_Descriptor_Cleanup() {
		} //TInconsistentSoftwareName_Name_Descriptor_Cleanup

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				TInconsistentSoftwareName_Name_Descriptor_Cleanup();
			}
		}

		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
