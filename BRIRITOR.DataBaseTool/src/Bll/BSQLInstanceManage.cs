/*
 * Decides whether a SQL Server instance runs on this machine. GetLocalComputers builds the names
 * that count as local: three fixed resource strings, the uppercased machine name (or DNS host name
 * as a fallback) and that host's IPv4 addresses. IsLocalSqlInstance takes the server text from the
 * helper's connection string and requires its host part to be one of those names. It then matches
 * the instance part against value names that GetSqlInstances reads under the local-machine hive,
 * opened in a 32- or 64-bit view chosen by SystemInfo.Is64BitAddress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Net;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Net.Sockets;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.DataBaseTool.Bll
{
    /// <summary>
    /// SQL实例管理
    /// </summary>
    internal class BSQLInstanceManage
    {
        /// <summary>
        /// 实例名称是否在本机
        /// </summary>
        public bool JudgeIsLocalMachine(string myInstanceName)
        {            
            //实例名
            string[] instanceNames = myInstanceName.Split('\\');

            //本机名
            List<string> computerNames = this.GetLocalComputers();
            // Only the text before the first backslash is compared, after uppercasing. For
            // example, pc\inst is checked as PC. A null argument throws.
            if (!computerNames.Contains(instanceNames[0].ToUpper()))
                return false;

            return true;            
        }

        /// <summary>
        /// 是否本地SQL安装实例
        /// </summary>
        public bool IsLocalSqlInstance(IDataHelper myDataHelper)
        {
            //实例名
            string instanceName = this.GetCurrentInstanceName(myDataHelper);
            // GetCurrentInstanceName has already uppercased the text, so both the host part and
            // the instance part are uppercase here.
            string[] instanceNames = instanceName.Split('\\');

            //注册表中的实例名
            List<string> listName = this.GetSqlInstances();

            //本机名
            List<string> computerNames = this.GetLocalComputers();

            if (!computerNames.Contains(instanceNames[0].ToUpper()))
                return false;

            string strSecond = instanceNames.Length < 2 ? string.Empty : instanceNames[1];
            //未使用默认实例名(MSSQLSERVER)
            if (instanceNames.Length == 1)
            {
                for (int i = 0; i < listName.Count; i++)
                {
                    if (listName[i].ToUpper() == ResourceStrings.StringTable.e8Z2cyNK3(3910))
                    {
                        return true;
                    }
                }
            }

            // Contains is case-sensitive and strSecond is uppercase. For example, PC\SQLEXPRESS
            // matches the registry name SQLEXPRESS but not SqlExpress.
            bool blnIsSucc = listName.Contains(strSecond);
            return blnIsSucc;
        }

        /// <summary>
        /// 获取实例名称
        /// </summary>
        public List<string> GetSqlInstances()
        {
            List<string> onSqlServerInstances = new List<string>();

            RegistryKey localKey = null;
            try
            {
                // The predefined hive handle is wrapped so RegistryKey.FromHandle can open it in
                // the view chosen for this process.
                IntPtr oHandle = this.GetPreexistingHandle(RegistryHive.LocalMachine);                

                SafeRegistryHandle oSafeRegistryHandle = new SafeRegistryHandle(oHandle, true);
                RegistryView view = SystemInfo.Is64BitAddress ? RegistryView.Registry64 : RegistryView.Registry32;

                RegistryKey oRegistryKey = RegistryKey.FromHandle(oSafeRegistryHandle, view);
                // A second subkey path is tried when the first does not exist.
                localKey = oRegistryKey.OpenSubKey(ResourceStrings.StringTable.e8Z2cyNK3(3936));
                if (localKey == null)
                    localKey = oRegistryKey.OpenSubKey(ResourceStrings.StringTable.e8Z2cyNK3(4074));
            }
            catch
            {
                //至少含义MSSQLSERVER
                onSqlServerInstances.Add(ResourceStrings.StringTable.e8Z2cyNK3(4188));

                return onSqlServerInstances;
            }

            if (localKey == null)
                return onSqlServerInstances;

            RegistryKey instanceKey = localKey.OpenSubKey(ResourceStrings.StringTable.e8Z2cyNK3(4212));
            if (instanceKey == null)
                return onSqlServerInstances;

            // The instance names are the value names of this subkey, not the names of its subkeys.
            string[] instanceNames = instanceKey.GetValueNames();                
            for (int i = 0; i < instanceNames.Length; i++)
                onSqlServerInstances.Add(instanceNames[i]);                

            return onSqlServerInstances;
        }

        /// <summary>
        /// 获取服务器终结点名称
        /// </summary>
        public string GetCurrentComputerName()
        {
            try
            {
                // Any exception, including one while reading the current Windows identity, gives
                // an empty string, which GetLocalComputers replaces with the DNS host name.
                WindowsIdentity current = WindowsIdentity.GetCurrent();
                string[] result = current.Name.Split(new char[]
				{
					'\\'
				});
                
                if (result.Length == 0)
                    return string.Empty;

                return Environment.MachineName.ToUpper();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取SQL服务安装实例
        /// </summary>
        private string GetCurrentInstanceName(IDataHelper myDataHelper)
        {
            string strServer = myDataHelper.Connection.ConnectionString;
            // The connection string is split into pairs at ';' and '='. The value of the first
            // pair whose trimmed, uppercased key equals either of two resource strings is kept;
            // for example, a value pc\inst with spaces becomes PC\INST. If no key matches, the
            // whole connection string is trimmed and uppercased instead.
            string[] armServer = strServer.Split(';');

            for (int i = 0; i < armServer.Length; i++)
            {
                string[] armField = armServer[i].Split('=');
                if (armField.Length < 2)
                    continue;

                if (armField[0].Trim().ToUpper() == ResourceStrings.StringTable.e8Z2cyNK3(1962) ||
                    armField[0].Trim().ToUpper() == ResourceStrings.StringTable.e8Z2cyNK3(1238))
                {
                    strServer = armField[1];
                    break;
                }
            }

            //去掉空格
            strServer = strServer.Trim();

            strServer = strServer.ToUpper();
            return strServer;
        }
        
        /// <summary>
        /// 获取本地计算机名
        /// </summary>
        private List<string> GetLocalComputers()
        {
            //本机名
            List<string> computerNames = new List<string>();

            // Three fixed entries come first, then the current name and its IPv4 addresses.
            // Callers compare uppercased text against this list.
            computerNames.Add(ResourceStrings.StringTable.e8Z2cyNK3(4222));

            computerNames.Add(ResourceStrings.StringTable.e8Z2cyNK3(4228));

            computerNames.Add(ResourceStrings.StringTable.e8Z2cyNK3(4250));

            //当前服务器名称
            string strCurrentName = this.GetCurrentComputerName();
            if (string.IsNullOrEmpty(strCurrentName))
                strCurrentName = Dns.GetHostName().ToUpper();

            computerNames.Add(strCurrentName);
            //获取IP地址
            computerNames.AddRange(this.GetLocalIP(strCurrentName));

            return computerNames;
        }

        /// <summary>
        /// 获取本地IP
        /// </summary>
        private List<string> GetLocalIP(string hostname)
        {
            // Only IPv4 addresses are kept. A failed DNS lookup gives the addresses gathered so
            // far, usually none.
            List<string> ListIP = new List<string>();

            try
            {
                // Get the Host IP Addresses
                IPAddress[] ipAddresses = Dns.GetHostAddresses(hostname);

                // Enumerate the addresses.
                foreach (IPAddress ipAddress in ipAddresses)
                {
                    // Only uses the ipv4 or InterNetwork address.
                    //ipv6 uses the InterNetworkv6 address.
                    if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    ListIP.Add(ipAddress.ToString());
                }
                return ListIP;
            }
            catch
            {
                return ListIP;
            }            
        }

        /// <summary>
        ///获取注册表键
        /// </summary>
        private IntPtr GetPreexistingHandle(RegistryHive myHive)
        {
            // Each hive maps to its predefined Win32 handle value. The unchecked cast turns the
            // 0x8000000x constant into a negative int, and any hive not listed gives IntPtr.Zero.
            IntPtr oResult = IntPtr.Zero;
            switch (myHive)
            {
                case RegistryHive.ClassesRoot:
                    oResult = new IntPtr(unchecked((int)0x80000000));
                    break;
                case RegistryHive.CurrentUser:
                    oResult = new IntPtr(unchecked((int)0x80000001));
                    break;
                case RegistryHive.LocalMachine:
                    oResult = new IntPtr(unchecked((int)0x80000002));
                    break;
                case RegistryHive.Users:
                    oResult = new IntPtr(unchecked((int)0x80000003));
                    break;
                case RegistryHive.PerformanceData:
                    oResult = new IntPtr(unchecked((int)0x80000004));
                    break;
                case RegistryHive.CurrentConfig:
                    oResult = new IntPtr(unchecked((int)0x80000005));
                    break;
                case RegistryHive.DynData:
                    oResult = new IntPtr(unchecked((int)0x80000006));
                    break;
            }
            return oResult;
        }
    }
}
