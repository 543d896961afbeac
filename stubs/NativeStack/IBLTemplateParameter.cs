// Stands in for the native fieldbus stack: interface IBLTemplateParameter.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLTemplateParameter of the stand-in stack.
    /// </summary>
    public struct IBLTemplateParameter
    {
    }
}
