// Stands in for the native fieldbus stack: a bus parameter it hands to a bus parameter callback
// (behind IBLLLPara). It holds what it was created with.

namespace RENNELIX
{
    /// <summary>
    /// A bus parameter: its filter and either its value (wire form, a native copy that lives as
    /// long as the parameter) or an error flag with the error information (borrowed: whoever made
    /// it keeps it alive while the parameter is read).
    /// </summary>
    internal unsafe class LLPara : StandInObject
    {
        private readonly uint _filter;
        private readonly byte _error;
        private readonly IBLFFErrorInfo* _errorInfo;
        private byte* _data;
        private readonly uint _size;

        /// <summary>
        /// A parameter read or written without error, holding its value.
        /// </summary>
        internal LLPara(uint filter, byte[] value)
        {
            _filter = filter;
            _size = (uint)value.Length;
            _data = (byte*)Module1.@new((nuint)value.Length);
            for (var i = 0; i < value.Length; i++)
            {
                _data[i] = value[i];
            }
        }

        /// <summary>
        /// A parameter whose read or write failed: error flag and error information, no value.
        /// </summary>
        internal LLPara(uint filter, byte error, IBLFFErrorInfo* errorInfo)
        {
            _filter = filter;
            _error = error;
            _errorInfo = errorInfo;
        }

        internal uint GetFilter(uint* pulFilter)
        {
            return Copy(_filter, pulFilter);
        }

        internal uint GetError(byte* puchError)
        {
            return Copy(_error, puchError);
        }

        internal uint GetErrorInfo(IBLFFErrorInfo** ppErrorInfo)
        {
            if (ppErrorInfo == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppErrorInfo = _errorInfo;
            return (uint)TAPIError.Success;
        }

        internal uint GetValue(byte** ppData, uint* pulSize)
        {
            if (ppData == null || pulSize == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppData = _data;
            *pulSize = _size;
            return (uint)TAPIError.Success;
        }

        protected override void Destroy()
        {
            Module1.delete(_data);
            _data = null;
        }
    }
}
