// Stands in for the native fieldbus stack: interface IBLPCEntry.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLPCEntry of the stand-in stack: an entry of a block's parameter cache.
    /// </summary>
    public unsafe struct IBLPCEntry
    {
        internal nint _object;

        /// <summary>
        /// Gets the size of the entry's value in bytes.
        /// </summary>
        public uint GetSize(uint* pulSize)
        {
            return StandInObject.Of<ParameterCacheEntry>(_object).GetSize(pulSize);
        }

        /// <summary>
        /// Gets the id of the parameter the entry belongs to.
        /// </summary>
        public uint GetParameterId(uint* pulParameterId)
        {
            return StandInObject.Of<ParameterCacheEntry>(_object).GetParameterId(pulParameterId);
        }

        /// <summary>
        /// Gets the number of elements of the entry's value.
        /// </summary>
        public uint GetNumberOfElements(uint* pulNumberOfElements)
        {
            return StandInObject.Of<ParameterCacheEntry>(_object).GetNumberOfElements(pulNumberOfElements);
        }

        /// <summary>
        /// Gets the type of the DD item the entry stands for.
        /// </summary>
        public uint GetItemType(int* piItemType)
        {
            return StandInObject.Of<ParameterCacheEntry>(_object).GetItemType(piItemType);
        }

        /// <summary>
        /// Gets the FF type code of the entry's value.
        /// </summary>
        public uint GetFFType(int* piFFType)
        {
            return StandInObject.Of<ParameterCacheEntry>(_object).GetFFType(piFFType);
        }

        /// <summary>
        /// Gets the entry's address (a DDSAddress); the caller releases it.
        /// </summary>
        public uint GetAddress(IBLBase** ppAddress)
        {
            return StandInObject.Of<ParameterCacheEntry>(_object).GetAddress(ppAddress);
        }

        /// <summary>
        /// Gets whether the entry is the head entry of its parameter.
        /// </summary>
        public uint IsHeadEntry(bool* pbIsHeadEntry)
        {
            return StandInObject.Of<ParameterCacheEntry>(_object).IsHeadEntry(pbIsHeadEntry);
        }
    }
}
