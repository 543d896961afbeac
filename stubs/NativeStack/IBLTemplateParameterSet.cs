// Stands in for the native fieldbus stack: interface IBLTemplateParameterSet.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLTemplateParameterSet of the stand-in stack.
    /// </summary>
    public struct IBLTemplateParameterSet
    {
    }
}
