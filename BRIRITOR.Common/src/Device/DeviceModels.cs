/*
 * Data types for device queries: drive kinds whose values follow Win32_LogicalDisk.DriveType plus
 * Error for a failed read, a PnP service name, and plain records for logical disks, PnP devices
 * and a hard-disk serial. PnPEntityInfo.PropertyName holds WMI property names matching most of its
 * fields.
 */
using System;

namespace BRIRITOR.Common.Device
{
    /// <summary>
    /// 驱动器类型（Win32_LogicalDisk.DriveType 的值）。
    /// </summary>
    public enum DriveTypes
    {
        /// <summary>
        /// 读取失败。
        /// </summary>
        Error = -1,
        Unknown = 0,
        NoRootDirectory = 1,
        Removable = 2,
        LocalDisk = 3,
        Network = 4,
        CompactDisc = 5,
        RamDisk = 6
    }

    /// <summary>
    /// 即插即用设备的服务名（Win32_PnPEntity.Service）。
    /// </summary>
    public enum DeviceTypes
    {
        /// <summary>
        /// USB 存储设备。
        /// </summary>
        USBSTOR
    }

    /// <summary>
    /// 磁盘信息。
    /// </summary>
    public class MDiskInfo
    {
        public string Name { get; set; }
        public string VolumeName { get; set; }
        public DriveTypes DriveType { get; set; }
        /// <summary>
        /// Size and free space are held as text, so callers must parse them before doing
        /// arithmetic.
        /// </summary>
        public string Size { get; set; }
        public string FreeSpace { get; set; }
    }

    /// <summary>
    /// 即插即用设备信息。
    /// </summary>
    public class PnPEntityInfo
    {
        /// <summary>
        /// Win32_PnPEntity 的属性名。
        /// </summary>
        public static class PropertyName
        {
            public const string PNPDeviceID = "PNPDeviceID";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string Service = "Service";
            public const string Status = "Status";
            /// <summary>
            /// The constant is named ClassGUID but holds the WMI spelling ClassGuid. It matches the
            /// Guid-typed ClassGuid property.
            /// </summary>
            public const string ClassGUID = "ClassGuid";
        }

        public string PNPDeviceID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Service { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// VendorID and ProductID have no entry in PropertyName, and both are unsigned 16-bit
        /// values.
        /// </summary>
        public ushort VendorID { get; set; }
        public ushort ProductID { get; set; }
        public Guid ClassGuid { get; set; }
    }

    /// <summary>
    /// 硬盘信息。
    /// </summary>
    public class MHardDisk
    {
        public string SerialNumber { get; set; }
    }
}
