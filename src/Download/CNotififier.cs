namespace RENNELIX.Download
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using RENNELIX.Common;
	using a;

	/// <summary>
	/// Common base type of every notification passed through TCITDownload.MessageEvent; subscribers
	/// find the kind of event by the runtime type.
	/// </summary>
	public class CNotififier
	{
	}


	/// <summary>
	/// Download start notification object.
	/// </summary>
	public class TDownloadStart : CNotififier, IDisposable
	{
		private void DisposeManagedResources()
		{
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
			{
				this.DisposeManagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}


	/// <summary>
	/// Download item notification object.
	/// </summary>
	public class TDownloadItem : CNotififier, IDisposable
	{
		public TDownloadItem(string strAppId, string strName, string strDevId, uint ulVfdRef, uint ulIndex, uint ulSubIndex)
		{
			this._strAppId = strAppId;
			this._strName = strName;
			this._strDevId = strDevId;
			this._ulVfdRef = ulVfdRef;
			this._ulIndex = ulIndex;
			this._ulSubIndex = ulSubIndex;
		}

		private void DisposeManagedResources()
		{
		}

		/// <summary>
		/// Gets the DD technology.
		/// </summary>
		public string strAppId
		{
			get
			{
				return this._strAppId;
			}
		}

		/// <summary>
		/// Gets the block name.
		/// </summary>
		public string strName
		{
			get
			{
				return this._strName;
			}
		}

		/// <summary>
		/// Gets the device tag.
		/// </summary>
		public string strDevId
		{
			get
			{
				return this._strDevId;
			}
		}

		/// <summary>
		/// Gets the load VFD reference.
		/// </summary>
		public uint ulVfdRef
		{
			get
			{
				return this._ulVfdRef;
			}
		}

		/// <summary>
		/// Gets the load Index.
		/// </summary>
		public uint ulIndex
		{
			get
			{
				return this._ulIndex;
			}
		}

		/// <summary>
		/// Gets the load SubIndex.
		/// </summary>
		public uint ulSubIndex
		{
			get
			{
				return this._ulSubIndex;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
			{
				this.DisposeManagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private string _strAppId;
		private string _strName;
		private string _strDevId;
		private uint _ulVfdRef;
		private uint _ulIndex;
		private uint _ulSubIndex;
	}


	/// <summary>
	/// Download complete notification object.
	/// </summary>
	public class TDownloadComplete : CNotififier
	{
		/// <summary>
		/// Not IDisposable, unlike the other notifications, so subscribers cannot treat every
		/// notification as disposable.
		/// </summary>
		public TDownloadComplete(uint ulErrCount)
		{
			this._ulErrCount = ulErrCount;
		}

		/// <summary>
		/// Gets the number of errors occurred.
		/// </summary>
		public uint ulErrCount
		{
			get
			{
				return this._ulErrCount;
			}
		}

		private uint _ulErrCount;
	}


	/// <summary>
	/// Download error notification object.
	/// </summary>
	public class TDownloadError : CNotififier, IDisposable
	{
		public TDownloadError(string strAppId, string strName, string strDevId, uint ulVfdRef, uint ulIndex, uint ulSubIndex, byte nErrorClass, byte nErrorCode, short nAddCode, string strAddDescr, string strErrorDescr)
		{
			this._strAppId = strAppId;
			this._strName = strName;
			this._strDevId = strDevId;
			this._ulVfdRef = ulVfdRef;
			this._ulIndex = ulIndex;
			this._ulSubIndex = ulSubIndex;
			this._nErrorClass = nErrorClass;
			this._nErrorCode = nErrorCode;
			this._nAddCode = nAddCode;
			this._strAddDescr = strAddDescr;
			this._strErrorDescr = strErrorDescr;
		}

		private void DisposeManagedResources()
		{
		}

		/// <summary>
		/// Gets the DD technology.
		/// </summary>
		public string strAppId
		{
			get
			{
				return this._strAppId;
			}
		}

		/// <summary>
		/// Gets the block name.
		/// </summary>
		public string strName
		{
			get
			{
				return this._strName;
			}
		}

		/// <summary>
		/// Gets the device tag.
		/// </summary>
		public string strDevId
		{
			get
			{
				return this._strDevId;
			}
		}

		/// <summary>
		/// Gets the load VFD reference.
		/// </summary>
		public uint ulVfdRef
		{
			get
			{
				return this._ulVfdRef;
			}
		}

		/// <summary>
		/// Gets the load Index.
		/// </summary>
		public uint ulIndex
		{
			get
			{
				return this._ulIndex;
			}
		}

		/// <summary>
		/// Gets the load SubIndex.
		/// </summary>
		public uint ulSubIndex
		{
			get
			{
				return this._ulSubIndex;
			}
		}

		/// <summary>
		/// Gets the error class.
		/// </summary>
		public byte nErrorClass
		{
			get
			{
				return this._nErrorClass;
			}
		}

		/// <summary>
		/// Gets the error code.
		/// </summary>
		public byte nErrorCode
		{
			get
			{
				return this._nErrorCode;
			}
		}

		/// <summary>
		/// Gets the additional error code.
		/// </summary>
		public short nAddCode
		{
			get
			{
				return this._nAddCode;
			}
		}

		/// <summary>
		/// Gets the additional error description.
		/// </summary>
		public string strAddDescr
		{
			get
			{
				return this._strAddDescr;
			}
		}

		/// <summary>
		/// Gets the error description.
		/// </summary>
		public string strErrorDescr
		{
			get
			{
				return this._strErrorDescr;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
			{
				this.DisposeManagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private string _strAppId;
		private string _strName;
		private string _strDevId;
		private uint _ulVfdRef;
		private uint _ulIndex;
		private uint _ulSubIndex;
		private byte _nErrorClass;
		private byte _nErrorCode;
		private short _nAddCode;
		private string _strAddDescr;
		private string _strErrorDescr;
	}


	/// <summary>
	/// Download progress infos
	/// </summary>
	public class TDownloadProgress : CNotififier, IDisposable
	{
		public TDownloadProgress(uint ulObjects, uint ulObjectCount)
		{
			this._ulObjects = ulObjects;
			this._ulObjectCount = ulObjectCount;
		}

		private void DisposeManagedResources()
		{
		}

		/// <summary>
		/// Gets the number of object, currently handled by the download manager.
		/// </summary>
		public uint ulObjects
		{
			get
			{
				return this._ulObjects;
			}
		}

		/// <summary>
		/// Gets the total number of object, cotained in the technology.
		/// </summary>
		public uint ulObjectCount
		{
			get
			{
				return this._ulObjectCount;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
			{
				this.DisposeManagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private uint _ulObjects;
		private uint _ulObjectCount;
	}


	/// <summary>
	/// Download section notification object
	/// </summary>
	public class TDownloadSection : CNotififier, IDisposable
	{
		public TDownloadSection(string strAppId, string strDisplayString)
		{
			this._strAppId = strAppId;
			this._strDisplayString = strDisplayString;
		}

		private void DisposeManagedResources()
		{
		}

		/// <summary>
		/// Gets the DD technology.
		/// </summary>
		public string strAppId
		{
			get
			{
				return this._strAppId;
			}
		}

		/// <summary>
		/// Gets the display string.
		/// </summary>
		public string strDisplayString
		{
			get
			{
				return this._strDisplayString;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
			{
				this.DisposeManagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private string _strAppId;
		private string _strDisplayString;
	}


	/// <summary>
	/// TLoadedDataDiffComplete notification object
	/// </summary>
	public class TLoadedDataDiffComplete : CNotififier, IDisposable
	{
		/// <summary>
		/// The differences object is only referenced, not owned: disposing the notification does
		/// not dispose it.
		/// </summary>
		public TLoadedDataDiffComplete(TAPIError error, ILoadedDataDifferences loadedDataDiff)
		{
			this._err = error;
			this._loadedDataDiff = loadedDataDiff;
		}

		private void DisposeManagedResources()
		{
		}

		/// <summary>
		/// Gets the LoadedDataDifferences.
		/// </summary>
		public ILoadedDataDifferences LoadedDataDiff
		{
			get
			{
				return this._loadedDataDiff;
			}
		}

		/// <summary>
		/// Gets the Error
		/// </summary>
		public TAPIError Error
		{
			get
			{
				return this._err;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
			{
				this.DisposeManagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private ILoadedDataDifferences _loadedDataDiff;
		private TAPIError _err;
	}



	/// <summary>
	/// Receives the download callbacks and forwards them as notification objects via MessageEvent.
	/// </summary>
	public partial class TCITDownload : CNotififier, IDisposable
	{
		/// <summary>
		/// Creates the native download callback object that the stack reports through: its slots
		/// call the Handle methods below, and its GC root keeps their delegates.
		/// </summary>
		public unsafe TCITDownload()
		{
			TDownloadDelegates delegates = new TDownloadDelegates();
			delegates.OnDownloadStart = new TDownloadDelegates.TOnDownloadStartDelegate(this.HandleOnDownloadStart);
			delegates.OnDownloadItem = new TDownloadDelegates.TOnDownloadItemDelegate(this.HandleOnDownloadItem);
			delegates.OnDownloadError = new TDownloadDelegates.TOnDownloadErrorDelegate(this.HandleOnDownloadError);
			delegates.OnDownloadProgress = new TDownloadDelegates.TOnDownloadProgressDelegate(this.HandleOnDownloadProgress);
			delegates.OnDownloadComplete = new TDownloadDelegates.TOnDownloadCompleteDelegate(this.HandleOnDownloadComplete);
			delegates.OnDownloadSection = new TDownloadDelegates.TOnDownloadSectionDelegate(this.HandleOnDownloadSection);
			delegates.OnLoadedDataDiffComplete = new TDownloadDelegates.TOnLoadedDataDiffCompleteDelegate(this.HandleOnLoadedDataDiffComplete);
			this._iblDownloadCallback = (TIBLDownloadCallback*)Module1.@new((nuint)(44 * Module1.PointerScale));
			*(nint*)this._iblDownloadCallback = 0;
			*(nint*)((nint)this._iblDownloadCallback + 4 * Module1.PointerScale) = 0;
			*(int*)((nint)this._iblDownloadCallback + 8 * Module1.PointerScale) = 1;
			Module1.GcRootCreate((DownloadDelegatesGcRoot*)((nint)this._iblDownloadCallback + 12 * Module1.PointerScale));
			Module1.GcRootSet((DownloadDelegatesGcRoot*)((nint)this._iblDownloadCallback + 12 * Module1.PointerScale), delegates);
			*(nint*)((nint)this._iblDownloadCallback + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDownloadStart);
			*(nint*)((nint)this._iblDownloadCallback + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDownloadItem);
			*(nint*)((nint)this._iblDownloadCallback + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDownloadError);
			*(nint*)((nint)this._iblDownloadCallback + 28 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDownloadProgress);
			*(nint*)((nint)this._iblDownloadCallback + 32 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDownloadComplete);
			*(nint*)((nint)this._iblDownloadCallback + 36 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDownloadSection);
			*(nint*)((nint)this._iblDownloadCallback + 40 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnLoadedDataDiffComplete);
		}

		private void DisposeManagedResources()
		{
			this.ReleaseUnmanagedResources();
		}

		/// <summary>
		/// Releases the native download callback object once: clears its slots, frees its GC root
		/// and deletes it. A second call does nothing.
		/// </summary>
		private unsafe void ReleaseUnmanagedResources()
		{
			if (this._iblDownloadCallback != null)
			{
				Module1.Reset(this._iblDownloadCallback);
				Module1.GcRootFree((DownloadDelegatesGcRoot*)((nint)this._iblDownloadCallback + 12 * Module1.PointerScale));
				Module1.delete(this._iblDownloadCallback);
				this._iblDownloadCallback = null;
			}
		}

		public unsafe IBLBase* GetBase()
		{
			if (this._iblDownloadCallback == null)
			{
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			// Gives the native base interface of the callback object; it throws when the callback
			// pointer is null, for example after the unmanaged resources are released.
			return Module1.GetBase(this._iblDownloadCallback);
		}

		public void Notify(CNotififier message)
		{
			this.raise_MessageEvent(message);
		}



		public event TDownloadHandler MessageEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Add and remove are synchronized on the instance, so concurrent subscriptions do
				// not lose handlers.
				this._messageEvent = (TDownloadHandler)Delegate.Combine(this._messageEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._messageEvent = (TDownloadHandler)Delegate.Remove(this._messageEvent, value);
			}
		}



		protected void raise_MessageEvent(CNotififier value0)
		{
			// A local copy is taken so that a handler removed on another thread between the check
			// and the call does not cause a null call.
			TDownloadHandler messageEvent = this._messageEvent;
			if (messageEvent != null)
			{
				messageEvent(value0);
			}
		}

		/// <summary>
		/// Every handler swallows all exceptions, so a failing subscriber or a bad string cannot
		/// unwind back into the native caller; its failure is lost without a trace.
		/// </summary>
		protected virtual void HandleOnDownloadStart()
		{
			TDownloadStart notification = null;
			try
			{
				notification = new TDownloadStart();
				this.Notify(notification);
			}
			catch (Exception)
			{
			}
		}

		protected virtual unsafe void HandleOnDownloadItem(sbyte* pszAppId, sbyte* pszName, sbyte* pszDevId, uint ulVfdRef, uint ulIndex, uint ulSubIndex)
		{
			TDownloadItem notification;
			string strDevId;
			string strName;
			string strAppId = null;
			strName = null;
			strDevId = null;
			notification = null;
			try
			{
				// Each pointer is read as a null-terminated string in the system ANSI code page; a
				// null pointer gives an empty string.
				strAppId = new string(pszAppId);
				strName = new string(pszName);
				strDevId = new string(pszDevId);
				notification = new TDownloadItem(strAppId, strName, strDevId, ulVfdRef, ulIndex, ulSubIndex);
				this.Notify(notification);
			}
			catch (Exception)
			{
			}
		}

		protected virtual unsafe void HandleOnDownloadError(sbyte* pszAppId, sbyte* pszName, sbyte* pszDevId, uint ulVfdRef, uint ulIndex, uint ulSubIndex, byte nErrorClass, byte nErrorCode, short nAddCode, sbyte* pszAddDescr, sbyte* pszErrorDescr)
		{
			TDownloadError notification;
			string strErrorDescr;
			string strAddDescr;
			string strDevId;
			string strName;
			string strAppId = null;
			strName = null;
			strDevId = null;
			strAddDescr = null;
			strErrorDescr = null;
			notification = null;
			try
			{
				// If reading any string fails, the exception is swallowed and no error
				// notification is raised, so the download error goes unreported.
				strAppId = new string(pszAppId);
				strName = new string(pszName);
				strDevId = new string(pszDevId);
				strAddDescr = new string(pszAddDescr);
				strErrorDescr = new string(pszErrorDescr);
				notification = new TDownloadError(strAppId, strName, strDevId, ulVfdRef, ulIndex, ulSubIndex, nErrorClass, nErrorCode, nAddCode, strAddDescr, strErrorDescr);
				this.Notify(notification);
			}
			catch (Exception)
			{
			}
		}

		protected virtual void HandleOnDownloadProgress(uint ulObjects, uint ulObjectCount)
		{
			TDownloadProgress notification = null;
			try
			{
				// The counts are passed on unchecked; ulObjects is not checked against
				// ulObjectCount and a count of zero is possible, so consumers computing
				// percentages have to guard the division.
				notification = new TDownloadProgress(ulObjects, ulObjectCount);
				this.Notify(notification);
			}
			catch (Exception)
			{
			}
		}

		protected virtual void HandleOnDownloadComplete(uint ulErrCount)
		{
			TDownloadComplete notification = null;
			try
			{
				notification = new TDownloadComplete(ulErrCount);
				this.Notify(notification);
			}
			catch (Exception)
			{
			}
		}

		protected virtual unsafe void HandleOnDownloadSection(sbyte* pszAppId, sbyte* pszDisplayString)
		{
			TDownloadSection notification;
			string strDisplayString;
			string strAppId = null;
			strDisplayString = null;
			notification = null;
			try
			{
				strAppId = new string(pszAppId);
				strDisplayString = new string(pszDisplayString);
				notification = new TDownloadSection(strAppId, strDisplayString);
				this.Notify(notification);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The stack's difference report (the loaded data compared with loaded data or with a file;
		/// the interface id is not needed) is read into a TDifferenceItemBuilder that the
		/// notification passes on; a null report gives an empty one.
		/// </summary>
		protected virtual unsafe void HandleOnLoadedDataDiffComplete(uint err, uint iid, IBLBase* pInterface)
		{
			TLoadedDataDiffComplete notification;
			TDifferenceItemBuilder builder = null;
			notification = null;
			try
			{
				builder = new TDifferenceItemBuilder();
				builder.Build((IBLDiffItemBase*)pInterface);
				notification = new TLoadedDataDiffComplete((TAPIError)err, builder);
				this.Notify(notification);
			}
			catch (Exception)
			{
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
			{
				// Both dispose paths release the unmanaged callback, so GetBase throws afterwards.
				this.DisposeManagedResources();
			}
			else
			{
				this.ReleaseUnmanagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private TDownloadHandler _messageEvent;
		private unsafe TIBLDownloadCallback* _iblDownloadCallback;
	}
}
