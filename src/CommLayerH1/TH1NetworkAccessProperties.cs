using System.Collections.Generic;

using RENNELIX.Common;



namespace RENNELIX.CommLayerH1
{
	/// <summary>
	/// Abstract class derived from TNetworkAccessProperties with specific information for FF-H1
	/// </summary>
	public abstract class TH1NetworkAccessProperties : TNetworkAccessProperties
	{
		/// <summary>
		/// If VCRs are assigned to pending connections automatically
		/// </summary>
		protected bool _autoVCRConfiguration;
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: FNU - First Unpolled Node, range [20..248]
		/// </summary>
		protected byte _firstUnpolledNode;
		/// <summary>
		/// Link id for the serial interface; defaults to 4096 and is not validated.
		/// </summary>
		protected ushort _LinkId;
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: LAS.V(Q) - Live-List Poll Interval, range [0..3600000]
		/// </summary>
		protected uint _liveListPollTime;
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: T4, range [1..11]
		/// </summary>
		protected byte _maxResponseDelay;
		/// <summary>
		/// IEC 61158 spec. type 2 constant value: i-delay
		/// </summary>
		protected byte _minInterPDUDelay;
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: NMIB.V(MA) - My Node Address, range [16..247].
		/// [252..255] allowed ONLY FOR MOBILE DEVICES
		/// </summary>
		protected byte _nodeAddress;
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: NUN - Number of Unpolled Nodes, range [1..57]
		/// </summary>
		protected byte _numUnpolledNodes;
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: PD_tag, max length 32 characters
		/// </summary>
		protected string _physicalDeviceTag;
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: T1, slot time 
		/// </summary>
		protected ushort _slotTime;
		/// <summary>
		/// Exposed read-only through Channel; nothing in this class sets it after the constructor's
		/// 0.
		/// </summary>
		protected uint _channel;


		/// <summary>
		/// Default class constructor. Default values assigned, according to
		/// initialization parameters by default used in function FF_CL->Initialize().
		/// </summary>
		public TH1NetworkAccessProperties() : base()
		{

			// Disposes itself if any default assignment or Init() throws, so a half-built object
			// does not keep resources; success is set only after Init() returns.
			bool success = false;
			try
			{
				_autoVCRConfiguration = false;
				// These defaults do not all pass H1PropertiesValidation: the empty PD tag gives
				// PDTagEmpty, so callers must set a tag before validating.
				_firstUnpolledNode = 247;
				_LinkId = 4096;
				_liveListPollTime = 0;
				_maxResponseDelay = 10;
				_minInterPDUDelay = 12;
				// 0x10 is 16, the lowest node address the validation accepts.
				_nodeAddress = 0x10;
				// NUN starts at 0, below the documented range of 1; validation only checks that
				// FNU + NUN - 1 stays within 247 and never rejects 0.
				_numUnpolledNodes = 0;
				_physicalDeviceTag = string.Empty;
				_slotTime = 8;
				_channel = 0;
				Init(); 
				success = true;
			}
			finally
			{
				if (!success)
				{
					// dispose resources
					Dispose(true);
				}
			}
		}

		/// <summary>
		/// Completes the defaults after the constructor has assigned every field: the H1 properties
		/// are plain managed values and hold nothing else, so there is nothing left to set.
		/// </summary>
		private void Init()
		{
		}

		/// <summary>
		/// (Optional) If it is necessary to assign VCRs to pending connections automatically
		/// without calling assign on each one
		/// </summary>
		public bool AutomaticVCRConfiguration
		{
			get { return _autoVCRConfiguration; }
			set { _autoVCRConfiguration = value; }
		}
    
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: FNU - First Unpolled Node, range [20..248]
		/// </summary>
		public byte FirstUnpolledNode
		{
			get { return _firstUnpolledNode; }
			set { _firstUnpolledNode = value; }
		}
    
		/// <summary>
		/// (Only if serial) This field should normally be set to 4096 or (41c00000)H.
		/// Not for FF-USB
		/// </summary>
		public ushort LinkId
		{
			get { return _LinkId; }
			set { _LinkId = value; }
		}
    
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: LAS.V(Q) - Live-List Poll Interval, range [0..3600000]
		/// </summary>
		public uint LiveListPollTime
		{
			get { return _liveListPollTime; }
			set { _liveListPollTime = value; }
		}
    
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: T4, range [1..11]
		/// </summary>
		public byte MaxResponseDelay
		{
			get { return _maxResponseDelay; }
			set { _maxResponseDelay = value; }
		}
    
		/// <summary>
		/// IEC 61158 spec. type 2 constant value: i-delay
		/// </summary>
		public byte MinInterPDUDelay
		{
			get { return _minInterPDUDelay; }
			set { _minInterPDUDelay = value; }
		}
    
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: NMIB.V(MA) - My Node Address, range [16..247]
		/// </summary>
		public byte NodeAddress
		{
			get { return _nodeAddress; }
			set { _nodeAddress = value; }
		}
    
		/// <summary>
		/// IEC 61158 spec. type 2 parameter: NUN - Number of Unpolled Nodes, range [1..57]
		/// </summary>
		public byte NumUnpolledNodes
		{
			get { return _numUnpolledNodes; }
			set { _numUnpolledNodes = value; }
		}

		/// <summary>
		/// IEC 61158 spec. type 2 parameter: PD_tag, max length 32 characters
		/// </summary>
		public string PhysicalDeviceTag
		{
			get { return _physicalDeviceTag; }
			set { _physicalDeviceTag = value; }
		}
    
		/// <summary>
		/// (Optional) IEC 61158 spec. type 2 parameter: T1, slot time 
		/// </summary>
		public ushort SlotTime
		{
			get { return _slotTime; }
			set { _slotTime = value; }
		}


		/// <summary>
		///  Channel
		/// </summary>
		public uint Channel { get { return _channel; } }


		/// <summary>
		/// Checks if the properties values are out of range or in bad format
		/// </summary>
		public override IEnumerator<INetworkAccessPropertiesValidationResult> ValidateProperties()
		{
			// Returns null, not an empty enumerator, when every property is valid, so callers must
			// null-check before calling MoveNext.
			List<INetworkAccessPropertiesValidationResult> listErrors = null;
			IEnumerator<INetworkAccessPropertiesValidationResult> enumErrors = null;
			listErrors = H1PropertiesValidation();
			if (listErrors != null) { enumErrors = listErrors.GetEnumerator(); }
			return enumErrors;
		}


		/// <summary>
		///  First validations
		/// </summary>
		protected List<INetworkAccessPropertiesValidationResult> H1PropertiesValidation()
		{
			// Collects every failed rule instead of stopping at the first, so one call can report
			// several errors.
			List<INetworkAccessPropertiesValidationResult> result_cp = new List<INetworkAccessPropertiesValidationResult>();

			//
			// physical device tag not empty
			if (_physicalDeviceTag == null || _physicalDeviceTag == "")
			{
				TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.PDTagEmpty);
				result_cp.Add(errTemp);
			}

			//
			// physical device tag length incorrect
			if (_physicalDeviceTag != null && _physicalDeviceTag.Length > 32)
			{
				TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.PDTagLength);
				result_cp.Add(errTemp);
			}

			//
			// walk through the PD Tag checking characters

			char[] chars = null;
			// A null tag becomes an empty array, so the character loop is skipped without an extra
			// error.
			chars = (_physicalDeviceTag ?? string.Empty).ToCharArray();
			// One PDTagInvalidChar is added per offending character, so a tag with three bad
			// characters yields three identical results.
			for (int i = 0; i < chars.Length; i++)
			{
				// invalid characters: non ASCII and reserved ASCII characters

				// non ASCII characters
				if ((chars[i] & 0xFF80) != 0)
				{
					TH1NetworkAccessPropertiesValidationResult errTemp = 
						new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.PDTagInvalidChar);
					result_cp.Add(errTemp);
				}
				else if (	// reserved ASCII characters
							chars[i] == '#' ||
							chars[i] == '$' ||
							chars[i] == '@' ||
							chars[i] == '[' ||
							chars[i] == '\\' ||
							chars[i] == ']' ||
							chars[i] == '^' ||
							chars[i] == '`' ||
							chars[i] == '{' ||
							chars[i] == '|' ||
							chars[i] == '}' ||
							chars[i] == '~'
						)
				{
					TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.PDTagInvalidChar);
					result_cp.Add(errTemp);
				}
			}

			//
			// slot time out of range
			if (_slotTime == 0 || _slotTime > /* 4095 */ 4095)
			{
				TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.SlotTimeOutOfRange);
				result_cp.Add(errTemp);
			}

			//
			// Max response delay out of range
			if (_maxResponseDelay == 0 || _maxResponseDelay > /* 11 */ 11)
			{
				TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.MaxResponseDelayOutOfRange);
				result_cp.Add(errTemp);
			}

			//
			// first unpolled node out of range
			if (_firstUnpolledNode < /* 20 */ 20 || _firstUnpolledNode > /* 248 */ 248)
			{
				// The FNU limit here is 248, but the NUN check below allows the last unpolled node
				// to be at most 247.
				TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.FUNOutofRange);
				result_cp.Add(errTemp);
			}

			//
			// number of unpolled nodes out of range
			if ((_firstUnpolledNode + /* _numUnpolledNodes */ _numUnpolledNodes - 1) > /* 247 */ 247)
			{
				TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.NUNOutofRange);
				result_cp.Add(errTemp);
			}

			//
			// live list poll time out of range
			if (_liveListPollTime > /* 3600000 */ 3600000)
			{
				TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.LLPollTimeOutOfRange);
				result_cp.Add(errTemp);
			}

			//
			// node address invalid
			if (_nodeAddress < /* 16 */ 16 || (_nodeAddress > /* 247 */ 247 && _nodeAddress < /* 252 */ 252) || _nodeAddress > /* 255 */ 255)
			{
				TH1NetworkAccessPropertiesValidationResult errTemp = new TH1NetworkAccessPropertiesValidationResult(EnumH1NetworkAccessPropertiesValidationResult.NodeAddressInvalid);
				result_cp.Add(errTemp);
			}

			// Returns null rather than an empty list on success; ValidateProperties relies on this
			// to return a null enumerator.
			if (result_cp.Count == 0)
			{	return null; }
			else
			{	return result_cp; }
		}
	
	}
}
