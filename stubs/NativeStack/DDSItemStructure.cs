// Stands in for the native fieldbus stack: a node of a DD item structure tree (behind
// IBLDDSItemStructure). It reads no device description: it holds the parent, children, specific
// item, item type, block handle and address it was given.

using System.Collections.Generic;
using RENNELIX.LibraryManager;

namespace RENNELIX
{
    /// <summary>
    /// A node of the stand-in stack's DD item structure tree. A node holds a reference to each
    /// child, to its specific item and to its address; its parent it only points to.
    /// </summary>
    internal unsafe class DDSItemStructure : StandInObject
    {
        private readonly DDSItemStructure _parent;
        private readonly List<DDSItemStructure> _children = new List<DDSItemStructure>();
        private readonly StandInObject _specificItem;
        private readonly E_DD_N_ITEM_TYPE _itemType;
        private readonly int _blockHandle;
        private DDSAddress* _address;

        /// <summary>
        /// Creates a node without an address, as the overload below.
        /// </summary>
        internal DDSItemStructure(DDSItemStructure parent, StandInObject specificItem, E_DD_N_ITEM_TYPE itemType, int blockHandle)
            : this(parent, specificItem, itemType, blockHandle, null)
        {
        }

        /// <summary>
        /// Creates a node of itemType in block blockHandle at address (may be null) for
        /// specificItem (may be null) under parent (null for a root). The node takes over the
        /// creator's references to specificItem and address; the parent takes over the node's
        /// first reference and lists it as its last child.
        /// </summary>
        internal DDSItemStructure(DDSItemStructure parent, StandInObject specificItem, E_DD_N_ITEM_TYPE itemType, int blockHandle, DDSAddress* address)
        {
            _parent = parent;
            _specificItem = specificItem;
            _itemType = itemType;
            _blockHandle = blockHandle;
            _address = address;
            if (parent != null)
            {
                parent._children.Add(this);
            }
        }

        internal uint GetChildCount(uint* pCount)
        {
            return Copy((uint)_children.Count, pCount);
        }

        internal uint GetChild(uint index, IBLDDSItemStructure** ppChild)
        {
            if (ppChild == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            if (index >= (uint)_children.Count)
            {
                return (uint)TAPIError.InvalidArgument;
            }
            *ppChild = Handed(_children[(int)index]);
            return (uint)TAPIError.Success;
        }

        internal uint GetParent(IBLDDSItemStructure** ppParent)
        {
            if (ppParent == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppParent = _parent == null ? null : Handed(_parent);
            return (uint)TAPIError.Success;
        }

        internal uint GetSpecificItem(IBLDDSItem** ppItem)
        {
            if (ppItem == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppItem = null;
            if (_specificItem != null)
            {
                _specificItem.AddRef();
                *ppItem = _specificItem.Interface<IBLDDSItem>();
            }
            return (uint)TAPIError.Success;
        }

        internal uint GetItemType(int* pItemType)
        {
            return Copy((int)_itemType, pItemType);
        }

        internal uint GetBlockHandle(int* pBlockHandle)
        {
            return Copy(_blockHandle, pBlockHandle);
        }

        internal uint GetAddress(IBLBase** ppAddress)
        {
            if (ppAddress == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppAddress = null;
            if (_address != null)
            {
                Module1.AddRef(_address);
                *ppAddress = (IBLBase*)_address;
            }
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Releases the children, the specific item and the address.
        /// </summary>
        protected override void Destroy()
        {
            foreach (DDSItemStructure child in _children)
            {
                child.Release();
            }
            _children.Clear();
            if (_specificItem != null)
            {
                _specificItem.Release();
            }
            if (_address != null)
            {
                Module1.Release(_address);
                _address = null;
            }
        }

        /// <summary>
        /// A node's interface with one more reference, for the caller to release.
        /// </summary>
        private static IBLDDSItemStructure* Handed(DDSItemStructure node)
        {
            node.AddRef();
            return node.Interface<IBLDDSItemStructure>();
        }
    }
}
