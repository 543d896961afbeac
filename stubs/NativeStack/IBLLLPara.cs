// Stands in for the native fieldbus stack: interface IBLLLPara.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLLPara of the stand-in stack.
    /// </summary>
    public struct IBLLLPara
    {
    }
}
