/*
 * Holds one enumeration entry: its numeric value, a description and help text, all fixed at
 * construction. It implements IDisposable, but its release methods are empty, so Dispose only
 * suppresses finalization.
 */
using System;

using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSEnumValue : IDisposable
	{
		/// <summary>
		/// The strings are stored as given and may be null.
		/// </summary>
		public TDDSEnumValue(uint ulValue, string Description, string Help)
		{
			this._ulValue = ulValue;
			this._Description = Description;
			this._Help = Help;
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		private void ReleaseUnmanaged()
		{
		}

		public uint ulValue
		{
			get
			{
				return this._ulValue;
			}
		}

		public string Description
		{
			get
			{
				return this._Description;
			}
		}

		public string Help
		{
			get
			{
				return this._Help;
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

		protected uint _ulValue;

		protected string _Description;

		protected string _Help;
	}
}
