/*
 * Describes a view: its name, label, id, sub-id and the list of view parameters it owns. Disposing
 * the view disposes each view parameter, which in turn disposes its parameter and that parameter's
 * type description.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSView : IDisposable
	{
		public TDDSView(string Name, string Label, int iId, int iSubId, List<TDDSViewParameter> ViewParameterList)
		{
			this._Name = Name;
			this._Label = Label;
			this._iId = iId;
			this._iSubId = iSubId;
			this._ViewParameterList = ViewParameterList;
		}

		private void DisposeManaged()
		{
			// The list must not be null when disposing. Null entries are skipped, and the list is
			// not cleared, so a second Dispose visits the entries again.
			for (int i = 0; i < this._ViewParameterList.Count; i++)
			{
				IDisposable viewParameter = this._ViewParameterList[i];
				if (viewParameter != null)
				{
					viewParameter.Dispose();
				}
			}
			this.ReleaseUnmanaged();
		}

		private void ReleaseUnmanaged()
		{
		}

		public string Name
		{
			get
			{
				return this._Name;
			}
		}

		public string Label
		{
			get
			{
				return this._Label;
			}
		}

		public int iId
		{
			get
			{
				return this._iId;
			}
		}

		public int iSubId
		{
			get
			{
				return this._iSubId;
			}
		}

		/// <summary>
		/// The caller gets the stored list, whose items this view disposes.
		/// </summary>
		public List<TDDSViewParameter> ViewParameterList
		{
			get
			{
				return this._ViewParameterList;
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

		protected string _Name;

		protected string _Label;

		protected int _iId;

		protected int _iSubId;

		protected List<TDDSViewParameter> _ViewParameterList;
	}
}
