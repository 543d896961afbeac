using System;

using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TDDSItem : IDisposable
	{
		/// <summary>
		/// Keeps the block handle and takes over the reference to the native item.
		/// </summary>
		protected unsafe TDDSItem(int hBlock, IBLDDSItem* iblddsItem)
		{
			this.nFileScope = hBlock;
			this._iblddsItem = iblddsItem;
		}

		/// <summary>
		/// Gets the label of the item; null unless a subclass supplies it.
		/// </summary>
		public virtual String Label
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the help text of the item; null unless a subclass supplies it.
		/// </summary>
		public virtual String Help
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Releases the native item once; later calls do nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblddsItem != null)
			{
				((IBLBase*)this._iblddsItem)->Release();
				this._iblddsItem = null;
			}
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Both branches end in the same native release, which runs only once.
		/// </summary>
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

		protected unsafe IBLDDSItem* _iblddsItem;

		protected int nFileScope;
	}
}
