/*
 * Picks a startup theme and loads its images into the public properties. InitFlowStyle is the
 * entry point and must run before those properties are read. ReadCurrentTheme reads every theme
 * from the XML config and matches each one against the local area code and today's month and day.
 * InitStartTheme then fills the properties from a file-based .resources set. When no theme
 * matches, the "DefaultTheme" resource set is used instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Style
{
    /// <summary>
    /// 启动主题业务
    /// </summary>
    internal class BStartThemeManage
    {
        #region 属性

        /// <summary>
        /// 欢迎页面背景
        /// </summary>
        public System.Drawing.Bitmap WelcomeFormBackground { get; set; }

        /// <summary>
        /// 欢迎页面进度条
        /// </summary>
        public System.Drawing.Image WelcomeFormRoll { get; set; }

        /// <summary>
        /// 登录页面背景
        /// </summary>
        public System.Drawing.Bitmap LoginFormBackground { get; private set; }

        /// <summary>
        /// 登录页面登录按钮普通状态
        /// </summary>
        public System.Drawing.Bitmap LoginButtonNormal { get; private set; }

        /// <summary>
        /// 登录页面登录按钮鼠标停滞状态
        /// </summary>
        public System.Drawing.Bitmap LoginButtonHover { get; private set; }

        /// <summary>
        /// 登录页面登录按钮按下状态
        /// </summary>
        public System.Drawing.Bitmap LoginButtonPress { get; private set; }

        #endregion

        public BStartThemeManage()
        {

        }

        /// <summary>
        /// 读取当前启动主题
        /// </summary>
        /// <returns>启动主题</returns>
        private MStartTheme ReadCurrentTheme()
        {
            // The themes' area codes are matched by prefix against this value. For example, a
            // current code of "31" matches theme codes "310000" and "3101".
            string myAreaCode = GetCurrentAreaCode();          

            List<MStartTheme> tempCollection = ReadAllThemes();
            // A missing config file or an empty list gives null here, so InitFlowStyle falls back
            // to "DefaultTheme".
            if (tempCollection == null || tempCollection.Count == 0) return null;

            MStartTheme tempTheme = null;
            List<MStartTheme> tempSpecialThemes = GetSpecialThemeList(tempCollection);
            // No dated period covers today, so only default themes are considered. Find returns
            // the first match in file order.
            if (tempSpecialThemes.Count == 0)
            {
                tempTheme = tempCollection.Find(myItem => myItem.IsDefault && myItem.AreaCode.StartsWith(myAreaCode));
            }
            else
            {
                tempTheme = tempSpecialThemes.Find(myItem => myItem.AreaCode.StartsWith(myAreaCode));
                // This fallback can still leave tempTheme null.
                if (tempTheme == null) tempTheme = tempSpecialThemes.Find(myItem => myItem.IsDefault && myItem.AreaCode == "1");
            }

            return tempTheme;
        }

        /// <summary>
        /// 获取所有特殊主题
        /// </summary>
        /// <param name="myCollection">主题集合</param>
        /// <returns>所有特殊主题</returns>
        private List<MStartTheme> GetSpecialThemeList(List<MStartTheme> myCollection)
        {
            List<MStartTheme> tempSpecialThemes = new List<MStartTheme>();
            foreach (MStartTheme item in myCollection)
            {
                // Only month and day are used, compared without the year; a period whose end comes
                // before its start runs across the new year. Both ends are
                // inclusive because the comparisons use today's date without its time.
                DateTime tempNow = DateTime.Now.Date;
                int tempToday = tempNow.Month * 100 + tempNow.Day;
                int tempBegin = item.StartDate.Month * 100 + item.StartDate.Day;
                int tempEnd = item.EndDate.Month * 100 + item.EndDate.Day;
                // This is a period within one year. It is skipped when today falls before its
                // start or after its end.
                if (tempBegin <= tempEnd && (tempBegin > tempToday || tempEnd < tempToday)) continue;
                if (tempBegin > tempEnd && tempBegin > tempToday && tempEnd < tempToday) continue;

                tempSpecialThemes.Add(item);
            }

            return tempSpecialThemes;
        }

        /// <summary>
        /// 读取全部主题
        /// </summary>
        /// <returns>全部主题</returns>
        private List<MStartTheme> ReadAllThemes()
        {
            // The directory is joined by plain concatenation, so it must already end with a path
            // separator.
            string tempFilePath = ManageConfig.StartThemeDirectory + "Config.xml";
            if (!System.IO.File.Exists(tempFilePath)) return null;

            System.Xml.Linq.XDocument tempDom = System.Xml.Linq.XDocument.Load(tempFilePath);
            // Each Properties element under Theme/StartTheme becomes one theme.
            var tempNodes = tempDom.Descendants("Theme").Descendants("StartTheme").Descendants("Properties");
            if (tempNodes == null) return null;

            List<MStartTheme> tempThemes = new List<MStartTheme>();
            foreach (var tempNode in tempNodes)
            {
                MStartTheme model = new MStartTheme();
                // Single throws if a child element is missing or repeated, and DateTime.Parse
                // throws on a bad date. These exceptions leave the method and reach the caller of
                // InitFlowStyle.
                model.FileName = tempNode.Descendants("FileName").Single().Value;

                model.AreaCode = tempNode.Descendants("AreaCode").Single().Value;
                // Only the exact text "1" marks a default theme.
                model.IsDefault = tempNode.Descendants("IsDefault").Single().Value == "1";
                model.StartDate = DateTime.Parse(tempNode.Descendants("StartDate").Single().Value);
                model.EndDate = DateTime.Parse(tempNode.Descendants("EndDate").Single().Value);

                tempThemes.Add(model);
            }

            return tempThemes;
        }

        /// <summary>
        /// 获取当前地区编码
        /// </summary>
        /// <returns>当前地区编码</returns>
        private string GetCurrentAreaCode()
        {
            string defaultCode = "1";
            string tempFilePath = System.AppDomain.CurrentDomain.BaseDirectory + "CysaRel.sa";
            if (!System.IO.File.Exists(tempFilePath)) return defaultCode;

            string tempHeadContent = System.IO.File.ReadAllText(tempFilePath);
            tempHeadContent = tempHeadContent.Trim();
            // Content shorter than six characters keeps "1". Otherwise trailing zeros are removed,
            // so "310000" becomes "31" and prefix matching covers the whole region.
            if (tempHeadContent.Length >= 6) defaultCode = tempHeadContent.TrimEnd('0');

            return defaultCode;
        }

        /// <summary>
        /// 初始化主题
        /// </summary>
        /// <param name="fileName">资源名称</param>
        private void InitStartTheme(string fileName)
        {
            string tempFilePath = ManageConfig.StartThemeDirectory + fileName + ".resources";
            // If the file is absent, nothing is assigned and the properties keep their previous
            // values, which are null on a new instance.
            if (!System.IO.File.Exists(tempFilePath)) return;

            var tempManager = System.Resources.ResourceManager.CreateFileBasedResourceManager(fileName, ManageConfig.StartThemeDirectory, null);
            // Each lookup uses `as`, so an entry that is missing or has another type leaves that
            // property null.
            this.WelcomeFormBackground = tempManager.GetObject("WelcomeFormBackground") as System.Drawing.Bitmap;
            this.WelcomeFormRoll = tempManager.GetObject("WelcomeFormRoll") as System.Drawing.Image;
            this.LoginFormBackground = tempManager.GetObject("LoginFormBackground") as System.Drawing.Bitmap;
            this.LoginButtonNormal = tempManager.GetObject("LoginButtonNormal") as System.Drawing.Bitmap;
            this.LoginButtonHover = tempManager.GetObject("LoginButtonHover") as System.Drawing.Bitmap;
            this.LoginButtonPress = tempManager.GetObject("LoginButtonPress") as System.Drawing.Bitmap;
        }

        /// <summary>
        /// 初始化流程风格
        /// </summary>
        public void InitFlowStyle()
        {
            MStartTheme tempTheme = ReadCurrentTheme();
            if (tempTheme != null)
                InitStartTheme(tempTheme.FileName);
            else
                InitStartTheme("DefaultTheme");
        }
    }
}
