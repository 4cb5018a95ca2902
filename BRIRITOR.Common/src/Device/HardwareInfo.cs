/*
 * Collects hardware identifiers and disk details on Windows, mostly through WMI queries, and hands
 * them out through one lazily created shared instance. Hard disk IDs come from a chain of sources:
 * the ATAPI reader first, then the Win32_DiskDrive serial numbers, then one drive's serial alone.
 * Logical disk details pass through ReadDiskInfo, which turns raw WMI properties into an MDiskInfo
 * and uses GetSizeUseUnit to render byte counts as text. The USB lookups cut the serial out of
 * device ID strings by position, so they depend on how those strings are laid out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.IO;

namespace BRIRITOR.Common.Device
{
    /// <summary>
    /// 使用WMI取得硬碟系列號
    /// </summary>
    public class HardwareInfo
    {
        /// <summary>
        /// Holds the shared instance; it stays null until Instance is first read.
        /// </summary>
        private static HardwareInfo s_Instance;
        private HardwareInfo() { }
        /// <summary>
        /// Creates the object on first access; the private constructor leaves this getter as the
        /// only way to obtain one.
        /// </summary>
        public static HardwareInfo Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new HardwareInfo();
                return s_Instance;
            }
        }

        /// <summary>
        /// 取得磁碟資訊
        /// </summary>
        /// <returns></returns>
        private MDiskInfo ReadDiskInfo(ManagementObject disk)
        {
            MDiskInfo diskInfo = new MDiskInfo();

            // Name is read without a guard, so a missing Name throws out of this method and out of
            // GetDiskInfo. Each later property has its own try, so one absent or null value
            // (ToString on null throws) only replaces that field with the fallback text or
            // DriveTypes.Error, and the other fields are still filled.
            diskInfo.Name = disk["Name"].ToString();
            try
            {
                diskInfo.VolumeName = disk["VolumeName"].ToString();
            }
            catch
            {
                diskInfo.VolumeName = Properties.Resources.H_004;
            }

            try
            {
                diskInfo.DriveType = SwitchObject.SwitchToDriveType(disk["DriveType"].ToString());
            }
            catch
            {
                diskInfo.DriveType = DriveTypes.Error;
            }
            try
            {
                diskInfo.Size = GetSizeUseUnit(disk["Size"].ToString());
            }
            catch
            {
                diskInfo.Size = Properties.Resources.H_004;
            }
            try
            {
                diskInfo.FreeSpace = GetSizeUseUnit(disk["FreeSpace"].ToString());
            }
            catch
            {
                diskInfo.FreeSpace = Properties.Resources.H_004;
            }
            return diskInfo;
        }

        /// <summary>
        /// 轉換容量單位
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private string GetSizeUseUnit(string size)
        {
            // Picks the unit by counting the digit groups in the "N" formatted number split on
            // ',', so it steps by thousands, not 1024, and relies on the current culture using a
            // comma as the group separator. Example: "1536" formats as "1,536.00", which splits
            // into two pieces with upper bound 1, giving "1" + "." + "53" + " KB" = "1.53 KB";
            // "512" gives "512.00 B". Non-numeric text throws, which ReadDiskInfo catches.
            double number = Convert.ToDouble(size);
            string StringValue = number.ToString("N");

            string[] valueArray;
            string retValue = "0 B";

            valueArray = StringValue.Split(',');

            switch (valueArray.GetUpperBound(0))
            {
                case 0:
                    retValue = valueArray[0] + " B";
                    break;
                case 1:
                    retValue = valueArray[0] + "." + valueArray[1].Substring(0, 2) + " KB";
                    break;
                case 2:
                    retValue = valueArray[0] + "." + valueArray[1].Substring(0, 2) + " MB";
                    break;
                case 3:
                    retValue = valueArray[0] + "." + valueArray[1].Substring(0, 2) + " GB";
                    break;
                case 4:
                    retValue = valueArray[0] + "." + valueArray[1].Substring(0, 2) + " TB";
                    break;
                // Six or more digit groups match no case, so the initial "0 B" is returned.
                default:
                    break;
            }
            return retValue;
        }

        private string FormatDiskInfo(string myValue)
        {
            // Returns the text between the first and second double quote, so a"b"c yields b. The
            // input must contain at least two quotes, otherwise Substring gets a negative length
            // and throws.
            int startPos = myValue.IndexOf("\"");
            int stopPos = myValue.IndexOf("\"", startPos + 1);
            string Value = myValue.Substring(startPos + 1, stopPos - startPos - 1);
            return Value;
        }

        /// <summary>
        /// 透過ATAPI底層驅驅動取得硬碟識別碼
        /// </summary>
        /// <returns></returns>
        private List<string> GetHardDiskIdByATAPI()
        {
            List<string> result = new List<string>();
            // Drive indices are probed from 0 upward, and serials are added in index order. The
            // loop ends at the first index that yields no disk, a blank serial or an exception, so
            // disks after such a gap are never reached.
            byte Index = 0x0;
            while (true)
            {
                try
                {
                    MHardDisk hardDisk = ATAPIDevice.GetHardDiskInfo(Index);

                    if (hardDisk == null)
                    {
                        break;
                    }
                    if (string.IsNullOrWhiteSpace(hardDisk.SerialNumber))
                    {
                        break;
                    }
                    result.Add(hardDisk.SerialNumber);
                    Index++;
                }
                catch
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 透過Win32API取得硬碟編號
        /// </summary>
        /// <returns></returns>
        private List<string> GetHardDiskIdByWin32()
        {
            List<string> result = new List<string>();

            ManagementObjectSearcher For_Search = new ManagementObjectSearcher(@"select * from Win32_DiskDrive");
            string StrData = null;

            foreach (ManagementObject queryObj in For_Search.Get())
            {
                try
                {
                    // A null SerialNumber makes ToString throw, which skips that drive; serials
                    // shorter than five characters after trimming are dropped as well.
                    StrData = queryObj["SerialNumber"].ToString().Trim();
                }
                catch { continue; }
                if (StrData.Length < 5)
                {
                    continue;
                }

                result.Add(StrData);
            }
            return result;
        }

        public string GetTotalPhysicalMemory()
        {
            try
            {
                string strResult = "0";
                ManagementClass cimobject2 = new ManagementClass("Win32_PhysicalMemory");
                ManagementObjectCollection moc2 = cimobject2.GetInstances();
                // Each module overwrites strResult. The method therefore returns the Capacity
                // string of the last module enumerated, "0" when there are no modules, and the
                // fixed fallback text on any WMI error.
                foreach (ManagementObject mo2 in moc2)
                {
                    strResult = mo2["Capacity"].ToString();  
                }
                moc2 = null;
                cimobject2 = null;
               
                return strResult;
            }
            catch
            {
                return "未知";
            }
            finally
            {
            }

        }

        /// <summary>
        /// 取得CPU ID
        /// </summary>
        /// <returns></returns>
        public string GetCpuID()
        {
            string strResult = string.Empty;
           
            ManagementClass oClass = new ManagementClass("Win32_Processor");
            ManagementObjectCollection oCollection = oClass.GetInstances();
            // With several processors only the last one's ProcessorId is kept, and with none the
            // empty string is returned; errors are not caught here.
            foreach (ManagementObject oObject in oCollection)
            {
                strResult = oObject.Properties["ProcessorId"].Value.ToString();
            }
            oCollection = null;
            oClass = null;


            return strResult;
        }

        public List<string> GetHardDiskID()
        {
            // 硬碟編號可能取代管理元獲取失敗, 進行多次資料讀取
            List<string> result = GetHardDiskIdByATAPI();
            // The sources are tried in order and the first that yields any IDs wins. When both
            // lists are empty, the result holds exactly one value from GetDiskSerialNumber, which
            // can throw instead.
            if (result.Count > 0) return result;

            result = GetHardDiskIdByWin32();
            if (result.Count > 0) return result;

            string diskNumber = GetDiskSerialNumber();
            result = new List<string>() {diskNumber};
            return result;
        }

        /// <summary>
        /// 取得USB硬碟編號
        /// </summary>
        /// <returns></returns>
        public List<string> GetUSBDiskID()
        {
            List<string> result = new List<string>();

            ManagementClass oClass = new ManagementClass("Win32_DiskDrive");
            foreach (ManagementObject oObject in oClass.GetInstances())
            {
                // Drives whose InterfaceType is not exactly USB are skipped.
                if (oObject.Properties["InterfaceType"].Value.ToString() != "USB") continue;

                // Cuts the ID out by position: the fourth '&' piece, then the part after its first
                // backslash. Example: USBSTOR\DISK&VEN_X&PROD_Y&REV_1\ABC123&0 gives piece 3 =
                // REV_1\ABC123, and so ABC123. An ID with fewer pieces throws
                // IndexOutOfRangeException.
                string[] mySplitArray = oObject.Properties["PNPDeviceID"].Value.ToString().Split(new char[] { '&' });
                string[] myValueArray = mySplitArray[3].Split(new char[] { '\\' });
                result.Add(myValueArray[1]);
            }
            return result;
        }

        /// <summary>
        /// 用硬碟代號取得USB硬碟編號
        /// </summary>
        /// <param name="diskLetter">磁碟代號</param>
        /// <returns></returns>
        public string GetUSBDiskIDByLetter(string diskLetter)
        {
            // Appends a colon when it is missing, so "E" and "E:" are treated the same.
            if (!diskLetter.Contains(":"))
                diskLetter += ":";

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"Select * From Win32_DiskDrive");
            foreach (ManagementObject oObject in searcher.Get())
            {
                // DeviceID and PNPDeviceID are each reduced to their first quoted part. The PNP
                // part is then cut at its first comma, and six leading characters are removed to
                // leave the index that is matched against PHYSICALDRIVE names below.
                var letter = FormatDiskInfo(oObject["DeviceID"].ToString());
                var val = FormatDiskInfo(oObject["PNPDeviceID"].ToString());
                var mapStr = val.Split(new char[] { ',' });
                var index = mapStr[0].Remove(0, 6).Trim();
                if (letter == diskLetter)
                {
                    // Runs a second full scan of Win32_DiskDrive for the USB drive named
                    // \\.\PHYSICALDRIVE plus that index, and returns its serial piece, cut the
                    // same way as in GetUSBDiskID. When no drive matches, string.Empty is
                    // returned.
                    ManagementObjectSearcher searcher2 = new ManagementObjectSearcher(@"select * from Win32_DiskDrive");
                    foreach (ManagementObject oObject2 in searcher2.Get())
                    {
                        var Name = oObject2["Name"].ToString();
                        if (Name == @"\\.\PHYSICALDRIVE" + index && oObject2["InterfaceType"].ToString() == "USB")
                        {
                            var mySplitArray = oObject2["PNPDeviceID"].ToString().Split(new char[] { '&' });
                            var myValueArray = mySplitArray[3].Split(new char[] { '\\' });
                            return myValueArray[1];
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 取出系統中所有隨插即用裝置的相關資訊
        /// </summary>
        /// <param name="type">裝置類型</param>
        /// <returns>裝置清單</returns>
        public List<PnPEntityInfo> GetPnPEntityInfo(DeviceTypes type)
        {
            List<PnPEntityInfo> result = new List<PnPEntityInfo>();
            // The enum member's name becomes the Service value in the WQL filter, so DeviceTypes
            // names must equal Windows service names.
            string queryString = string.Format(@"SELECT * FROM Win32_PnPEntity where service='{0}'", type.ToString());

            System.Management.ManagementObjectCollection searchResult = new System.Management.ManagementObjectSearcher(queryString).Get();
            if (searchResult == null)
                return null;

            // 處理 WMI 搜尋結果
            foreach (System.Management.ManagementObject device in searchResult)
            {
                // 取出相關資訊
                var deviceID = device[PnPEntityInfo.PropertyName.PNPDeviceID] as string;
                // Case-insensitive match for four hex digits, &pid_ and four more hex digits,
                // preceded by \vid_ and followed by &. Devices whose ID lacks this form are left
                // out of the result.
                var pattern = System.Text.RegularExpressions.Regex.Match(deviceID, @"(?i)(?<=\\vid_)[0-9a-f]{4}&pid_[0-9a-f]{4}(?=&)");
                if (!pattern.Success)
                    continue;

                PnPEntityInfo info = new PnPEntityInfo();
                info.PNPDeviceID = device[PnPEntityInfo.PropertyName.PNPDeviceID] as string;
                info.Name = device[PnPEntityInfo.PropertyName.Name] as string;
                info.Description = device[PnPEntityInfo.PropertyName.Description] as string;
                info.Service = device[PnPEntityInfo.PropertyName.Service] as string;
                info.Status = device[PnPEntityInfo.PropertyName.Status] as string;
                info.VendorID = Convert.ToUInt16(pattern.Value.Substring(4, 4), 16);
                info.ProductID = Convert.ToUInt16(pattern.Value.Substring(13, 4), 16);
                info.ClassGuid = new Guid(device[PnPEntityInfo.PropertyName.ClassGUID] as string);

                result.Add(info);
            }

            return result;
        }

        /// <summary>
        /// 取得硬碟資料
        /// </summary>
        /// <returns></returns>
        public List<MDiskInfo> GetDiskInfo()
        {
            // Yields one MDiskInfo per Win32_LogicalDisk, in the order WMI returns them.
            SelectQuery query = new SelectQuery("Select * from Win32_LogicalDisk");
            ManagementObjectSearcher objMOS = new ManagementObjectSearcher(query);
            List<MDiskInfo> _recordCollection = new List<MDiskInfo>();
            foreach (ManagementObject disk in objMOS.Get())
            {
                var diskInfo = ReadDiskInfo(disk);
                _recordCollection.Add(diskInfo);
            }
            return _recordCollection;
        }

        /// <summary>
        /// 取得磁碟型態
        /// </summary>
        /// <param name="diskLetter"></param>
        /// <returns></returns>
        public DriveType GetDiskTypeByLetter(string diskLetter)
        {
            // Appends a colon when missing, as in GetUSBDiskIDByLetter.
            if (!diskLetter.Contains(":"))
                diskLetter += ":";

            DriveType diskType = DriveType.Unknown;
            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                // This is an exact, case-sensitive comparison with DriveInfo.Name; when no drive
                // matches, DriveType.Unknown is returned.
                if (drive.Name != diskLetter)
                    continue;

                return drive.DriveType;
            }
            return diskType;
        }

        public string GetDiskSerialNumber()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher();
            searcher.Query = new SelectQuery(@"Win32_DiskDrive", "", new string[] { "PNPDeviceID", "Tag" });
            ManagementObjectCollection queryCollection = searcher.Get();
            ManagementObjectCollection.ManagementObjectEnumerator mCEnumerator = queryCollection.GetEnumerator();
            // Only the first drive in the enumeration is read, and its serial is trimmed of
            // surrounding spaces.
            mCEnumerator.MoveNext();
            ManagementBaseObject mbo = mCEnumerator.Current;
            string serialText = mbo.Properties["SerialNumber"].Value.ToString().Trim();

            return serialText;
        }
    }

}
