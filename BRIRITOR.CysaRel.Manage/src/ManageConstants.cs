/*
 * Holds the string constants shared by the management client: skin package resource and image
 * names, fragments of the statement that saves a user's chosen skin, setting keys and values,
 * separators and one window message number. Values are plain text used as lookup keys or format
 * strings, so changing one changes which resource, row or setting is matched.
 */
namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 界面皮肤管理的常量：皮肤包中的资源名、图片名格式、本地配置库中更新用户皮肤的语句片断
    /// </summary>
    internal static class Elements
    {
        /// <summary>
        /// Same text as CysaRelSubjectNames.SURE_NET_SERVER_CONFIG, the default subject name.
        /// </summary>
        internal const string DefaultConfig = "Default";
        internal const string StyleFile = "Style";
        /// <summary>
        /// The trailing backslash lets a file or folder name be appended directly to form a path
        /// under Custom.
        /// </summary>
        internal const string CustomStyleCatalog = "Custom\\";
        internal const string Image_Separation = "_";
        /// <summary>
        /// Joins two parts with the Image_Separation underscore, e.g. string.Format with "Button"
        /// and "Hover" gives "Button_Hover".
        /// </summary>
        internal const string Image_Category = "{0}_{1}";
        internal const string Image_Type = "{0}";
        internal const string SubjectName = "SubjectName";
        internal const string SubjectDescrible = "SubjectDescrible";
        internal const string SubjectCreateDate = "SubjectCreateDate";
        internal const string SubjectCreator = "SubjectCreator";
        internal const string SubjectThumbnail = "SubjectThumbnail";
        internal const string ControlSubjectName = "ControlSubjectName";
        /// <summary>
        /// The three fragments are formatted and concatenated in order, e.g. with "Blue", "Blue"
        /// and "u1" they give UPDATE T_User_Login_Cache SET Subject_Name='Blue',
        /// Control_Subject_Name='Blue' WHERE User_Id='u1'.
        /// </summary>
        internal const string Command_SubjectName = "UPDATE T_User_Login_Cache SET Subject_Name='{0}'";
        /// <summary>
        /// The leading comma and the leading space of the WHERE fragment are needed for that
        /// concatenation to form valid SQL.
        /// </summary>
        internal const string Command_ControlStyleName = ", Control_Subject_Name='{0}'";
        internal const string Command_UserId = " WHERE User_Id='{0}'";
        internal const string NullOfImageObject = "NullOfImageObject";
        internal const string WrongOfParameter = "WrongOfParameter";
        internal const string EmptyOfFillinString = "EmptyOfFillinString";
    }

    /// <summary>
    /// 主窗体的皮肤项
    /// </summary>
    internal static class StyleItemKeys
    {
        internal const string MainWindows_Background = "MainWindows_Background";
        internal const string MainWindows_BackColor = "MainWindows_BackColor";
    }

    /// <summary>
    /// 系统设置模块的图片名称
    /// </summary>
    internal static class ManageUI
    {
        internal const string Image_Controls = "Image_Controls";
        internal const string Image_User = "Image_User";
        internal const string Image_Cabinet = "Image_Cabinet";
        internal const string Image_Text = "Image_Text";
        internal const string Image_Notice = "Image_Notice";
        internal const string Image_Category = "Image_Category";
        internal const string Image_Viewr = "Image_Viewr";
        internal const string Image_Logout = "Image_Logout";
        internal const string Image_ClientUpdate = "Image_ClientUpdate";
    }

    /// <summary>
    /// 退出窗体的图片名称
    /// </summary>
    internal static class ManageResource
    {
        internal const string W_312 = "W_312";
        internal const string W_313 = "W_313";
        internal const string W_314 = "W_314";
        internal const string W_315 = "W_315";
        internal const string W_316 = "W_316";
        internal const string W_317 = "W_317";
    }

    /// <summary>
    /// 头像图片名称
    /// </summary>
    internal static class Resource
    {
        internal const string user_head = "user_head";
    }

    /// <summary>
    /// 系统配置项及其取值
    /// </summary>
    internal static class CysaRelStaticField
    {
        internal const string CONFIG_SHOW_EXIT = "CONFIG_SHOW_EXIT";
        /// <summary>
        /// Setting values are stored as the strings "1" and "0", not as booleans, so compare text.
        /// </summary>
        internal const string CONFIG_YES = "1";
        internal const string CONFIG_NO = "0";
    }

    /// <summary>
    /// 名称列表的分隔符
    /// </summary>
    internal static class Constants
    {
        internal const string C_Split = ",";
    }

    /// <summary>
    /// 中文顿号
    /// </summary>
    internal static class CysaRelConstant
    {
        /// <summary>
        /// The Chinese enumeration comma, for joining Chinese names in a list.
        /// </summary>
        internal const string CHNDot = "、";
    }

    /// <summary>
    /// 窗体消息
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Windows message 0x0084 (132) asks a window which part lies under a point; a window
        /// procedure handles it to change hit-testing.
        /// </summary>
        internal const int WM_NCHITTEST = 0x0084;
    }
}
