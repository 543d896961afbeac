using System;

using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre>     class provides informations about menu item                                   
	/// <pre>    class is used to get the informations about MENUITEM   which consistes of                                
	///    message string and a reference to the actual data element   in device                          </pre>
	/// </summary>
	public class TDDSMenuItem : TDDSItemStructure
	{
        /*--------------------------------------------------------------
        | PROPERTIES                                                  |
        --------------------------------------------------------------*/
		protected System.String _MenuItemString;
		/// <summary>
		/// The display qualifier, bit mask and reference address are set by the constructor.
		/// </summary>
		protected E_DD_N_ITEM_DISPLAY_QUALIFIER _DisplayQualifier;
		/// <summary>
		/// Bit mask field; set by the constructor.
		/// </summary>
		protected System.UInt32 _ulBitMask;
		/// <summary>
		/// The reference address may be null; check before use.
		/// </summary>
		protected TDDSAddress _ReferenceAddress;

		/// <summary>
		/// A menu item on the native item structure iblDDSItemStructure (whose reference it takes
		/// over), with its message string, display qualifier, bit mask and the address of the data
		/// element.
		/// </summary>
		internal unsafe TDDSMenuItem(IBLDDSItemStructure* iblDDSItemStructure, System.String MenuItemString, E_DD_N_ITEM_DISPLAY_QUALIFIER DisplayQualifier, System.UInt32 ulBitMask, TDDSAddress ReferenceAddress) : base(iblDDSItemStructure)
		{
			_MenuItemString = MenuItemString;
			_DisplayQualifier = DisplayQualifier;
			_ulBitMask = ulBitMask;
			_ReferenceAddress = ReferenceAddress;
		}

		/// <summary>
		/// used to get display qualifier of the menu item
		/// <returns>E_DD_N_ITEM_DISPLAY_QUALIFIER value                                           </returns>
		/// </summary>
		public E_DD_N_ITEM_DISPLAY_QUALIFIER DisplayQualifier
		{
			get
			{
				E_DD_N_ITEM_DISPLAY_QUALIFIER result = _DisplayQualifier;
				return result;
			}
		}

		/// <summary>
		/// used to get message string
		/// <returns>System String                  </returns>
		/// </summary>
		public System.String MenuItemString
		{
			get
			{
				System.String result = _MenuItemString;
				return result;
			}
		}
		/// <summary>
		/// used to get bitmask value
		/// <returns> unsignedinteger: bitmask value                                        </returns>
		/// </summary>
		public System.UInt32 BitMask
		{
			get
			{
				System.UInt32 result = _ulBitMask;
				return result;
			}
		}
		/// <summary>
		/// used to get reference to the actual data element in device
		/// <returns>TDDSAddress object which is a reference to the actual data element in device                                           </returns>
		/// </summary>
		public TDDSAddress ReferenceAddress
		{
			get
			{
				TDDSAddress result = _ReferenceAddress;
				return result;
			}
		}
	}
}
