// Stands in for the native fieldbus stack: interface IBLEnumerator.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLEnumerator of the stand-in stack.
    /// </summary>
    public struct IBLEnumerator
    {
    }
}
