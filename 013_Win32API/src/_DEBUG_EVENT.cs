/*
 * Native debug-event record: a 12-byte header of event code, process id and thread id, then an
 * 84-byte union at offset 12, for 96 bytes in all. Every union member starts at offset 0 of
 * nested_u, so they all share the same bytes.
 */
using System;
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 96)]
    public struct _DEBUG_EVENT
    {
        /// <summary>
        /// Read this first to pick which member of u to read; any other member reinterprets the
        /// same bytes.
        /// </summary>
        [FieldOffset(0)]
        public uint dwDebugEventCode;
        [FieldOffset(4)]
        public uint dwProcessId;
        [FieldOffset(8)]
        public uint dwThreadId;
        [FieldOffset(12)]
        public nested_u u;
        /// <summary>
        /// The fixed size of 84 bounds the union, and each member must fit inside it.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 84)]
        public struct nested_u
        {
            [FieldOffset(0)]
            public EXCEPTION_DEBUG_INFO Exception;
            [FieldOffset(0)]
            public CREATE_THREAD_DEBUG_INFO CreateThread;
            [FieldOffset(0)]
            public CREATE_PROCESS_DEBUG_INFO CreateProcessInfo;
            [FieldOffset(0)]
            public EXIT_THREAD_DEBUG_INFO ExitThread;
            [FieldOffset(0)]
            public EXIT_PROCESS_DEBUG_INFO ExitProcess;
            [FieldOffset(0)]
            public LOAD_DLL_DEBUG_INFO LoadDll;
            [FieldOffset(0)]
            public UNLOAD_DLL_DEBUG_INFO UnloadDll;
            [FieldOffset(0)]
            public OUTPUT_DEBUG_STRING_INFO DebugString;
            [FieldOffset(0)]
            public RIP_INFO RipInfo;
        }
    }
}
