namespace RENNELIX.CommLayerH1
{
	/// <summary>
	/// H1 FindTag query; filled by the TH1CommLayer.NewFindTagProperties* factories, which set
	/// only the fields of their search kind and leave the others empty or 0.
	/// </summary>
	public class TFindTagProperties
	{
		/// <summary>
		/// The physical device tag.
		/// </summary>
		public string _pdTag;

		/// <summary>
		/// The VFD tag.
		/// </summary>
		public string _vfdTag;

		/// <summary>
		/// The destination address.
		/// </summary>
		public uint _destinationAddress;

		/// <summary>
		/// The function block tag.
		/// </summary>
		public string _fbTag;

		/// <summary>
		/// The element id.
		/// </summary>
		public uint _elementId;

		/// <summary>
		/// The VFD reference.
		/// </summary>
		public uint _vfdReference;

		/// <summary>
		/// The device index.
		/// </summary>
		public ushort _deviceIndex;
	}
}
