/*
 * Bridges native live-list callbacks to managed subscribers. The constructor allocates a native
 * observer whose three slots call back into this class, and GetBase hands out its IBLBase pointer
 * for registration. A live-list change is converted entry by entry into scan items, and a
 * completed or failed unpoll-range update becomes a single TUpdateLinkPollRangeResponse. Both
 * kinds reach subscribers as a List<CNotififier> through LiveListChangedEvent. Every handler
 * swallows exceptions, so none reaches native code. Disposing drops this object's reference to the
 * observer, and after that GetBase throws InvalidPointer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using RENNELIX.Common;
using a;

namespace RENNELIX.LiveList
{
    public partial class TLiveListEventer : IDisposable
    {
        /// <summary>
        /// Creates the native live list observer that the stack reports through, holding this
        /// notifier's reference: its slots call the Handle methods, and its GC root keeps their
        /// delegates.
        /// </summary>
        public unsafe TLiveListEventer()
        {
            // The delegates bind this instance's virtual Handle methods, so native callbacks reach
            // a subclass's overrides.
            TLiveListDelegates delegates = new TLiveListDelegates();
            delegates.OnLiveListChanged = new TLiveListDelegates.TOnLivelistChangedDelegate(HandleOnLiveListChanged);
            delegates.OnUpdateLinkUnpollRangeComplete = new TLiveListDelegates.TOnUpdateLinkUnpollRangeCompleteDelegate(HandleOnUpdateLinkUnpollRangeComplete);
            delegates.OnUpdateLinkUnpollRangeError = new TLiveListDelegates.TOnUpdateLinkUnpollRangeErrorDelegate(HandleOnUpdateLinkUnpollRangeError);
            // The block size and all offsets below are multiples of Module1.PointerScale. The two
            // leading pointer-sized fields start as 0.
            _observer = (TLiveListObserver*)Module1.@new((nuint)(28 * Module1.PointerScale));
            *(nint*)_observer = 0;
            *(nint*)((nint)_observer + 4 * Module1.PointerScale) = 0;
            *(int*)((nint)_observer + 8 * Module1.PointerScale) = 1;
            // GetFunctionPointerForDelegate does not keep a delegate alive, so the root is created
            // and set before any slot gets a function pointer.
            Module1.GcRootCreate((LiveListDelegatesGcRoot*)((nint)_observer + 12 * Module1.PointerScale));
            Module1.GcRootSet((LiveListDelegatesGcRoot*)((nint)_observer + 12 * Module1.PointerScale), delegates);
            *(nint*)((nint)_observer + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnLiveListChanged);
            *(nint*)((nint)_observer + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnUpdateLinkUnpollRangeComplete);
            *(nint*)((nint)_observer + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnUpdateLinkUnpollRangeError);
        }

        public unsafe IBLBase* GetBase()
        {
            if (_observer == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }

            // Throws InvalidPointer after ReleaseUnmanaged has nulled _observer. Otherwise
            // Module1.GetBase returns the pointer that is registered as a listener.
            return Module1.GetBase(_observer);
        }

        /// <summary>
        /// Called from native code: each live-list entry of the enumerator becomes its scan item
        /// (H1 device, HSE device or link), delivered together as one list.
        /// </summary>
        protected unsafe virtual void HandleOnLiveListChanged(IBLEnumerator* pEnum)
        {
            List<CNotififier> list = null;

            try
            {
                // ToList calls ToScanItem for each enumerator element, passed as an IntPtr. If any
                // conversion throws, the catch below drops the whole batch and no event is raised.
                list = TNativeEnumerator.ToList<CNotififier>(pEnum, new Converter<IntPtr, CNotififier>(ToScanItem));
                this.Notify(list);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads one live-list entry: its type chooses the scan item, which gets the entry's
        /// unique ids and address; an entry of another type gives a plain TLiveListScanItem.
        /// </summary>
        private static unsafe CNotififier ToScanItem(IntPtr pItem)
        {
            // pItem is cast straight to an IBLLiveListEntry pointer. Each value read below starts
            // at 0 and stays 0 if its getter writes nothing.
            IBLLiveListEntry* entry = (IBLLiveListEntry*)pItem;
            TLiveListScanItem item = null;
            uint itemType = 0;
            entry->GetItemType(&itemType);
            // For example, a Link entry with link number 7 gives TLiveListScanLinkItem(7) with
            // ItemType Link. An unrecognised type gives a base item whose ItemType stays
            // UnknownType.
            switch ((LiveListItemType)itemType)
            {
                case LiveListItemType.H1Device:
                    item = new TLiveListScanH1Item();
                    break;
                case LiveListItemType.HseDevice:
                    byte isHseFieldDevice = 0;
                    byte isLinkingDevice = 0;
                    byte isSecondary = 0;
                    ushort deviceIndex = 0;
                    uint hseRepeatTime = 0;
                    entry->GetHseDeviceInfo(&isHseFieldDevice, &isLinkingDevice, &isSecondary, &deviceIndex, &hseRepeatTime);
                    // Each native byte flag becomes true for any non-zero value: 1 and 255 both
                    // give true, and only 0 gives false.
                    item = new TLiveListScanHseItem(isHseFieldDevice != 0, isLinkingDevice != 0, isSecondary != 0, deviceIndex, hseRepeatTime);
                    break;
                case LiveListItemType.Link:
                    uint linkNumber = 0;
                    entry->GetLinkNumber(&linkNumber);
                    item = new TLiveListScanLinkItem(linkNumber);
                    break;
                default:
                    item = new TLiveListScanItem();
                    break;
            }
            // The unique ids and the address are read for every entry type, after the
            // type-specific item is built.
            uint oldUniqueId = 0;
            uint newUniqueId = 0;
            entry->GetUniqueIds(&oldUniqueId, &newUniqueId);
            item.OldUniqueID = oldUniqueId;
            item.NewUniqueID = newUniqueId;
            IBLBase* address = null;
            entry->GetAddress(&address);
            // The item's HasAddress then reports whether FromNative returned a non-null spec.
            item.Address = TCLAddressSpec.FromNative(address);
            return item;
        }

        protected virtual void HandleOnUpdateLinkUnpollRangeComplete(uint ulInvokeID)
        {
            TUpdateLinkPollRangeResponse response = null;

            try
            {
                response = null;
                response = new TUpdateLinkPollRangeResponse(ulInvokeID);
                // Goes out as a one-element list through the Notify overload below. HasError is
                // false because no error is passed.
                this.Notify(response);
            }
            catch (Exception)
            {
            }
        }

        protected unsafe virtual void HandleOnUpdateLinkUnpollRangeError(uint ulInvokeID, IBLFFErrorInfo* pErrorInfo)
        {
            TErrorInfo errorInfo = null;
            TUpdateLinkPollRangeResponse response = null;

            try
            {
                errorInfo = new TErrorInfo(pErrorInfo);
                // Only the error's class, code, additional code and description are carried over
                // from TErrorInfo, and the response's HasError is then true. If TErrorInfo throws,
                // nothing is raised.
                response = new TUpdateLinkPollRangeResponse(ulInvokeID, new TErrorResponse(errorInfo.ErrorClass, errorInfo.ErrorCode, errorInfo.AdditionalCode, errorInfo.AdditionalDescription));
                this.Notify(response);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wraps the single response in a new list, so responses and live-list changes share one
        /// event signature.
        /// </summary>
        protected void Notify(TUpdateLinkPollRangeResponse response)
        {
            List<CNotififier> list = new List<CNotififier>();
            list.Add(response);
            raise_LiveListChangedEvent(list);
        }

        protected void Notify(List<CNotififier> list)
        {
            raise_LiveListChangedEvent(list);
        }

        public event TLiveListEventHandler LiveListChangedEvent
        {
            // Synchronized add and remove both lock this instance, so concurrent subscriptions
            // cannot lose each other's Delegate.Combine result.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { this._liveListChangedEvent = (TLiveListEventHandler)Delegate.Combine(this._liveListChangedEvent, value); }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { this._liveListChangedEvent = (TLiveListEventHandler)Delegate.Remove(this._liveListChangedEvent, value); }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_LiveListChangedEvent(List<CNotififier> value0)
        {
            // Copying the handler to a local means that a remove which empties the list after the
            // null check cannot make Invoke run on null.
            TLiveListEventHandler temp = _liveListChangedEvent;
            if (temp != null) temp.Invoke(value0);
        }

        /// <summary>
        /// Both branches do the same work, since DisposeManaged only calls ReleaseUnmanaged. The
        /// subscriber list is left in place.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        private void DisposeManaged()
        {
            ReleaseUnmanaged();
        }

        /// <summary>
        /// Drops this notifier's reference to the native observer once; the last reference clears
        /// its slots, frees its GC root and deletes it. A second call does nothing.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            if (_observer != null)
            {
                Module1.Release(_observer);
                _observer = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private TLiveListEventHandler _liveListChangedEvent;
        private unsafe TLiveListObserver* _observer;
    }
}
