/*
 * Two byte pointers to strings held elsewhere, 4 bytes each, in an 8-byte block.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 8)]
    public struct _RPC_PROTSEQ_ENDPOINT
    {
        [FieldOffset(0)]
        public unsafe byte* RpcProtocolSequence;
        [FieldOffset(4)]
        public unsafe byte* Endpoint;
    }
}
