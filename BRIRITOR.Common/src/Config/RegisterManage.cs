/*
 * Stores string settings for one application in the Windows registry, under
 * HKEY_CURRENT_USER\Software\<appNodeName>. The public methods check the key name and pass the
 * application node to private helpers, which open or create that node through GetKey on every
 * call. Booleans are kept as the strings "true" and "false". A read that supplies a default writes
 * that default back when the value is absent, so the first read seeds the registry.
 */
using Microsoft.Win32;

namespace BRIRITOR.Common.Config
{
    /// <summary>
    /// 注册表操作类
    /// </summary>
    public class RegisterManage
    {

        /// <summary>
        /// 初始化一个Key
        /// </summary>
        /// <param name="appNodeName">初始化的Key,无前缀</param>
        public RegisterManage(string appNodeName)
        {
            // The node path is relative to HKEY_CURRENT_USER\Software, not to HKEY_CURRENT_USER
            // itself; GetKey opens this prefix for writing.
            S0FT_REGISTER_PATH = $@"Software\";
            m_AppRootNodeName = appNodeName;
        }
        /// <summary>
        /// 根据键名读取键值
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool GetBoolValue(string keyName, string defaultValue = "null")
        {
            if (string.IsNullOrEmpty(keyName))
                throw new ConfigException(ExceptionType.ArgumentNull, "keyName");
            string value = GetKeyValue(m_AppRootNodeName, keyName, defaultValue);
            // Only the exact lower-case string "true" gives true; a missing value, "false", "True"
            // or any other text gives false.
            if (value == "true")
                return true;
            return false;
        }

        /// <summary>
        /// 设置某个Key的值
        /// </summary>
        /// <param name="keyName">Key所在的名称,不含HKEY_CURRENT_USER</param>
        /// <param name="keyValue"></param>
        public void SetBoolValue(string keyName, bool keyValue)
        {
            if (string.IsNullOrEmpty(keyName))
                throw new ConfigException(ExceptionType.ArgumentNull, "keyName");
            if (keyValue)
                SetKeyValue(m_AppRootNodeName, keyName, "true");
            else
                SetKeyValue(m_AppRootNodeName, keyName, "false");
        }
        /// <summary>
        /// 设置某个Key的值
        /// </summary>
        /// <param name="keyName">Key所在的名称,不含HKEY_CURRENT_USER</param>
        /// <param name="keyValue"></param>
        public void SetKeyValue(string keyName, string keyValue)
        {
            if (string.IsNullOrEmpty(keyName))
                throw new ConfigException(ExceptionType.ArgumentNull, "keyName");
            SetKeyValue(m_AppRootNodeName, keyName, keyValue);
        }

        /// <summary>
        /// 根据键名读取键值
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="defaultValue">指定的默认值，有助于初始值的设定</param>
        /// <returns></returns>
        public string GetKeyValue(string keyName, string defaultValue = "null")
        {
            if (string.IsNullOrEmpty(keyName))
                throw new ConfigException(ExceptionType.ArgumentNull, "keyName");
            string value = GetKeyValue(m_AppRootNodeName, keyName, defaultValue);
            return value;
        }

        /// <summary>
        /// 获取一个RegistryKey对象，该对象相对于HKEY_CURRENT_USER,注意写入的权限问题
        /// </summary>
        /// <param name="relativePath"></param>
        /// <returns></returns>
        private RegistryKey GetKey(string relativePath)
        {
            using (RegistryKey currentUser = Registry.CurrentUser)
            {
                RegistryKey soft = currentUser.OpenSubKey(S0FT_REGISTER_PATH, true);
                // CreateSubKey opens the application node if it exists and creates it if not, so
                // even reads create the node on first use.
                RegistryKey app = soft.CreateSubKey(relativePath);
                return app;
            }
        }

        /// <summary>
        /// 为某个key设定指定的值
        /// </summary>
        /// <param name="relativePath">相对节点路径，相对：HKEY_CURRENT_USER</param>
        /// <param name="keyName"></param>
        /// <param name="keyValue"></param>
        private void SetKeyValue(string relativePath, string keyName, string keyValue)
        {
            RegistryKey software = GetKey(relativePath);
            software.SetValue(keyName, keyValue);
        }

        /// <summary>
        /// 获取某个key的值
        /// </summary>
        /// <param name="relativePath">相对节点路径，相对：HKEY_CURRENT_USER</param>
        /// <param name="keyName"></param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        private string GetKeyValue(string relativePath, string keyName, string defaultValue)
        {
            RegistryKey software = GetKey(relativePath);
            // GetValue gives null for a missing name, and the as-cast gives null for a non-string
            // value such as a DWORD, so both count as empty below.
            string _v = software.GetValue(keyName) as string;
            // The literal "null" stands for no default. Example: GetKeyValue("Theme", "dark") with
            // no Theme value stores "dark" and returns it; with the default "null" it returns null
            // and writes nothing.
            if (string.IsNullOrEmpty(_v) && defaultValue != "null")
            {
                _v = defaultValue;
                SetKeyValue(relativePath, keyName, defaultValue);
            }
            return _v;
        }

        private readonly string S0FT_REGISTER_PATH;
        private string m_AppRootNodeName;//应用程序的根节点名称
    }
}
