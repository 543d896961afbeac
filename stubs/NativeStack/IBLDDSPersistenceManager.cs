// Stands in for the native fieldbus stack: interface IBLDDSPersistenceManager.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSPersistenceManager of the stand-in stack.
    /// </summary>
    public struct IBLDDSPersistenceManager
    {
    }
}
