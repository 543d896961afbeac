using System;
using System.Runtime.InteropServices;

using RENNELIX.CommLayer;
using RENNELIX.Common;



namespace RENNELIX.CommLayerH1
{
	/// <summary>
	/// Communication Layer for H1 fieldbus.
	/// </summary>
	public partial class TH1CommLayer : TComponentBase
	{

		#region new types
		/// <summary>
		/// Handler to indicate SetMobiLinkParameter is complete.
		/// </summary>
		/// <param name="result">TAPIError.Success means the stack has successfully set the 
		///   MobiLink parameter otherwise an operational error occurred.</param>
		public delegate void TOnSetMobiLinkParameterHandler(TAPIError result);

		/// <summary>
		/// Handler to indicate GetMobiLinkParameter is complete.
		/// </summary>
		/// <param name="result">TAPIError.Success means the stack has successfully got the 
		///   MobiLink parameter otherwise an operational error occurred.</param>
		/// <param name="parameterValue">Value Array which contains the retrieved parameter value.</param>
		public delegate void TOnGetMobiLinkParameterHandler(TAPIError result, byte[] parameterValue);

		#endregion

		#region members for support of SetMobiLinkParameter

		/// <summary>
		/// This type of comm layer which is related with the current instance of TH1CommLayer.
		/// </summary>
		public static byte FFusbCommLayerId = 3;

		/// <summary>
		/// This type of comm layer which is related with the current instance of TH1CommLayer
		/// with the MobiLink support.
		/// </summary>
		public static byte MobiLinkCommLayerId = 5;

		#endregion


		/// <summary>
		/// the notifier related with the current instance of TH1CommLayer.
		/// </summary>
		private TH1CommLayerNotifier _notifier;
	
		/// <summary>
		/// Dereferenced without a null check by NewAutoVCRConnectionProperties, so it must be set
		/// before that call.
		/// </summary>
		private TH1NetworkAccessProperties _networkAccessProperties;

		/// <summary>
		/// the id of the comm layer
		/// </summary>
		private byte _communicationLayerId;

		private uint _cancelOpenInvokeId;

		/// <summary>
		/// fs's internal handle
		/// </summary>
		private ushort _handle;

		/// <summary>
		/// Native interface pointers, released through ReleaseResources during dispose.
		/// </summary>
		private unsafe IBLBase* _iblCommLayer;

		private unsafe IBLBase* _iblCommLayerCB;

		private bool _hasListener;


		/// <summary>
		/// Keeps the network access properties and the comm layer id, gets the H1 comm layer
		/// interface for that id from the component factory, creates the notifier and registers
		/// it with the interface. The handle stays 0 (not open).
		/// </summary>
		public unsafe TH1CommLayer(TH1NetworkAccessProperties networkAccessProperties, byte communicationLayerId)
		{
			_networkAccessProperties = networkAccessProperties;
			_communicationLayerId = communicationLayerId;
			_iblCommLayer = (IBLBase*)CreateInterface<IBLH1CL>((factory, ppInterface) => factory->CreateH1CommLayer(communicationLayerId, ppInterface));
			_notifier = new TH1CommLayerNotifier();
			_iblCommLayerCB = _notifier.GetBase();
			uint status = ((IBLH1CL*)_iblCommLayer)->AddListener(_iblCommLayerCB);
			if (status != 0)
			{ throw new TAPIException((TAPIError)status); }
			_hasListener = true;
		}


		/// <summary>
		/// comm layer notifier
		/// </summary>
		public TH1CommLayerNotifier CommLayerNotifier { get { return _notifier; } }

		/// <summary>
		/// comm layer id
		/// </summary>
		public byte CommLayerId { get { return _communicationLayerId; } }

		/// <summary>
		/// network access properties
		/// </summary>
		public TH1NetworkAccessProperties NetworkAccessProperties { get { return _networkAccessProperties; } }

		/// <summary>
		/// Comm layer handle
		/// </summary>
		public ushort Handle { get { return _handle; } }


		/// <summary>
		/// Returns a value indicating whether the CommLayer is currently open.
		/// </summary>
		public bool IsOpen()
		{
			// A zero handle is taken to mean not open; any non-zero handle counts as open.
			if (_handle == 0) { return false; } else { return true; }
		}

		/// <summary>
		/// Return a new AutoVCRConnectionProperties class
		/// </summary>
		public TH1CLConnectionProperties NewAutoVCRConnectionProperties(byte numberVFD)
		{
			TH1CLConnectionProperties temp = null;
			// Auto-VCR connection properties are issued only when automatic VCR configuration is
			// enabled; otherwise this throws WrongState.
			if (!(_networkAccessProperties.AutomaticVCRConfiguration))
			{ throw new TAPIException(TAPIError.WrongState); }
			temp = new TH1CLConnectionProperties();
			temp.VFDNumber = numberVFD;
			return temp;
		}

		/// <summary>
		/// Return a new H1 address specification for Identify
		/// </summary>
		public TCLAddressSpec NewAddressSpecForIdentify(ushort linkId, byte node)
		{
			TCLAddressSpec temp = null;
			// Identify uses only the link id and node; string fields are empty, not null.
			temp = new TCLAddressSpec("", "", linkId, node, "", "");
			return temp;
		}

		/// <summary>
		/// Return a new H1 address specification for Assign
		/// </summary>
		public TCLAddressSpec NewAddressSpecForAssign(string DeviceID)
		{
			TCLAddressSpec temp = null;
			// Assign addresses by device id alone, with link and node set to 0.
			temp = new TCLAddressSpec(DeviceID, "", 0, 0, "", "");
			return temp;
		}

		/// <summary>
		/// Return a new H1 address specification for Request Connection
		/// </summary>
		public TCLAddressSpec NewAddressSpecForConnection(byte node)
		{
			TCLAddressSpec temp = null;
			temp = new TCLAddressSpec("", "", 0, node, "", "");
			return temp;
		}

		/// <summary>
		/// Return a new H1 address specification for FindTag
		/// </summary>
		public TCLAddressSpec NewAddressSpecForFindTag(ushort linkId)
		{
			TCLAddressSpec temp = null;
			// Node 0 leaves the node unspecified, so the tag search covers the whole link.
			temp = new TCLAddressSpec("", "", linkId, 0, "", "");
			return temp;
		}

		/// <summary>
		/// Return a new H1 FindTagProperties by PD Tag
		/// </summary>
		public TFindTagProperties NewFindTagPropertiesPDTag(string pdTag)
		{
			// Each FindTag factory fills only the fields for its search kind and sets the others
			// to empty strings or 0.
			TFindTagProperties temp = new TFindTagProperties
			{ _pdTag = pdTag, _vfdTag = "", _destinationAddress = 0, _fbTag = "", _elementId = 0, _vfdReference = 0, _deviceIndex = 0 };
			return temp;
		}

		/// <summary>
		/// Return a new H1 FindTagProperties by VFD Tag
		/// </summary>
		public TFindTagProperties NewFindTagPropertiesVFDTag(string pdTag, string vfdTag)
		{
			TFindTagProperties temp = new TFindTagProperties
			{ _pdTag = pdTag, _vfdTag = vfdTag, _destinationAddress = 0, _fbTag = "", _elementId = 0, _vfdReference = 0, _deviceIndex = 0 };
			return temp;
		}

		/// <summary>
		/// Return a new H1 FindTagProperties by Function Block Tag
		/// </summary>
		public TFindTagProperties NewFindTagPropertiesBlockTag(string blockTag)
		{
			TFindTagProperties temp = new TFindTagProperties
			{ _pdTag = "", _vfdTag = "", _destinationAddress = 0, _fbTag = blockTag, _elementId = 0, _vfdReference = 0, _deviceIndex = 0 };
			return temp;
		}

		/// <summary>
		/// Return a new H1 FindTagProperties by Element id
		/// </summary>
		public TFindTagProperties NewFindTagPropertiesElement(string blockTag, uint elementId)
		{
			TFindTagProperties temp = new TFindTagProperties
			{ _pdTag = "", _vfdTag = "", _destinationAddress = 0, _fbTag = blockTag, _elementId = elementId, _vfdReference = 0, _deviceIndex = 0 };
			return temp;
		}


		/// <summary>
		/// Overrides GetVersionBaseInterface() defined in base class TComponentBase.
		/// </summary>
		protected override unsafe IBLBase* GetVersionBaseInterface()
		{
			// upcast to IBLBase*
			IBLH1CL* temp = GetCommLayerInterface();
			return (IBLBase*)temp;
		}


		/// <summary>
		/// Releases the internal resources of the comm layer.
		/// </summary>
		private void Cleanup()
		{
			ReleaseResources();
		}


		/// <summary>
		/// The H1 comm layer interface; throws InvalidPointer when there is none.
		/// </summary>
		internal unsafe IBLH1CL* GetCommLayerInterface()
		{
			if (_iblCommLayer == null)
			{ throw new TAPIException(TAPIError.InvalidPointer); }
			return (IBLH1CL*)_iblCommLayer;
		}


		/// <summary>
		/// Releases what the comm layer holds, once: unregisters the notifier from the comm layer
		/// interface, disposes the notifier, then releases the interface.
		/// </summary>
		private unsafe void ReleaseResources()
		{
			if (_hasListener)
			{
				((IBLH1CL*)_iblCommLayer)->RemoveListener(_iblCommLayerCB);
				_hasListener = false;
			}
			if (_notifier != null)
			{
				_notifier.Dispose();
				_notifier = null;
			}
			if (_iblCommLayer != null)
			{
				_iblCommLayer->Release();
				_iblCommLayer = null;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// base.Dispose always runs, even if Cleanup throws.
				try
				{
					// internal stuff
					Cleanup();
				}
				finally
				{
					// base class
					base.Dispose(true);
				}
			}
			else
			{
				// The finalizer path calls ReleaseResources directly; Cleanup does the same work.
				try
				{
					// internal stuff
					ReleaseResources();
				}
				finally
				{
					// base class
					base.Dispose(false);
				}
			}
		}

	}

}
