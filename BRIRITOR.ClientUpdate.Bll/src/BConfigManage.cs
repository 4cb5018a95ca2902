/*
 * Reads client update settings from the appSettings section of configuration.xml into an
 * MClientXmlConfig. UpdateClientConfigInfo then uses that object to load an IBizConfig from the
 * configured component, inside a separate AppDomain whose base directory GetUpgradeDirectory
 * chooses from backup folders found above the client path. The loaded config goes to the caller's
 * callback, and the domain is unloaded afterward. The other public methods are independent
 * helpers: they convert proxy settings, make field-by-field copies of model objects and icons, and
 * compute parent directories. The class has no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Security.Policy;
using System.Runtime.Remoting;
using System.Drawing;

using BRIRITOR.Common.IO;

using BRIRITOR.ClientUpdate.IBLL;
using BRIRITOR.ClientUpdate.Model;

using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// 配置信息管理模块
    /// </summary>
    class BConfigManage
    {
        #region 公共方法

        /// <summary>
        /// 从配置文件中获取升级配置信息
        /// </summary>
        /// <param name="myConfigPath">配置文件路径</param>
        /// <param name="myClientRoot">客户端根目录</param>
        /// <returns>升级配置信息</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public MClientXmlConfig GetClientConfigData(string myConfigPath, string myClientRoot)
        {
            // myConfigPath is joined by plain concatenation, so it must end with a separator;
            // "C:\App\" gives "C:\App\configuration.xml". A missing file yields null rather than
            // an exception.
            string xmlFile = myConfigPath + "configuration.xml";
            if (!File.Exists(xmlFile)) return null;

            //打开配置文件
            XmlDocument doc = new XmlDocument();
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            // Comments are dropped while reading, so the loaded document holds no comment nodes.
            xmlReaderSettings.IgnoreComments = true;  //忽略注释  
            XmlReader reader = XmlReader.Create(xmlFile, xmlReaderSettings);
            doc.Load(reader);

            //===获取配置信息结点===
            XmlNode rootNode = doc.SelectSingleNode("/configuration/appSettings");
            // Without a /configuration/appSettings element the result is also null.
            if (rootNode == null) return null;

            //设置返回的配置对象内容
            MClientXmlConfig rest = new MClientXmlConfig();

            // The next five nodes are required: if one is missing, tempNode is null and the
            // InnerText access throws NullReferenceException.
            XmlNode tempNode = rootNode.SelectSingleNode("clientPath");
            // The client path in the XML is relative to myClientRoot; "C:\App\" plus "Client\"
            // gives "C:\App\Client\". UpdateClientConfigInfo appends the component file name to
            // this, so the XML text needs its trailing separator.
            rest.ClientPath = myClientRoot + tempNode.InnerText;

            tempNode = rootNode.SelectSingleNode("clientTitle");
            rest.ClientTitle = tempNode.InnerText;

            tempNode = rootNode.SelectSingleNode("clientMainName");
            rest.ClientMainName = tempNode.InnerText;

            tempNode = rootNode.SelectSingleNode("realizeComponent");
            rest.RealizeComponent = tempNode.InnerText;

            tempNode = rootNode.SelectSingleNode("realizeNameSpace");
            rest.RealizeNameSpace = tempNode.InnerText;

            tempNode = rootNode.SelectSingleNode("fileFilter");
            if (tempNode != null && !string.IsNullOrEmpty(tempNode.InnerText))
            {
                // The split does not trim, so "*.log, *.tmp" gives "*.log" and " *.tmp" with a
                // leading space.
                rest.FileFilter = tempNode.InnerText.Split(',');
            }

            // Callers always get a non-null FileFilter: it is an empty array when the node is
            // missing or its text is empty.
            if (rest.FileFilter == null)
            {
                rest.FileFilter = new string[0];
            }

            return rest;
        }

        /// <summary>
        /// 更新升级配置
        /// </summary>
        /// <param name="myXmlConfig">xml配置文件内容</param>
        /// <param name="setUpgradeConfigInfo">读取升级配置后的处理方法</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public void UpdateClientConfigInfo(MClientXmlConfig myXmlConfig, ReadClientConfigEventHandle setUpgradeConfigInfo)
        {
            // Full path of the assembly that provides the IBizConfig, for example "C:\App\Client\"
            // plus "Biz.dll".
            string componentFile = myXmlConfig.ClientPath + myXmlConfig.RealizeComponent;

            //获取升级配置信息: 在新的应用程序域中获取
            //===1.创建应用程序域
            //加载当前程序域的安全信息
            Evidence evidence = new Evidence(AppDomain.CurrentDomain.Evidence);

            // The new domain's ApplicationBase is either a backup folder found near the client or
            // this process's own base directory; the proxy assembly is loaded from the same folder
            // below.
            string rootPath = GetUpgradeDirectory(myXmlConfig);
            AppDomainSetup setup = new AppDomainSetup();//设置应用程序域环境信息
            setup.ApplicationBase = rootPath; //设置资源路径基准目录

            // The domain is named after ClientMainName; that name also appears in the error
            // message if loading fails.
            AppDomain newDomain = AppDomain.CreateDomain(myXmlConfig.ClientMainName, evidence, setup);
            try
            {
                //===2.通过代理加载配置信息===
                ProxyObject pObject = (ProxyObject)newDomain.CreateInstanceFromAndUnwrap(rootPath + "BRIRITOR.ClientUpdate.Bll.dll", "BRIRITOR.ClientUpdate.Bll.ProxyObject");
                // ProxyObject is created from the Bll assembly in rootPath inside the new domain.
                // ClientDirectory is set before GetConfigObject is called with the component path
                // and namespace.
                pObject.ClientDirectory = myXmlConfig.ClientPath;
                IBizConfig config = pObject.GetConfigObject(componentFile, myXmlConfig.RealizeNameSpace);

                //===3.卸载应用程序域===
                if (setUpgradeConfigInfo != null)
                {
                    // The callback runs before Unload, so it sees config while the domain that
                    // produced it is still loaded; config should not be relied on once this method
                    // returns.
                    setUpgradeConfigInfo(config);
                }

                // Every exit path unloads the domain: here on success, and in each catch before
                // rethrowing.
                AppDomain.Unload(newDomain);
            }
            catch (ClientUpdateException cuex)
            {
                // A ClientUpdateException is passed on as is after the unload, with no extra
                // wrapping.
                AppDomain.Unload(newDomain);
                throw cuex;
            }
            catch (Exception ex)
            {
                AppDomain.Unload(newDomain);
                // Any other failure, including a failed cast or a load error, becomes a
                // ClientUpdateException whose message is formatted with ClientMainName and whose
                // inner exception is the original.
                string exMsg = string.Format(Properties.Resources.H_013, myXmlConfig.ClientMainName);
                throw new ClientUpdateException(exMsg, ex);
            }
        }

        /// <summary>
        /// 获取指定目录的父目录
        /// </summary>
        /// <param name="myDirectory">指定的目录</param>
        /// <returns>父目录</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public string GetParentDirectory(string myDirectory)
        {
            // The result keeps its trailing separator. For example, "C:\App\Client\" trims to
            // "C:\App\Client", the last '\' is at 6, and the result is "C:\App\". With no
            // separator the result is "". The platform's own separator counts as one (Mono on Linux).
            int lastIndex = myDirectory.TrimEnd('\\', Path.DirectorySeparatorChar).LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar });
            string parentDir = myDirectory.Substring(0, lastIndex + 1);
            return parentDir;
        }

        /// <summary>
        /// 转换代理对象
        /// </summary>
        /// <param name="model">升级代理设置</param>
        /// <returns>代理对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public MNetProxy ChangedProxyObject(MUpgradeProxy model)
        {
            // A null model gives null instead of throwing.
            if (model == null) return null;

            // Fields are copied one by one. ProxyType is matched by member name, so a value whose
            // name does not exist in ProxyTypes makes Enum.Parse throw ArgumentException.
            MNetProxy proxySetting = new MNetProxy();
            proxySetting.Domain = model.Domain;
            proxySetting.HostName = model.HostName;
            proxySetting.HostPort = model.HostPort;
            proxySetting.Password = model.Password;

            //model.ProxyType是枚举类型，直接使用可能与ProxyTypes对不上
            proxySetting.ProxyType = (ProxyTypes)Enum.Parse(typeof(ProxyTypes), model.ProxyType.ToString());

            proxySetting.ProxyValidate = model.ProxyValidate;
            proxySetting.UserId = model.UserId;
            return proxySetting;
        }

        /// <summary>
        /// 复制软件信息对象
        /// </summary>
        /// <param name="sender">复制源</param>
        /// <returns>复制后的对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public MSoftware CopySoftware(MSoftware sender)
        {
            // Unlike ChangedProxyObject and CopyToolList, a null source throws here instead of
            // returning null.
            if (sender == null) throw new ArgumentNullException("系统参数复制失败，被复制的对象为空!");

            MSoftware desModel = new MSoftware();
            desModel.SoftwareId = sender.SoftwareId;
            desModel.RegisterId = sender.RegisterId;
            desModel.ClientId = sender.ClientId;
            desModel.AreaCode = sender.AreaCode;
            // An empty or null code falls back to "0000"; the same rule applies to OrgCode on the
            // next lines.
            if (string.IsNullOrEmpty(desModel.AreaCode)) desModel.AreaCode = "0000";
            desModel.OrgCode = sender.OrgCode;
            if (string.IsNullOrEmpty(desModel.OrgCode)) desModel.OrgCode = "0000";
            desModel.ClientProcessNames = sender.ClientProcessNames;

            return desModel;
        }

        /// <summary>
        /// 复制运行配置对象
        /// </summary>
        /// <param name="sender">复制源</param>
        /// <returns>复制后的对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public MRunConfig CopyRunConfig(MRunConfig sender)
        {
            // Only AutoUpgrade, IsIncremental, IsMainClient and MachineCode are carried over;
            // anything else on the new MRunConfig keeps what its constructor sets.
            MRunConfig desModel = new MRunConfig();
            desModel.AutoUpgrade = sender.AutoUpgrade;
            desModel.IsIncremental = sender.IsIncremental;
            desModel.IsMainClient = sender.IsMainClient;
            desModel.MachineCode = sender.MachineCode;

            return desModel;
        }

        /// <summary>
        /// 复制功能注册列表
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public List<MToolDefine> CopyToolList(List<MToolDefine> sender)
        {
            // A null list gives null, and an empty list gives a new empty list.
            if (sender == null) return null;

            List<MToolDefine> desModel = new List<MToolDefine>();
            foreach (MToolDefine item in sender)
            {
                // Each item becomes a new MToolDefine holding only ToolId and AssemblyVersion, so
                // later edits to the copies do not touch the source items.
                MToolDefine model = new MToolDefine();
                model.ToolId = item.ToolId;
                model.AssemblyVersion = item.AssemblyVersion;
                desModel.Add(model);
            }
            return desModel;
        }

        /// <summary>
        /// 复制Icon
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public Icon CopyFormIcon(Icon sender)
        {
            // The result is built from a new HICON taken from a bitmap of the source, so it is a
            // separate Icon object from sender.
            Bitmap bitmap = sender.ToBitmap();
            Icon destIcon = Icon.FromHandle(bitmap.GetHicon());
            return destIcon;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 获取指定目录的上层目录
        /// </summary>
        /// <param name="myDirectory">指定的目录</param>
        /// <returns>上层目录</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        private string GetPreviousDirectory(string myDirectory)
        {
            // The result has no trailing separator. For example, "C:\App\Client\" gives "C:\App",
            // and "C:\App" gives "C:". The platform's own separator counts as one, as above.
            if (string.IsNullOrEmpty(myDirectory)) return string.Empty;
            myDirectory = myDirectory.TrimEnd(new char[] { '\\', Path.DirectorySeparatorChar });
            int lastIndex = myDirectory.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar });
            // An index of 0 also returns empty: "\App" has its only separator at 0, so it gives ""
            // rather than "\". A single segment such as "App" gives -1 and also returns "".
            if (lastIndex <= 0) return string.Empty;
            string preDirectory = myDirectory.Substring(0, lastIndex);
            return preDirectory;
        }

        /// <summary>
        /// 获取指定目录的上层目录
        /// </summary>
        /// <param name="myDirectory">指定的目录</param>
        /// <param name="previousCount">向上的层数</param>
        /// <returns>上层目录</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        private string GetPreviousDirectory(string myDirectory, int previousCount)
        {
            string resultDir = myDirectory;
            // Walks up previousCount levels and stops early once the path becomes empty;
            // "C:\App\Client\" with 2 gives "C:\App" and then "C:". A count of 0 returns the input
            // unchanged.
            for (int i = 0; i < previousCount; i++)
            {
                resultDir = GetPreviousDirectory(resultDir);
                if (string.IsNullOrEmpty(resultDir)) break;
            }
            return resultDir;
        }

        /// <summary>
        /// 获取拟升级文件目录
        /// </summary>
        /// <param name="myXmlConfig">升级配置对象</param>
        /// <returns>拟升级文件所在目录</returns> 
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        private string GetUpgradeDirectory(MClientXmlConfig myXmlConfig)
        {
            // One level above the client folder: "C:\App\Client\" becomes "C:\App", with no
            // trailing separator.
            string rootPath = GetPreviousDirectory(myXmlConfig.ClientPath, 1);
            // The search covers all levels below rootPath and matches folder names that contain
            // "C" followed somewhere later by "Backup". When nothing matches, the current domain's
            // base directory is used.
            string[] tempDirs = Directory.GetDirectories(rootPath, "*C*Backup*", SearchOption.AllDirectories);

            //临时目录不存在:通常是主程序升级或当前为第一次升级子程序或升级进程中出现间断
            if (tempDirs.Length == 0) return System.AppDomain.CurrentDomain.BaseDirectory;

            //以下情况：升级进程中存在多个“子程序备份”目录
            foreach (var item in tempDirs)
            {
                // Paths containing "Update" anywhere (case-sensitive) are skipped. The first other
                // match, in the order GetDirectories returned them, wins.
                if (item.Contains("Update"))
                {
                    continue;
                }
                else
                {
                    // A separator is appended because the caller joins this path directly with the
                    // Bll assembly file name.
                    return item + "\\";
                }
            }

            //tempDirs不为空，也许当前目录就是临时存放目录：渠道集成升级时，升级的“框架升级”时，进入此判断
            return System.AppDomain.CurrentDomain.BaseDirectory;
        }

        #endregion
    }
}
