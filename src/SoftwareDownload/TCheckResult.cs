/*
 * A read-only report of a software download consistency check. It holds a set of result bits plus
 * one optional detail object for each reported mismatch, and each of these is exposed through a
 * get-only property. The constructor only stores references and checks nothing, so whether the
 * bits in Result agree with which details are non-null is up to the caller. Dispose runs an empty
 * cleanup and leaves the detail objects undisposed.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.SoftwareDownload {
	/// <summary>
	/// Every field is assigned only in the constructor and has no setter, so a result cannot change
	/// after it is built.
	/// </summary>
	public class TCheckResult: System.IDisposable {
		/// <summary>
		/// Set by the constructor. Each detail field below belongs to one bit of Result, in
		/// declaration order from INCONSISTENCY_NAME_HEADER_MANUFACTURER (0x1) up to
		/// INCONSISTENCY_HEADER_DESCRIPTOR_DD_REVISION (0x4000); InvalidDomainName belongs to
		/// NO_DESCRIPTOR_DOMAIN_NAME_FOUND.
		/// </summary>
		private E_SW_DL_CHECK_RESULT _Result;

		private TInconsistentManufacturer_Name_Header _InconsistentManufacturer_Name_Header;

		private TInconsistentDeviceFamily_Name_Header _InconsistentDeviceFamily_Name_Header;

		private TInconsistentDeviceType_Name_Header _InconsistentDeviceType_Name_Header;

		private TInconsistentDomainName_Name_Header _InconsistentDomainName_Name_Header;

		private TInconsistentSoftwareName_Name_Header _InconsistentSoftwareName_Name_Header;

		private TInconsistentSoftwareRevision_Name_Header _InconsistentSoftwareRevision_Name_Header;

		private TInconsistentDeviceID_Name_Device _InconsistentDeviceID_Name_Device;

		private TInvalidDomainName _InvalidDomainName;

		private TInconsistentManufacturer_Name_Descriptor _InconsistentManufacturer_Name_Descriptor;

		private TInconsistentDeviceFamily_Name_Descriptor _InconsistentDeviceFamily_Name_Descriptor;

		private TInconsistentDeviceType_Name_Descriptor _InconsistentDeviceType_Name_Descriptor;

		private TInconsistentSoftwareRevision_Name_Descriptor _InconsistentSoftwareRevision_Name_Descriptor;

		private TInconsistentSoftwareName_Name_Descriptor _InconsistentSoftwareName_Name_Descriptor;

		private TInconsistentDeviceRevision_Header_Descriptor _InconsistentDeviceRevision_Header_Descriptor;

		private TInconsistentDDRevision_Header_Descriptor _InconsistentDDRevision_Header_Descriptor;

		/// <summary>
		/// The details come in the order of the bits of Result they belong to (0x1 first); null
		/// where that mismatch was not reported.
		/// </summary>
		public TCheckResult(E_SW_DL_CHECK_RESULT Result,
			TInconsistentManufacturer_Name_Header InconsistentManufacturer_Name_Header,
			TInconsistentDeviceFamily_Name_Header InconsistentDeviceFamily_Name_Header,
			TInconsistentDeviceType_Name_Header InconsistentDeviceType_Name_Header,
			TInconsistentDomainName_Name_Header InconsistentDomainName_Name_Header,
			TInconsistentSoftwareName_Name_Header InconsistentSoftwareName_Name_Header,
			TInconsistentSoftwareRevision_Name_Header InconsistentSoftwareRevision_Name_Header,
			TInconsistentDeviceID_Name_Device InconsistentDeviceID_Name_Device,
			TInvalidDomainName InvalidDomainName,
			TInconsistentManufacturer_Name_Descriptor InconsistentManufacturer_Name_Descriptor,
			TInconsistentDeviceFamily_Name_Descriptor InconsistentDeviceFamily_Name_Descriptor,
			TInconsistentDeviceType_Name_Descriptor InconsistentDeviceType_Name_Descriptor,
			TInconsistentSoftwareRevision_Name_Descriptor InconsistentSoftwareRevision_Name_Descriptor,
			TInconsistentSoftwareName_Name_Descriptor InconsistentSoftwareName_Name_Descriptor,
			TInconsistentDeviceRevision_Header_Descriptor InconsistentDeviceRevision_Header_Descriptor,
			TInconsistentDDRevision_Header_Descriptor InconsistentDDRevision_Header_Descriptor) {
			// Each detail parameter has its own type, so the compiler rejects arguments passed in
			// the wrong order.
			_Result = Result;
			_InconsistentManufacturer_Name_Header = InconsistentManufacturer_Name_Header;
			_InconsistentDeviceFamily_Name_Header = InconsistentDeviceFamily_Name_Header;
			_InconsistentDeviceType_Name_Header = InconsistentDeviceType_Name_Header;
			_InconsistentDomainName_Name_Header = InconsistentDomainName_Name_Header;
			_InconsistentSoftwareName_Name_Header = InconsistentSoftwareName_Name_Header;
			_InconsistentSoftwareRevision_Name_Header = InconsistentSoftwareRevision_Name_Header;
			_InconsistentDeviceID_Name_Device = InconsistentDeviceID_Name_Device;
			_InvalidDomainName = InvalidDomainName;
			_InconsistentManufacturer_Name_Descriptor = InconsistentManufacturer_Name_Descriptor;
			_InconsistentDeviceFamily_Name_Descriptor = InconsistentDeviceFamily_Name_Descriptor;
			_InconsistentDeviceType_Name_Descriptor = InconsistentDeviceType_Name_Descriptor;
			_InconsistentSoftwareRevision_Name_Descriptor = InconsistentSoftwareRevision_Name_Descriptor;
			_InconsistentSoftwareName_Name_Descriptor = InconsistentSoftwareName_Name_Descriptor;
			_InconsistentDeviceRevision_Header_Descriptor = InconsistentDeviceRevision_Header_Descriptor;
			_InconsistentDDRevision_Header_Descriptor = InconsistentDDRevision_Header_Descriptor;
		}

		/// <summary>
		/// Does nothing except call TCheckResult_Cleanup_OwnObjects.
		/// </summary>
		private void TCheckResult_Cleanup() {
			TCheckResult_Cleanup_OwnObjects();
		} //TCheckResult_Cleanup

		/// <summary>
		/// This method is empty, so Dispose releases nothing and the detail objects are not
		/// disposed.
		/// </summary>
		private void TCheckResult_Cleanup_OwnObjects() {
		} //TCheckResult_Cleanup_OwnObjects

		/// <summary>
		/// Test a bit of Result before reading its detail property; a detail the caller left null
		/// reads back as null.
		/// </summary>
		public E_SW_DL_CHECK_RESULT Result {
			get {
				return _Result;
			}
		}

		/// <summary>
		/// Like each getter below, this returns the object that was passed to the constructor, or
		/// null.
		/// </summary>
		public TInconsistentManufacturer_Name_Header InconsistentManufacturer_Name_Header {
			get {
				return _InconsistentManufacturer_Name_Header;
			}
		}

		public TInconsistentDeviceFamily_Name_Header InconsistentDeviceFamily_Name_Header {
			get {
				return _InconsistentDeviceFamily_Name_Header;
			}
		}

		public TInconsistentDeviceType_Name_Header InconsistentDeviceType_Name_Header {
			get {
				return _InconsistentDeviceType_Name_Header;
			}
		}

		public TInconsistentDomainName_Name_Header InconsistentDomainName_Name_Header {
			get {
				return _InconsistentDomainName_Name_Header;
			}
		}

		public TInconsistentSoftwareName_Name_Header InconsistentSoftwareName_Name_Header {
			get {
				return _InconsistentSoftwareName_Name_Header;
			}
		}

		public TInconsistentSoftwareRevision_Name_Header InconsistentSoftwareRevision_Name_Header {
			get {
				return _InconsistentSoftwareRevision_Name_Header;
			}
		}

		public TInconsistentDeviceID_Name_Device InconsistentDeviceID_Name_Device {
			get {
				return _InconsistentDeviceID_Name_Device;
			}
		}

		public TInvalidDomainName InvalidDomainName {
			get {
				return _InvalidDomainName;
			}
		}

		public TInconsistentManufacturer_Name_Descriptor InconsistentManufacturer_Name_Descriptor {
			get {
				return _InconsistentManufacturer_Name_Descriptor;
			}
		}

		public TInconsistentDeviceFamily_Name_Descriptor InconsistentDeviceFamily_Name_Descriptor {
			get {
				return _InconsistentDeviceFamily_Name_Descriptor;
			}
		}

		public TInconsistentDeviceType_Name_Descriptor InconsistentDeviceType_Name_Descriptor {
			get {
				return _InconsistentDeviceType_Name_Descriptor;
			}
		}

		/// <summary>
		/// This detail and the next carry the two differing values as strings: the file name side
		/// first, then the domain descriptor side.
		/// </summary>
		public TInconsistentSoftwareRevision_Name_Descriptor InconsistentSoftwareRevision_Name_Descriptor {
			get {
				return _InconsistentSoftwareRevision_Name_Descriptor;
			}
		}

		public TInconsistentSoftwareName_Name_Descriptor InconsistentSoftwareName_Name_Descriptor {
			get {
				return _InconsistentSoftwareName_Name_Descriptor;
			}
		}

		/// <summary>
		/// This detail and the next carry the two differing revisions as bytes: the header value
		/// first, then the device descriptor value.
		/// </summary>
		public TInconsistentDeviceRevision_Header_Descriptor InconsistentDeviceRevision_Header_Descriptor {
			get {
				return _InconsistentDeviceRevision_Header_Descriptor;
			}
		}

		public TInconsistentDDRevision_Header_Descriptor InconsistentDDRevision_Header_Descriptor {
			get {
				return _InconsistentDDRevision_Header_Descriptor;
			}
		}

		/// <summary>
		/// Both branches end in the same empty cleanup, so isDisposing changes nothing here.
		/// </summary>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing) {
			if (isDisposing) {
				TCheckResult_Cleanup();
			} else {
				TCheckResult_Cleanup_OwnObjects();
			}
		}

		/// <summary>
		/// No finalizer is declared in this class, so SuppressFinalize has no effect on what
		/// happens here.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
