/*
 * Keeps one theme resource set active for the UI and answers image, color and string lookups from
 * it, caching images and colors by name. InitStyleConfig switches the set:
 * CreateStyleResourceManager locates the theme library, the caches are cleared, and
 * InitControlStyle points the control skin at the library the theme names. OnRefreshStyle fires on
 * every switch after the first. Until a theme loads, lookups return null, white or empty rather
 * than throwing. GetSubjectCollection summarises each matching theme library, and UpdateUserStyle
 * saves the user's choice to the local config database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

using BRIRITOR.Common.Log;
using BRIRITOR.Common;

using BRIRITOR.UStyle;
using BRIRITOR.UStyle.StyleManage;

using BRIRITOR.CysaRel.Manage.SystemSetting.Style;


namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 框架界面皮肤管理类”StyleManage“ using UStyle
    /// </summary>
    public static class StyleManage
    {
        #region 变量定义

        /// <summary>
        /// 是否首次初始化
        /// </summary>
        private static bool m_IsInit = true;
        /// <summary>
        /// 资源管理器
        /// </summary>
        private static ResourceManager m_ResourceManager;
        #endregion

        #region Bitmap
        /// <summary>
        /// 用于储存图片信息的动态数组
        /// </summary>
        private static Dictionary<string, Bitmap> m_ImageList = new Dictionary<string, Bitmap>();
        #endregion

        #region Color
        /// <summary>
        /// 用于储存颜色信息的动态数组
        /// </summary>
        private static Dictionary<string, System.Drawing.Color> m_ColorList = new Dictionary<string, System.Drawing.Color>();
        #endregion

        #region 属性

        /// <summary>
        /// 当前皮肤名称
        /// </summary>
        public static string CurrentStyle { get; private set; }

        /// <summary>
        /// 当前控件皮肤名称
        /// </summary>
        public static string CurrentControlStyle { get; private set; }

        /// <summary>
        /// 忽略默认资源读取失败,
        /// 使用此选项时，需要自己管理皮肤(自己直接调用InitStyleConfig方法)
        /// </summary>
        public static bool IgnoreDefaultStyle { get; set; }

        #endregion

        /// <summary>
        /// Starting at the default name means that, on the first load, a theme whose control style
        /// is the default leaves SkinStyleManage untouched, because InitControlStyle returns when
        /// the names are equal.
        /// </summary>
        static StyleManage()
        {
            CurrentControlStyle = Elements.DefaultConfig;
        }

        #region 委托事件

        /// <summary>
        /// 定义刷新皮肤事件委托
        /// </summary>
        public static event RefreshStyleEventHandle OnRefreshStyle;


        #endregion


        /// <summary>
        /// 根据图片名字获取图片。
        /// </summary>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public static Bitmap GetImage(string imageName)
        {
            // The cache is checked first. On a miss the active resource set is asked and the
            // result is cached even when it is null, so a missing image is looked up only once per
            // theme. Before any theme loads, this returns null without caching.
            if (String.IsNullOrEmpty(imageName)) throw new CysaRelException(ExceptionType.Error, Elements.NullOfImageObject);
            Bitmap image = null;
            if (m_ImageList.ContainsKey(imageName)) image = m_ImageList[imageName];
            else
            {
                if (m_ResourceManager == null) return null;
                image = m_ResourceManager.GetObject(imageName) as Bitmap;
                m_ImageList.Add(imageName, image);
            }

            return image;
        }

        /// <summary>
        /// 根据模块Id,获取模块图片。如果没有则按模块Id前两位获取类别图片，
        /// 如果仍没有则按图片类型获取图片
        /// </summary>
        /// <param name="moduleId">模块Id </param>
        /// <param name="myType">模块图片类型</param>
        public static Bitmap GetImage(string moduleId, string myType)
        {
            if (string.IsNullOrEmpty(moduleId)) throw new CysaRelException(ExceptionType.Error, Elements.NullOfImageObject);
            // Names shorter than two characters are refused because the category fallback uses the
            // first two characters.
            if (moduleId.Length < 2) throw new CysaRelException(ExceptionType.Warning, Elements.NullOfImageObject);
            string imageName = moduleId + Elements.Image_Separation + myType;
            // Three names are tried in order: the module image, then the category image built from
            // the first two characters of the id (for id "0105" the category part is "01"), then
            // the image for the type alone. Null means all three are missing.
            Bitmap image = GetImage(imageName);
            if (image == null)
            {
                imageName = string.Format(Elements.Image_Category, moduleId.Substring(0, 2), myType);
                image = GetImage(imageName);
                if (image == null)
                {
                    imageName = string.Format(Elements.Image_Type, myType);
                    image = GetImage(imageName);
                }
            }
            return image;
        }

        /// <summary>
        /// 根据颜色名字获取颜色
        /// </summary>
        /// <param name="colorName"></param>
        /// <returns></returns>
        public static Color GetColor(string colorName)
        {
            if (String.IsNullOrEmpty(colorName)) throw new CysaRelException(ExceptionType.Error, Elements.NullOfImageObject);
            Color cor;
            if (m_ColorList.ContainsKey(colorName)) cor = m_ColorList[colorName];
            else
            {
                // With no theme loaded the answer is white. A name missing from the resources
                // gives Color.Empty and is not cached, so it is looked up again on each call.
                if (m_ResourceManager == null) return Color.White;
                string corStr = m_ResourceManager.GetString(colorName);
                if (string.IsNullOrEmpty(corStr)) return Color.Empty;
                cor = SkinDrawManage.ConvertToColor(corStr);
                m_ColorList.Add(colorName, cor);
            }

            return cor;
        }
        /// <summary>
        /// 获取当前资源中的字符串属性
        /// </summary>
        public static string GetElementValue(string elementName)
        {
            if (String.IsNullOrEmpty(elementName)) throw new CysaRelException(ExceptionType.Error, Elements.NullOfImageObject);
            // Returns empty while no theme is loaded.
            if (m_ResourceManager == null) return string.Empty;
            string value = m_ResourceManager.GetString(elementName);
            return value;
        }
        /// <summary>
        /// 初始化皮肤列表
        /// </summary>
        /// <param name="myStyleName">皮肤名称</param>
        public static void InitStyleConfig(string myStyleName)
        {
            if (String.IsNullOrEmpty(myStyleName)) throw new CysaRelException(ExceptionType.Error, Elements.WrongOfParameter);
            // Asking for the current theme again does nothing, so the caches are kept and no
            // refresh fires. After a fallback, CurrentStyle holds the default name rather than the
            // one first requested.
            if (CurrentStyle==myStyleName) return;

            //创建皮肤资源管理器
            ResourceManager manager = CreateStyleResourceManager(myStyleName);
            // A null manager means the requested theme was unavailable and no fallback applied, so
            // the active theme and caches stay as they were.
            if (manager == null) return;
            // The manager is assigned before InitControlStyle, which reads its BaseName and
            // control-style entry. The caches are cleared because their entries came from the
            // previous theme.
            m_ResourceManager = manager;
            m_ImageList.Clear();
            m_ColorList.Clear();

            //控件皮肤指向
            InitControlStyle();

            //如果不是第一次则发出刷新界面消息
            if (!m_IsInit)
            {
                // m_IsInit stays true until the first switch completes, so the initial load raises
                // no refresh. If InitControlStyle throws, the new manager and CurrentStyle are
                // already in place but the flag stays set.
                if (OnRefreshStyle != null) OnRefreshStyle();
            }
            m_IsInit = false;
        }
        /// <summary>
        /// 更新用户皮肤至本地配置库
        /// </summary>
        public static void UpdateUserStyle()
        {
            System.Text.StringBuilder cmdStr = new System.Text.StringBuilder();
            // Each value has its single quotes doubled before it goes into its command template,
            // and the three formatted parts are joined into one command.
            cmdStr.AppendFormat(Elements.Command_SubjectName, EscapeSqlValue(UserPersonalize.UserConfig.SubjectName));
            cmdStr.AppendFormat(Elements.Command_ControlStyleName, EscapeSqlValue(UserPersonalize.UserConfig.ControlSubjectName));
            cmdStr.AppendFormat(Elements.Command_UserId, EscapeSqlValue(UserPersonalize.UserInfo.UserId));
            DataAccess.LocalConfigHelper.DbHelper.ExecuteCommand(cmdStr.ToString());
        }
        /// <summary>
        /// 初始化启动皮肤列表
        /// </summary>
        internal static void InitDefaultStyleConfig()
        {
            InitStyleConfig(Elements.DefaultConfig);
        }

        /// <summary>
        /// 获取皮肤数据集合
        /// </summary>
        internal static List<MSubject> GetSubjectCollection()
        {
            List<MSubject> thems = new List<MSubject>();

            // Only .dll files in the theme directory whose names start with the style-file prefix
            // are read. Each yields an MSubject whose FileName is the name derived from that file,
            // and the same name is the base name of its resource manager.
            string[] files = System.IO.Directory.GetFiles(FrameRunConfig.SoftwareDefine.ThemeDirectory, Elements.StyleFile + "*.dll");
            foreach (string file in files)
            {
                string filename = BRIRITOR.Common.IO.FileInfo.GetFileName(file, false);
                ResourceManager resManager = ResourceManager.CreateFileBasedResourceManager(filename, FrameRunConfig.SoftwareDefine.ThemeDirectory, null);
                MSubject subject = ReadSubjectInfo(resManager);
                subject.FileName = filename;
                thems.Add(subject);
            }

            return thems;
        }


        #region 私有方法

        /// <summary>
        /// 初始化控件皮肤列表
        /// </summary>
        private static void InitControlStyle()
        {
            //方法一：目录下打包的皮肤
            string fileStyle = string.Format("{0}{1}.dll", FrameRunConfig.SoftwareDefine.ThemeDirectory,m_ResourceManager.BaseName);
            // The path is built by plain concatenation, so the theme directory value must end with
            // a path separator. If the loaded theme's library is missing, an error-type exception
            // is thrown.
            if (!System.IO.File.Exists(fileStyle))
            {
                string errorMsg = string.Format(Properties.Resources.H_226, m_ResourceManager.BaseName);
                throw new CysaRelException(errorMsg, ExceptionType.Error);
            }
            string controlStyleName = m_ResourceManager.GetString(Elements.ControlSubjectName);//当前资源对应的控件皮肤
            if (string.IsNullOrEmpty(controlStyleName)) controlStyleName = Elements.DefaultConfig;
            if (CurrentControlStyle == controlStyleName) return;//相同，重置防止统一个资源包设置不同风格的界面。
            CurrentControlStyle = controlStyleName;

            // The default control style clears CustomStyleName. A named style is applied only if
            // its library exists; otherwise CustomStyleName is cleared too, while
            // CurrentControlStyle keeps the named value either way.
            if (controlStyleName == Elements.DefaultConfig) SkinStyleManage.CustomStyleName = null;
            else
            {
                //资源指向的控件皮肤
                string fileCustomStyle = string.Format("{0}{1}.dll", FrameRunConfig.SoftwareDefine.ThemeDirectory, controlStyleName);
                if (System.IO.File.Exists(fileCustomStyle))
                {
                    SkinStyleManage.CustomStyleDirectory = FrameRunConfig.SoftwareDefine.ThemeDirectory + Elements.CustomStyleCatalog;
                    SkinStyleManage.CustomStyleName = controlStyleName;
                }
                else SkinStyleManage.CustomStyleName = null;
            }
        }
        /// <summary>
        /// 读取皮肤资源中的皮肤摘要属性
        /// </summary>
        /// <returns></returns>
        private static MSubject ReadSubjectInfo(ResourceManager myManager)
        {
            // Entries missing from the resources leave the matching summary fields null, and the
            // thumbnail is null unless the stored object is an Image.
            MSubject thema = new MSubject();
            thema.SubjectId = myManager.BaseName;
            thema.SubjectName = myManager.GetString(Elements.SubjectName);
            thema.Describle = myManager.GetString(Elements.SubjectDescrible);
            thema.CreateDate = myManager.GetString(Elements.SubjectCreateDate);
            thema.Creator = myManager.GetString(Elements.SubjectCreator);
            thema.ControlSubjectName = myManager.GetString(Elements.ControlSubjectName);
            thema.Thumbnail = myManager.GetObject(Elements.SubjectThumbnail) as System.Drawing.Image;
            return thema;
        }
        /// <summary>
        /// 创建皮肤资源管理器
        /// </summary>
        /// <param name="myStyleName"></param>
        /// <returns></returns>
        private static ResourceManager CreateStyleResourceManager(string myStyleName)
        {
            string fileStyle = string.Format("{0}{1}.dll", FrameRunConfig.SoftwareDefine.ThemeDirectory, myStyleName);
            // A missing library is replaced by the default theme only while no theme has loaded. A
            // first request for an absent theme loads the default, but the same request once a
            // theme is active returns null and keeps that theme. If the default library is also
            // missing, IgnoreDefaultStyle decides between returning null and throwing.
            if (!System.IO.File.Exists(fileStyle))
            {
                if (string.IsNullOrEmpty(CurrentStyle))
                {
                    fileStyle = string.Format("{0}{1}.dll", FrameRunConfig.SoftwareDefine.ThemeDirectory, Elements.DefaultConfig);
                    if (!System.IO.File.Exists(fileStyle))
                    {
                        if (IgnoreDefaultStyle) return null;
                        throw new CysaRelException(BRIRITOR.CysaRel.Manage.Properties.Resources.H_403, ExceptionType.Error);
                    }
                    myStyleName = Elements.DefaultConfig;
                }
                else return null;
            }

            ResourceManager manager = ResourceManager.CreateFileBasedResourceManager(myStyleName, FrameRunConfig.SoftwareDefine.ThemeDirectory, null);
            // CurrentStyle is set here, before the caller swaps managers, and holds the name
            // actually loaded.
            CurrentStyle = myStyleName;
            return manager;
        }
        /// <summary>
        /// 转义写入命令中的值
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            // Convert.ToString turns a null value into an empty string, and a value such as a'b
            // becomes a''b.
            return Convert.ToString(value).Replace("'", "''");
        }

        #endregion
    }
}
