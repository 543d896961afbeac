using System;
using System.Runtime.InteropServices;

using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre>     TSessionCapabilities class</pre>                                   
	/// <pre> </pre>                                                        
	/// <pre>    class gathers some information about available                            
	///    transmission capabilities                                                 </pre>
	/// </summary>
	public class TSessionCapabilities : IDisposable
	{
		// member variables
		protected uint _ulNumberSupported;		// number of available buffers
		protected uint _ulBufferSizeSupported;	// size of each buffer
		protected uint _ulMaxMessageLength;		// maximum message length

		/// <summary>
		/// Stores the three values once; the class has no setters, so an instance is fixed after
		/// construction and can be shared between callers.
		/// </summary>
		public TSessionCapabilities(uint ulNumberSupported,
									uint ulBufferSizeSupported,
									uint ulMaxMessageLength)
		{
			_ulNumberSupported = ulNumberSupported;
			_ulBufferSizeSupported = ulBufferSizeSupported;
			_ulMaxMessageLength = ulMaxMessageLength;
		}

		#region IDisposable Member

		/// <summary>
		/// Disposal holds no resources here; the private pair exists only so the public Dispose
		/// pattern has a target.
		/// </summary>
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
		///   used to get number of buffers supported                              </summary>
		///  <returns> number of buffers                                             </returns>
		public uint ulNumberSupported
		{
			get
			{
				uint result = _ulNumberSupported;
				return result;
			}
		}

		/// <summary>
		///    used to get buffer size supported for single buffer                    </summary>
		///  <returns>buffer size supported                                           </returns>
		public uint ulBufferSizeSupported
		{
			get
			{
				uint result = _ulBufferSizeSupported;
				return result;
			}
		}

		/// <summary>
		///    used to get maximum message length                                     </summary>
		///  <returns>max message length                                              </returns>
		public uint ulMaxMessageLength
		{
			get
			{
				uint result = _ulMaxMessageLength;
				return result;
			}
		}
		#endregion


		#region IDisposable Member
		/// <summary>
		/// Both branches end in the empty __Dispose(bool), so disposing true or false has the same
		/// effect.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				__Dispose();
				return;
			}
			__Dispose(false);
		}

		#endregion

		#region IDisposable Member

		/// <summary>
		/// Dispose may be called more than once because nothing is released or flagged as disposed.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public void Dispose()
		{
			this.Dispose(true);
			// Suppressing finalization keeps the GC from calling the object again after Dispose;
			// there is no finalizer here, so this only matters for subclasses that add one.
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
