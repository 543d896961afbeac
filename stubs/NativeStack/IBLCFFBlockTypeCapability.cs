// Stands in for the native fieldbus stack: interface IBLCFFBlockTypeCapability.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLCFFBlockTypeCapability of the stand-in stack.
    /// </summary>
    public struct IBLCFFBlockTypeCapability
    {
    }
}
