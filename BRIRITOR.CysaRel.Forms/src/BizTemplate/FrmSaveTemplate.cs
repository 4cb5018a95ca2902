/*
 * Collects a name and remark for a new template. It builds the template body through the
 * CreateTemplate delegate supplied by the caller, saves the model, then closes with
 * DialogResult.OK and leaves the saved model in Tag. ModuleId and CreateTemplate must be set
 * before OK is pressed. ParentForm only decides how the success notice is shown.
 */
using System;
using BRIRITOR.UStyle;
using System.Windows.Forms;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.CysaRel.Forms.BizTemplate
{
    internal partial class FrmSaveTemplate : UBaseForm
    {
        public FrmSaveTemplate()
        {
            InitializeComponent();
        }

        private string _ModuleId = null;
        public string ModuleId
        {
            get { return _ModuleId; }
            set { _ModuleId = value; }
        }

        private Form _ParentForm = null;
        public Form ParentForm
        {
            get { return _ParentForm; }
            set { _ParentForm = value; }
        }

        private CreateTemplateEventHandle _CreateTemplate;
        public CreateTemplateEventHandle CreateTemplate
        {
            get { return _CreateTemplate; }
            set { _CreateTemplate = value; }
        }

        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // When the name box reports an empty value, the handler returns early, so nothing
                // is saved and the dialog stays open.
                bool hasEmptyValue = t_txt_TemplateName.IsEmptyValue(false);
                if (hasEmptyValue) return;

                MBizTemplateConfig templateModle = new MBizTemplateConfig(true);
                templateModle.UUID = LocalCodeManage.CreateUUID();
                templateModle.CreateDate = System.DateTime.Now;
                templateModle.ModuleId = ModuleId;
                templateModle.TemplateName = t_txt_TemplateName.Text;
                templateModle.Remark = t_txt_Remark.Text;
                templateModle.UserSign = UserLocalConfig.GetCurrentTemplateUserId();
                // Invokes the caller's delegate. If it was never assigned, the call throws, and
                // the catch shows the error with the dialog still open.
                templateModle.TemplateBody = CreateTemplate();

                BizEntityHelper.UpdateModel(templateModle);

                // With no parent form, a modal message box is shown; otherwise an automatic tip
                // box is centred on the parent form.
                if (ParentForm == null)
                    UMessageBox.Enter(Properties.Resources.H_2062, DialogSizes.Standard);
                else
                    UTipBox.ShowAuto(Properties.Resources.H_2062, ParentForm, FormLocations.MiddleCenter, true);

                // Tag carries the saved model back to the code that opened the dialog.
                this.Tag = templateModle;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
