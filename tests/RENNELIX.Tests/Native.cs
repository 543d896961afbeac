using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENNELIX.Tests
{
    /// <summary>
    /// Native memory a test hands to the library while it plays the native stack; freed on Dispose.
    /// </summary>
    internal sealed unsafe class Native : IDisposable
    {
        private readonly List<IntPtr> _blocks = new List<IntPtr>();

        /// <summary>
        /// A zero-terminated ANSI copy of value.
        /// </summary>
        public sbyte* Str(string value)
        {
            IntPtr block = Marshal.StringToHGlobalAnsi(value);
            _blocks.Add(block);
            return (sbyte*)block;
        }

        /// <summary>
        /// A copy of the bytes.
        /// </summary>
        public byte* Bytes(params byte[] value)
        {
            IntPtr block = Marshal.AllocHGlobal(Math.Max(1, value.Length));
            Marshal.Copy(value, 0, block, value.Length);
            _blocks.Add(block);
            return (byte*)block;
        }

        public void Dispose()
        {
            foreach (IntPtr block in _blocks)
            {
                Marshal.FreeHGlobal(block);
            }
            _blocks.Clear();
        }
    }
}
