/*
 * Wraps a single pointer to an OLESTREAMVTBL in a 4-byte block.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 4)]
    public struct _OLESTREAM
    {
        [FieldOffset(0)]
        public unsafe OLESTREAMVTBL * lpstbl;
    }
}
