/*
 * A date-range filter control. Five radio buttons pick Today, Week, Month, All or Custom, two date
 * pickers hold a custom range, and a context menu sets a stored default option and a remember
 * flag. InitDateConfig loads a stored parameter for ModuleId through BDateFilterManage and passes
 * it to LoadDateFilterParam. That call must come before any handler reaches SaveDateFilter, which
 * writes through m_SaveParam. m_CurrentParam is the live selection that GetFilterParam returns and
 * GetDateFilter turns into SQL; m_SaveParam is the loaded object that gets updated and persisted.
 * User changes raise AfterValueChanged with m_CurrentParam, and saves raise
 * AfterSaveDateFilterParam with m_SaveParam.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BillsDate
{
    /// <summary>
    /// 查询日期条件控件
    /// </summary>
    public partial class UecDateFilter : UUserControl
    {

        #region 成员变量

        /// <summary>
        /// Live selection handed to callers and used to build SQL. LoadDateFilterParam replaces it
        /// with a fresh copy, so edits to it leave the loaded object in m_SaveParam untouched.
        /// </summary>
        private MDateFilterParam m_CurrentParam = null;

        /// <summary>
        /// The object returned by BDateFilterManage, kept so SaveDateFilter can update and persist
        /// it. It stays null until LoadDateFilterParam runs, so any save before InitDateConfig
        /// dereferences null.
        /// </summary>
        private MDateFilterParam m_SaveParam = null;

        /// <summary>
        /// True while code sets radio buttons and pickers itself. The ValueChanged and
        /// CheckedChanged handlers return early then, so programmatic changes neither save nor
        /// raise AfterValueChanged.
        /// </summary>
        private bool m_Init = false;

        /// <summary>
        /// Reads and writes stored filter parameters keyed by ModuleId.
        /// </summary>
        private BDateFilterManage m_DateFilterManage = null;

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public UecDateFilter()
        {
            // The designer checks the Today radio button before its CheckedChanged handler is
            // attached, so building the controls raises no filter events.
            InitializeComponent();
            m_Init = false;
            // A default parameter lets GetFilterParam and GetDateFilter return something even
            // before InitDateConfig has loaded stored settings.
            m_CurrentParam = new MDateFilterParam();
            m_DateFilterManage = new BDateFilterManage();
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 控制标题
        /// </summary>
        public string CaptionText
        {
            get
            {
                return t_grp_Range.Text;
            }
            set
            {
                t_grp_Range.Text = value;
            }
        }

        /// <summary>
        /// 模块标识
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 控制标题[非外部赋值，此属性不起作用]
        /// </summary>
        public string Title { get; set; }

        #endregion

        #region 公共事件

        /// <summary>
        /// 保存日期过滤参数后的事件
        /// </summary>
        public event DateFilterValueChanged AfterSaveDateFilterParam;

        /// <summary>
        /// 日期值改变后的事件
        /// </summary>
        public event DateFilterValueChanged AfterValueChanged;

        #endregion

        #region 公共方法

        /// <summary>
        /// 初始化日期过滤配置参数，在数据库中取属性作为初值
        /// </summary>
        public void InitDateConfig()
        {
            //初始化显示
            if (!string.IsNullOrEmpty(Title))
            {
                //设置默认按钮选项标签标题
                t_rdo_Today.Text = Resources.H_2114 + Title;
                // Each label is a resource prefix followed by Title. Only Today, Week, Month and
                // All are relabelled; Custom keeps its designer text.
                t_rdo_Week.Text = Resources.H_2115 + Title;
                t_rdo_Month.Text = Resources.H_2116 + Title;
                t_rdo_All.Text = Resources.H_2117 + Title;

                //设置默认选项菜单标题
                t_tsb_Today.Text = Resources.H_2118 + Resources.H_2114 + Title;
                // Menu items use the same text as their radio button, with one more resource
                // prefix in front.
                t_tsb_Week.Text = Resources.H_2118 + Resources.H_2115 + Title;
                t_tsb_Month.Text = Resources.H_2118 + Resources.H_2116 + Title;
                t_tsb_All.Text = Resources.H_2118 + Resources.H_2117 + Title;
            }
            //加载默认日期参数
            MDateFilterParam param = m_DateFilterManage.GetDateFilterParam(this.ModuleId);
            // LoadDateFilterParam throws if the manager returns null. This call is also what sets
            // m_SaveParam, which every later save needs.
            LoadDateFilterParam(param);
        }

        /// <summary>
        /// 获取过滤参数
        /// </summary>
        /// <returns>返回过滤参数</returns>
        public MDateFilterParam GetFilterParam()
        {
            // Returns the field itself, not a copy, so a caller that changes it also changes what
            // GetDateFilter builds from.
            return m_CurrentParam;
        }

        /// <summary>
        /// 获取日期过滤的sql语句
        /// </summary>
        /// <param name="dateFieldName">日期字段名(如果为表的别名(a.t_204)需要进行SQL注入处理，此处没有必要进行处理，因为前端控制着)</param>
        /// <returns>返回过滤语句</returns>
        public string GetDateFilter(string dateFieldName)
        {
            // Only null or empty names are rejected; any other text goes to GetFilterSql
            // unchanged.
            if (string.IsNullOrEmpty(dateFieldName))
                throw new CysaRelException(ExceptionType.G18, "传入的字段名称为空！");

            string sql = this.m_CurrentParam.GetFilterSql(dateFieldName);
            return sql;
        }

        #endregion

        #region 私有方法

        #region 按钮选项菜单事件处理

        /// <summary>
        /// 鼠标进入按钮选项菜单
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void t_lbl_Option_MouseEnter(object sender, EventArgs e)
        {
            // Shifting by one pixel right and down gives a pressed look. MouseLeave undoes exactly
            // this, so the two must stay matched or the label drifts.
            t_lbl_Option.Left += 1;
            t_lbl_Option.Top += 1;
        }

        /// <summary>
        /// 鼠标离开按钮选项菜单
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void t_lbl_Option_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_Option.Left -= 1;
            t_lbl_Option.Top -= 1;
        }

        /// <summary>
        /// 显示按钮选项菜单
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void t_lbl_Option_Click(object sender, EventArgs e)
        {
            try
            {
                // Point relative to the label: its right edge, five pixels above its bottom. For
                // the designer size of 34 by 16 that is (34, 11).
                System.Drawing.Point point = new System.Drawing.Point(t_lbl_Option.Width, t_lbl_Option.Height - 5);
                t_men_Default.Show(t_lbl_Option, point);
            }
            catch (Exception error)
            {
                UMessageBox.Exception(error);
            }
        }

        #endregion

        #region 事件处理

        /// <summary>
        /// 开始日期控件值改变后的事件处理
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void t_dtp_StartDate_ValueChanged(object sender, EventArgs e)
        {
            // Ignores values set by code while m_Init is true, such as during loading.
            if (m_Init) return;
            try
            {
                //日期范围控件值变了之后
                if (m_CurrentParam.StartDate.Equals(t_dtp_StartDate.Value)) return; //如果没有变化则不执行操作
                // Reached only when the picker differs from the live start date, so re-reporting
                // the same value does not save again.
                m_CurrentParam.StartDate = t_dtp_StartDate.Value;

                // SaveDateFilter copies the picker dates into the stored parameter only when the
                // checked default menu item is Custom.
                SaveDateFilter();
                //事件处理
                if (this.AfterValueChanged != null)
                    this.AfterValueChanged(m_CurrentParam);
            }
            catch (Exception error)
            {
                UMessageBox.Exception(error);
            }
        }

        /// <summary>
        /// 结束日期控件值改变后的事件处理
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void t_dtp_EndDate_ValueChanged(object sender, EventArgs e)
        {
            // Same steps as the start-date handler, applied to the end date.
            if (m_Init) return;
            try
            {
                //日期范围控件值变了之后
                if (m_CurrentParam.EndDate.Equals(t_dtp_EndDate.Value)) return; //如果没有变化则不执行操作
                m_CurrentParam.EndDate = t_dtp_EndDate.Value;

                SaveDateFilter();
                //事件处理
                if (this.AfterValueChanged != null)
                    this.AfterValueChanged(m_CurrentParam);
            }
            catch (Exception error)
            {
                UMessageBox.Exception(error);
            }
        }

        /// <summary>
        /// 改变显示日期过滤的选项按钮的状态
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void OnDateFilterCheckedChanged(object sender, EventArgs e)
        {
            if (m_Init) return;
            URadioButton rdo = sender as URadioButton;
            if (rdo == null) return;
            // CheckedChanged fires on the button losing its check and on the one gaining it. Only
            // the newly checked one continues, so one switch runs this once.
            if (!rdo.Checked) return;
            try
            {
                //获取当前的状态
                DateFilterTypes dateFilterType = (DateFilterTypes)Enum.Parse(typeof(DateFilterTypes), rdo.Tag.ToString(), true);

                // The Tag is parsed without regard to case, so "Week" becomes
                // DateFilterTypes.Week. The pickers are editable only for Custom.
                if (dateFilterType == DateFilterTypes.Custom)//自定义
                {
                    t_dtp_StartDate.Enabled = true;
                    t_dtp_EndDate.Enabled = true;
                }
                else
                {
                    t_dtp_StartDate.Enabled = false;
                    t_dtp_EndDate.Enabled = false;
                }

                // After the type is stored, SetDefaultFilterSelection moves the default menu check
                // to match, but only when remember is on; that path also saves.
                this.m_CurrentParam.DateFilterType = dateFilterType;

                //设置默认选项
                SetDefaultFilterSelection();

                //事件处理
                if (this.AfterValueChanged != null)
                    this.AfterValueChanged(m_CurrentParam);
            }
            catch (Exception error)
            {
                UMessageBox.Exception(error);
            }
        }

        /// <summary>
        /// 设置过滤变化后的value及checked状态
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void OnDefaultFilterCheckedChanged(object sender, EventArgs e)
        {
            //默认选项菜单值变化的时候
            ToolStripMenuItem tsm = sender as ToolStripMenuItem;
            if (tsm == null) return;
            // Clicking the item that is already checked does nothing, so a click cannot leave the
            // default menu with no checked item.
            if (tsm.Checked) return;
            try
            {
                //清空所有的checked状态
                CleanDefaultFilterSelection();

                //设置菜单当前选项为checked状态
                tsm.Checked = true;

                //获取选中的状态
                DateFilterTypes filter = (DateFilterTypes)Enum.Parse(typeof(DateFilterTypes), tsm.Tag.ToString(), true);

                //保存当前状态值
                m_CurrentParam.DateFilterType = filter;

                // Set before the radio buttons change. Otherwise OnDateFilterCheckedChanged would
                // run, call SetDefaultFilterSelection and raise AfterValueChanged a second time.
                m_Init = true;

                //判断当前状态
                if (filter == DateFilterTypes.Custom) //自定义
                {
                    t_dtp_StartDate.Enabled = true;
                    t_dtp_EndDate.Enabled = true;
                }
                else
                {
                    t_dtp_StartDate.Enabled = false;
                    t_dtp_EndDate.Enabled = false;
                }

                // Choosing a default also switches the live filter: the matching radio button is
                // checked, not only the menu item.
                switch (m_CurrentParam.DateFilterType)
                {
                    case DateFilterTypes.Today:
                        t_rdo_Today.Checked = true;
                        break;
                    case DateFilterTypes.Week:
                        t_rdo_Week.Checked = true;
                        break;
                    case DateFilterTypes.Month:
                        t_rdo_Month.Checked = true;
                        break;
                    case DateFilterTypes.All:
                        t_rdo_All.Checked = true;
                        break;
                    case DateFilterTypes.Custom:
                        t_rdo_Custom.Checked = true;
                        break;
                }
                // Cleared before saving so later user edits reach the handlers again.
                // AfterValueChanged is then raised once for this click.
                m_Init = false;
                SaveDateFilter();
                //事件处理
                if (this.AfterValueChanged != null)
                    this.AfterValueChanged(m_CurrentParam);
            }
            catch (Exception error)
            {
                UMessageBox.Exception(error);
            }
        }

        /// <summary>
        /// 记住日期过滤事件处理
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void t_tsb_IsRemember_Click(object sender, EventArgs e)
        {
            // The remember item is toggled by hand here. The menu's checked state is what
            // SaveDateFilter reads, while m_CurrentParam only mirrors it.
            try
            {
                //改变是否记住状态
                t_tsb_IsRemember.Checked = !t_tsb_IsRemember.Checked;
                //保存到对象
                m_CurrentParam.IsRemember = t_tsb_IsRemember.Checked;
                //保存到数据库
                SaveDateFilter();
            }
            catch (Exception error)
            {
                UMessageBox.Exception(error);
            }
        }

        #endregion

        #region 逻辑功能

        /// <summary>
        /// 加载日期过滤参数
        /// </summary>
        /// <param name="myParams">日期过滤参数</param>
        private void LoadDateFilterParam(MDateFilterParam myParams)
        {
            // A null parameter is refused before m_Init is set, so a failed load leaves the flag
            // false.
            if (myParams == null)
                throw new CysaRelException(ExceptionType.G18, "传入的参数为空！");

            // Held true through the whole load, so every Checked and Value assignment below
            // bypasses the handlers and nothing is saved.
            m_Init = true;

            m_SaveParam = myParams;
            // Copies the four stored values into a new object, keeping the live selection separate
            // from m_SaveParam.
            m_CurrentParam = new MDateFilterParam();
            m_CurrentParam.IsRemember = myParams.IsRemember;
            m_CurrentParam.DateFilterType = myParams.DateFilterType;
            m_CurrentParam.StartDate = myParams.StartDate;
            m_CurrentParam.EndDate = myParams.EndDate;

            t_tsb_IsRemember.Checked = m_CurrentParam.IsRemember;
            // The designer disables the five default-option items; enabling them here means
            // defaults can be chosen only after a load. The remember item is left as it is.
            SetDefaultFilterEnable(true);

            // With remember on, the stored type and a stored custom range are restored. Otherwise
            // the stored type is used with the current date.
            if (m_CurrentParam.IsRemember)
            {
                InitParamsOfRemember(m_CurrentParam);
            }
            else
            {
                InitParamsOfNoRemember(m_CurrentParam);
            }

            m_Init = false;
        }

        /// <summary>
        /// 设置默认日期选项
        /// </summary>
        private void SetDefaultFilterSelection()
        {
            // When remember is off, radio changes do not move the default menu check and nothing
            // is saved here.
            if (t_tsb_IsRemember.Checked)
            {
                CleanDefaultFilterSelection();
                switch (m_CurrentParam.DateFilterType)
                {
                    case DateFilterTypes.Today:
                        t_tsb_Today.Checked = true;
                        break;
                    case DateFilterTypes.Week:
                        t_tsb_Week.Checked = true;
                        break;
                    case DateFilterTypes.Month:
                        t_tsb_Month.Checked = true;
                        break;
                    case DateFilterTypes.All:
                        t_tsb_All.Checked = true;
                        break;
                    case DateFilterTypes.Custom:
                        t_tsb_Custom.Checked = true;
                        break;
                }
                // Persists the default, which now matches the radio choice.
                SaveDateFilter();
            }
        }

        /// <summary>
        /// 清除默认选项
        /// </summary>
        private void CleanDefaultFilterSelection()
        {
            foreach (object obj in t_men_Default.Items)
            {
                ToolStripMenuItem item = obj as ToolStripMenuItem;
                if (item == null) continue;
                // The separator fails the cast and is skipped. The remember toggle is skipped on
                // purpose, since its check state is a separate setting.
                if (item == t_tsb_IsRemember) continue;
                item.Checked = false;
            }
        }


        /// <summary>
        /// 设置默认选项是否可用
        /// </summary>
        /// <param name="isEnable">是否可用</param>
        private void SetDefaultFilterEnable(bool isEnable)
        {
            foreach (object obj in t_men_Default.Items)
            {
                ToolStripMenuItem item = obj as ToolStripMenuItem;
                if (item == null) continue;
                if (item == t_tsb_IsRemember) continue;
                item.Enabled = isEnable;
            }
        }

        /// <summary>
        /// 根据参数初始化日期过滤状态(选中记住时)
        /// </summary>
        /// <param name="myParams">日期过滤参数</param>
        private void InitParamsOfRemember(MDateFilterParam myParams)
        {
            m_CurrentParam.DateFilterType = myParams.DateFilterType;
            m_CurrentParam.StartDate = myParams.StartDate;
            m_CurrentParam.EndDate = myParams.EndDate;

            //确定日期
            if (m_CurrentParam.DateFilterType == DateFilterTypes.Custom)
            {
                // Custom restores the stored range. Every other type sets both pickers and both
                // live dates to today at midnight.
                t_dtp_StartDate.Value = myParams.StartDate;
                t_dtp_EndDate.Value = myParams.EndDate;
            }
            else
            {
                t_dtp_StartDate.Value = DateTime.Today;
                t_dtp_EndDate.Value = DateTime.Today;
                m_CurrentParam.StartDate = DateTime.Today;
                m_CurrentParam.EndDate = DateTime.Today;
            }

            //确定显示
            CleanDefaultFilterSelection();

            // Runs under m_Init from LoadDateFilterParam, so checking a radio button here does not
            // trigger OnDateFilterCheckedChanged. Only Custom enables the pickers.
            switch (m_CurrentParam.DateFilterType)
            {
                case DateFilterTypes.Today:
                    t_rdo_Today.Checked = true;
                    t_tsb_Today.Checked = true;
                    break;
                case DateFilterTypes.Week:
                    t_rdo_Week.Checked = true;
                    t_tsb_Week.Checked = true;
                    break;
                case DateFilterTypes.Month:
                    t_rdo_Month.Checked = true;
                    t_tsb_Month.Checked = true;
                    break;
                case DateFilterTypes.All:
                    t_rdo_All.Checked = true;
                    t_tsb_All.Checked = true;
                    break;
                case DateFilterTypes.Custom:
                    t_rdo_Custom.Checked = true;
                    t_tsb_Custom.Checked = true;
                    t_dtp_StartDate.Enabled = true;
                    t_dtp_EndDate.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// 根据参数初始化日期过滤状态(不选中记住时)
        /// </summary>
        /// <param name="myParams">日期过滤参数</param>
        private void InitParamsOfNoRemember(MDateFilterParam myParams)
        {
            //初始化选项
            m_CurrentParam.DateFilterType = myParams.DateFilterType;

            //确定显示
            CleanDefaultFilterSelection();

            // Checks the same radio button and menu item pair as the remember path; the only
            // difference is in how the dates are set.
            switch (m_CurrentParam.DateFilterType)
            {
                case DateFilterTypes.Today:
                    t_tsb_Today.Checked = true;
                    t_rdo_Today.Checked = true;
                    break;
                case DateFilterTypes.Week:
                    t_tsb_Week.Checked = true;
                    t_rdo_Week.Checked = true;
                    break;
                case DateFilterTypes.Month:
                    t_tsb_Month.Checked = true;
                    t_rdo_Month.Checked = true;
                    break;
                case DateFilterTypes.All:
                    t_tsb_All.Checked = true;
                    t_rdo_All.Checked = true;
                    break;
                case DateFilterTypes.Custom:
                    t_tsb_Custom.Checked = true;
                    t_rdo_Custom.Checked = true;
                    t_dtp_EndDate.Enabled = true;
                    t_dtp_StartDate.Enabled = true;
                    break;
            }

            // Stored dates are ignored here. Both live dates and both pickers get DateTime.Now,
            // which keeps the time of day, unlike DateTime.Today in the remember path.
            m_CurrentParam.StartDate = DateTime.Now;
            m_CurrentParam.EndDate = DateTime.Now;

            t_dtp_StartDate.Value = DateTime.Now;
            t_dtp_EndDate.Value = DateTime.Now;
        }

        /// <summary>
        /// 保存参数到数据库
        /// </summary>
        private void SaveDateFilter()
        {
            // The remember flag is taken from the menu check, not from m_CurrentParam.
            m_SaveParam.IsRemember = t_tsb_IsRemember.Checked;

            //默认菜单选项
            foreach (object obj in t_men_Default.Items)
            {
                ToolStripMenuItem item = obj as ToolStripMenuItem;
                if (item == null) continue;
                if (item == t_tsb_IsRemember) continue;
                // The first checked default item gives the stored type. If none is checked,
                // m_SaveParam keeps its previous type.
                if (item.Checked)
                {
                    DateFilterTypes tag = (DateFilterTypes)Enum.Parse(typeof(DateFilterTypes), item.Tag.ToString(), true);
                    m_SaveParam.DateFilterType = tag;
                    break;
                }
            }

            // Stored dates change only for Custom. For other types the dates already in
            // m_SaveParam are written back unchanged.
            if (m_SaveParam.DateFilterType == DateFilterTypes.Custom)
            {
                m_SaveParam.StartDate = t_dtp_StartDate.Value;
                m_SaveParam.EndDate = t_dtp_EndDate.Value;
            }

            // Writes the parameter through the manager, then raises AfterSaveDateFilterParam with
            // the same object.
            m_DateFilterManage.SaveDateFilterParam(m_SaveParam);

            //事件处理
            if (this.AfterSaveDateFilterParam != null)
                this.AfterSaveDateFilterParam(m_SaveParam);
        }

        #endregion

        #endregion

    }
}
