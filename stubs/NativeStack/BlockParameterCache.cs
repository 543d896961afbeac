// Stands in for the native fieldbus stack: the parameter cache of one block (behind
// IBLPCBlockCache). It talks to no device: it holds the block and the updating flag it was
// created with and the observers registered with it, and no values.

namespace RENNELIX
{
    /// <summary>
    /// The parameter cache of one block in the stand-in stack; it reports changes through the
    /// observers registered with it (its listeners).
    /// </summary>
    internal class BlockParameterCache : StackComponent
    {
        /// <summary>
        /// Handle of the block the cache belongs to.
        /// </summary>
        internal readonly int Block;

        /// <summary>
        /// Whether the cache updates its values itself.
        /// </summary>
        internal readonly bool UpdatingEnabled;

        internal BlockParameterCache(int block, bool updatingEnabled)
        {
            Block = block;
            UpdatingEnabled = updatingEnabled;
        }
    }
}
