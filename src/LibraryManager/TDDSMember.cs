using System;
using System.Runtime.InteropServices;

using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{

	/// <summary>
	/// <pre>     class provides data informations about the COLLECTION of AN ARRAY                                         
	/// <pre>                                                                                 
	/// <pre>     used to exchange the information between the LIBRARY and applications       
	/// <pre>    STRUCTURE has associated a group of TDDSMember objects                                      
	///    that describe individual members of the structure                           </pre>
	/// </summary>

	public class TDDSMember : TDDSItem
	{
		/// <summary>
		/// name of the member                                                             
		/// </summary>
		protected System.String _name;
		/// <summary>
		/// true when the member has a description                                        
		/// </summary>
		protected bool _hasDescription;
		/// <summary>
		/// description of the member                                                      
		/// </summary>
		protected System.String _description;

		/// <summary>
		/// Constructor
		/// </summary>
		public unsafe TDDSMember(System.String description, [MarshalAs(UnmanagedType.U1)] bool hasDescription, System.String name, System.Int32 hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
		{
			// The flag records whether the field assignments finished; if an exception escapes,
			// the finally block disposes the partly built object.
			bool initializationValue = false;
			try
			{
				_description = description;
				_hasDescription = hasDescription;
				_name = name;
				initializationValue = true;
			}
			finally
			{
				// Dispose(true) also runs the base disposal, so the native item given to the base
				// constructor is released on failure.
				if (initializationValue == false)
				{
					this.Dispose(true);
				}
			}

		}//eof TDDSMember()

		#region IDisposable Member
		[System.Diagnostics.DebuggerHidden()]
		private void __Dispose()
		{
			this.__Dispose(true);
		}

		/// <summary>
		/// Only the managed strings are dropped; the base class handles the native item.
		/// </summary>
		[System.Diagnostics.DebuggerHidden()]
		private void __Dispose(bool disposing)
		{
			_description = null;
			_name = null;
		}

		#endregion

		#region IDisposable Member
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The finally block makes sure base disposal runs even if the local cleanup throws.
			if (disposing) {
				try
				{
					__Dispose();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			// The non-disposing path still clears the strings and passes false to the base class.
			try {
				__Dispose(false);
			} finally {
				base.Dispose(false);
			}
		}

		#endregion

		#region Properties
		/// <summary>
		///    used to get desription                                               </summary>
		///  <returns> System String contains the description                        </returns>
		public System.String Description
		{
			get
			{
				System.String result = _description;
				return result;
			}
			
		}
		/// <summary>
		///    used to get information if desription exist                      
		///   </summary>
		///  <returns> 
		///   bool indicates if the description is present                      
		///  </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool HasDescription()
		{
			// The flag is stored separately, so callers should check it instead of testing
			// Description for null or empty.
			bool result = _hasDescription;
			return result;
		}
		/// <summary>
		///    used to get information about the member name                      
		///   </summary>
		///  <returns> 
		///   System String contains the name                                    
		///  </returns>
		public System.String Name
		{
			get
			{
				System.String result = _name;
				return result;
			}
		}
		#endregion
	}//eof class TDDSMember

}//eof namespace RENNELIX.LibraryManager
