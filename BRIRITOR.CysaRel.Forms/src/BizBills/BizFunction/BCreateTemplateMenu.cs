/*
 * Adds bill-template menus to the New, Save and More toolbar buttons passed to InitTemplateMenu,
 * which must be called before the menus are used. The first time the New drop-down opens, a
 * template list submenu is created and filled with the user's templates for the owner's module.
 * Clicking a template raises OnClickNewBillsFromTemplate with its id and name. The save-template
 * item opens FrmSaveTemplate, which calls back into CreateTemplateFormModel to turn the current
 * model into bytes. The manage item opens FrmTemplateManage and rebuilds the list.
 * GetTemplateSource reads a stored template back into a DataSet, and Owner must be set for all of
 * these.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.BizTemplate;
using BRIRITOR.UStyle;
using BRIRITOR.Common;
using BRIRITOR.Common.XmlEngine;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills.BizFunction
{
    /// <summary>
    /// 生成单据模板菜单
    /// </summary>
    class BCreateTemplateMenu
    {
        /// <summary>
        /// 从模板新建单据事件
        /// </summary>
        private event CreateFromTemplateEventHandle m_ClickNewBillsFromTemplate;
        /// <summary>
        /// 从模板新建单据事件
        /// </summary>
        public event CreateFromTemplateEventHandle OnClickNewBillsFromTemplate
        {
            // The custom accessors forward to the private event, which is raised only from
            // myItem_Click.
            add { m_ClickNewBillsFromTemplate += value; }
            remove { m_ClickNewBillsFromTemplate -= value; }
        }
        /// <summary>
        /// 模板列表菜单
        /// </summary>
        private ToolStripMenuItem m_TemplateListMenu = null;
        /// <summary>
        /// 模板列表菜单
        /// </summary>
        private ToolStripMenuItem TemplateListMenu
        {
            // The submenu is created on first read, and that read also attaches it to the New
            // button, so InitTemplateMenu must have set m_NewBillsTemplateButton first. Code that
            // reads the field directly can test whether the list exists without creating it.
            get
            {
                if (m_TemplateListMenu == null)
                {
                    m_TemplateListMenu = new ToolStripMenuItem();
                    m_TemplateListMenu.Text = Resources.H_2067;
                    m_TemplateListMenu.Margin = new Padding(2, 0, 0, 0);
                    m_TemplateListMenu.Image = Resources.TemplateNew;
                    //处理菜单事件
                    m_TemplateListMenu.Click += new EventHandler(TemplateListMenu_Click);

                    m_NewBillsTemplateButton.DropDownItems.Add(m_TemplateListMenu);
                }
                return m_TemplateListMenu;
            }
        }
        /// <summary>
        /// 模板管理
        /// </summary>
        private BBizTemplateManage m_TemplateManager;
        /// <summary>
        /// 新建按钮
        /// </summary>
        private ToolStripSplitButton m_NewBillsTemplateButton;

        /// <summary>
        /// 初始化
        /// </summary>
        public BCreateTemplateMenu()
        {
            m_TemplateManager = new BBizTemplateManage();
        }

        /// <summary>
        /// 提交业务数据
        /// </summary>
        private BRIRITOR.Common.AnonymityEventHandle m_SubmitBizData;
        /// <summary>
        /// 提交业务数据
        /// </summary>
        public BRIRITOR.Common.AnonymityEventHandle SubmitBizData
        {
            get { return m_SubmitBizData; }
            set { m_SubmitBizData = value; }
        }
        /// <summary>
        /// 窗体单据
        /// </summary>
        private IBillsForm m_Owner;
        /// <summary>
        /// 窗体单据
        /// </summary>
        public IBillsForm Owner
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }
        /// <summary>
        /// 单据模板菜单
        /// </summary>
        void TemplateListMenu_Click(object sender, EventArgs e)
        {
            // Each template item has its own click handler, so this parent click only tells the
            // user when there are no templates.
            if (m_TemplateListMenu.DropDownItems.Count == 0)
            {
                UMessageBox.Enter(Resources.H_2068);
                return;
            }
        }

        #region 显示用户模板
        /// <summary>
        /// 显示单据模板列表
        /// </summary>
        private void ShowBillsTemplateList(object sender, EventArgs e)
        {
            // After the first opening the submenu exists, so the list is loaded only once. Later
            // changes arrive through AddToTemplateList or ShowTemplateManage.
            if (m_TemplateListMenu != null) return;
            try
            {
                // This first read creates the submenu and adds it to the New drop-down.
                TemplateListMenu.Visible = true;
                RefreshTemplateList();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 刷新模板菜单
        /// </summary>
        void RefreshTemplateList()
        {
            DataTable dtb = m_TemplateManager.GetUserTemplates(Owner.CurrentConfig.ModuleId);
            // With no templates, the submenu stays empty and clicking it shows the empty-list
            // message.
            if (dtb == null || dtb.Rows.Count == 0) return;
            foreach (DataRow dr in dtb.Rows)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                // The item Name carries the template id and the Text carries the display name;
                // myItem_Click passes both to subscribers.
                item.Name = dr["FM_UUID"].ToString();
                item.Text = dr["FM_TemplateName"].ToString();
                item.Click += new EventHandler(myItem_Click);
                TemplateListMenu.DropDownItems.Add(item);
            }
        }
        /// <summary>
        /// 单据模板菜单事件
        /// </summary>
        void myItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null) return;
            try
            {
                // Subscribers receive the template id and name, and exceptions are shown to the
                // user rather than propagated.
                if (m_ClickNewBillsFromTemplate != null) m_ClickNewBillsFromTemplate(item.Name, item.Text);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 保存单据模板
        /// <summary>
        /// 创建保存单据模板菜单
        /// </summary>
        private void CreateSaveTemplateMenu(ToolStripSplitButton mySaveMenu)
        {
            ToolStripMenuItem saveItem = new ToolStripMenuItem();
            saveItem.Image = Resources.SaveToTemplate;
            saveItem.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            saveItem.Name = "TempSaveMenu";
            saveItem.Size = new System.Drawing.Size(159, 22);
            saveItem.Text = Resources.H_2079;
            saveItem.Click += new EventHandler(ShowSaveToTemplate);
            mySaveMenu.DropDownItems.Add(saveItem);
        }
        /// <summary>
        /// 显示保存单据模板窗口
        /// </summary>
        private void ShowSaveToTemplate(object sender, EventArgs e)
        {
            try
            {
                FrmSaveTemplate frm = new FrmSaveTemplate();
                frm.ModuleId = Owner.CurrentConfig.ModuleId;
                // The dialog calls this delegate when it needs the template data.
                frm.CreateTemplate = CreateTemplateFormModel;
                frm.ShowDialog();
                // The new template is added to the menu only when the dialog closes with OK; its
                // Tag must hold the saved configuration, or AddToTemplateList throws and the
                // message box shows the exception.
                if (frm.DialogResult != DialogResult.OK) return;
                AddToTemplateList(frm.Tag as MBizTemplateConfig);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 创建模板数据
        /// </summary>
        byte[] CreateTemplateFormModel()
        {
            // Submitting first moves pending edits into Owner.CurrentModel before it is turned
            // into bytes.
            if (SubmitBizData != null) SubmitBizData();
            // The model is written through the report template named by BillsTemplateName;
            // GetTemplateSource reads it back with the same template.
            byte[] data = FormConfig.CreateBizReport(Owner.CurrentConfig.BillsTemplateName, Owner.CurrentModel);
            return data;
        }
        #endregion

        #region 创建单据模板管理
        /// <summary>
        /// 创建单据模板管理菜单
        /// </summary>
        private void CreateTemplateManageMenu(ToolStripDropDownButton myMoreMenu)
        {
            ToolStripMenuItem saveItem = new ToolStripMenuItem();
            saveItem.Image = Resources.Template;
            saveItem.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            saveItem.Name = "TempSaveMenu";
            saveItem.Size = new System.Drawing.Size(159, 22);
            saveItem.Text = Resources.H_2080;
            saveItem.Click += new EventHandler(ShowTemplateManage);
            // Inserting at Count - 1 keeps the More menu's existing last item at the end. For
            // example, with 3 items the new one goes to index 2. The menu needs at least one item
            // already.
            int index = myMoreMenu.DropDownItems.Count - 1;
            myMoreMenu.DropDownItems.Insert(index, saveItem);
        }
        /// <summary>
        /// 显示单据模板管理界面
        /// </summary>
        private void ShowTemplateManage(object sender, EventArgs e)
        {
            try
            {
                FrmTemplateManage frm = new FrmTemplateManage();
                frm.ModuleId = Owner.CurrentConfig.ModuleId;
                frm.ShowDialog();
                if (frm.DialogResult != DialogResult.OK) return;
                // If the list was never opened there is nothing to refresh, because the first
                // opening loads fresh data.
                if (m_TemplateListMenu == null) return;
                //重新刷新菜单
                TemplateListMenu.DropDownItems.Clear();
                RefreshTemplateList();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 处理单据模板数据
        /// <summary>
        /// 初始化单据模板菜单
        /// </summary>
        public void InitTemplateMenu(ToolStripSplitButton myNewMenu, ToolStripSplitButton mySaveMenu, ToolStripDropDownButton myMoreMenu)
        {
            if (myNewMenu == null) throw new CysaRelException(ExceptionType.ObjectIsNull, "myNewMenu 为空，请检查！");
            if (mySaveMenu == null) throw new CysaRelException(ExceptionType.ObjectIsNull, "mySaveMenu 为空，请检查！");
            if (myMoreMenu == null) throw new CysaRelException(ExceptionType.ObjectIsNull, "myMoreMenu 为空，请检查！");
            m_NewBillsTemplateButton = myNewMenu;
            // The template list is built when the New drop-down opens, not here.
            m_NewBillsTemplateButton.DropDownOpening += ShowBillsTemplateList;
            //创建保存菜单
            CreateSaveTemplateMenu(mySaveMenu);
            CreateTemplateManageMenu(myMoreMenu);
        }
        /// <summary>
        /// 获取单据模板数据
        /// </summary>
        public DataSet GetTemplateSource(string templateId)
        {
            if (string.IsNullOrEmpty(templateId))
                throw new CysaRelException(ExceptionType.ArgsInvalid, "templateId 参数为空，请检查！");
            MBizTemplateConfig item = m_TemplateManager.GetUserTemplate(templateId);
            // A template record without body data cannot be rebuilt, so this throws.
            if (item.TemplateBody == null)
                throw new CysaRelException(ExceptionType.ObjectIsNull, "模板数据丢失！");
            IReportTemplate reportTemplate = FormConfig.ReadReportTemplate(Owner.CurrentConfig.BillsTemplateName);
            DataSet source = FormConfig.ReportEngine.ReadFromXmlReport(reportTemplate, item.TemplateBody);
            return source;
        }
        /// <summary>
        /// 添加到模板单
        /// </summary>
        public void AddToTemplateList(MBizTemplateConfig myTemplate)
        {
            if (myTemplate == null) throw new CysaRelException(ExceptionType.ObjectIsNull, "myTemplate 参数为空，请检查！");
            // If the list has not been loaded yet, nothing is added, because the first opening
            // loads all stored templates, including this one.
            if (m_TemplateListMenu == null) return;
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = myTemplate.UUID;
            item.Text = myTemplate.TemplateName;
            item.Click += new EventHandler(myItem_Click);
            TemplateListMenu.DropDownItems.Add(item);
        }
        #endregion
    }
}
