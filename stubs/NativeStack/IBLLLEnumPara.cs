// Stands in for the native fieldbus stack: interface IBLLLEnumPara.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLLEnumPara of the stand-in stack.
    /// </summary>
    public struct IBLLLEnumPara
    {
    }
}
