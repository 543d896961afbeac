/*
 * Wraps one native DD parameter with its name, default value, type description, relative index and
 * two flags. It owns the type description: disposing the parameter disposes that description
 * before the native item is released.
 */
using System;
using System.Runtime.InteropServices;


namespace RENNELIX.LibraryManager
{
	public class TDDSParameter : TDDSItem
	{
		/// <summary>
		/// Passes the block handle and the native item to the base.
		/// </summary>
		public unsafe TDDSParameter(int hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
		{
		}

		/// <summary>
		/// A parameter with its name, default value, type description (which it owns), relative
		/// index and whether it has a default and is referenced in a no-download collection.
		/// </summary>
		public unsafe TDDSParameter(int hBlock, IBLDDSItem* iblddsItem, string Name, string DefaultValue, TDDSParaTypeDesc ParaTypeDesc, uint ulRelativeIndex, [MarshalAs(UnmanagedType.U1)] bool bDefault, [MarshalAs(UnmanagedType.U1)] bool bRefInNoDownloadCollection) : base(hBlock, iblddsItem)
		{
			this._Name = Name;
			this._DefaultValue = DefaultValue;
			this._ParaTypeDesc = ParaTypeDesc;
			this._ulRelativeIndex = ulRelativeIndex;
			this._bDefault = bDefault;
			this._bRefInNoDownloadCollection = bRefInNoDownloadCollection;
		}

		/// <summary>
		/// Disposes the owned type description. The field is not set to null, so a second Dispose
		/// passes it on again, and TDDSItem's guard keeps the native release to one.
		/// </summary>
		private void DisposeManaged()
		{
			IDisposable paraTypeDesc = this._ParaTypeDesc;
			if (paraTypeDesc != null)
			{
				paraTypeDesc.Dispose();
			}
			this.ReleaseUnmanaged();
		}

		private void ReleaseUnmanaged()
		{
		}

		public TDDSParaTypeDesc DDSParaTypeDesc
		{
			get
			{
				return this._ParaTypeDesc;
			}
		}

		public string Name
		{
			get
			{
				return this._Name;
			}
		}

		public uint RelativeIndex
		{
			get
			{
				return this._ulRelativeIndex;
			}
		}

		public bool IsReferencedInNoDownloadCollection
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this._bRefInNoDownloadCollection;
			}
		}

		/// <summary>
		/// Reports the flag given to the full constructor; the short constructor leaves it false.
		/// The method is virtual, so derived types may answer differently.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool HasDefaultValue()
		{
			return this._bDefault;
		}

		/// <summary>
		/// With disposing true, the owned type description goes first, then the native item in
		/// finally, so the item is released even if the first step throws.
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

		protected string _Name;

		protected string _DefaultValue;

		protected TDDSParaTypeDesc _ParaTypeDesc;

		protected uint _ulRelativeIndex;

		protected bool _bDefault;

		protected bool _bRefInNoDownloadCollection;
	}
}
