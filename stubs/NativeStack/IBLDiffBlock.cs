// Stands in for the native fieldbus stack: interface IBLDiffBlock.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDiffBlock of the stand-in stack: a block item of a difference report
    /// (see DiffItem). The tag is borrowed from the item.
    /// </summary>
    public unsafe struct IBLDiffBlock
    {
        internal nint _object;

        public uint GetBlockInfo(uint* pIndex, ushort* pProfile, ushort* pProfileRevision, sbyte** ppszTag)
        {
            return StandInObject.Of<DiffItem>(_object).GetBlockInfo(pIndex, pProfile, pProfileRevision, ppszTag);
        }
    }
}
