/*
 * Describes an array parameter type whose element type is a TDDSVarType. This object owns that
 * element type and disposes it along with itself.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSArrayType : TDDSParaTypeDesc
	{
		public unsafe TDDSArrayType(int hBlock, IBLDDSItem* iblddsItem, TDDSVarType value) : base(hBlock, iblddsItem)
		{
			this._varType = value;
		}

		private void DisposeManaged()
		{
			IDisposable varType = this._varType;
			if (varType != null)
			{
				varType.Dispose();
			}
		}

		public TDDSVarType GetVarType()
		{
			return this._varType;
		}

		/// <summary>
		/// With disposing true, the element type is disposed first, and the native item is released
		/// in finally even if that throws. The false path releases only the native item.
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
				base.Dispose(false);
			}
		}

		protected TDDSVarType _varType;
	}
}
