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
	/// <pre>	- TCFFHSENMVFDType class                             
	/// <pre>	                                                                       
	/// <pre>				                                                           
	/// <pre>	TCFFHSENMVFDType class contains all necessary                          
	/// <pre>	device identification informations for HSE linking devices. 
	/// </pre>
	/// </summary>
	public class TCFFHSENMVFDType : TVFDType
	{
		#region member variables
		
		// related to CFF_N_VFD
		protected uint _ulSMSupport;					//requested in NDF it is enough to say YES in order to indicate that DLL_M is supported
		protected uint _ulFmsFeaturesSupportedClient; //taken from supported services of client
		protected uint _ulFmsFeaturesSupportedServer; //taken from supported services of server
		
		//related to HSE linking device
		protected bool _bLongFormat;				//Long Format is TRUE (Full Header Format (Application  Data Unit  Handling  is ON))
		protected E_CFF_N_H1OD_FORMAT _H1ODFormat;	//Value from E_CFF_N_H1OD_FORMAT enum
		protected byte _MsgHdrOptionsSupported;		//Message Header Options Supported (MessagePriority is not allowed)
		protected bool _bTcpProtocolSupported;		//TRUE: TCP over IP supported, FALSE: UDP over IP supported
		protected bool _bConcatenationSupported;	//PDU concatenation supported

		// related to CFF_N_SESSION_VCR
		protected TSessionCapabilities _SessionCapabilitiesConf; //additional information about transmission buffers for confirmed traffic
		protected TSessionCapabilities _SessionCapabilitiesAuto; //additional information about transmission buffers for autonomous traffic

		// related to CFF_N_HSE_VCR
		protected uint _ulHSEVCRCapabilitiesConf; //value is taken from software simulation (64Kbits/sec)
		protected uint _ulHSEVCRCapabilitiesAuto; //value is taken from software simulation
		#endregion

		#region constructor
		/// <summary>
		/// Everything is set only through the constructor; apart from the base class, this type is
		/// read-only after creation.
		/// </summary>
		public TCFFHSENMVFDType(uint ulSMSupport,									
								uint ulFmsFeaturesSupportedClient,
								uint ulFmsFeaturesSupportedServer,
								[MarshalAs(UnmanagedType.U1)] bool bLongFormat,
								E_CFF_N_H1OD_FORMAT H1ODFormat,
								byte MsgHdrOptionsSupported,
								[MarshalAs(UnmanagedType.U1)] bool bTcpProtocolSupported,
								[MarshalAs(UnmanagedType.U1)] bool bConcatenationSupported,							
								TSessionCapabilities SessionCapabilitiesConf,
								TSessionCapabilities SessionCapabilitiesAuto,
								uint ulHSEVCRCapabilitiesConf,
								uint ulHSEVCRCapabilitiesAuto)
		{
			_ulSMSupport = ulSMSupport;
			_ulFmsFeaturesSupportedClient = ulFmsFeaturesSupportedClient;
			_ulFmsFeaturesSupportedServer = ulFmsFeaturesSupportedServer;
			_bLongFormat = bLongFormat;
			_H1ODFormat = H1ODFormat;
			_MsgHdrOptionsSupported = MsgHdrOptionsSupported;
			_bTcpProtocolSupported = bTcpProtocolSupported;
			_bConcatenationSupported = bConcatenationSupported;
			// The session capability objects are stored by reference and may be null if the caller
			// passes null.
			_SessionCapabilitiesConf = SessionCapabilitiesConf;
			_SessionCapabilitiesAuto = SessionCapabilitiesAuto;
			_ulHSEVCRCapabilitiesConf = ulHSEVCRCapabilitiesConf;
			_ulHSEVCRCapabilitiesAuto = ulHSEVCRCapabilitiesAuto;
		}
		#endregion

		#region Properties

		/// <summary>
		///	used to get ulSMSupport
		/// </summary>
		public uint ulSMSupport
		{
			// These getters have no setters, unlike the H1 type, which lets each field be changed
			// after construction.
			get
			{
				uint result = _ulSMSupport;
				return result;
			}		
		}
			
		/// <summary>
		///	used to get ulFmsFeaturesSupportedClient
		/// </summary>
		public uint ulFmsFeaturesSupportedClient
		{
			get
			{
				uint result = _ulFmsFeaturesSupportedClient;
				return result;
			}
		}
			
		/// <summary>
		/// used to get ulFmsFeaturesSupportedServer
		/// </summary>
		public uint ulFmsFeaturesSupportedServer
		{
			get
			{
				uint result = _ulFmsFeaturesSupportedServer;
				return result;
			}		
		}
			
		#region HSE parameters
		
		/// <summary>
		/// - bLongFormat is TRUE (Long Format is Full Header Format (Application Data Unit Handling is ON)) 
		/// </summary>
		public bool bLongFormat
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = _bLongFormat;
				return result;
			}
		}
		
		/// <summary>
		/// - ODOnly
		/// </summary>
		public E_CFF_N_H1OD_FORMAT H1ODFormat
		{
			get
			{
				E_CFF_N_H1OD_FORMAT result = _H1ODFormat;
				return result;
			}
		}

		/// <summary>
		/// - MsgHdrOptionsSupported is bit mask
		/// </summary>
		public byte MsgHdrOptionsSupported
		{
			get
			{
				byte result = _MsgHdrOptionsSupported;
				return result;
			}
		}

		/// <summary>
		/// - bTcpProtocolSupported is TRUE if TCP protocol is supported.
		/// </summary>
		public bool bTcpProtocolSupported
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = _bTcpProtocolSupported;
				return result;
			}
		}

		/// <summary>
		/// -  bConcatenationSupported is TRUE if concatenation is supported.
		/// </summary>
		public bool bConcatenationSupported
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = _bConcatenationSupported;
				return result;
			}
		}

		#endregion
		
		#endregion

		#region Getter/Setter functions

		/// <summary>
		/// Used to get an object which cotnains information about transmission buffers.
		/// Using input parameter we can define what transmission type we want to
		/// get it is confirmed or autonomous.
		/// </summary>
		
		public TSessionCapabilities GetSessionCapabilities(E_CFF_N_CAT_SESSION_VCR Session)
		{
			TSessionCapabilities result;
				
			// Only the confirmed and autonomous categories map to stored data.
			switch(Session)
			{
				case E_CFF_N_CAT_SESSION_VCR.CFF_N_CAT_SESSION_VCR_CONF:
					result = _SessionCapabilitiesConf; 
				break;

				case E_CFF_N_CAT_SESSION_VCR.CFF_N_CAT_SESSION_VCR_AUTO:
					result = _SessionCapabilitiesAuto;
				break;

				// Any other enum value, including a cast integer, raises InvalidArgument instead
				// of returning null.
				default:
				throw new TAPIException(TAPIError.InvalidArgument);
				
			}
			return result;
		}
		/// <summary>
		/// Used to get HSE CFF VCR capabilities in kbit/sec. Using input parameter we can 
		/// define what VCR we want to get it is confirmed or autonomous one.
		/// </summary>
		/// <param name="Session">input value from E_CFF_N_CAT_SESSION_VCR enum
		/// is used to define a session which information we want to get
		/// </param>
		public uint GetHSEVCRCapabilities(E_CFF_N_CAT_SESSION_VCR Session)
		{
			uint result;
			// Uses the same mapping as GetSessionCapabilities, so both methods accept and reject
			// exactly the same categories.
			switch(Session)
			{
				case E_CFF_N_CAT_SESSION_VCR.CFF_N_CAT_SESSION_VCR_CONF:
					result = _ulHSEVCRCapabilitiesConf;
				break;
				
				case E_CFF_N_CAT_SESSION_VCR.CFF_N_CAT_SESSION_VCR_AUTO:
					result = _ulHSEVCRCapabilitiesAuto;
				break;
				
				default:
				// An unknown category throws InvalidArgument rather than returning a zero
				// capability.
				throw new TAPIException(TAPIError.InvalidArgument);
			}
			return result;				
		}
		#endregion
	}
}
