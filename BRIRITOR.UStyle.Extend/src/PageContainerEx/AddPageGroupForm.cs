/*
 * Lets a user create or edit a page group: BindInfo optionally loads an existing MPageGroup into
 * the name and description boxes, and the confirm button either updates that same instance or
 * builds a new one. The caller reads GroupInfo after the dialog closes with DialogResult.OK; the
 * cancel button closes without setting a result here.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using System.Runtime.CompilerServices;

namespace BRIRITOR.UStyle.PageContainerEx
{
    internal partial class AddPageGroupForm : UBaseForm
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AddPageGroupForm()
        {
            InitializeComponent();
        }

        public MPageGroup GroupInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BindInfo(MPageGroup model)
        {

            // Stored before the null check, so passing null puts the form in create mode and
            // confirming will build a new group.
            GroupInfo = model;

            if (model == null) return;
            this.t_txtName.Text = model.Title;
            this.t_txtDescrible.Text = model.Describle;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes on only when the group box reports no empty values; otherwise the dialog
                // stays open with nothing changed.
                if (!this.t_gbGroup.IsEmptyValue(false))
                {
                    if (this.GroupInfo == null)
                    {
                        // The "N" format gives 32 hex digits with no hyphens, passed as the new
                        // group's first constructor argument.
                        string text = Guid.NewGuid().ToString("N");
                        this.GroupInfo = new MPageGroup(text, this.t_txtName.Text, this.t_txtDescrible.Text);
                    }
                    else
                    {
                        // Edits the bound instance in place, so the object the caller passed to
                        // BindInfo sees the changes.
                        this.GroupInfo.Title = this.t_txtName.Text;
                        this.GroupInfo.Describle = this.t_txtDescrible.Text;
                    }
                    base.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
    }
}
