using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{
	public partial class TStandardDeviceType : IDisposable
	{
		#region member variables
		/// <summary>
		/// Native pointer released through ReleaseNativeObject on both dispose paths.
		/// </summary>
		private unsafe IBLLMStandardDeviceType* _iblStandardDeviceType;
		private List<TStandardBlock> _standardBlockList;
		#endregion

		#region constructor
		/// <summary>
		/// A standard device type on the native standard device type, whose reference it takes
		/// over, with its standard blocks.
		/// </summary>
		public unsafe TStandardDeviceType(IBLLMStandardDeviceType* iblStandardDeviceType, List<TStandardBlock> standardBlockList)
		{
			_iblStandardDeviceType = iblStandardDeviceType;
			_standardBlockList = standardBlockList;
		}
		#endregion

		#region IDisposable Member
		[System.Diagnostics.DebuggerHidden()]
		private void __Dispose()
		{
			this.ReleaseNativeObject();
		}

		/// <summary>
		/// Releases the native standard device type once; later calls do nothing.
		/// </summary>
		private unsafe void ReleaseNativeObject()
		{
			if (this._iblStandardDeviceType != null)
			{
				((IBLBase*)this._iblStandardDeviceType)->Release();
				this._iblStandardDeviceType = null;
			}
		}

		#endregion

		#region Properties
		public List<TStandardBlock> StandardBlockList
		{
			get
			{
				List<TStandardBlock> result = _standardBlockList;
				return result;
			}
		}
		#endregion

		#region Method

		/// <summary>
		/// Search whether the searched item exist and returns TStandardBlock.                                            
		/// </summary>
		/// 	
		/// <param name="itemId">
		/// Information about the block,file, system etc, which we need.
		/// </param>
		///
		/// <returns> 
		/// TStandardBlock object for existin item or null.
		/// </returns>
 		public TStandardBlock GetBlockById(uint itemId)                                                    
		{ 
			int i;
			TStandardBlock block = null;

			// Linear search that returns the first block whose item id matches; when ids repeat,
			// later blocks are never found.
			for (i = 0; i < this._standardBlockList.Count; i++) 
			{
				block = this._standardBlockList[i];
				if (block.ulDDItemId == itemId) 
				{
					return block;
				}
			}

			// Null means not found; the list itself must be non-null or Count throws.
			return null;
				
		} 

		/// <summary>
		/// Search whether the searched handle exist and returns TStandardBlock.                                            
		/// </summary>
		/// 	
		/// <param name="hBlock">
		/// Information about the block,file, system etc, which we need.
		/// </param>
		///
		/// <returns> 
		/// TStandardBlock object for existin item or null.
		/// </returns>
 		public TStandardBlock GetBlockByHandle(System.Int32 hBlock)                                                    
		{ 
			int i;
			TStandardBlock block = null;

			for (i = 0; i < this._standardBlockList.Count; i++) 
			{
				block = this._standardBlockList[i];
				// Matches on Handle with the same first-match rule as GetBlockById.
				if (block.Handle == hBlock) 
				{
					return block;
				}
			}

			return null;
				
		} 

		/// <summary>
		/// This function is used by wrapper to create an instance of TDDSAddress class
		/// which is used by CIT component to identify the variable.
		/// </summary>
		/// 
		/// <param name="hBlock">
		/// Block handle.
		/// </param>  
		/// 	
		/// <param name="ulItemId">
		/// Variable item id.
		/// </param> 
		/// 	   
		/// <param name="iSubIndex">
		/// Variable sub-index.
		/// </param>  
		///
		/// <param name="ulMemberId">
		/// Member item id for the variable of the complex type.
		/// </param>   
		/// 	
		/// <returns> 
		/// Return object of TDDSAddress type.
		/// </returns>
		public TDDSAddress CreateAddress(System.Int32 hBlock, System.UInt32 ulItemId, System.Int32 iSubIndex, System.UInt32 ulMemberId)                                                    
		{
			TDDSAddress result = null;
        
			// A new address is built on every call; the values are not checked against this device
			// type's blocks.
			result = new TDDSAddress(hBlock, ulItemId, iSubIndex, ulMemberId);
        
			return result;
			
		} 
			
		#endregion
		#region IDisposable Member
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches end in ReleaseNativeObject, so the native object is released whether
			// or not disposing is true.
			if (disposing) {
				__Dispose();
				return;
			}
			ReleaseNativeObject();
		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
