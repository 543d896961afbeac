/*
 * Parameter type description for a variable. It adds nothing to release, so disposing it only
 * releases the native item through the base classes.
 */
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSVarType : TDDSParaTypeDesc
	{
		public unsafe TDDSVarType(int hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
		{
		}

		private void DisposeManaged()
		{
		}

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
	}
}
