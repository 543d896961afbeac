/*
 * Holds a software revision that differs between a file name and a domain descriptor, as two
 * strings fixed at construction and exposed through getters. Disposing releases nothing, because
 * the cleanup step is empty.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.SoftwareDownload {
	public class TInconsistentSoftwareRevision_Name_Descriptor: System.IDisposable {
		private string _strSoftwareRevisionFileName;

		private string _strSoftwareRevisionDomainDescriptor;

		/// <summary>
		/// Both arguments are strings, so the compiler cannot catch them being swapped. The file
		/// name side comes first and the domain descriptor side second, and both are stored
		/// unchanged.
		/// </summary>
		public TInconsistentSoftwareRevision_Name_Descriptor(string strSoftwareRevisionFileName, string strSoftwareRevisionDomainDescriptor) {
			_strSoftwareRevisionFileName = strSoftwareRevisionFileName;
			_strSoftwareRevisionDomainDescriptor = strSoftwareRevisionDomainDescriptor;
		}

		public string SoftwareRevisionFileName {
			get {
				return _strSoftwareRevisionFileName;
			}
		}

		public string SoftwareRevisionDomainDescriptor {
			get {
				return _strSoftwareRevisionDomainDescriptor;
			}
		}

		private void TInconsistentSoftwareRevision_Name_Descriptor_Cleanup() {
		} //TInconsistentSoftwareRevision_Name_Descriptor_Cleanup

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				TInconsistentSoftwareRevision_Name_Descriptor_Cleanup();
			}
		}

		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
