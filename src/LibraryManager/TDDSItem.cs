using System;

using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TDDSItem : IDisposable
	{
		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Both branches end in the same native release, so calling Dispose again repeats that
		/// release.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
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

		protected unsafe IBLDDSItem* _iblddsItem;

		protected int nFileScope;
	}
}
