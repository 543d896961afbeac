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

		private unsafe IBLBase* _iblErrorCB;

		private TCITDownload _download;

		private TCITMessager _messager;

		private TDifferenceItemBuilder _builder;

		/// <summary>
		/// Gets the loader interface from the component factory, creates pDownload and Messager
		/// and registers pDownload's and the Messager's callback objects with the loader interface.
		/// </summary>
		public unsafe TDownload()
		{
			this._iblLoader = CreateInterface<IBLLoader>((factory, ppInterface) => factory->CreateLoader(ppInterface));
			this._download = new TCITDownload();
			this._messager = new TCITMessager();
			this._iblBase = this._download.GetBase();
			uint status = this._iblLoader->AddListener(this._iblBase);
			if (status != 0)
			{
				throw new TAPIException((TAPIError)status);
			}
			this._hasListener = true;
			IBLBase* errorCB = this._messager.GetBase();
			status = this._iblLoader->AddListener(errorCB);
			if (status != 0)
			{
				throw new TAPIException((TAPIError)status);
			}
			this._iblErrorCB = errorCB;
		}

		/// <summary>
		/// Hands Options and ConnectRetries to the loader as a LoaderProperties object, which the
		/// loader reads; the object is released here. A status other than Success is thrown.
		/// </summary>
		private unsafe void SetLoaderProperties()
		{
			LoaderProperties* properties = (LoaderProperties*)Module1.@new((nuint)(16 * Module1.PointerScale));
			Module1.memset(properties, 0, (nuint)(16 * Module1.PointerScale));
			*(int*)((nint)properties + 12 * Module1.PointerScale) = 1;
			Module1.SetOption(properties, (uint)this._options);
			Module1.SetRetries(properties, this._connectRetries);
			uint status = this.GetLoaderInterface()->SetLoaderProperties(Module1.GetBase(properties));
			Module1.Release(properties);
			if (status != 0)
			{
				throw new TAPIException((TAPIError)status);
			}
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases what the download holds, once: unregisters the messager's and its own listener
		/// from the loader interface, disposes the difference builder, the messager and the
		/// TCITDownload, then releases the loader interfaces.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblErrorCB != null)
			{
				this._iblLoader->RemoveListener(this._iblErrorCB);
				this._iblErrorCB = null;
			}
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
			if (this._iblLoader == null)
			{
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			return this._iblLoader;
		}

		/// <summary>
		/// The options are stored here and handed to the loader, together with ConnectRetries, as
		/// loader properties.
		/// </summary>
		public DLD_OPTIONS Options
		{
			get
			{
				return this._options;
			}
			set
			{
				this._options = value;
				this.SetLoaderProperties();
			}
		}

		/// <summary>
		/// Stored here and handed to the loader, together with Options, as loader properties.
		/// </summary>
		public uint ConnectRetries
		{
			get
			{
				return this._connectRetries;
			}
			set
			{
				this._connectRetries = value;
				this.SetLoaderProperties();
			}
		}

		public TCITDownload pDownload
		{
			get
			{
				return this._download;
			}
		}

		public TCITMessager Messager
		{
			get
			{
				return this._messager;
			}
		}

		/// <summary>
		/// The loader interface doubles as the base interface for version queries, so a null loader
		/// yields a null base pointer.
		/// </summary>
		protected override unsafe IBLBase* GetVersionBaseInterface()
		{
			return (IBLBase*)this.GetLoaderInterface();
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
