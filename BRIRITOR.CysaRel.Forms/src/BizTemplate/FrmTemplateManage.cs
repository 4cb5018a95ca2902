/*
 * Lists the current user's saved templates for ModuleId in a grid, lets the user delete selected
 * rows and writes the table back when the form closes. Deletions only change the bound DataTable.
 * The close button saves that table directly, while FormClosing asks before saving any changes
 * still pending. m_HasChanged records whether a save happened, and closing turns it into
 * DialogResult.OK or Cancel for the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.UStyle.Model;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.CysaRel.Forms.BizTemplate
{
    internal partial class FrmTemplateManage : UBaseForm
    {
        private BBizTemplateManage m_TemplateManage;
        private DataGridViewStyleConfig m_TemplateStyle;
        /// <summary>
        /// Set once the table has been saved in this session, either by the close button or by the
        /// prompt in FrmTemplateManage_FormClosing.
        /// </summary>
        private bool m_HasChanged;

        public FrmTemplateManage()
        {
            m_HasChanged = false;

            InitializeComponent();

            m_TemplateManage = new BBizTemplateManage();           
        }

        private DataGridViewStyleConfig TemplateStyle
        {
            get
            {
                // Built once on first use and then reused, so the same instance holds the bound
                // table that t_btn_Enter_Click later reads back through BindSource.
                if (m_TemplateStyle == null)
                {
                    m_TemplateStyle = new DataGridViewStyleConfig();
                    m_TemplateStyle.EndColumnAutoSize = true;

                    m_TemplateStyle.AddSelectedColumn("Select", 60, true);
                    m_TemplateStyle.Add("TemplateName", Resources.H_2058, 140, false);
                    m_TemplateStyle.Add("CreateDate", Resources.H_2059, 110);
                    m_TemplateStyle.Add("Remark", Resources.H_2060, 100, false);
                }
                return m_TemplateStyle;
            }
        }

        private string _ModuleId = null;
        public string ModuleId
        {
            get { return _ModuleId; }
            set { _ModuleId = value; }
        }

        private void BindTemplateSource()
        {
            DataTable source = m_TemplateManage.GetUserTemplates(this.ModuleId);
            source.TableName = "BizSaveTemplate";
            // Marks the loaded rows as unchanged, so GetChanges in FrmTemplateManage_FormClosing
            // reports only the deletions the user makes afterwards.
            source.AcceptChanges();

            TemplateStyle.BindSource = source;
            t_dge_Template.BindGridStyle = TemplateStyle;
        }

        private void FrmTemplateManage_Load(object sender, EventArgs e)
        {
            // Skips the data load when the form is hosted in the designer.
            if (this.DesignMode) return;            

            try
            {
                this.BindTemplateSource();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void FrmTemplateManage_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                //强制数据焦点改变
                t_btn_Enter.Focus();

                DataTable source = this.t_dge_Template.DataSource as DataTable;
                if (source.GetChanges() != null)
                {
                    DialogResult dr = UMessageBox.Ask(Properties.Resources.H_2139, DialogSizes.Standard);
                    if (dr == DialogResult.Yes)
                    {
                        //保存数据
                        e.Cancel = true;
                        // e.Cancel was set to true just above. If AddObject throws, control jumps
                        // to the catch with the close still cancelled, so the form stays open; on
                        // success the flag is reset so the form can close.
                        BizEntityHelper.AddObject(source);
                        e.Cancel = false;
                        this.m_HasChanged = true;
                    }
                }
                
                // The caller gets OK whenever a save happened in this session, whether here or
                // through the close button; otherwise it gets Cancel.
                if (this.m_HasChanged)
                    this.DialogResult = DialogResult.OK;
                else
                    this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                var rows = this.t_dge_Template.GetSelectedRows();
                // A null or empty selection shows a notice and returns before the confirmation
                // prompt is shown.
                if (rows == null || rows.Count == 0)
                {
                    UMessageBox.Enter(Resources.H_2011, DialogSizes.Standard);
                    return;            
                }

                DialogResult dr = UMessageBox.Ask(Resources.H_2061, DialogSizes.Standard);
                if (dr != DialogResult.Yes)
                    return;

                // Rows are removed only from the bound table here; nothing is written until the
                // table is saved on close.
                foreach (var rowView in rows)
                    rowView.Delete();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable source = this.TemplateStyle.BindSource as DataTable;
                BizEntityHelper.AddObject(source);
                this.m_HasChanged = true;

                // Close raises FormClosing, which then reports OK because m_HasChanged is already
                // true.
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
    }
}
