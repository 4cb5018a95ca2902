/*
 * Reads a physical disk's serial number on Windows. It opens \\.\PhysicalDriveN and issues a
 * storage property query through DeviceIoControl. The serial is located by an offset inside the
 * returned descriptor bytes and read as a zero-terminated ASCII string. A failure to open or to
 * query returns null.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace BRIRITOR.Common.Device
{
    /// <summary>
    /// 通过设备驱动（IOCTL_STORAGE_QUERY_PROPERTY）读取物理硬盘信息。
    /// </summary>
    internal static class ATAPIDevice
    {
        private const uint IOCTL_STORAGE_QUERY_PROPERTY = 0x2D1400;
        private const uint FILE_SHARE_READ_WRITE = 3;
        private const uint OPEN_EXISTING = 3;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle device, uint code, byte[] inBuffer, int inSize, byte[] outBuffer, int outSize, out int returned, IntPtr overlapped);

        /// <summary>
        /// 读取第 driveIndex 个物理硬盘的信息，硬盘不存在时返回空。
        /// </summary>
        public static MHardDisk GetHardDiskInfo(byte driveIndex)
        {
            // Access 0 opens the device without read or write rights. The using block closes the
            // handle on every return path.
            using (SafeFileHandle handle = CreateFile(@"\\.\PhysicalDrive" + driveIndex, 0, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero))
            {
                if (handle.IsInvalid) return null;
                // STORAGE_PROPERTY_QUERY: PropertyId = StorageDeviceProperty(0), QueryType = PropertyStandardQuery(0).
                byte[] query = new byte[12];
                // The descriptor and its trailing strings must fit in these 1024 bytes, and the
                // serial offset is later checked against this length.
                byte[] buffer = new byte[1024];
                int returned;
                if (!DeviceIoControl(handle, IOCTL_STORAGE_QUERY_PROPERTY, query, query.Length, buffer, buffer.Length, out returned, IntPtr.Zero))
                    return null;
                // STORAGE_DEVICE_DESCRIPTOR.SerialNumberOffset is at byte 24.
                int offset = BitConverter.ToInt32(buffer, 24);
                MHardDisk result = new MHardDisk();
                result.SerialNumber = ReadAnsiString(buffer, offset).Trim();
                return result;
            }
        }

        private static string ReadAnsiString(byte[] buffer, int offset)
        {
            // A zero offset, or one that falls outside the buffer, gives an empty string.
            if (offset <= 0 || offset >= buffer.Length) return string.Empty;
            int end = Array.IndexOf(buffer, (byte)0, offset);
            // With no terminating zero, the string runs to the end of the buffer.
            if (end < 0) end = buffer.Length;
            return Encoding.ASCII.GetString(buffer, offset, end - offset);
        }
    }
}
