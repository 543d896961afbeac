using System;
using System.Runtime.InteropServices;
using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;
using RENNELIX.LibraryManager.HelperClasses;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre> DESCRIPTION                                                               
	/// <pre>                                                                            
	/// <pre>	This file contains:                                                    
	/// <pre>	- TCFFH1NMVFDType class                                                
	/// <pre>	                                                                       
	/// <pre>				                                                           
	/// <pre>	TCFFH1NMVFDType class is a collection of informations common                    
	/// <pre>	for all links of H1 device. When H1 device has more than one            
	/// <pre>	link (physical block or link entities of other types), the              
	/// <pre>	only way to change communication parameters is to change                
	/// <pre>	SM settings (SlotTime, TotalNumberOfDPDUs, etc.). 				       
	/// <pre>	                                                                       
	/// <pre>	TCFFH1NMVFDType inherit TVFDType which contains variables of NDF type.  
	/// </pre>
	/// </summary>
	public class TCFFH1NMVFDType : TVFDType
	{
		#region member variables
		// management
		protected uint _ulSMSupport;
		/// <summary>
		/// Client and server feature words are kept apart because one device can offer different
		/// service sets in each role.
		/// </summary>
		protected uint _ulFmsFeaturesSupportedClient;
		protected uint _ulFmsFeaturesSupportedServer;

		// DecTSM
		protected UInt16 _unSlotTime;

		// behaviour
		protected byte _MinInterPduDelay;
		protected byte _MaxResponseDelay;
		protected byte _MaxSchedulingOverhead;
		/// <summary>
		/// The enum field cannot be zero-initialised to a meaningful value, so the constructor sets
		/// it explicitly to the basic functional class.
		/// </summary>
		protected E_CFF_N_FUNCTIONAL_CLASS _DlOperatFunctionalClass;

		// DLL Management
		protected uint _ulFasArTypeAndRoleSupported;
		protected UInt16 _unMaxDlsapAddressesSupported;
		protected UInt16 _unMaxDlcepAddressesSupported;
		protected byte _AgentFunctionsSupported;
		
		// Version of NM Specification supported
		protected UInt16 _unVersionOfNmSpecSupported;
		
		// DLL-CEP Delivery features
		protected byte _DlCepDeliveryFeaturesSupported;
		protected bool _bBasicStatisticsSupported;
		
		// General information about the device:
		// Conformance
		protected uint _ulDlDeviceConformance;
		
		// complex types
		protected TCFFVCRCharacteristics _CFFVCRCharacteristics;
		protected TCFFLinkcharateristics _CFFLinkCharacteristics;
		protected System.Collections.Generic.List<TVCRProperties> _VCRPropertiesList;
		
		#endregion

		#region constructor
		/// <summary>
		/// Every scalar starts at zero and every reference at null; callers must fill the
		/// properties before the object describes a real device.
		/// </summary>
		public TCFFH1NMVFDType()
		{
			_ulSMSupport = 0;
			_ulFmsFeaturesSupportedClient = 0;
			_ulFmsFeaturesSupportedServer = 0;
			_unSlotTime = 0;
			_MinInterPduDelay = 0;
			_MaxResponseDelay = 0;
			_MaxSchedulingOverhead = 0;
			_DlOperatFunctionalClass = E_CFF_N_FUNCTIONAL_CLASS.CFF_N_FC_BASIC;
			_ulFasArTypeAndRoleSupported = 0;
			_unMaxDlsapAddressesSupported = 0;
			_unMaxDlcepAddressesSupported = 0;
			_AgentFunctionsSupported = 0;
			_unVersionOfNmSpecSupported = 0;
			_DlCepDeliveryFeaturesSupported = 0;
			_bBasicStatisticsSupported = false;
			_ulDlDeviceConformance = 0;
			// The complex members stay null until assigned, so any reader must check for null
			// before dereferencing them.
			_CFFVCRCharacteristics = null;
			_CFFLinkCharacteristics = null;
			// A null list differs from an empty one: null means no VCR properties were supplied at
			// all.
			_VCRPropertiesList = null;
		}
		#endregion


		#region Properties

		/// <summary>
		/// To set ulSMSupport. To set related information in NDF file                      
		/// </summary>
		public uint ulSMSupport
		{
			// The getters and setters only store and return values; no range check or NDF
			// validation is done here.
			get
			{
				uint result = _ulSMSupport;
				return result;
			}
			set
			{
				_ulSMSupport = value;
			}
		}

		/// <summary>
		/// To set ulFmsFeaturesSupportedClient. To set related information in NDF file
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
		/// To set ulFmsFeaturesSupportedServer. To set related information in NDF file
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
		/// sets unSlotTime (time between token pass PDU and first following DPDU)
		/// </summary>
		public UInt16 unSlotTime
		{
			get
			{
				UInt16 result = _unSlotTime;
				return result;
			}
			set
			{
				_unSlotTime = value;
			}
		}


		/// <summary>
		/// - Value of max MinTdma;
		/// </summary>
		public byte MinInterPduDelay
		{
			get
			{
				byte result = _MinInterPduDelay;
				return result;
			}
			set
			{
				_MinInterPduDelay = value;
			}
		}


		/// <summary>
		/// - Value of max RetitTdma;
		/// </summary>
		public byte MaxResponseDelay
		{
			get
			{
				byte result = _MaxResponseDelay;
				return result;
			}
			set
			{
				_MaxResponseDelay = value;
			}
		}

		/// <summary>
		/// - Value of max ReqdTdma;
		/// </summary>
		public byte MaxSchedulingOverhead
		{
			get
			{
				byte result = _MaxSchedulingOverhead;
				return result;
			}
			set
			{
				_MaxSchedulingOverhead = value;
			}
		}

		/// <summary>
		/// Kind of conformance for DLL (from E_CFF_N_FUNCTIONAL_CLASS)
		/// </summary>
		public E_CFF_N_FUNCTIONAL_CLASS DlOperatFunctionalClass
		{
			get
			{
				E_CFF_N_FUNCTIONAL_CLASS result = _DlOperatFunctionalClass;
				return result;
			}
			set
			{
				_DlOperatFunctionalClass = value;
			}
		}

		/// <summary>
		/// Used to set FAS_AR Type and Role Supported as bit string
		/// </summary>
		public uint ulFasArTypeAndRoleSupported
		{
			get
			{
				uint result = _ulFasArTypeAndRoleSupported;
				return result;
			}
			set
			{
				_ulFasArTypeAndRoleSupported = value;
			}
		}


		/// <summary>
		/// Used to set max FasDllMaxDlsapAddressesSupported
		/// </summary>
		public UInt16 unMaxDlsapAddressesSupported
		{
			get
			{
				UInt16 result = _unMaxDlsapAddressesSupported;
				return result;
			}
			set
			{
				_unMaxDlsapAddressesSupported = value;
			}
		}


		/// <summary>
		/// Used to set max FasDllMaxDlcepAddressesSupported
		/// </summary>
		public UInt16 unMaxDlcepAddressesSupported
		{
			get
			{
				UInt16 result = _unMaxDlcepAddressesSupported;
				return result;
			}
			set
			{
				_unMaxDlcepAddressesSupported = value;
			}
		}


		/// <summary>
		/// Used to set FasDllAgentFunctions (GATEWAY and PROXY or NONE)
		/// </summary>
		public byte AgentFunctionsSupported
		{
			get
			{
				byte result = _AgentFunctionsSupported;
				return result;
			}
			set
			{
				_AgentFunctionsSupported = value;
			}
		}


		/// <summary>
		/// Used to set unVersionOfNmSpecSupported
		/// </summary>
		public UInt16 unVersionOfNmSpecSupported
		{
			get
			{
				UInt16 result = _unVersionOfNmSpecSupported;
				return result;
			}
			set
			{
				_unVersionOfNmSpecSupported = value;
			}
		}


		/// <summary>
		/// Used to set DlCepDeliveryFeatures
		/// </summary>
		public byte DlCepDeliveryFeaturesSupported
		{
			get
			{
				byte result = _DlCepDeliveryFeaturesSupported;
				return result;
			}
			set
			{
				_DlCepDeliveryFeaturesSupported = value;
			}
		}

		/// <summary>
		/// Used to set bBasicStatiscticsSupported
		/// </summary>
		public bool bBasicStatiscticsSupported
		{
			// U1 marshalling makes the bool a single byte across the native boundary instead of
			// the default four-byte BOOL.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = _bBasicStatisticsSupported;
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_bBasicStatisticsSupported = value;
			}
		}

		/// <summary>
		/// Used to set DeviceConformance in decimal coding
		/// </summary>
		public uint ulDlDeviceConformance
		{
			get
			{
				uint result = _ulDlDeviceConformance;
				return result;
			}
			set
			{
				_ulDlDeviceConformance = value;
			}
		}

		#endregion

		#region Getter/Setter functions

		/// <summary>
		/// Used to set CFFVCRCharacteristics object
		/// </summary>
		public TCFFVCRCharacteristics CFFVCRCharacteristics
		{
			// The setter keeps the reference it receives, so later changes to that object are
			// visible through this property.
			get
			{
				TCFFVCRCharacteristics result = _CFFVCRCharacteristics;
				return result;
			}
			set
			{
				_CFFVCRCharacteristics = value;
			}
		}

		/// <summary>
		/// Used to set CFFLinkCharacteristics object
		/// </summary>
		public TCFFLinkcharateristics CFFLinkCharacteristics
		{
			get
			{
				TCFFLinkcharateristics result = _CFFLinkCharacteristics;
				return result;
			}
			set
			{
				_CFFLinkCharacteristics = value;
			}
		}

		/// <summary>
		/// Used to set list of VCR Properties
		/// </summary>
		public System.Collections.Generic.List<TVCRProperties> VCRPropertiesList
		{
			// The list is handed out by reference; adding or removing items through the getter
			// changes this object's list.
			get
			{
				System.Collections.Generic.List<TVCRProperties> result = _VCRPropertiesList;
				return result;
			}
			set
			{
				_VCRPropertiesList = value;
			}
		}

		#endregion
	}
}
