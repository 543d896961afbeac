// Stands in for the native fieldbus stack: its HSE comm layer (behind IBLCommLayer4). It talks to no
// device: it keeps the comm layer id and the HSE properties it was created with and the handle it
// gave the comm layer.

using System.Runtime.InteropServices;
using System.Threading;

namespace RENNELIX
{
    /// <summary>
    /// The HSE comm layer of the stand-in stack. Its listeners are comm layer callback objects.
    /// </summary>
    internal unsafe class HseCommLayer : StackComponent
    {
        private static int _lastHandle;

        /// <summary>
        /// Keeps the comm layer id and the values of the HSE properties, read through their
        /// getters (the object itself is not kept), and gives the comm layer the next handle
        /// (1, 2, ... in creation order).
        /// </summary>
        internal HseCommLayer(byte commLayerId, HseProperties* properties)
        {
            CommLayerId = commLayerId;
            uint value;
            Module1.GetMaxDataSize(properties, &value);
            MaxDataSize = value;
            Module1.GetMaxBuffers(properties, &value);
            MaxBuffers = value;
            Module1.GetMaxSessions(properties, &value);
            MaxSessions = value;
            Module1.GetMaxVcr(properties, &value);
            MaxVcr = value;
            sbyte* address = stackalloc sbyte[256];
            Module1.GetLocalIpAddress1(properties, address);
            LocalIpAddress1 = Marshal.PtrToStringAnsi((nint)address);
            Module1.GetLocalIpAddress2(properties, address);
            LocalIpAddress2 = Marshal.PtrToStringAnsi((nint)address);
            ushort closeTime;
            Module1.GetInactiveCloseTime(properties, &closeTime);
            InactiveCloseTime = closeTime;
            Module1.GetTransmitDelayTime(properties, &value);
            TransmitDelayTime = value;
            Module1.GetMaxMessageLength(properties, &value);
            MaxMessageLength = value;
            Module1.GetServiceTimeout(properties, &value);
            ServiceTimeout = value;
            Handle = (uint)Interlocked.Increment(ref _lastHandle);
        }

        internal byte CommLayerId { get; }
        internal uint MaxDataSize { get; }
        internal uint MaxBuffers { get; }
        internal uint MaxSessions { get; }
        internal uint MaxVcr { get; }
        internal string LocalIpAddress1 { get; }
        internal string LocalIpAddress2 { get; }
        internal ushort InactiveCloseTime { get; }
        internal uint TransmitDelayTime { get; }
        internal uint MaxMessageLength { get; }
        internal uint ServiceTimeout { get; }

        /// <summary>
        /// The handle the stack gave the comm layer.
        /// </summary>
        internal uint Handle { get; }

        /// <summary>
        /// Writes the comm layer's handle to *phCLHandle. Returns InvalidPointer for a null
        /// phCLHandle, else Success.
        /// </summary>
        internal uint GetHandle(uint* phCLHandle)
        {
            return Copy(Handle, phCLHandle);
        }
    }
}
