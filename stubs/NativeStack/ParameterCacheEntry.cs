// Stands in for the native fieldbus stack: an entry of a block's parameter cache (behind
// IBLPCEntry). It talks to no device: it holds the values it was created with.

namespace RENNELIX
{
    /// <summary>
    /// An entry of the stand-in stack's parameter cache. It holds one reference to its address (a
    /// DDSAddress), released with the entry.
    /// </summary>
    internal unsafe class ParameterCacheEntry : StandInObject
    {
        private readonly uint _size;
        private readonly uint _parameterId;
        private readonly uint _numberOfElements;
        private readonly int _itemType;
        private readonly int _ffType;
        private DDSAddress* _address;
        private readonly bool _isHeadEntry;

        /// <summary>
        /// Takes over the creator's reference to address.
        /// </summary>
        internal ParameterCacheEntry(uint size, uint parameterId, uint numberOfElements, int itemType, int ffType, DDSAddress* address, bool isHeadEntry)
        {
            _size = size;
            _parameterId = parameterId;
            _numberOfElements = numberOfElements;
            _itemType = itemType;
            _ffType = ffType;
            _address = address;
            _isHeadEntry = isHeadEntry;
        }

        internal uint GetSize(uint* pulSize)
        {
            return Copy(_size, pulSize);
        }

        internal uint GetParameterId(uint* pulParameterId)
        {
            return Copy(_parameterId, pulParameterId);
        }

        internal uint GetNumberOfElements(uint* pulNumberOfElements)
        {
            return Copy(_numberOfElements, pulNumberOfElements);
        }

        internal uint GetItemType(int* piItemType)
        {
            return Copy(_itemType, piItemType);
        }

        internal uint GetFFType(int* piFFType)
        {
            return Copy(_ffType, piFFType);
        }

        internal uint GetAddress(IBLBase** ppAddress)
        {
            if (ppAddress == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            Module1.AddRef(_address);
            *ppAddress = (IBLBase*)_address;
            return (uint)TAPIError.Success;
        }

        internal uint IsHeadEntry(bool* pbIsHeadEntry)
        {
            return Copy(_isHeadEntry, pbIsHeadEntry);
        }

        protected override void Destroy()
        {
            Module1.Release(_address);
            _address = null;
        }
    }
}
