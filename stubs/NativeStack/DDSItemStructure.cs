// Stands in for the native fieldbus stack: a node of a DD item structure tree (behind
// IBLDDSItemStructure). It reads no device description: it holds the parent, children and
// specific item it was given.

using System.Collections.Generic;

namespace RENNELIX
{
    /// <summary>
    /// A node of the stand-in stack's DD item structure tree. A node holds a reference to each
    /// child and to its specific item; its parent it only points to.
    /// </summary>
    internal unsafe class DDSItemStructure : StandInObject
    {
        private readonly DDSItemStructure _parent;
        private readonly List<DDSItemStructure> _children = new List<DDSItemStructure>();
        private readonly StandInObject _specificItem;

        /// <summary>
        /// Creates a node for specificItem (may be null) under parent (null for a root). The node
        /// takes over the creator's reference to specificItem; the parent takes over the node's
        /// first reference and lists it as its last child.
        /// </summary>
        internal DDSItemStructure(DDSItemStructure parent, StandInObject specificItem)
        {
            _parent = parent;
            _specificItem = specificItem;
            if (parent != null)
            {
                parent._children.Add(this);
            }
        }

        internal uint GetChildCount(uint* pCount)
        {
            if (pCount == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *pCount = (uint)_children.Count;
            return (uint)TAPIError.Success;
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

        /// <summary>
        /// Releases the children and the specific item.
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
