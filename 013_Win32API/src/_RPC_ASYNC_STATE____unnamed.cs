/*
 * A standalone copy of the 16-byte union _RPC_ASYNC_STATE.nested_u, with its own nested APC, HWND
 * and IOC types. Although the layouts match, these nested types are distinct from those in
 * _RPC_ASYNC_STATE in C#, so moving a value between them needs a field-by-field copy or a pointer
 * cast.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 16)]
    public struct _RPC_ASYNC_STATE____unnamed
    {
        [FieldOffset(0)]
        public _RPC_ASYNC_STATE____unnamed.nested_APC APC;
        [FieldOffset(0)]
        public _RPC_ASYNC_STATE____unnamed.nested_IOC IOC;
        [FieldOffset(0)]
        public _RPC_ASYNC_STATE____unnamed.nested_HWND HWND;
        /// <summary>
        /// Shares bytes 0–3 with NotificationRoutine and with the first field of each nested view.
        /// </summary>
        [FieldOffset(0)]
        public unsafe void* hEvent;
        [FieldOffset(0)]
        public unsafe void* NotificationRoutine;

        [StructLayout(LayoutKind.Explicit, Size  = 8)]
        public struct nested_APC
        {
            [FieldOffset(0)]
            public unsafe void* NotificationRoutine;
            [FieldOffset(4)]
            public unsafe void* hThread;
        }

        [StructLayout(LayoutKind.Explicit, Size  = 8)]
        public struct nested_HWND
        {
            [FieldOffset(0)]
            public unsafe HWND__ * hWnd;
            [FieldOffset(4)]
            public uint Msg;
        }

        [StructLayout(LayoutKind.Explicit, Size  = 16)]
        public struct nested_IOC
        {
            [FieldOffset(0)]
            public unsafe void* hIOPort;
            [FieldOffset(4)]
            public uint dwNumberOfBytesTransferred;
            [FieldOffset(8)]
            public uint dwCompletionKey;
            [FieldOffset(12)]
            public unsafe _OVERLAPPED * lpOverlapped;
        }
    }
}
