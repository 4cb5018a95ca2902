/*
 * Fills a table panel with one UecSubjectInfo tile per theme from StyleManage when the control
 * loads, and keeps a single tile marked as default. A tile click reaches OnSetDefaultStyle, which
 * sets the style config to that theme and clears the mark on every other tile. The clicked tile
 * marks itself afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Style
{
    /// <summary>
    /// 主题管理用户控件。
    /// </summary>
    internal partial class UecSubjectManage : UUserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UecSubjectManage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载事件。
        /// </summary>
        private void SkinManage_Load(object sender, EventArgs e)
        {
            // Any failure while building tiles, such as a theme without a thumbnail, is shown in a
            // message box, and tiles added before it stay.
            try
            {
                InitInterface();
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        /// <summary>
        /// 初始化界面。
        /// </summary>
        private void InitInterface()
        {
            List<MSubject> subjects = StyleManage.GetSubjectCollection();

            //在表格面板控件中添加皮肤样式列表。
            foreach (MSubject entity in subjects)
            {
                UecSubjectInfo uec = new UecSubjectInfo();

                //注册点击皮肤时的事件
                uec.OnSetDefaultStyle = new SetDefaultStyleEventHandle(OnSetDefaultStyle);

                //绑定数据
                uec.BindSubject(entity);

                //将用户控件添加到表格面板
                t_tlp_Subjects.Controls.Add(uec);
            }
        }

        /// <summary>
        /// 设置默认皮肤。
        /// </summary>
        private void OnSetDefaultStyle(object sender, MSubject mySubject)
        {
            #region 设置当前选择的主题为登录页面以外的默认主题
            StyleManage.InitStyleConfig(mySubject.SubjectId);
            #endregion

            #region 处理上次显示为默认的皮肤，将皮肤全部显示为非默认的
            foreach (Control c in t_tlp_Subjects.Controls)
            {
                UecSubjectInfo uec = c as UecSubjectInfo;
                if (uec == null) continue;
                // The clicked tile is skipped because it sets its own IsDefault after this handler
                // returns.
                if (uec == sender) continue;

                uec.IsDefault = false;
                uec.Invalidate();
            }
            #endregion
        }
    }
}
