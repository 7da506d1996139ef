/*
 * Result record with a size, an error code and flags, then two pointer-to-pointer slots, each
 * followed by an index word.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    public struct _CTL_VERIFY_USAGE_STATUS
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwError;
        [FieldOffset(8)]
        public uint dwFlags;
        /// <summary>
        /// The double pointer lets the callee write a context pointer back through it.
        /// </summary>
        [FieldOffset(12)]
        public unsafe CTL_CONTEXT** ppCtl;
        [FieldOffset(16)]
        public uint dwCtlEntryIndex;
        [FieldOffset(20)]
        public unsafe CERT_CONTEXT** ppSigner;
        [FieldOffset(24)]
        public uint dwSignerIndex;
    }
}
