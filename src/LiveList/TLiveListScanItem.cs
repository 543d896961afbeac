/*
 * Base live-list scan result. It holds the old and new unique ids and the address that
 * TLiveListEventer.ToScanItem sets after construction, and the item type that subclasses fix in
 * their constructors. It passes invoke id 0 to its base and reports that id as not valid.
 */
using RENNELIX.Common;
using System.Runtime.InteropServices;

namespace RENNELIX.LiveList
{
    public class TLiveListScanItem : CNotififier
    {
        public TLiveListScanItem() : base(0u)
        {
            this._address = null;
            this._itemType = LiveListItemType.UnknownType;
        }

        /// <summary>
        /// The subclasses H1, HSE and link don't override this, so every scan item reports its
        /// invoke id as not valid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsInvokeIdValid()
        {
            return false;
        }

        public uint OldUniqueID
        {
            get
            {
                return this._oldUniqueId;
            }
            set
            {
                this._oldUniqueId = value;
            }
        }
        public uint NewUniqueID
        {
            get
            {
                return this._newUniqueId;
            }
            set
            {
                this._newUniqueId = value;
            }
        }
        /// <summary>
        /// False for a new item, because the constructor nulls the address, and false again
        /// whenever Address is set to null.
        /// </summary>
        public bool HasAddress
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _address != null;
            }
        }

        public TCLAddressSpec Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
            }
        }
        /// <summary>
        /// UnknownType unless a subclass sets it: H1Device, HseDevice or Link.
        /// </summary>
        public LiveListItemType ItemType
        {
            get
            {
                return this._itemType;
            }
        }

        protected uint _oldUniqueId;
        protected uint _newUniqueId;
        protected TCLAddressSpec _address;
        protected LiveListItemType _itemType;
    }
}
