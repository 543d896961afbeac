// Stands in for the native fieldbus stack: the FF type information object behind IBLFFTypeInfo.

namespace RENNELIX
{
    /// <summary>
    /// The stand-in stack's FF type information object. The library calls none of its members; it
    /// is only held and released.
    /// </summary>
    internal class FFTypeInfo : StandInObject
    {
    }
}
