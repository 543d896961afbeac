// Stands in for the native fieldbus stack: interface IBLLLAssignment3.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLLAssignment3 of the stand-in stack.
    /// </summary>
    public struct IBLLLAssignment3
    {
    }
}
