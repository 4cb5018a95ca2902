/*
 * Makes sure the local database service is running, then checks that a connection to the
 * configured database can be opened. DetectServerAndStart(MClientConnect) must run first, because
 * it stores the config that the private helpers read. On a server machine the database type is
 * mapped to Windows service names. Each name found in the service list captured by the constructor
 * has its start type set to automatic through sc.exe, and is then resumed or started.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.CysaRel.Check
{
    /// <summary>
    /// 检测数据库
    /// </summary>
    class BDetectDataBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BDetectDataBase()
        {
            // The service list is fetched only once, so a service installed after construction is
            // not found.
            m_ServiceList = ServiceController.GetServices();
        }

        /// <summary>
        /// 检测本机服务器是否连接并启动，
        /// </summary>
        /// <param name="myConfig"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DetectServerAndStart(MClientConnect myConfig)
        {
            if (myConfig == null)
            {
                throw new CysaRelException(ExceptionType.ArgumentNull, "参数未找到");
            }

            m_ClientConfig = myConfig;
            // Access needs no service, so true is returned with neither a service check nor a
            // connection test.
            if (m_ClientConfig.DbType == DatabaseTypes.Access)
            {
                return true;
            }

            if (m_ClientConfig.IsServer)
            {
                //服务器上处理
                List<string> nameList = GetDatabaseServerList();
                // An empty name list counts as found, so types other than SqlServer and MySQL go
                // straight to the connection test. Every name in the list is tried rather than
                // stopping at the first hit.
                bool anyFound = nameList.Count == 0;

                foreach (string svrStr in nameList)
                {
                    // If none of the expected services is installed, this returns false without
                    // testing the connection.
                    if (DetectServerAndStart(svrStr))
                    {
                        anyFound = true;
                    }
                }

                if (!anyFound)
                {
                    return false;
                }
            }

            // Client machines skip the service step. True is returned whenever the connection test
            // comes back without throwing.
            TestDBConnected();
            return true;
        }

        /// <summary>
        /// 测试数据库的链接
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TestDBConnected()
        {
            IDataHelper _dataHelper = DataHelperFactory.GetDataHelper(m_ClientConfig.DbType, m_ClientConfig.DbConnectString);
            if (_dataHelper == null)
            {
                // A null helper becomes an InitialException instead of failing on the
                // TestConnected call.
                throw new CysaRelException(ExceptionType.InitialException, "初始化数据库连接助手失败");
            }

            _dataHelper.TestConnected();
        }

        /// <summary>
        /// 获取数据库服务名称集合
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<string> GetDatabaseServerList()
        {
            List<string> tmpList = new List<string>();

            switch (m_ClientConfig.DbType)
            {
                case DatabaseTypes.SqlServer:
                    // The default instance and a named instance are both checked. If neither is
                    // installed, DetectServerAndStart fails.
                    tmpList.Add("MSSQLSERVER");

                    // Example: DbPath INST1 with a connection string that lacks that host gives
                    // MSSQLSERVER and MSSQL$INST1, the service name form of a named instance. With
                    // the host present, the second name is MSSQL$SQLEXPRESS.
                    if (m_ClientConfig.DbConnectString.Contains("dbhost.example"))//用于 安装SQLServer2012
                    {
                        tmpList.Add("MSSQL$" + "SQLEXPRESS");
                    }
                    else
                    {
                        tmpList.Add("MSSQL$" + m_ClientConfig.DbPath);
                    }

                    break;
                case DatabaseTypes.MySQL:
                    tmpList.Add("MySQL");
                    break;
            }

            return tmpList;
        }

        /// <summary>
        /// 从数据库查看数据库服务器是否打开，
        /// 如果没有打开则打开
        /// </summary>
        /// <param name="myName">服务名称</param>
        /// <returns>数据服务正常则返回真，否则返回假</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool DetectServerAndStart(string myName)
        {
            foreach (ServiceController tmpSrv in m_ServiceList)
            {
                if (tmpSrv.ServiceName == myName)
                {
                    switch (tmpSrv.Status)
                    {
                        // Paused or pausing services are resumed and stopped or stopping ones are
                        // started, each after the start type is made automatic. Other states, such
                        // as StartPending, go straight to the wait.
                        case ServiceControllerStatus.PausePending:
                        case ServiceControllerStatus.Paused:
                            SetServiceStartTypeAuto(myName);
                            tmpSrv.Continue();
                            break;
                        case ServiceControllerStatus.Stopped:
                        case ServiceControllerStatus.StopPending:
                            SetServiceStartTypeAuto(myName);
                            tmpSrv.Start();
                            break;
                        case ServiceControllerStatus.Running:
                            return true;
                    }

                    tmpSrv.Refresh();
                    // The pause gives the service time to come up before the connection test. True
                    // is returned without reading the refreshed status.
                    Thread.Sleep(3000);//等待3秒安检查，让服务器跑起来
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 设置服务的启动方式
        /// </summary>
        /// <param name="myName"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetServiceStartTypeAuto(string myName)
        {
            string cmdStr = @"C:\Windows\system32\sc.exe";
            // Quotes are stripped so the name stays one quoted argument, and sc.exe expects the
            // space after start=. Example: MSSQL$INST1 gives config "MSSQL$INST1" start= auto.
            string args = "config \"" + myName.Replace("\"", string.Empty) + "\" start= auto";
            Process cmdProcess = new Process();
            cmdProcess.StartInfo = new ProcessStartInfo() { FileName = cmdStr, CreateNoWindow = false, WindowStyle = ProcessWindowStyle.Hidden, Arguments = args };
            // The process is not waited on, so the caller's Continue or Start runs while sc.exe
            // may still be working.
            cmdProcess.Start();
        }

        /// <summary>
        /// 所有的服务集合
        /// </summary>
        private ServiceController[] m_ServiceList;

        private MClientConnect m_ClientConfig;
    }
}
