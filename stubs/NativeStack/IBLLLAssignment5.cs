// Stands in for the native fieldbus stack: interface IBLLLAssignment5.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLLAssignment5 of the stand-in stack.
    /// </summary>
    public struct IBLLLAssignment5
    {
    }
}
