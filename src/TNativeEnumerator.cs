using System;
using System.Collections.Generic;

namespace RENNELIX
{
    /// <summary>
    /// Reads the items of a native enumerator that the stack passes to a callback.
    /// </summary>
    internal static class TNativeEnumerator
    {
        /// <summary>
        /// Each item of pEnum (a native object pointer), converted; an empty list for null.
        /// </summary>
        internal static unsafe List<T> ToList<T>(IBLEnumerator* pEnum, Converter<IntPtr, T> convert)
        {
            List<T> result = new List<T>();
            uint count = 0;
            if (pEnum != null && pEnum->GetCount(&count) == 0)
            {
                for (uint i = 0; i < count; i++)
                {
                    IBLBase* item = null;
                    if (pEnum->GetItem(i, &item) == 0)
                    {
                        result.Add(convert((IntPtr)item));
                    }
                }
            }
            return result;
        }
    }
}
