// Stands in for the native fieldbus stack: interface IBLDiffItemBase.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDiffItemBase of the stand-in stack: one item of a difference report
    /// (see DiffItem). Strings and the address are borrowed from the item; a child comes with one
    /// reference.
    /// </summary>
    public unsafe struct IBLDiffItemBase
    {
        internal nint _object;

        public uint GetItemType(uint* pType)
        {
            return StandInObject.Of<DiffItem>(_object).GetItemType(pType);
        }

        public uint GetChangeKind(uint* pKind)
        {
            return StandInObject.Of<DiffItem>(_object).GetChangeKind(pKind);
        }

        public uint GetChildCount(uint* pCount)
        {
            return StandInObject.Of<DiffItem>(_object).GetChildCount(pCount);
        }

        public uint GetChild(uint ulIndex, IBLDiffItemBase** ppChild)
        {
            return StandInObject.Of<DiffItem>(_object).GetChild(ulIndex, ppChild);
        }

        public uint GetApplicationId(sbyte** ppszAppId)
        {
            return StandInObject.Of<DiffItem>(_object).GetApplicationId(ppszAppId);
        }

        public uint GetUserTag(sbyte** ppszUserTag)
        {
            return StandInObject.Of<DiffItem>(_object).GetUserTag(ppszUserTag);
        }

        public uint GetName(sbyte** ppszName)
        {
            return StandInObject.Of<DiffItem>(_object).GetName(ppszName);
        }

        public uint GetAddress(IBLBase** ppAddress)
        {
            return StandInObject.Of<DiffItem>(_object).GetAddress(ppAddress);
        }

        public uint GetDeviceIdentification(uint* pManufacId, ushort* pDevType, byte* pDevRev, byte* pDDRev)
        {
            return StandInObject.Of<DiffItem>(_object).GetDeviceIdentification(pManufacId, pDevType, pDevRev, pDDRev);
        }

        public uint GetParameterIndex(uint* pIndex, uint* pSubIndex, byte* pIndexRelative, byte* pStructured)
        {
            return StandInObject.Of<DiffItem>(_object).GetParameterIndex(pIndex, pSubIndex, pIndexRelative, pStructured);
        }

        public uint GetBlock(IBLDiffBlock** ppBlock)
        {
            return StandInObject.Of<DiffItem>(_object).GetBlock(ppBlock);
        }
    }
}
