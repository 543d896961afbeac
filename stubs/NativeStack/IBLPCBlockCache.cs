// Stands in for the native fieldbus stack: interface IBLPCBlockCache.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLPCBlockCache of the stand-in stack: the parameter cache of one block.
    /// </summary>
    public unsafe struct IBLPCBlockCache
    {
        internal nint _object;

        /// <summary>
        /// Registers an observer (the IBLBase* of a TPCObserverImpl) with the cache.
        /// </summary>
        public uint AddListener(IBLBase* pListener)
        {
            return StandInObject.Of<BlockParameterCache>(_object).AddListener(pListener);
        }

        /// <summary>
        /// Unregisters an observer registered with AddListener.
        /// </summary>
        public uint RemoveListener(IBLBase* pListener)
        {
            return StandInObject.Of<BlockParameterCache>(_object).RemoveListener(pListener);
        }
    }
}
