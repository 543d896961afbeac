// Stands in for the native fieldbus stack: interface IBLRecordEnumerator.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLRecordEnumerator of the stand-in stack.
    /// </summary>
    public struct IBLRecordEnumerator
    {
    }
}
