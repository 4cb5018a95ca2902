/*
 * Loads reflection settings from an XML file into a cached dictionary keyed by AppType, then loads
 * the DLL each entry names and creates its configuration class. The file is read lazily on the
 * first ReflectCollection access and read again only after SetRefectDirectory clears the cache.
 * Each entry's client root is either the configured directory or its parent, depending on
 * PreviousLevel. The public ReflectConfigInfo overloads pick an entry by AppType or by a
 * predicate, create its IReflectConfig, call InitConfig with the caller's tag and pass the object
 * to a callback. When AutoUnload is on, the DLL is loaded in a separate AppDomain that is unloaded
 * after the callback returns.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common;
using System.IO;
using BRIRITOR.CysaRel.Reflect;
using BRIRITOR.CysaRel.Properties;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 读取反射配置信息
    /// </summary>
    public static class ReadBizConfig
    {
        private static Dictionary<string, MReflectConfig> m_ReflectCollection = null;
        private static string s_ReflectDirectory = null;

        /// <summary>
        /// Static field initializers run before this body, so the false defaults of s_PreviousLevel
        /// and s_AutoUnload are replaced here with true. The base directory is used unless
        /// FrameRunConfig gives a non-empty RunDirectory.
        /// </summary>
        static ReadBizConfig()
        {
            ReadBizConfig.PreviousLevel = true;
            ReadBizConfig.AutoUnload = true;
            s_ReflectDirectory = AppDomain.CurrentDomain.BaseDirectory;
            //对配置文件根目录进行配置
            if (FrameRunConfig.SoftwareDefine != null &&
                !string.IsNullOrEmpty(FrameRunConfig.SoftwareDefine.RunDirectory))
            {
                s_ReflectDirectory = FrameRunConfig.SoftwareDefine.RunDirectory;
            }
        }

        #region 属性

        /// <summary>
        /// 反射配置信息
        /// </summary>
        public static Dictionary<string, MReflectConfig> ReflectCollection
        {
            get
            {
                // A null cache is the only trigger for reading the file. After a read it is never
                // null, because a missing file still caches an empty dictionary.
                if (m_ReflectCollection == null)
                {
                    // The directory is joined to the relative path with no separator added.
                    // SetRefectDirectory always leaves a trailing backslash, but a RunDirectory
                    // taken in the static constructor is used as it is.
                    string myConfigPath = s_ReflectDirectory + "s/d/BizReflect.config";
                    string clientRootDir = string.Empty;
                    // The client root decides where each entry's ClientPath starts. With
                    // PreviousLevel on, it starts one folder above the configuration directory.
                    if (ReadBizConfig.PreviousLevel)
                    {
                        clientRootDir = GetSuperiorDirectory(s_ReflectDirectory);
                    }
                    else
                    {
                        clientRootDir = s_ReflectDirectory;
                    }
                    m_ReflectCollection = ReadBizConfig.ReadReflectConfigCollection(myConfigPath, clientRootDir);
                }
                return ReadBizConfig.m_ReflectCollection;
            }
        }

        /// <summary>
        /// Set to true by the static constructor before any caller can read it.
        /// </summary>
        private static bool s_PreviousLevel = false;

        /// <summary>
        /// 配置文件是否上一层目录（默认上一层）
        /// </summary>
        public static bool PreviousLevel
        {
            get { return ReadBizConfig.s_PreviousLevel; }
            set { ReadBizConfig.s_PreviousLevel = value; }
        }

        private static bool s_AutoUnload = false;

        /// <summary>
        /// 是否自动卸载加载的反射Dll
        /// </summary>
        public static bool AutoUnload
        {
            get { return ReadBizConfig.s_AutoUnload; }
            set { ReadBizConfig.s_AutoUnload = value; }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 获取上一层目录
        /// </summary>
        /// <param name="myDirectory">当前目录</param>
        /// <returns>上装目录</returns>
        private static string GetSuperiorDirectory(string myDirectory)
        {
            // Edge cases: "C:" has no separator, so LastIndexOfAny gives -1. "/app" has its only
            // separator at index 0. Both return an empty string, and ClientPath then starts with a
            // bare backslash.
            if (string.IsNullOrEmpty(myDirectory))
                return string.Empty;
            // Trailing separators (\\ or /) are trimmed first so "C:\\app\\bin\\" yields "C:\\app" rather
            // than "C:\\app\\bin".
            myDirectory = myDirectory.TrimEnd('\\', '/');
            int lastIndex = myDirectory.LastIndexOfAny(new char[] { '\\', '/' });
            if (lastIndex <= 0)
                return string.Empty;
            return myDirectory.Substring(0, lastIndex);
        }

        /// <summary>
        /// 读取配置信息
        /// </summary>
        /// <param name="myConfigPath">XML配置路径</param>
        /// <param name="clientRootDir">客户端根目录</param>
        /// <returns></returns>
        private static Dictionary<string, MReflectConfig> ReadReflectConfigCollection(string myConfigPath, string clientRootDir)
        {
            // A missing file is not an error. It produces an empty dictionary, so every lookup by
            // AppType fails and the callback receives null.
            if (!File.Exists(myConfigPath))
            {
                return new Dictionary<string, MReflectConfig>();
            }
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, the XML loader does not fetch external DTDs or entities named in
            // the file.
            xDoc.XmlResolver = null;
            xDoc.Load(myConfigPath);
            XmlNodeList nodeList = xDoc.SelectNodes("/Root/Item");
            if (nodeList == null)
                throw new CysaRelException(Resources.H_020, ExceptionType.DBError);

            Dictionary<string, MReflectConfig> configCollection = new Dictionary<string, MReflectConfig>();
            foreach (XmlNode node in nodeList)
            {
                MReflectConfig reConfig = ReadReflectConfig(node, clientRootDir);
                // Dictionary.Add throws ArgumentException on a duplicate AppType. Items without an
                // AppType element all use the empty-string key, so a second one also throws.
                configCollection.Add(reConfig.AppType, reConfig);
            }
            return configCollection;
        }

        /// <summary>
        /// 读取配置信息
        /// </summary>
        /// <param name="myRootNode">根节点</param>
        /// <param name="myClientRoot">客户端根目录</param>
        /// <returns>反射配置</returns>
        private static MReflectConfig ReadReflectConfig(XmlNode myRootNode, string myClientRoot)
        {
            // Missing child elements become empty strings rather than null, because of
            // ReadNodeValueOfString.
            MReflectConfig xmlConfig = new MReflectConfig()
            {
                AppType = ReadBizConfig.ReadNodeValueOfString(myRootNode, "AppType"),
                BizType = ReadBizConfig.ReadNodeValueOfString(myRootNode, "BizType"),
                ClientPath = myClientRoot + "\\" + ReadBizConfig.ReadNodeValueOfString(myRootNode, "ClientPath"),
                RealizeComponent = ReadBizConfig.ReadNodeValueOfString(myRootNode, "RealizeComponent"),
                RealizeNameSpace = ReadBizConfig.ReadNodeValueOfString(myRootNode, "RealizeNameSpace")
            };
            return xmlConfig;
        }

        /// <summary>
        /// 读取内部值
        /// </summary>
        /// <param name="myParentNode"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        private static string ReadNodeValueOfString(XmlNode myParentNode, string nodeName)
        {
            // nodeName is a relative XPath, so only direct child elements of the Item node are
            // matched.
            XmlNode findNode = myParentNode.SelectSingleNode(nodeName);
            if (findNode == null)
                return string.Empty;
            return findNode.InnerText;
        }

        /// <summary>
        /// 反射配置信息
        /// </summary>
        /// <param name="myXmlConfig">XML反射信息</param>
        /// <param name="setConfigInfo">从子域置入配置信息</param>
        /// <param name="tag"></param>
        private static void ReflectConfigInfo(MReflectConfig myXmlConfig, ReflectionConfigEventHandle setConfigInfo, object tag)
        {
            // Plain concatenation: "C:\\app\\client\\" plus "Biz.dll" gives
            // "C:\\app\\client\\Biz.dll". A ClientPath with no trailing separator would join the
            // file name onto the folder name.
            string dllPath = myXmlConfig.ClientPath + myXmlConfig.RealizeComponent;
            if (!File.Exists(dllPath))
            {
                throw new CysaRelException(Resources.H_021 + dllPath, ExceptionType.SystemError);
            }
            if (ReadBizConfig.AutoUnload)
            {
                // ProxyObject is created inside the new domain from this assembly's file. The DLL
                // is then loaded there, not in the calling domain.
                AppDomain domain = System.AppDomain.CreateDomain("NBReflectSys");
                ProxyObject mp = (ProxyObject)domain.CreateInstanceFromAndUnwrap(typeof(ProxyObject).Assembly.Location, "BRIRITOR.CysaRel.Reflect.ProxyObject");
                mp.ClientDirectory = myXmlConfig.ClientPath;
                // The object is reached through the cross-domain proxy. InitConfig and the
                // callback must both run before Unload below, or the object is no longer
                // reachable.
                IReflectConfig configObject = mp.GetConfigObject(dllPath, myXmlConfig.RealizeNameSpace);
                //初始化配置对象
                if (configObject != null)
                {
                    configObject.InitConfig(tag);
                }

                if (setConfigInfo != null)
                {
                    setConfigInfo(configObject);
                }
                // Unloading drops the domain and every assembly it loaded. The callback therefore
                // has to copy what it needs rather than keep the object.
                System.AppDomain.Unload(domain);
            }
            else
            {

                // LoadFile loads the DLL into the current domain, where it stays loaded.
                // CreateInstance returns null for an unknown type name, and the as-cast returns
                // null if the type does not implement IReflectConfig.
                IReflectConfig configObject = System.Reflection.Assembly.LoadFile(dllPath).CreateInstance(myXmlConfig.RealizeNameSpace) as IReflectConfig;
                //初始化配置对象
                if (configObject != null)
                {
                    configObject.InitConfig(tag);
                }

                // The callback runs even when configObject is null, so callers must handle a null
                // argument.
                if (setConfigInfo != null)
                {
                    setConfigInfo(configObject);
                }
            }
        }
        #endregion

        #region 公共函数

        /// <summary>
        /// 设置文配置文件路径
        /// </summary>
        /// <param name="myDirectory">文件目录</param>
        public static void SetRefectDirectory(string myDirectory)
        {
            // Null or empty is rejected before any state changes, so the previous directory and
            // cache stay valid.
            if (string.IsNullOrEmpty(myDirectory))
            {
                throw new CysaRelException(ExceptionType.BizException, "反射配置文件目录不能为空!");
            }
            s_ReflectDirectory = myDirectory;
            // A trailing backslash is added so that the relative configuration path in
            // ReflectCollection joins the directory correctly.
            if (!s_ReflectDirectory.EndsWith("\\"))
                s_ReflectDirectory += "\\";
            // Clearing the cache makes the next ReflectCollection access read BizReflect.config
            // from the new directory.
            m_ReflectCollection = null;
        }

        /// <summary>
        /// 反射指定应用类型信息
        /// </summary>
        /// <param name="appType">应用类型</param>
        /// <param name="setConfigInfo">获取配置</param>
        /// <param name="tag">自定义参数</param>
        public static void ReflectConfigInfo(string appType, ReflectionConfigEventHandle setConfigInfo, object tag)
        {
            // A null callback is rejected here. In the loop overload it is only checked inside the
            // private overload.
            if (setConfigInfo == null)
            {
                throw new CysaRelException(ExceptionType.BizException, "设置反射信息不能为空!");
            }

            // An unknown AppType still invokes the callback, with null, instead of throwing. A
            // null appType would make ContainsKey throw ArgumentNullException.
            if (ReadBizConfig.ReflectCollection == null ||
                !ReadBizConfig.ReflectCollection.ContainsKey(appType))
            {
                setConfigInfo(null);
                return;
            }
            ReflectConfigInfo(ReflectCollection[appType], setConfigInfo, tag);
        }

        /// <summary>
        /// 获取反射信息
        /// </summary>
        /// <param name="judgeAppExectue">确认执行反事件</param>
        /// <param name="setConfigInfo">反射确定执行</param>
        /// <param name="tag">相应类型回转数据信息</param>
        public static void ReflectConfigInfo(JudgeAppTypeEventHandler judgeAppExectue, ReflectionConfigEventHandle setConfigInfo, object tag)
        {
            if (ReflectCollection == null)
                return;
            foreach (var item in ReflectCollection.Values)
            {
                // Every entry the predicate accepts is loaded and initialized in turn, so one call
                // can invoke the callback several times with the same tag.
                if (judgeAppExectue(item.AppType, item.BizType))
                {
                    ReflectConfigInfo(item, setConfigInfo, tag);
                }
            }
        }
        #endregion
    }
}
