// Stands in for the native fieldbus stack: interface IBLEnvironment.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLEnvironment of the stand-in stack.
    /// </summary>
    public struct IBLEnvironment
    {
    }
}
