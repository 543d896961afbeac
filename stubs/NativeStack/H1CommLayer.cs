// Stands in for the native fieldbus stack: its H1 comm layer (behind IBLH1CL). It talks to no
// device: it keeps the comm layer id it was created with.

namespace RENNELIX
{
    /// <summary>
    /// The H1 comm layer of the stand-in stack. Its listeners are H1 comm layer callback objects.
    /// </summary>
    internal class H1CommLayer : StackComponent
    {
        internal H1CommLayer(byte commLayerId)
        {
            CommLayerId = commLayerId;
        }

        /// <summary>
        /// The comm layer id (the kind of H1 interface) it was created with.
        /// </summary>
        internal byte CommLayerId { get; }
    }
}
