// Stands in for the native fieldbus stack: the block query of a device description (behind
// IBLDDSBlockQuery2). It reads no device description and talks to no device: it hands out an
// empty parameter cache for the block asked for.

namespace RENNELIX
{
    /// <summary>
    /// The block query of the stand-in stack.
    /// </summary>
    internal unsafe class DDSBlockQuery : StandInObject
    {
        internal uint GetParameterCache(int hBlock, bool updatingEnabled, IBLPCBlockCache** ppBlockCache)
        {
            if (ppBlockCache == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppBlockCache = new BlockParameterCache(hBlock, updatingEnabled).Interface<IBLPCBlockCache>();
            return (uint)TAPIError.Success;
        }
    }
}
