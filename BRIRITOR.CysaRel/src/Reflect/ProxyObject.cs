using System;
using System.IO;
using System.Reflection;
using BRIRITOR.CysaRel.Properties;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Reflect
{
	/// <summary>
	/// 反射执行参数类
	/// </summary>
	public class MReflectConfig
	{
		/// <summary>
		/// 应用类型
		/// </summary>
        private string myAppType;
		/// <summary>
		/// 应用类型
		/// </summary>
        public string AppType
        {
            get { return myAppType; }
            set { myAppType = value; }
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        private string myBizType;
        /// <summary>
        /// 业务类型
        /// </summary>
        public string BizType
        {
            get { return myBizType; }
            set { myBizType = value; }
        }

        /// <summary>
        /// 客户端程序目录
        /// </summary>
        private string myCientPath;
        /// <summary>
        /// 客户端程序目录
        /// </summary>
        public string ClientPath
        {
            get { return myCientPath; }
            set { myCientPath = value; }
        }

		/// <summary>
		/// 来自外部调用的控件名
		/// </summary>
        private string myRealizeComponent;
        /// <summary>
        /// 来自外部调用的控件名
        /// </summary>
        public string RealizeComponent
        {
            get { return myRealizeComponent; }
            set { myRealizeComponent = value; }
        }

		/// <summary>
		/// 来自外部调用的命名空间
		/// </summary>
        private string myRealizeNameSpace;
        /// <summary>
        /// 来自外部调用的命名空间
        /// </summary>
        public string RealizeNameSpace
        {
            get { return myRealizeNameSpace; }
            set { myRealizeNameSpace = value; }
        }

        /// <summary>
        /// 附加对象数据
        /// </summary>
        private object myTag;
        /// <summary>
        /// 附加对象数据
        /// </summary>
        public object Tag
        {
            get { return myTag; }
            set { myTag = value; }
        }
	}

    /// <summary>
    /// 代理类
    /// </summary>
    /// <remarks>
    /// 注解:用于反射执行编译程序, 在本类中, 定义了反射解析出错时的响应方法 
    /// 注意: 本类之所以继承MarShalByRefObject类, 是由于本类要作为RemoteObject例,以MarShalByRef方式运行
    /// </remarks>
	internal class ProxyObject : MarshalByRefObject
	{
        /// <summary>
        /// 客户端程序目录
        /// </summary>
        private string myClientDirectory;
        /// <summary>
        /// 客户端程序目录
        /// </summary>
        public string ClientDirectory
        {
            get { return myClientDirectory; }
            set { myClientDirectory = value; }
        }

        /// <summary>
        /// 程序集解析事件
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string[] objList = args.Name.Split(',');
            // Dependencies are looked up only in ClientDirectory, which must be set before
            // GetConfigObject runs; Path.Combine throws if it is null.
            string fileName = Path.Combine(this.ClientDirectory, objList[0]);
            // The resource string formats the combined path into the final file name handed to
            // LoadFrom.
            fileName = String.Format(Resources.H_015, fileName);
            // LoadFrom uses the load-from context, so the resolved assembly can in turn have its
            // own references found next to it; a missing file returns null so that other
            // resolution can proceed.
            if (!File.Exists(fileName))
            {
                return null;
            }
            return Assembly.LoadFrom(fileName);
        }

        /// <summary>
        /// 获取反射配置接口
        /// </summary>
        /// <param name="configFilePath">配置文件路径</param>
        /// <param name="fullClassName">类型全名（包括命名空间部分）</param>
        /// <returns></returns>
        public IReflectConfig GetConfigObject(string configFilePath, string fullClassName)
        {
            // Fails early with a client-type exception instead of letting LoadFile throw a
            // file-not-found error.
            if (!File.Exists(configFilePath))
            {
                throw new CysaRelException(Resources.H_021, ExceptionType.Client);
            }

            // The handler is added on every call and never removed, so repeated calls stack
            // duplicate handlers on the same domain.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            // LoadFile does not probe for dependencies, which is why the resolve handler must be
            // attached before this line.
            Assembly assembly = Assembly.LoadFile(configFilePath);
            // Returns null when the type is not found or does not implement IReflectConfig; the
            // name must include the namespace and matches case-sensitively.
            IReflectConfig configObj = assembly.CreateInstance(fullClassName) as IReflectConfig;
            return configObj;
        }
	}
}
