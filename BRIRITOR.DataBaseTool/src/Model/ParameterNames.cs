/*
 * Names of parameters that configure the tool, covering database name, path and list choices, user
 * permissions, software name, connection config file and root names, encryption key, mode
 * selection and style images.
 */
namespace BRIRITOR.DataBaseTool.Model
{
    enum ParameterNames
    {
        DatabaseName,
        DatabaseRelativePath,
        DatabaseList,
        AllowUserChooseDataBase,
        AllowUserCustomConnect,
        SoftwareName,
        RegeditConfigMode,
        ConnectConfigFileName,
        ConnectConfigRootName,
        ConfigEncryptionKey,
        /// <summary>
        /// 是否附加其他数据库,而非切换数据库
        /// </summary>
        IsAdditionDatabase,
        IgnoreModeSelect,

        /// <summary>
        /// 设置样式读取的图片文件夹
        /// </summary>
        StyleDirectory,
        DefaultStyle
    }
}
