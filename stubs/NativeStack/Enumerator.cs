// Stands in for the native fieldbus stack: a list of native objects it hands to a callback (behind
// IBLEnumerator). It holds the items it was created with.

using System.Collections.Generic;

namespace RENNELIX
{
    /// <summary>
    /// A list of native objects. The items are borrowed: whoever made them keeps them alive while
    /// the enumerator is read.
    /// </summary>
    internal unsafe class Enumerator : StandInObject
    {
        private readonly List<nint> _items;

        internal Enumerator(params nint[] items)
        {
            _items = new List<nint>(items);
        }

        internal uint GetCount(uint* pulCount)
        {
            return Copy((uint)_items.Count, pulCount);
        }

        internal uint GetItem(uint ulIndex, IBLBase** ppItem)
        {
            if (ppItem == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            if (ulIndex >= _items.Count)
            {
                return (uint)TAPIError.InvalidArgument;
            }
            *ppItem = (IBLBase*)_items[(int)ulIndex];
            return (uint)TAPIError.Success;
        }
    }
}
