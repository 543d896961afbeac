/*
 * Base description of a parameter type over a native DD item. Its virtual getters return
 * placeholders, which derived classes can override: -1 for the type, 0 for the size, and null for
 * the ID and label. TypeIID starts at 0 and can be set freely.
 */
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSParaTypeDesc : TDDSItem
	{
		public unsafe TDDSParaTypeDesc(int hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
		{
			this._TypeIID = 0;
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		private void ReleaseUnmanaged()
		{
		}

		public uint TypeIID
		{
			get
			{
				return this._TypeIID;
			}
			set
			{
				this._TypeIID = value;
			}
		}

		public virtual int GetType()
		{
			return -1;
		}

		public virtual ushort GetSize()
		{
			return 0;
		}

		public virtual string GetID()
		{
			return null;
		}

		public virtual string GetLabel()
		{
			return null;
		}


		/// <summary>
		/// This class's own release is empty, so both paths come down to the base release of the
		/// native item.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeManaged();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					this.ReleaseUnmanaged();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		protected uint _TypeIID;
	}
}
