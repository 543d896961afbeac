/*
 * Places one DD parameter at an offset inside a view and owns that parameter, so disposing this
 * object disposes it.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSViewParameter : IDisposable
	{
		/// <summary>
		/// The parameter may be null, in which case disposing does nothing.
		/// </summary>
		public TDDSViewParameter(uint Offset, TDDSParameter DDSParameter)
		{
			this._Offset = Offset;
			this._DDSParameter = DDSParameter;
		}

		/// <summary>
		/// The reference is kept after disposal, so DDSParameter still returns the disposed object,
		/// and a second Dispose reaches it again.
		/// </summary>
		private void DisposeManaged()
		{
			IDisposable parameter = this._DDSParameter;
			if (parameter != null)
			{
				parameter.Dispose();
			}
			this.ReleaseUnmanaged();
		}

		private void ReleaseUnmanaged()
		{
		}

		public uint Offset
		{
			get
			{
				return this._Offset;
			}
		}

		public TDDSParameter DDSParameter
		{
			get
			{
				return this._DDSParameter;
			}
		}


		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.DisposeManaged();
			}
			else
			{
				this.ReleaseUnmanaged();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected uint _Offset;

		protected TDDSParameter _DDSParameter;
	}
}
