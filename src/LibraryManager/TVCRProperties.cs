using System;
using System.Runtime.InteropServices;
using RENNELIX.Common;
using RENNELIX.LibraryManager.HelperClasses;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre> DESCRIPTION                                                               
	/// <pre>                                                                            
	/// <pre>	This file contains:                                                    
	/// <pre>	- TVCRProperties class which contains all VCR parameters               
	/// <pre>	                                                                       
	/// </pre>
	/// </summary>
	public class TVCRProperties
	{
		#region member variables
		// VCR index
		protected uint _ulIndex;          // H1 virtual circuit reference index
		// FAS parameters:
		protected byte _FasArTypeAndRole; // application relationship and role type
		protected uint _ulFasDllLocalAddr;         // local dlsap address
		protected uint _ulFasDllConfiguredRemoteAddr; // remote dlsap address
		protected byte _FasDllSdap;       // secure data access point
		protected UInt16 _unFasDllMaxConfirmDelayOnConnect; // maximum time of time-out for connect
		protected UInt16 _unFasDllMaxConfirmDelayOnData;    // maximum time of time-out for data transfer
		protected UInt16 _unFasDllMaxDlsduSize;             // maximum length of data message
		/// <summary>
		/// The flag is a plain bool; only whether residual activity is supported is stored.
		/// </summary>
		protected bool _bFasDllResidualActivitySupported;   // residual activity    (supported/not supported)
		protected byte _FasDllTimelinessClass; // reference for establishing the gap selection to be used
		protected UInt16 _unFasDllPublisherTimeWindowSize;   // time window selected by the publisher
		protected uint _ulFasDllPublisherSynchronizingDlcep;  // inbound DLCEP used by the publisher
		protected UInt16 _unFasDllSubscriberTimeWindowSize;      // time window selected by the subscriber
		protected uint _ulFasDllSubscriberSynchronizingDlcep;    // inbound DLCEP used by the subscriber
 		
		// FMS parameters
		protected uint _ulFmsVfdId; // VFD identification of the remote FMS device
		protected byte _FmsMaxOutstandingServicesCalling;  // maximum of calling services between two devices
		protected byte _FmsMaxOutstandingServicesCalled;   // maximum of called services between two devices
		protected uint _ulFmsFeaturesSupportedClient;       // client services supported
		protected uint _ulFmsFeaturesSupportedServer;       // server services supported
		
		// restrictions
		protected uint _ulRestrictions;
		#endregion

		#region constructor
		/// <summary>
		/// All parameters start at zero or false; an unfilled VCR therefore has every restriction
		/// bit cleared.
		/// </summary>
		public TVCRProperties()
		{
			_ulIndex = 0;
			_FasArTypeAndRole = 0;
			_ulFasDllLocalAddr = 0;
			_ulFasDllConfiguredRemoteAddr = 0;
			_FasDllSdap = 0;
			_unFasDllMaxConfirmDelayOnConnect = 0;
			_unFasDllMaxConfirmDelayOnData = 0;
			_unFasDllMaxDlsduSize = 0;
			_bFasDllResidualActivitySupported = false;
			_FasDllTimelinessClass = 0;
			_unFasDllPublisherTimeWindowSize = 0;
			_ulFasDllPublisherSynchronizingDlcep = 0;
			_unFasDllSubscriberTimeWindowSize = 0;
			_ulFasDllSubscriberSynchronizingDlcep = 0;
			_ulFmsVfdId = 0;
			_FmsMaxOutstandingServicesCalling = 0;
			_FmsMaxOutstandingServicesCalled = 0;
			_ulFmsFeaturesSupportedClient = 0;
			_ulFmsFeaturesSupportedServer = 0;
			_ulRestrictions = 0;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Used to set ulIndex
		/// </summary>
		public uint ulIndex
		{
			get
			{
				uint result = _ulIndex;
				return result;
			}
			set
			{
				_ulIndex = value;
			}
		}
		
		/// <summary>
		/// Used to set FasArTypeAndRole
		/// </summary>
		public byte FasArTypeAndRole
		{
			get
			{
				byte result = _FasArTypeAndRole;
				return result;
			}
			set
			{
				_FasArTypeAndRole = value;
			}
		}

		/// <summary>
		/// Used to set FasDllLocalAddr
		/// </summary>
		public uint ulFasDllLocalAddr
		{
			get
			{
				uint result = _ulFasDllLocalAddr;
				return result;
			}
			set
			{
				_ulFasDllLocalAddr = value;
			}
		}
		
		/// <summary>
		/// Used to set FasDllConfiguredRemoteAddr
		/// </summary>
		public uint ulFasDllConfiguredRemoteAddr
		{
			get
			{
				uint result = _ulFasDllConfiguredRemoteAddr;
				return result;
			}
			set
			{
				_ulFasDllConfiguredRemoteAddr = value;
			}
		}

		/// <summary>
		/// Used to set FasDllSdap
		/// </summary>
		public byte FasDllSdap
		{
			get
			{
				byte result = _FasDllSdap;
				return result;
			}
			set
			{
				_FasDllSdap = value;
			}
		}
		
		/// <summary>
		/// Used to set unFasDllMaxConfirmDelayOnConnect
		/// </summary>
		public UInt16 unFasDllMaxConfirmDelayOnConnect
		{
			get
			{
				UInt16 result = _unFasDllMaxConfirmDelayOnConnect;
				return result;
			}
			set
			{
				_unFasDllMaxConfirmDelayOnConnect = value;
			}
		}

		/// <summary>
		/// Used to set unFasDllMaxConfirmDelayOnData
		/// </summary>
		public UInt16 unFasDllMaxConfirmDelayOnData
		{
			get
			{
				UInt16 result = _unFasDllMaxConfirmDelayOnData;
				return result;
			}
			set
			{
				_unFasDllMaxConfirmDelayOnData = value;
			}
		}
		
		/// <summary>
		/// Used to set unFasDllMaxDlsduSize
		/// </summary>
		public UInt16 unFasDllMaxDlsduSize
		{
			get
			{
				UInt16 result = _unFasDllMaxDlsduSize;
				return result;
			}
			set
			{
				_unFasDllMaxDlsduSize = value;
			}
		}
		
		/// <summary>
		/// Used to set bFasDllResidualActivitySupported
		/// </summary>
		public bool bFasDllResidualActivitySupported
		{
			// Marshalled as one byte so the native side reads the flag with the expected size.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = _bFasDllResidualActivitySupported;
				return result;
			}	
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_bFasDllResidualActivitySupported = value;
			}
		}

		/// <summary>
		/// Used to set FasDllTimelinessClass
		/// </summary>
		public byte FasDllTimelinessClass
		{
			get
			{
				byte result = _FasDllTimelinessClass;
				return result;
			}
			set
			{
				_FasDllTimelinessClass = value;
			}
		}

		/// <summary>
		/// Used to set unFasDllPublisherTimeWindowSize
		/// </summary>
		public UInt16 unFasDllPublisherTimeWindowSize
		{
			get
			{
				UInt16 result = _unFasDllPublisherTimeWindowSize;
				return result;
			}
			set
			{
				_unFasDllPublisherTimeWindowSize = value;
			}
		}
		
		/// <summary>
		/// Used to set ulFasDllPublisherSynchronizingDlcep
		/// </summary>
		public uint ulFasDllPublisherSynchronizingDlcep
		{
			get
			{
				uint result = _ulFasDllPublisherSynchronizingDlcep;
				return result;
			}
			set
			{
				_ulFasDllPublisherSynchronizingDlcep = value;
			}
		}

		/// <summary>
		/// Used to set unFasDllSubscriberTimeWindowSize
		/// </summary>
		public UInt16 unFasDllSubscriberTimeWindowSize
		{
			get
			{
				UInt16 result = _unFasDllSubscriberTimeWindowSize;
				return result;
			}
			set
			{
				_unFasDllSubscriberTimeWindowSize = value;
			}
		}
		
		/// <summary>
		/// Used to set ulFasDllSubscriberSynchronizingDlcep
		/// </summary>
		public uint ulFasDllSubscriberSynchronizingDlcep
		{
			get
			{
				uint result = _ulFasDllSubscriberSynchronizingDlcep;
				return result;
			}
			set
			{
				_ulFasDllSubscriberSynchronizingDlcep = value;
			}
		}

		/// <summary>
		/// Used to set ulFmsVfdId
		/// </summary>
		public uint ulFmsVfdId
		{
			get
			{
				uint result = _ulFmsVfdId;
				return result;
			}
			set
			{
				_ulFmsVfdId = value;
			}
		}
		
		/// <summary>
		/// Used to set FmsMaxOutstandingServicesCalling
		/// </summary>
		public byte FmsMaxOutstandingServicesCalling
		{
			get
			{
				byte result = _FmsMaxOutstandingServicesCalling;
				return result;
			}
			set
			{
				_FmsMaxOutstandingServicesCalling = value;
			}
		}
		
		/// <summary>
		/// Used to set FmsMaxOutstandingServicesCalled
		/// </summary>
		public byte FmsMaxOutstandingServicesCalled
		{
			get
			{
				byte result = _FmsMaxOutstandingServicesCalled;
				return result;
			}
			set
			{
				_FmsMaxOutstandingServicesCalled = value;
			}
		}
		
		/// <summary>
		/// Used to set ulFmsFeaturesSupportedClient
		/// </summary>
		public uint ulFmsFeaturesSupportedClient
		{
			get
			{
				uint result = _ulFmsFeaturesSupportedClient;
				return result;
			}
			set
			{
				_ulFmsFeaturesSupportedClient = value;
			}
		}

		/// <summary>
		/// Used to set ulFmsFeaturesSupportedServer
		/// </summary>
		public uint ulFmsFeaturesSupportedServer
		{
			get
			{
				uint result = _ulFmsFeaturesSupportedServer;
				return result;
			}
			set
			{
				_ulFmsFeaturesSupportedServer = value;
			}
		}
		
		/// <summary>
		/// Used to set ulRestrictions
		/// </summary>
		public uint ulRestrictions
		{
			get
			{
				uint result = _ulRestrictions;
				return result;
			}
			set
			{
				// The value is a bit set; test single flags with IsRestriction rather than
				// comparing the whole word.
				_ulRestrictions = value;
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// <pre>    This function is to check if the given filter option is set.
		/// <pre></pre>
		/// <pre>	We need to pass the filter (the one what we want to check), and
		/// <pre>	this function will decide if given restriction is set or not.
		/// <pre>	We have E_CFF_N_VCR_RESTRICTION enum type which contains valid filter values.
		/// </pre>
		///<param name="filter"> one of filter from E_CFF_N_VCR_RESTRICTION                 </param> 
		///<returns>true if it is set, false otherwise                                    </returns>
		/// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsRestriction(E_CFF_N_VCR_RESTRICTION filter)
        {
			bool result;
            // Tests whether any bit of the filter is set. Example: restrictions 0x06 with filter
            // 0x02 gives 0x02, which is above zero, so true; filter 0x01 gives 0, so false. A
            // filter with several bits returns true if even one of them is set.
            if ((_ulRestrictions & (UInt32)filter) > 0)
                result = true;
            else
                result = false;

            return result;
        }//eof bool IsRestriction

		#endregion
	}//eof TVCRProperties
}//eof namespace RENNELIX.LibraryManager
