using RENNELIX.Common;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.Download
{
	public partial class TDownload : TComponentBase, IDownloadDifference
	{
		private bool _hasListener;

		private DLD_OPTIONS _options;

		private uint _connectRetries;

		private unsafe IBLLoader* _iblLoader;

		private unsafe IBLLoader2* _iblLoader2;

		private unsafe IBLBase* _iblBase;

		private TCITDownload _download;

		private TCITMessager _messager;

		private TDifferenceItemBuilder _builder;

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases what the download holds, once: unregisters its listener from the loader
		/// interface, disposes the difference builder, the messager and the TCITDownload, then
		/// releases the loader interfaces.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._hasListener)
			{
				this._iblLoader->RemoveListener(this._iblBase);
				this._hasListener = false;
			}
			if (this._builder != null)
			{
				this._builder.Dispose();
				this._builder = null;
			}
			if (this._messager != null)
			{
				this._messager.Dispose();
				this._messager = null;
			}
			if (this._download != null)
			{
				this._download.Dispose();
				this._download = null;
			}
			if (this._iblLoader2 != null)
			{
				((IBLBase*)this._iblLoader2)->Release();
				this._iblLoader2 = null;
			}
			if (this._iblLoader != null)
			{
				((IBLBase*)this._iblLoader)->Release();
				this._iblLoader = null;
			}
		}

		/// <summary>
		/// The loader interface; throws InvalidPointer when there is none.
		/// </summary>
		internal unsafe IBLLoader* GetLoaderInterface()
		{
			IBLLoader* result;
			if (this._iblLoader == null)
			{
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			result = this._iblLoader;
			return result;
		}

		/// <summary>
		/// Plain field access; the options are only stored here and take effect wherever the
		/// download reads them.
		/// </summary>
		public DLD_OPTIONS Options
		{
			get
			{
				DLD_OPTIONS result;
				result = this._options;
				return result;
			}
			set
			{
				this._options = value;
			}
		}

		public uint ConnectRetries
		{
			get
			{
				uint result;
				result = this._connectRetries;
				return result;
			}
			set
			{
				this._connectRetries = value;
			}
		}

		public TCITDownload pDownload
		{
			get
			{
				TCITDownload result;
				result = this._download;
				return result;
			}
		}

		public TCITMessager Messager
		{
			get
			{
				TCITMessager result;
				result = this._messager;
				return result;
			}
		}

		/// <summary>
		/// The loader interface doubles as the base interface for version queries, so a null loader
		/// yields a null base pointer.
		/// </summary>
		protected override unsafe IBLBase* GetVersionBaseInterface()
		{
			IBLBase* result;
			IBLLoader* s;
			s = null;
			s = this.GetLoaderInterface();
			result = ((IBLBase*)s);
			return result;
		}

		/// <summary>
		/// With true, managed teardown runs first and the base release always follows, even if that
		/// teardown throws; with false, only the native release runs before the base.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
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
	}
}
