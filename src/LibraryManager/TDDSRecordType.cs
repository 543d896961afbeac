/*
 * Describes a record parameter type as a list of member variable types. This object owns that
 * list's items and disposes them along with itself.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSRecordType : TDDSParaTypeDesc
	{
		public unsafe TDDSRecordType(int hBlock, IBLDDSItem* iblddsItem, List<TDDSVarType> value) : base(hBlock, iblddsItem)
		{
			this._varTypeList = value;
		}

		private void DisposeManaged()
		{
			// The list must not be null here; null entries are skipped.
			for (int i = 0; i < this._varTypeList.Count; i++)
			{
				IDisposable varType = this._varTypeList[i];
				if (varType != null)
				{
					varType.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns the stored list itself, not a copy, and its items are disposed with this record.
		/// </summary>
		public List<TDDSVarType> CreateVarTypeEnumerator()
		{
			return this._varTypeList;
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

		protected List<TDDSVarType> _varTypeList;
	}
}
