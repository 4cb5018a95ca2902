/*
 * A dialog that creates or edits a page item: a shortcut to a program, document, folder or website
 * with a title, hint and image. The caller runs BindSource before showing it; with no model, Load
 * opens the matching picker at once, and each picker fills the path, title, description and image
 * together. The Enter button validates the inputs, then writes them into the bound model or a new
 * Custom item exposed through Result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Properties;
using System.IO;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 管理自定义的窗体项
    /// </summary>
    internal partial class AddPageItemForm :UBaseForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AddPageItemForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null until BindSource gets a model or Enter builds a new item; Enter writes into this
        /// same object, so an existing model is edited in place.
        /// </summary>
        private MPageItem pageItem;

        /// <summary>
        /// 返回操作结果
        /// </summary>
        public MPageItem Result
        {
            get { return pageItem; }
            private set { pageItem = value; }
        }

        /// <summary>
        /// 添加网站
        /// </summary>
        private void AddWebSite()
        {
            // Opens prefilled with the current path, so a second click can edit the entered
            // address.
            AddWebSite dlg = new AddWebSite();
            dlg.BindSource(t_txtCmd.Text);
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            t_txtCmd.Text = dlg.WebSite;
            t_txtTitle.Text = dlg.PageTitle;
            t_txtDescrible.Text = t_txtTitle.Text;
            t_pbImage.Image = dlg.PageIcon;
        }

        /// <summary>
        /// 开始选择文件夹
        /// </summary>
        private void BeginSelectedFolder()
        {
            if (t_fbdSelected.ShowDialog() != DialogResult.OK) return;
            t_txtCmd.Text = t_fbdSelected.SelectedPath;
            t_pbImage.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageItem_Folder);
            // The title is the text after the last backslash, e.g. "D:\Work\Notes" gives "Notes";
            // with no backslash the index is -1 and the whole path is used.
            int index = t_txtCmd.Text.LastIndexOf('\\');
            t_txtTitle.Text = t_txtCmd.Text.Substring(index + 1);
            t_txtDescrible.Text = t_txtTitle.Text;
        }

        /// <summary>
        /// 开始选择文件
        /// </summary>
        private void BeginSelectedFile()
        {
            // Every choice except Program, including Document, falls to the else branch.
            if (t_rdbProgram.Checked)
            {
                t_ofdSelected.Filter = ResourcesEx.H_045;
                t_ofdSelected.Title = ResourcesEx.H_044;
            }
            else
            {
                t_ofdSelected.Filter = ResourcesEx.H_047;
                t_ofdSelected.Title = ResourcesEx.H_046;
            }
            if (t_ofdSelected.ShowDialog() != DialogResult.OK) return;
            FileInfo file = new FileInfo(t_ofdSelected.FileName);
            t_txtCmd.Text = file.FullName;
            t_txtTitle.Text = file.Name;   
            t_txtDescrible.Text =file.Name;

            // The image comes from the icon the shell associates with the chosen file.
            Icon ioc = Icon.ExtractAssociatedIcon(t_txtCmd.Text);
            Bitmap bmp = ioc.ToBitmap();
            t_pbImage.Image=bmp;
        }

        /// <summary>
        /// With no model, addType picks the kind: 0 program, 1 website, 2 document, 3 folder; any
        /// other value keeps the current choice, which is Program by default.
        /// </summary>
        public void BindSource(MPageItem model,int addType=0)
        {
            Result = model;
            if (Result == null)
            {
                switch (addType)
                {
                    case 0:
                        t_rdbProgram.Checked = true;
                        break;
                    case 1:
                        t_rdbWebSite.Checked = true;
                        break;
                    case 2:
                        t_rdbWord.Checked = true;
                        break;
                    case 3:
                        t_rdbDirectory.Checked = true;
                        break;
                }

            }
            else
            {
                // Only Custom items may change their target; for other items the whole shortcut
                // group is locked.
                if (model.State == PageItemState.Custom) t_gbCmd.Enabled = true;
                else t_gbCmd.Enabled = false;
                t_txtTitle.Text = model.Title;
                t_txtDescrible.Text = model.Hint;
                t_txtCmd.Text = model.CmdText;
                t_pbImage.Image = model.Image;
                SetSelectedRadioButton();
            }
        }

        private void SetSelectedRadioButton()
        {
            if (t_txtCmd.Text.IndexOf("http://",StringComparison.CurrentCultureIgnoreCase) >= 0) t_rdbWebSite.Checked = true;
            else if (t_txtCmd.Text.IndexOf(".exe",StringComparison.CurrentCultureIgnoreCase) > 0) t_rdbProgram.Checked = true;
            else if (t_txtCmd.Text.IndexOf('.') < 0) t_rdbDirectory.Checked = true;
            else t_rdbWord.Checked = true;
        }

        private void AddPageItemForm_Load(object sender, EventArgs e)
        {
            // An item being edited already has a path, so no picker opens.
            if (Result != null) return;
            try
            {
                if (t_rdbDirectory.Checked) BeginSelectedFolder();
                else if (t_rdbWebSite.Checked) AddWebSite();
                else BeginSelectedFile();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex); 
            }
        }

        private void t_btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                // When this returns true a required field in the info group, such as the title, is
                // empty, and the dialog stays open.
                bool result = t_gbInfo.IsEmptyValue(false);
                if (result) return;

                // The path is required only while the shortcut group is enabled.
                if (t_gbCmd.Enabled)
                {
                    if (string.IsNullOrEmpty(t_txtCmd.Text))
                    {
                        return;
                    }
                }

                if (Result == null)
                {
                    // Items made here are always marked Custom, so they can be edited in full
                    // later.
                    Result = new MPageItem();
                    Result.State = PageItemState.Custom;
                }
                Result.Title = t_txtTitle.Text;
                Result.Hint = t_txtDescrible.Text;
                Result.Image = (Bitmap)t_pbImage.Image;
                Result.IsAsyncClick = false;
                Result.IsVisible = true;
                Result.CmdText = t_txtCmd.Text;

                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btnCancel_Click(object sender, EventArgs e)
        {
            // Result is left as it is, so callers should read it only after an OK result.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void t_btnBrowse_Click(object sender, EventArgs e)
        {
            if (t_odfImage.ShowDialog() != DialogResult.OK) return;
            try
            {
                // Loading the PNG replaces any icon taken from a file, folder or website.
                t_pbImage.Load(t_odfImage.FileName);
            }
            catch (System.Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// Runs the same picker choice as Load, using whichever kind is selected at the moment.
        /// </summary>
        private void t_btnSelected_Click(object sender, EventArgs e)
        {
            try
            {
                if (t_rdbDirectory.Checked) BeginSelectedFolder();
                else if (t_rdbWebSite.Checked) AddWebSite();
                else BeginSelectedFile();
            }
            catch (System.Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
    }
}
