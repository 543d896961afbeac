/*
 * Bridges native parameter cache callbacks to a managed event. TPCObserver builds a native
 * observer object whose four function slots point at delegates for update, revised update period,
 * unit changed and quality changed, and a GC root inside that object holds the delegates. Each
 * handler turns its native arguments into a CBlockCacheData subclass and raises Event, swallowing
 * any exception. GetBase hands the native object to a block cache as a listener, and Dispose tears
 * it down.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using a;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// Holds the four delegates together, so one GC root keeps all of them alive while native code
	/// holds their function pointers.
	/// </summary>
	internal class TPCObserverDelegates
	{
		public unsafe delegate void TQualityChangedDelegate(uint iidAddress, IBLBase* pIAddress);

		public delegate void TRevisedUpdatePeriodDelegate(uint ulRevisedUpdatePeriod);

		public unsafe delegate void TUnitChangedDelegate(uint iidValue, IBLBase* pIValue, IBLEnumerator* pEnum);

		public unsafe delegate void TUpdateDelegate(uint iidAddress, IBLBase* pIAddress);

		public TPCObserverDelegates.TUpdateDelegate Update;

		public TPCObserverDelegates.TRevisedUpdatePeriodDelegate RevisedUpdatePeriod;

		public TPCObserverDelegates.TUnitChangedDelegate UnitChanged;

		public TPCObserverDelegates.TQualityChangedDelegate QualityChanged;
	}

	/// <summary>
	/// Empty base for the event payloads. Subscribers tell the kinds apart by runtime type:
	/// TUpdate, TQualityChanged, TRevisedUpdatePeriod or TUnitChanged.
	/// </summary>
	public class CBlockCacheData
	{
	}

	public class TUpdate : CBlockCacheData
	{
		public TUpdate(TDDSAddress Address)
		{
			this._address = Address;
		}

		public TDDSAddress Address
		{
			get
			{
				return this._address;
			}
		}

		protected TDDSAddress _address;
	}

	public class TQualityChanged : CBlockCacheData
	{
		public TQualityChanged(TDDSAddress Address)
		{
			this._address = Address;
		}

		public TDDSAddress Address
		{
			get
			{
				return this._address;
			}
		}

		protected TDDSAddress _address;
	}

	public class TRevisedUpdatePeriod : CBlockCacheData
	{
		public TRevisedUpdatePeriod(uint ulRevisedUpdatePeriod)
		{
			this._ulRevisedUpdatePeriod = ulRevisedUpdatePeriod;
		}

		public uint RevisedUpdatePeriod
		{
			get
			{
				return this._ulRevisedUpdatePeriod;
			}
		}

		protected uint _ulRevisedUpdatePeriod;
	}

	public class TUnitChanged : CBlockCacheData
	{
		/// <summary>
		/// AddressList is an enumerator over the addresses rather than a collection, so one pass
		/// consumes it.
		/// </summary>
		public TUnitChanged(TPCValue Value, IEnumerator<TDDSAddress> AddressList)
		{
			this._Value = Value;
			this._AddressList = AddressList;
		}

		public TPCValue Value
		{
			get
			{
				return this._Value;
			}
		}

		public IEnumerator<TDDSAddress> AddressList
		{
			get
			{
				return this._AddressList;
			}
		}

		protected TPCValue _Value;

		protected IEnumerator<TDDSAddress> _AddressList;
	}

	public partial class TPCObserver : IDisposable
	{
		protected unsafe TPCObserverImpl* _iblTPCObserver;
		private TPCObserverHandler _eventHandler;

		/// <summary>
		/// Creates the native observer the block cache reports through: its slots call HandleUpdate,
		/// HandleRevisedUpdatePeriod, HandleUnitChanged and HandleQualityChanged, and its GC root keeps
		/// their delegates.
		/// </summary>
		public unsafe TPCObserver()
		{
			TPCObserverDelegates delegates = new TPCObserverDelegates();
			delegates.Update = new TPCObserverDelegates.TUpdateDelegate(this.HandleUpdate);
			delegates.RevisedUpdatePeriod = new TPCObserverDelegates.TRevisedUpdatePeriodDelegate(this.HandleRevisedUpdatePeriod);
			delegates.UnitChanged = new TPCObserverDelegates.TUnitChangedDelegate(this.HandleUnitChanged);
			delegates.QualityChanged = new TPCObserverDelegates.TQualityChangedDelegate(this.HandleQualityChanged);
			// Layout of the native object, with offsets scaled by Module1.PointerScale: 0 is
			// zeroed, 4 is set to 1, and 8 holds the GC root. The slots at 12, 16, 20 and 24 take
			// the Update, RevisedUpdatePeriod, UnitChanged and QualityChanged function pointers.
			this._iblTPCObserver = (TPCObserverImpl*)Module1.@new((nuint)(28 * Module1.PointerScale));
			*(nint*)this._iblTPCObserver = 0;
			*(int*)((nint)this._iblTPCObserver + 4 * Module1.PointerScale) = 1;
			// The GC root keeps the delegates object alive as long as the native observer exists;
			// without it, the function pointers stored below could outlive their delegates.
			Module1.GcRootCreate((PCObserverDelegatesGcRoot*)((nint)this._iblTPCObserver + 8 * Module1.PointerScale));
			Module1.GcRootSet((PCObserverDelegatesGcRoot*)((nint)this._iblTPCObserver + 8 * Module1.PointerScale), delegates);
			*(nint*)((nint)this._iblTPCObserver + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.Update);
			*(nint*)((nint)this._iblTPCObserver + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.RevisedUpdatePeriod);
			*(nint*)((nint)this._iblTPCObserver + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.UnitChanged);
			*(nint*)((nint)this._iblTPCObserver + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.QualityChanged);
		}
		public event TPCObserverHandler Event
		{
			// Add and remove lock on this instance, so concurrent subscriptions do not lose a
			// handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this._eventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._eventHandler -= value;
			}
		}

		[SpecialName]
		protected void raise_Event(CBlockCacheData value0)
		{
			// Copies the handler to a local first, so a remove on another thread between the null
			// check and the call cannot make it null.
			TPCObserverHandler handler = null;
			handler = this._eventHandler;
			if (handler != null)
			{
				handler(value0);
			}
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases the native block cache observer once: clears its slots, frees its GC root and
		/// deletes it. A second call does nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			// Order matters here. Reset clears the function slots before the GC root is freed, so
			// native code cannot call into delegates that are no longer kept alive, and the object
			// is deleted last.
			if (this._iblTPCObserver != null)
			{
				Module1.Reset(this._iblTPCObserver);
				Module1.GcRootFree((PCObserverDelegatesGcRoot*)((nint)this._iblTPCObserver + 8 * Module1.PointerScale));
				Module1.delete(this._iblTPCObserver);
				this._iblTPCObserver = null;
			}
		}

		/// <summary>
		/// Throws InvalidPointer once the observer has been disposed. Otherwise it returns the
		/// IBLBase view of the native object, which the block cache passes to AddListener.
		/// </summary>
		public unsafe IBLBase* GetBase()
		{
			IBLBase* result;
			result = null;
			if (this._iblTPCObserver == null)
			{
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			result = Module1.GetBase(this._iblTPCObserver);
			return result;
		}

		protected virtual void HandleRevisedUpdatePeriod(uint ulRevisedUpdatePeriod)
		{
			TRevisedUpdatePeriod tRevisedUpdatePeriod;
			tRevisedUpdatePeriod = null;
			// Any exception, including one thrown by a subscriber, is swallowed, so nothing
			// propagates back to the native caller.
			try
			{
				tRevisedUpdatePeriod = new TRevisedUpdatePeriod(ulRevisedUpdatePeriod);
				this.raise_Event(tRevisedUpdatePeriod);
			}
			catch
			{
			}
		}

		protected unsafe virtual void HandleUpdate(uint iidAddress, IBLBase* pIAddress)
		{
			TUpdate tUpdate;
			tUpdate = null;
			try
			{
				// The address is copied into a managed TDDSAddress, and a null pointer gives a
				// TUpdate whose Address is null.
				tUpdate = new TUpdate(TDDSAddress.FromNative(pIAddress));
				this.raise_Event(tUpdate);
			}
			catch
			{
			}
		}

		protected unsafe virtual void HandleQualityChanged(uint iidAddress, IBLBase* pIAddress)
		{
			TQualityChanged tQualityChanged;
			tQualityChanged = null;
			try
			{
				// Same conversion as HandleUpdate; only the payload type differs.
				tQualityChanged = new TQualityChanged(TDDSAddress.FromNative(pIAddress));
				this.raise_Event(tQualityChanged);
			}
			catch
			{
			}
		}

		/// <summary>
		/// pIValue is the new value (an IBLPCValue, borrowed: the TPCValue takes a reference of its own)
		/// and pEnum lists the addresses of the entries whose unit changed.
		/// </summary>
		protected unsafe virtual void HandleUnitChanged(uint iidValue, IBLBase* pIValue, IBLEnumerator* pEnum)
		{
			TUnitChanged tUnitChanged;
			TPCValue tPCValue;
			List<TDDSAddress> addressList;
			tUnitChanged = null;
			tPCValue = null;
			addressList = null;
			try
			{
				// AddRef comes first because the TPCValue releases one reference when disposed.
				pIValue->AddRef();
				tPCValue = new TPCValue((IBLPCValue*)pIValue);
				// Each enumerated item is turned by FromNative into a managed address and
				// collected into a list, whose enumerator goes into the payload.
				addressList = TNativeEnumerator.ToList<TDDSAddress>(pEnum, item => TDDSAddress.FromNative((IBLBase*)item));
				tUnitChanged = new TUnitChanged(tPCValue, addressList.GetEnumerator());
				this.raise_Event(tUnitChanged);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Both branches end in the same guarded release, so a second Dispose does nothing.
		/// </summary>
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
	}
}
