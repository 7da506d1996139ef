/*
 * A 32-byte record that points back to an _RTL_CRITICAL_SECTION, with a LIST_ENTRY at offset 8.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 32)]
    public struct _RTL_CRITICAL_SECTION_DEBUG
    {
        [FieldOffset(0)]
        public ushort Type;
        [FieldOffset(2)]
        public ushort CreatorBackTraceIndex;
        [FieldOffset(4)]
        public unsafe _RTL_CRITICAL_SECTION * CriticalSection;
        /// <summary>
        /// Occupies bytes 8–15, because EntryCount starts at 16.
        /// </summary>
        [FieldOffset(8)]
        public LIST_ENTRY ProcessLocksList;
        [FieldOffset(16)]
        public uint EntryCount;
        [FieldOffset(20)]
        public uint ContentionCount;
        /// <summary>
        /// Size 32 leaves bytes 28–31 unnamed after this field.
        /// </summary>
        [FieldOffset(24)]
        public uint Spare_2;
    }
}
