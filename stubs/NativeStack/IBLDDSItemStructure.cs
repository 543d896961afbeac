// Stands in for the native fieldbus stack: interface IBLDDSItemStructure.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSItemStructure of the stand-in stack: a node of a DD item structure
    /// tree. Pointers handed out carry a reference the caller releases.
    /// </summary>
    public unsafe struct IBLDDSItemStructure
    {
        internal nint _object;

        /// <summary>
        /// Gets the number of child nodes.
        /// </summary>
        public uint GetChildCount(uint* pCount)
        {
            return StandInObject.Of<DDSItemStructure>(_object).GetChildCount(pCount);
        }

        /// <summary>
        /// Gets the child node at index (from 0).
        /// </summary>
        public uint GetChild(uint index, IBLDDSItemStructure** ppChild)
        {
            return StandInObject.Of<DDSItemStructure>(_object).GetChild(index, ppChild);
        }

        /// <summary>
        /// Gets the parent node; null for a root.
        /// </summary>
        public uint GetParent(IBLDDSItemStructure** ppParent)
        {
            return StandInObject.Of<DDSItemStructure>(_object).GetParent(ppParent);
        }

        /// <summary>
        /// Gets the DD item this node stands for; null when it has none.
        /// </summary>
        public uint GetSpecificItem(IBLDDSItem** ppItem)
        {
            return StandInObject.Of<DDSItemStructure>(_object).GetSpecificItem(ppItem);
        }

        /// <summary>
        /// Gets the DD item type of this node (an E_DD_N_ITEM_TYPE code).
        /// </summary>
        public uint GetItemType(int* pItemType)
        {
            return StandInObject.Of<DDSItemStructure>(_object).GetItemType(pItemType);
        }

        /// <summary>
        /// Gets the handle of the block this node belongs to.
        /// </summary>
        public uint GetBlockHandle(int* pBlockHandle)
        {
            return StandInObject.Of<DDSItemStructure>(_object).GetBlockHandle(pBlockHandle);
        }

        /// <summary>
        /// Gets the address of this node (a DDSAddress, with a reference the caller releases);
        /// null when it has none.
        /// </summary>
        public uint GetAddress(IBLBase** ppAddress)
        {
            return StandInObject.Of<DDSItemStructure>(_object).GetAddress(ppAddress);
        }
    }
}
