/*
 * A pair of pointers, one to an exception record and one to a CONTEXT, 4 bytes apart.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct _EXCEPTION_POINTERS
    {
        [FieldOffset(0)]
        public unsafe EXCEPTION_RECORD* ExceptionRecord;
        [FieldOffset(4)]
        public unsafe CONTEXT* ContextRecord;
    }
}
