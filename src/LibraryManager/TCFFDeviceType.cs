using System;
using System.Runtime.InteropServices;
using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre> DESCRIPTION                                                               
	/// <pre>                                                                            
	/// <pre>	This file contains:                                                    
	/// <pre>	- TCFFDeviceType class which contains informations about added device
	/// <pre>	                                                                       
	/// </pre>
	/// </summary>
	public class TCFFDeviceType : IDisposable
	{
		#region member variables

		protected bool _bH1DevType;
		protected bool _bHSEDevType;
		protected string _DevName;
		protected byte _DevClass; 
		protected byte _CommGroup;
		protected string _CommClass;
   		protected string _CommSubClass;
		protected System.Collections.Generic.List<TVFDInstance> _VFDInstanceList; //all vfd instances
		#endregion

		#region constructor
		/// <summary>
		/// The H1 and HSE flags are independent; nothing here stops both or neither from being
		/// true.
		/// </summary>
		public TCFFDeviceType([MarshalAs(UnmanagedType.U1)] bool bH1DevType,
							  [MarshalAs(UnmanagedType.U1)] bool bHSEDevType,
							  string DevName,
							  byte DevClass,
							  byte CommGroup,
							  string CommClass,
							  string CommSubClass,
							  System.Collections.Generic.List<TVFDInstance> VFDInstanceList)
		{
			_bH1DevType = bH1DevType;
			_bHSEDevType = bHSEDevType;
			_DevName = DevName;
			_DevClass = DevClass; 
			_CommGroup = CommGroup;
			_CommClass = CommClass;
   			_CommSubClass = CommSubClass;
			// The list is kept by reference, not copied, so the caller and this object share it.
			_VFDInstanceList = VFDInstanceList; 		
		}

        #endregion

		#region IDisposable Member
		[System.Diagnostics.DebuggerHidden()]
		private void __Dispose()
		{
			this.__Dispose(true);
		}

		[System.Diagnostics.DebuggerHidden()]
		private void __Dispose(bool disposing)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Used to get _bH1DevType                                             
		/// </summary>
		public bool bH1DevType
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = _bH1DevType;
				return result;
			}
		}
	
		/// <summary>
		/// Used to get _bHSEDevType                                             
		/// </summary>
		public bool bHSEDevType
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = _bHSEDevType;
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
		/// Used to get _DevClass                                             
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
		/// Used to get _CommGroup                                             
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
		/// Used to get _CommClass                                             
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
		/// Used to get _CommSubClass                                             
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
		/// Used to get list of all VFDs                                             
		/// </summary>
		public System.Collections.Generic.List<TVFDInstance> VFDInstanceList
		{
			get
			{
				System.Collections.Generic.List<TVFDInstance> result = _VFDInstanceList;
				return result;
			}
		}
		#endregion

		#region IDisposable Member

		/// <summary>
		/// Disposal releases nothing; the instance list and strings are left for the garbage
		/// collector.
		/// </summary>
		[System.Diagnostics.DebuggerHidden()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				__Dispose();
			}
		}

		/// <summary>
		/// -> nothing to do
		/// </summary>
		[System.Diagnostics.DebuggerHidden()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public void Dispose()
		{
			this.Dispose(true);
			// SuppressFinalize is kept so a subclass with a finalizer is not finalised twice.
			GC.SuppressFinalize(this);
		}
		#endregion
	}//eof TCFFDeviceType
}//eof namespace RENNELIX.LibraryManager
