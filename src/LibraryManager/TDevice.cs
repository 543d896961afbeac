using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;
using RENNELIX.LibraryManager.HelperClasses;
using RENNELIX.LibraryManager.IBLInterface;

using RENNELIX.Common;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre> DESCRIPTION                                                               
	/// <pre>                                                                            
	/// <pre>	This file contains:                                                    
	/// <pre>	- TDevice class                                                        
	/// <pre>				                                                           
	/// <pre>	TDevice class contains all information for a device 
	/// <pre>	which are made available to user 
	/// </pre>
	/// </summary>
	public class TDevice : IDisposable
	{
		#region member variables
		protected System.Collections.Generic.IEnumerator<TVFDInstance> _VFDInstanceEnumerator;
		protected TCLAddressSpec _Address;
		protected string _CommClass;
		protected byte _CommGroup;
		protected string _CommSubClass;
		protected byte _DevClass;
		protected TDeviceIdentification _DeviceIdentification;
		protected string _DevName;
		protected bool _H1DevType;
		protected bool _HSEDevType;
		#endregion

		#region constructor
		/// <summary>
		/// The enumerator is stored as given and shared; its position is also seen by whoever
		/// obtained it through GetVFDInstanceEnumerator.
		/// </summary>
		public TDevice(System.Collections.Generic.IEnumerator<TVFDInstance> VFDInstanceEnumerator,
						TCLAddressSpec Address,
						string CommClass,
						byte CommGroup,
						string CommSubClass,
						byte DevClass,
						TDeviceIdentification DeviceIdentification,
						string DevName,
						 [MarshalAs(UnmanagedType.U1)] bool H1DevType,
						 [MarshalAs(UnmanagedType.U1)] bool HSEDevType)
		{
			_VFDInstanceEnumerator = VFDInstanceEnumerator;
			_Address = Address;
			_CommClass = CommClass;
			_CommGroup = CommGroup;
			_CommSubClass = CommSubClass;
			_DevClass = DevClass;
			_DeviceIdentification = DeviceIdentification;
			_DevName = DevName;
			_H1DevType = H1DevType;
			_HSEDevType =HSEDevType ;
			
		}//eof TDevice()

		/// <summary>
		/// A device instance from the native device query, whose reference goes to the device's
		/// FBAP VFD (one TDDSBlock for each block of the query), with the identification and address
		/// it was created for. The enumerator holds the one FBAP VFD instance.
		/// </summary>
		internal unsafe TDevice(IBLDDSDeviceQuery3* pDeviceQuery,
						TDeviceIdentification DeviceIdentification,
						TCLAddressSpec Address)
		{
			System.Collections.Generic.List<TVFDInstance> vfdInstanceList = new System.Collections.Generic.List<TVFDInstance>();
			TVFDInstance vfdInstance = new TVFDInstance();
			vfdInstance.VFDType = CFF_N_VFDTYPE.CFF_N_VFDTYPE_FBAP_VFD;
			vfdInstance.VFDTypeInst = new TFBAPVFD(pDeviceQuery);
			vfdInstanceList.Add(vfdInstance);
			_VFDInstanceEnumerator = vfdInstanceList.GetEnumerator();
			_Address = Address;
			_DeviceIdentification = DeviceIdentification;
		}//eof TDevice()
      
		#endregion

		#region IDisposable Member
		[System.Diagnostics.DebuggerHidden()]
		private void ___Dispose()
		{
			this.___Dispose(true);
		}

		/// <summary>
		/// Walks the instance enumerator to the first FBAP instance and disposes only that
		/// instance's VFD type; other instances are not touched.
		/// </summary>
		[System.Diagnostics.DebuggerHidden()]
		private void ___Dispose(bool disposing)
		{
			TVFDInstance vfdInstance;
			TVFDType vfdType;
			vfdInstance = null;
			vfdType = null; 
			bool doWhile = true;
			// Reset moves the shared enumerator back to the start, so any position a caller held
			// is lost.
			_VFDInstanceEnumerator.Reset();
			while (doWhile == true )
			{
				//get first H1 vfd instance
				vfdInstance = _VFDInstanceEnumerator.Current;
				if(vfdInstance != null)
				{
					// The loop stops at the first FBAP instance; doWhile stays true, and the code
					// below uses that to tell whether a match was found.
					if(vfdInstance.VFDType == CFF_N_VFDTYPE.CFF_N_VFDTYPE_FBAP_VFD)
						break;
					doWhile = _VFDInstanceEnumerator.MoveNext();
				}
				else
				{
					// Null entries are skipped and the walk moves on; if the enumerator runs out,
					// doWhile becomes false and nothing is disposed.
					doWhile = _VFDInstanceEnumerator.MoveNext();
				}
			}
			// it is H1 vfd instance
			if(doWhile == true)
				vfdType = vfdInstance.VFDTypeInst;
			
			// VFDTypeInst may be null, and the type may not implement IDisposable; both cases are
			// skipped without error.
			if(vfdType != null)
			{
				System.IDisposable disposableObject = vfdType as System.IDisposable;
				if (disposableObject != null)
						 disposableObject.Dispose();

			}	
			
		}//eof ___Dispose(bool)

		/*-end of Dispose()-----------------------------------------------------------*/

		#endregion

		#region Getter/Setter
		/// <summary>
		///  This function returns enumerator that is used to access list of VFD instances
		/// </summary>
		public System.Collections.Generic.IEnumerator<TVFDInstance> GetVFDInstanceEnumerator()
		{
			 // Returns the same enumerator instance each time, not a fresh one, so callers share
			 // its position.
			 System.Collections.Generic.IEnumerator<TVFDInstance> result = _VFDInstanceEnumerator;
			 return result;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Used to get CommClass
		/// </summary>
		public string CommClass
		{
			get
			{
				string result = _CommClass;
				return result;
			}
		}
		
		/// <summary>
		/// Used to get CommGroup
		/// </summary>
		public byte CommGroup
		{
			get
			{
				byte result = _CommGroup;
				return result;
			}
		}
		
		/// <summary>
		/// Used to get CommSubClass
		/// </summary>
		public string CommSubClass
		{
			get
			{
				string result = _CommSubClass;
				return result;
			}
		}
		
		/// <summary>
		/// Used to get DevClass
		/// </summary>
		public byte DevClass
		{
			get
			{
					byte result = _DevClass;
					return result;
			}
		}
		
		/// <summary>
		/// Used to get DeviceIdentification
		/// </summary>
		public TDeviceIdentification DeviceIdentification
		{
			get
			{
				TDeviceIdentification result = _DeviceIdentification;
				return result;
			}
		}
		
		/// <summary>
		/// Used to get DevName
		/// </summary>
		public string DevName
		{
			get
			{
				string result = _DevName;
				return result;
			}
		}
		
		/// <summary>
		/// Used to get H1DevType
		/// </summary>
		public bool H1DevType
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
					{
					bool result = _H1DevType;
					return result;
					}
		}
		
		/// <summary>
		/// Used to get HSEDevType
		/// </summary>		
		public bool HSEDevType
		{
			[return: MarshalAs(UnmanagedType.U1)]
					get
					{
					bool result = _HSEDevType;
					return result;
					}
		}
		
		/// <summary>
		/// Used to get TCLAddressSpec
		/// </summary>
		public TCLAddressSpec AddressSpec
		{
			
					get
					{
					TCLAddressSpec result = _Address;
					return result;
					}
		}
		#endregion

		#region IDisposable Member
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) 
			{
				// Only the disposing path does work; with false, nothing is released.
				___Dispose();
			}
		}//eof Dispose()


		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	} //eof TDevice
}//eof namespace RENNELIX.LibraryManager
