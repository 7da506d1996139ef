using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace InstallHelper
{
    /// <summary>
    /// NTFS junction points: a folder that stands for another folder, made by setting a mount-point
    /// reparse point on an empty folder (kernel32, Windows only).
    /// </summary>
    [ComVisible(false)]
    public static class JunctionPoint
    {
        private const uint IO_REPARSE_TAG_MOUNT_POINT = 0xA0000003;
        private const int FSCTL_SET_REPARSE_POINT = 0x000900A4;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_ALL = 7;
        private const uint OPEN_EXISTING = 3;
        private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;
        private const uint FILE_FLAG_OPEN_REPARSE_POINT = 0x00200000;
        // The substitute name is a path the object manager does not interpret.
        private const string NonInterpretedPathPrefix = @"\??\";

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
            uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle hDevice, int dwIoControlCode, byte[] inBuffer, int nInBufferSize,
            IntPtr outBuffer, int nOutBufferSize, out int pBytesReturned, IntPtr lpOverlapped);

        /// <summary>
        /// Makes junctionPoint stand for targetDir. An existing folder at junctionPoint is reused
        /// only when overwrite is true.
        /// </summary>
        public static void Create(string junctionPoint, string targetDir, bool overwrite)
        {
            targetDir = Path.GetFullPath(targetDir);
            if (!Directory.Exists(targetDir))
                throw new IOException(string.Format("Target folder \"{0}\" does not exist.", targetDir));

            if (Directory.Exists(junctionPoint))
            {
                if (!overwrite)
                    throw new IOException(string.Format("\"{0}\" already exists.", junctionPoint));
            }
            else
            {
                Directory.CreateDirectory(junctionPoint);
            }

            using (SafeFileHandle handle = CreateFile(junctionPoint, GENERIC_WRITE, FILE_SHARE_ALL, IntPtr.Zero, OPEN_EXISTING,
                FILE_FLAG_BACKUP_SEMANTICS | FILE_FLAG_OPEN_REPARSE_POINT, IntPtr.Zero))
            {
                if (handle.IsInvalid)
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // REPARSE_DATA_BUFFER of a mount point: tag, data length, reserved; then offset and
                // length of the substitute name and of the (empty) print name, and the names with
                // their terminators.
                byte[] target = Encoding.Unicode.GetBytes(NonInterpretedPathPrefix + targetDir);
                using (var buffer = new MemoryStream())
                using (var writer = new BinaryWriter(buffer))
                {
                    writer.Write(IO_REPARSE_TAG_MOUNT_POINT);
                    writer.Write((ushort)(target.Length + 12));
                    writer.Write((ushort)0);
                    writer.Write((ushort)0);
                    writer.Write((ushort)target.Length);
                    writer.Write((ushort)(target.Length + 2));
                    writer.Write((ushort)0);
                    writer.Write(target);
                    writer.Write((ushort)0);
                    writer.Write((ushort)0);
                    writer.Flush();

                    byte[] data = buffer.ToArray();
                    int bytesReturned;
                    if (!DeviceIoControl(handle, FSCTL_SET_REPARSE_POINT, data, data.Length, IntPtr.Zero, 0, out bytesReturned, IntPtr.Zero))
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
        }
    }
}
