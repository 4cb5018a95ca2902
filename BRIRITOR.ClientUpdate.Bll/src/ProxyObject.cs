/*
 * Loads a configuration assembly from a file and creates an IBizConfig instance from it by class
 * name. As a MarshalByRefObject, it can be called across an AppDomain boundary, and it resolves
 * that assembly's dependencies from ClientDirectory.
 */
using BRIRITOR.ClientUpdate.Bll;
using BRIRITOR.ClientUpdate.IBLL;
using System;
using System.IO;
using System.Reflection;

namespace BRIRITOR.ClientUpdate.Bll
{
    internal class ProxyObject : MarshalByRefObject
    {
        public string ClientDirectory { get; set; }
        /// <summary>
        /// 获取配置对象
        /// </summary>
        /// <param name="configFilePath"></param>
        /// <param name="fullClassName"></param>
        /// <returns></returns>
        public IBizConfig GetConfigObject(string configFilePath, string fullClassName)
        {
            if (!File.Exists(configFilePath)) throw new ArgumentNullException("配置文件不存在");
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // LoadFile does not probe for dependencies, so this handler supplies them;
            // ClientDirectory must be set before any resolution happens.
            currentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            var configAssmebly = Assembly.LoadFile(configFilePath);
            var objCfg = configAssmebly.CreateInstance(fullClassName) as IBizConfig;
            return objCfg;
        }
        /// <summary>
        /// 处理无法在程序集中解析类型的问题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Keeps the simple name before the first comma, e.g. Foo.Data, Version=... maps to
            // ClientDirectory/Foo.Data.dll. Returning null lets resolution fail.
            var temp = args.Name.Split(',');
            var assmeblyPath = Path.Combine(ClientDirectory, temp[0]);
            assmeblyPath = string.Format(@"{0}.dll", assmeblyPath);
            if (!File.Exists(assmeblyPath)) return null;
            var assem = Assembly.LoadFrom(assmeblyPath);
            return assem;
        }
    }
}
