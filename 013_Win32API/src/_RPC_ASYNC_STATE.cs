/*
 * A fixed 68-byte state block: header words, three opaque pointers, two enum fields at 28 and 32,
 * then a 16-byte union u at 36 and a trailing reserved area. The union lets the same 16 bytes be
 * read as an APC pair, a handle-and-message pair, a four-field IOC record that points to an
 * _OVERLAPPED, or a lone pointer. Writing through one view overwrites the bytes the other views
 * read.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 68)]
    public struct _RPC_ASYNC_STATE
    {
        [FieldOffset(0)]
        public uint Size;
        [FieldOffset(4)]
        public uint Signature;
        [FieldOffset(8)]
        public int Lock;
        [FieldOffset(12)]
        public uint Flags;
        [FieldOffset(16)]
        public unsafe void* StubInfo;
        [FieldOffset(20)]
        public unsafe void* UserInfo;
        [FieldOffset(24)]
        public unsafe void* RuntimeInfo;
        [FieldOffset(28)]
        public RPC_ASYNC_EVENT Event;
        [FieldOffset(32)]
        public RPC_NOTIFICATION_TYPES NotificationType;
        /// <summary>
        /// 36 + 16 = 52, which is where Reserved_4 begins, so growing nested_u would make it
        /// overlap that field.
        /// </summary>
        [FieldOffset(36)]
        public _RPC_ASYNC_STATE.nested_u u;
        /// <summary>
        /// Size 68 leaves bytes 52–67 from here, but only the first 4 are reachable by this name.
        /// </summary>
        [FieldOffset(52)]
        public int Reserved_4;

        [StructLayout(LayoutKind.Explicit, Size  = 16)]
        public struct nested_u
        {
            [FieldOffset(0)]
            public _RPC_ASYNC_STATE.nested_u.nested_APC APC;
            [FieldOffset(0)]
            public _RPC_ASYNC_STATE.nested_u.nested_IOC IOC;
            [FieldOffset(0)]
            public _RPC_ASYNC_STATE.nested_u.nested_HWND HWND;
            /// <summary>
            /// hEvent, NotificationRoutine, APC.NotificationRoutine, HWND.hWnd and IOC.hIOPort all
            /// read the same first 4 bytes.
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

            /// <summary>
            /// At 16 bytes this is the largest view and sets the union's size; the 8-byte views
            /// leave bytes 8–15 untouched.
            /// </summary>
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
}
