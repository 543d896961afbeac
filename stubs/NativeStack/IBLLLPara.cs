// Stands in for the native fieldbus stack: interface IBLLLPara.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLLPara of the stand-in stack: one bus parameter as a read or write
    /// result (filter, error flag, error information, value in wire form).
    /// </summary>
    public unsafe struct IBLLLPara
    {
        internal nint _object;

        public uint GetFilter(uint* pulFilter)
        {
            return StandInObject.Of<LLPara>(_object).GetFilter(pulFilter);
        }

        public uint GetError(byte* puchError)
        {
            return StandInObject.Of<LLPara>(_object).GetError(puchError);
        }

        public uint GetErrorInfo(IBLFFErrorInfo** ppErrorInfo)
        {
            return StandInObject.Of<LLPara>(_object).GetErrorInfo(ppErrorInfo);
        }

        public uint GetValue(byte** ppData, uint* pulSize)
        {
            return StandInObject.Of<LLPara>(_object).GetValue(ppData, pulSize);
        }
    }
}
