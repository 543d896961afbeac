// Stands in for the native fieldbus stack: interface IBLLLAssignment2.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLLAssignment2 of the stand-in stack.
    /// </summary>
    public struct IBLLLAssignment2
    {
    }
}
