///文件名:UecPageManage.cs
///修改日期:2010-11-25
///这个类是实现界面模式定义管理
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.BizBills.Layout;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.CysaRel.Forms.BillsManage.ConfigInfo;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.FormPage
{
    /// <summary>
    /// 这个类是实现界面模式定义管理
    /// </summary>
    internal class UecPageManage : UserControl
    {
        /// <summary>
        /// 界面模式管理
        /// </summary>
        private BInterfaceModeManage m_PageManager = null;
        /// <summary>
        /// key 业务子系统Id
        /// </summary>
        private Dictionary<string, TabPage> m_TabPageList = null;
        /// <summary>
        /// 管理界面
        /// </summary>
        private TabPage m_ManagePage = null;
        /// <summary>
        /// 窗体管理配置
        /// </summary>
        private BFormConfigManage m_ManageConfig = null;
        /// <summary>
        /// 权限编号
        /// </summary>
        private string[] m_QualifiedIds = null;

        /// <summary>
        /// A settings page for how management modules and bill entry screens are shown, with one
        /// tab for management modules and one tab per business subsystem. Load builds the
        /// management tab first and then the subsystem tabs, keeping only modules whose
        /// two-character ModuleId prefix is among the ids given to the constructor. Any edit in a
        /// child control enables Save, which writes the management configs and then the interface
        /// modes. Default restores the stored defaults and rebuilds every tab. Saving walks
        /// m_TabPageList and m_ManagePage rather than the tab control, so these fields must match
        /// the tabs shown.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UButton t_btn_Default;
        private UButton t_btn_Save;
        private UTabControl t_tc_Setting;
        private UPanel uPanel1;

        /// <summary>
        /// 构造
        /// </summary>
        public UecPageManage(object systemIds)
        {
            InitializeComponent();
            // Anything other than a string array, null included, leaves m_QualifiedIds null, which
            // turns off permission filtering so every module is shown.
            m_QualifiedIds = systemIds as string[];
            m_PageManager = new BInterfaceModeManage();
            m_ManageConfig = new BFormConfigManage();

            // Maps a two-character subsystem id to its tab, or to null when no module definition
            // exists for that id.
            m_TabPageList = new Dictionary<string, TabPage>();
        }


        /// <summary>
        /// 初始化模块
        /// </summary>
        private void InitManagePageMode()
        {
            //模块列表
            List<AuthInfo.MModuleDefine> moduleList = UserPersonalize.ModuleCollection.FindAll(mySub =>
                mySub.ModuleSort == AuthInfo.ModuleSorts.管理后台
            );
            // With no management-backend modules the method returns before the management tab is
            // created, leaving m_ManagePage null so saving skips it.
            if (moduleList == null || moduleList.Count == 0) return;

            //排序
            Common.IO.ObjectComparer<AuthInfo.MModuleDefine> myComparer = new Common.IO.ObjectComparer<AuthInfo.MModuleDefine>(typeof(AuthInfo.MModuleDefine), "ModuleSort", Common.IO.Direction.ASC);
            // The comparer orders modules by their ModuleSort property, ascending.
            moduleList.Sort(myComparer);

            m_ManagePage = new TabPage();
            m_ManagePage.Name = "HTopSystem";
            m_ManagePage.Text = Properties.Resources.H_378;
            m_ManagePage.AutoScroll = true;
            m_ManagePage.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.CommonBackColor;
            m_ManagePage.Padding = new Padding(12, 3, 3, 3);

            // The tab is added before the loop, so it comes first and stays even if every module
            // below is filtered out.
            t_tc_Setting.Controls.Add(m_ManagePage);

            //界面模式
            foreach (AuthInfo.MModuleDefine item in moduleList)
            {
                //没有权限
                if (m_QualifiedIds != null && !m_QualifiedIds.Contains(item.ModuleId.Substring(0, 2)))
                {
                    // The check uses the first two characters of ModuleId, so 0304 is kept only if
                    // 03 is in m_QualifiedIds; an id shorter than two characters throws
                    // ArgumentOutOfRangeException.
                    continue;
                }

                //实体配置项
                MUserManageConfig model = m_ManageConfig.GetManageConfig(item.ModuleId);
                if (model == null)
                {
                    // A module with no stored manage config gets no control.
                    continue;
                }

                UecManageSetting modeContol = CreateManageFormModeControl(model);
                m_ManagePage.Controls.Add(modeContol);
            }
        }


        /// <summary>
        /// 创建管理界面模式控件
        /// </summary>
        /// <param name="model">界面模式</param>
        /// <returns>模式控件</returns>
        private UecManageSetting CreateManageFormModeControl(MUserManageConfig model)
        {
            UecManageSetting myControl = new UecManageSetting();
            myControl.Name = "u_Form_" + model.ModuleId;
            myControl.Dock = DockStyle.Top;
            // The controls created here and those for bill pages share one change handler, which
            // only enables Save.
            myControl.AfterChanged += new Common.AnonymityEventHandle(myControl_AfterChanged);

            myControl.BindData(model);
            return myControl;
        }


        /// <summary>
        /// 加载数据
        /// </summary>
        private void InitEntryPageModel()
        {
            //模块列表
            List<MUserInterfaceMode> moduleList = m_PageManager.GetUserInterfaceModeList();
            // A null list leaves the subsystem tabs uncreated; an empty list has the same effect
            // through the loop.
            if (moduleList == null) return;

            foreach (MUserInterfaceMode item in moduleList)
            {
                //没有权限
                if (m_QualifiedIds != null && !m_QualifiedIds.Contains(item.ModuleId.Substring(0, 2)))
                {
                    continue;
                }

                //选项卡
                TabPage myTabPage = GetTabPage(item.ModuleId);
                // GetTabPage creates a subsystem tab on first use, so tabs appear in the order in
                // which each subsystem's first module occurs in the list.
                if (myTabPage == null)
                {
                    continue;
                }

                //单据界面模式
                UecPageSetting myModeContol = CreateBillFormModeControl(item);
                myTabPage.Controls.Add(myModeContol);
                // SetChildIndex moves the new control to index 0, the front of the page's z-order,
                // and that decides its place among the Dock.Top controls.
                myTabPage.Controls.SetChildIndex(myModeContol, 0);
            }

            // If no tab at all was created, the management tab included, Default is disabled.
            if (t_tc_Setting.TabCount == 0) t_btn_Default.Enabled = false;
        }


        /// <summary>
        /// 创建设置界面模式控件
        /// </summary>
        /// <param name="model">界面模式</param>
        /// <returns>模式控件</returns>
        private UecPageSetting CreateBillFormModeControl(MUserInterfaceMode model)
        {
            UecPageSetting myControl = new UecPageSetting();
            myControl.Name = "u_Form_" + model.ModuleId;
            myControl.Dock = DockStyle.Top;
            myControl.AfterChanged += new Common.AnonymityEventHandle(myControl_AfterChanged);

            myControl.BindData(model);
            return myControl;
        }


        /// <summary>
        /// 设置模式变动事件
        /// </summary>
        private void myControl_AfterChanged()
        {
            // Save stays enabled until a save succeeds or the tabs are rebuilt.
            this.t_btn_Save.Enabled = true;
        }


        /// <summary>
        /// 取得选项卡
        /// </summary>
        /// <param name="moduleId">模块Id</param>
        /// <returns>选项卡</returns>
        private TabPage GetTabPage(string moduleId)
        {
            TabPage myPage = null;

            //模块编号
            string systemId = moduleId.Substring(0, 2);
            // For example, ModuleId 0105 gives systemId 01, and a later module 0107 reuses the tab
            // cached under 01.
            if (m_TabPageList.ContainsKey(systemId))
                myPage = m_TabPageList[systemId];
            else
            {
                //查找模块名称
                AuthInfo.MModuleDefine moduleModel = UserPersonalize.ModuleCollection.Find(myItem => myItem.ModuleId == systemId);
                if (moduleModel == null)
                {
                    // Caching null records that this subsystem has no definition, so its later
                    // modules also get null here without a new search and are skipped.
                    m_TabPageList.Add(systemId, null);
                    return null;
                }

                //选项卡
                myPage = new TabPage();
                myPage.Name = "u_Form_TabPage" + systemId;
                // The caption comes from the module whose ModuleId equals the two-character
                // subsystem id itself.
                myPage.Text = moduleModel.ModuleName;
                myPage.AutoScroll = true;
                myPage.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.CommonBackColor;
                myPage.Padding = new Padding(12, 3, 3, 3);

                t_tc_Setting.Controls.Add(myPage);
                m_TabPageList.Add(systemId, myPage);
            }

            return myPage;
        }


        /// <summary>
        /// 刷新界面模式
        /// </summary>
        private void RefreshInterfaceMode()
        {
            //清理数据
            m_TabPageList = new Dictionary<string, TabPage>();
            m_ManagePage = null;
            // The fields are reset and the tabs cleared before the rebuild, so stale pages are
            // neither looked up nor saved afterwards.
            t_tc_Setting.Controls.Clear();

            //重新加载数据
            InitManagePageMode();
            InitEntryPageModel();
            // After a rebuild the tabs match the stored settings, so there is nothing to save.
            t_btn_Save.Enabled = false;
        }


        /// <summary>
        /// 更新记录
        /// </summary>
        private void UpdateEntryPageMode()
        {
            List<MUserInterfaceMode> myModeList = new List<MUserInterfaceMode>();
            //遍历所有控件
            foreach (TabPage myPage in m_TabPageList.Values)
            {
                if (myPage == null)
                {
                    // Null entries are the cached misses from GetTabPage and hold no controls.
                    continue;
                }

                // The loop casts every child to UecPageSetting, so subsystem tabs must hold only
                // those controls or an InvalidCastException is thrown.
                foreach (UecPageSetting myControl in myPage.Controls)
                {
                    MUserInterfaceMode myMode = myControl.GetInterfaceModel();
                    myModeList.Add(myMode);
                }
            }

            // The modes from all tabs go to the store in a single call.
            m_PageManager.UpdateLocalRecord(myModeList);
        }


        /// <summary>
        /// 更新管理界面模块配置
        /// </summary>
        private void UpdateManagePageMode()
        {
            // No management tab means no management modules were loaded, so there is nothing to
            // write.
            if (m_ManagePage == null) return;
            // Each UecManageSetting writes its own config in a separate call, in the tab's control
            // order.
            foreach (UecManageSetting myControl in m_ManagePage.Controls)
            {
                MUserManageConfig myMode = myControl.GetManageConfig();
                m_ManageConfig.UpdateManageConfig(myMode);
            }
        }


        /// <summary>
        /// 载入界面
        /// </summary>
        private void UecPageMode_Load(object sender, EventArgs e)
        {
            try
            {
                //加载模块
                InitManagePageMode();
                InitEntryPageModel();
                t_btn_Default.Enabled = true;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #region 操作按钮

        /// <summary>
        /// 保存
        /// </summary>
        private void t_btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                //更新模块设置
                UpdateManagePageMode();

                //更新页面设置
                UpdateEntryPageMode();

                // Save is disabled only after both updates finish; if either one throws, the
                // message is shown and Save stays enabled so the user can save again.
                t_btn_Save.Enabled = false;

                UMessageBox.Enter(Properties.Resources.H_376, DialogSizes.Standard);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }


        /// <summary>
        /// 恢复默认设置
        /// </summary>
        private void t_btn_Default_Click(object sender, EventArgs e)
        {
            DialogResult result = UMessageBox.Ask(Properties.Resources.H_377, DialogSizes.Standard);
            // Any answer other than Yes leaves all settings untouched.
            if (result != DialogResult.Yes) return;

            // Both stores are reset first, and then every tab is rebuilt from the restored data;
            // an exception in any step shows a message and stops the remaining steps.
            try
            {

                //清空模块设置
                m_ManageConfig.ResumeManageConfig();

                //清空页面设置
                m_PageManager.ResumeInterfaceMode();

                //初始化页面
                RefreshInterfaceMode();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container's components are disposed here; base.Dispose handles the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_btn_Default = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Save = new BRIRITOR.UStyle.UButton(this.components);
            this.t_tc_Setting = new BRIRITOR.UStyle.UTabControl(this.components);
            this.uPanel1 = new BRIRITOR.UStyle.UPanel(this.components);
            this.uPanel1.SuspendLayout();
            this.SuspendLayout();
            // t_btn_Default
            this.t_btn_Default.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Default.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Default.Enabled = false;
            this.t_btn_Default.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Default.Location = new System.Drawing.Point(582, 14);
            this.t_btn_Default.Name = "t_btn_Default";
            this.t_btn_Default.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Default.TabIndex = 5;
            this.t_btn_Default.Text = "恢复默认";
            this.t_btn_Default.UseVisualStyleBackColor = false;
            this.t_btn_Default.Click += new System.EventHandler(this.t_btn_Default_Click);
            // t_btn_Save
            this.t_btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Save.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Save.Enabled = false;
            this.t_btn_Save.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Save.Location = new System.Drawing.Point(501, 14);
            this.t_btn_Save.Name = "t_btn_Save";
            this.t_btn_Save.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Save.TabIndex = 4;
            this.t_btn_Save.Text = "保存";
            this.t_btn_Save.UseVisualStyleBackColor = false;
            this.t_btn_Save.Click += new System.EventHandler(this.t_btn_Save_Click);
            // t_tc_Setting
            this.t_tc_Setting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_tc_Setting.Location = new System.Drawing.Point(0, 0);
            this.t_tc_Setting.Name = "t_tc_Setting";
            this.t_tc_Setting.SelectedIndex = 0;
            this.t_tc_Setting.Size = new System.Drawing.Size(658, 480);
            this.t_tc_Setting.TabIndex = 3;
            // uPanel1
            this.uPanel1.Controls.Add(this.t_btn_Default);
            this.uPanel1.Controls.Add(this.t_btn_Save);
            this.uPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uPanel1.Location = new System.Drawing.Point(0, 480);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new System.Drawing.Size(658, 40);
            this.uPanel1.TabIndex = 6;
            // UecPageManage
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_tc_Setting);
            this.Controls.Add(this.uPanel1);
            this.Name = "UecPageManage";
            this.Size = new System.Drawing.Size(658, 520);
            this.Load += new System.EventHandler(this.UecPageMode_Load);
            this.uPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
