/*
 * A dialog that reads the account list of the signed-in cloud account, shows the accounts not yet
 * held locally in a selectable grid, and imports the chosen ones. Loading creates the user
 * manager, binds the grid layout and starts an asynchronous read whose callback is marshalled back
 * to the UI thread with Invoke. Clicking Import builds local user records and matching
 * authorization requests, then sends the batch on a worker thread. Users are stored locally only
 * after the authorization succeeds, and the form then closes with DialogResult.OK, exposing the
 * new users through SelectedUsers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.Monitoring;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Common;
using BRIRITOR.Monitoring.Model.Account;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.CysaRel.AuthInfo;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.CloudManage
{
    internal class FrmImportUser : UBaseForm
    {
        /// <summary>
        /// Created in the Load handler; FormatBindSource and BeginAccountBatchAuthor both use it,
        /// so they depend on Load having run first.
        /// </summary>
        private BUserManage m_UserManage;

        private DataGridViewStyleConfig m_UserGridStyle;

        private IContainer components;

        private UStyle.UDataGridViewExtend t_dge_UserList;

        private UStyle.UButton t_btn_Import;

        private UStyle.UButton t_btn_Cancel;

        private UStyle.UProgressPanel t_pp_Waiting;

        /// <summary>
        /// Built lazily once and then reused, so AfterReadAccountList sets BindSource on the same
        /// layout that Load already bound with no data.
        /// </summary>
        private DataGridViewStyleConfig UserGridStyle
        {
            get
            {
                if (this.m_UserGridStyle == null)
                {
                    m_UserGridStyle = new DataGridViewStyleConfig();
                    m_UserGridStyle.EndColumnAutoSize  = true;
                    m_UserGridStyle.AddSelectedColumn("UsrSelectedHead", 60, true);
                    m_UserGridStyle.Add("CloudAccount", Properties.Resources.H_233, 120);
                    m_UserGridStyle.Add("UserName", Properties.Resources.H_234, 120);
                    m_UserGridStyle.Add("RegisterDate", Properties.Resources.H_308, 100);
                    m_UserGridStyle.Add("PhoneNumber", Properties.Resources.H_246, 120);
                }
                return m_UserGridStyle;
            }
        } 

        /// <summary>
        /// Filled on Import from the selected grid rows; the same list is saved by UpdateUsers and
        /// read by CreateAuthorAccounts.
        /// </summary>
        public BindingList<MUserDefine> SelectedUsers
        {
            get; private set;
        }

        /// <summary>
        /// Without a signed-in cloud account it warns and returns, leaving the grid empty and
        /// Import enabled. Otherwise Import stays disabled until AfterReadAccountList receives a
        /// non-empty list.
        /// </summary>
        private void ShowAccountList()
        {
            if (InitMonitoring.AccountInfo == null
                || InitMonitoring.AccountInfo.IsCloudAccount == false)
            {
                UMessageBox.Waring(Properties.Resources.H_329);
                return;
            }

            this.t_pp_Waiting.Visible = true;
            this.t_btn_Import.Enabled = false;
            AccountFactory factory = new AccountFactory();
            factory.ReadAccountListAsync(InitMonitoring.AccountInfo.AccountName, InitMonitoring.AccountInfo.AccountPassword,
                this.AfterReadAccountList);
        }

        /// <summary>
        /// Invoked by the asynchronous read, so UI work is marshalled through Invoke; if the form
        /// is no longer Created, the reply is dropped. On an exception or an empty list the waiting
        /// panel hides but Import remains disabled.
        /// </summary>
        private void AfterReadAccountList(BRIRITOR.Monitoring.Model.FlowControl.MAccountResponse model)
        {
            AnonymityEventHandle exe = delegate ()
            {
                this.t_pp_Waiting.Visible = false;
                if (model.IsException) UMessageBox.Exception(model.ExceptionInfo);
                else
                {
                    //如果没有云账号，提示无数据
                    if (model.Items == null || model.Items.Count == 0) UMessageBox.Waring(Properties.Resources.H_330);
                    else
                    {
                        this.UserGridStyle.BindSource = this.FormatBindSource(model.Items);
                        // Assigning the style again makes the grid rebind to the filtered list
                        // that was just set.
                        this.t_dge_UserList.BindGridStyle = this.UserGridStyle;
                        this.t_btn_Import.Enabled = true;
                    }
                }
            };
            if (this.Created) Invoke(exe);
        }

        /// <summary>
        /// Removes cloud accounts already present locally and returns the same list it changed. It
        /// walks backwards so RemoveAt does not shift unvisited items: with three items, removing
        /// index 2 leaves indexes 1 and 0 in place.
        /// </summary>
        private List<MAccountInfo> FormatBindSource(List<MAccountInfo> collection)
        {
            List<string> localUserAccounts = this.m_UserManage.GetLocalAuthPersonAccount();
            for (int n = collection.Count - 1; n >= 0; n--)
            {
                if (localUserAccounts.Contains(collection[n].CloudAccount))
                    collection.RemoveAt(n);
            }
            return collection;
        }

        /// <summary>
        /// Each selected account becomes a new local user with a fresh UUID. Both CloudAccount and
        /// UserAccount take the cloud account name, and CreateTime takes the registration date.
        /// </summary>
        private BindingList<MUserDefine> CreateImportUser(List<MAccountInfo> myCollection)
        {
            BindingList<MUserDefine> users = new BindingList<MUserDefine>();
            foreach (MAccountInfo account in myCollection)
            {
                MUserDefine user = new MUserDefine(true);
                user.UserId = LocalCodeManage.CreateUUID();
                user.UserName = account.UserName;
                user.UserPassword = "123";//导入默认密码是123
                user.CloudAccount = account.CloudAccount;
                user.AccountType = AccountTypes.Normal;
                user.UserAccount = account.CloudAccount;
                user.CreateTime = account.RegisterDate;
                user.IsImport = true;
                user.IsSystemUser = false;
                user.State = UserStates.Normal;
                users.Add(user);
            }
            return users;
        }

        /// <summary>
        /// Runs off the UI thread. If AccountAuthorBatch throws, UpdateUsers is skipped, so nothing
        /// is stored locally; the panel is hidden and the error is shown on the UI thread.
        /// </summary>
        private void BeginAccountBatchAuthor(List<MAccountAuthor> myAuthorAccounts)
        {
            try
            {
                AccountFactory factory = new AccountFactory();
                factory.AccountAuthorBatch(myAuthorAccounts);
                //账号授权成功后，才能将授权的账号导入到本地

                this.m_UserManage.UpdateUsers(this.SelectedUsers);
                AnonymityEventHandle exe = delegate ()
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }; 
                if (this.Created) Invoke(exe);
            }
            catch (Exception ex)
            {
                AnonymityEventHandle exe = delegate ()
                {
                    this.t_pp_Waiting.Visible = false;
                    UMessageBox.Exception(ex); 
                }; 
                if (this.Created) Invoke(exe); 
            } 
        }

        /// <summary>
        /// Links each authorization to its user through LocalUserId, which is the UserId generated
        /// in CreateImportUser, so SelectedUsers must be set before this runs.
        /// </summary>
        private List<MAccountAuthor> CreateAuthorAccounts()
        {
            //选中的用户账号，不会无数据，已经在之前验证过了
            if(this.SelectedUsers == null || this.SelectedUsers.Count==0) return null;
            List<MAccountAuthor> myAuthorAccounts = new List<MAccountAuthor>();
            foreach(MUserDefine user in this.SelectedUsers)
            {
                MAccountAuthor model = new MAccountAuthor();
                model.AccountName = user.CloudAccount;
                model.AuthorType = BRIRITOR.Monitoring.Model.AuthorTypes.Mutual;//用户添加默认是相互授权
                model.LocalUserId = user.UserId;
                myAuthorAccounts.Add(model);
            }
            return myAuthorAccounts;
        }


        public FrmImportUser()
        {
            this.components = null;
            this.InitializeComponent();
        }

        private void FrmImportUser_Load(object sender, EventArgs e)
        {
            try
            {
                this.m_UserManage = new BUserManage();
                this.t_dge_UserList.BindGridStyle = this.UserGridStyle;
                this.ShowAccountList();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void t_btn_Import_Click(object sender, EventArgs e)
        {
            try
            {
                List<MAccountInfo> collection = this.t_dge_UserList.GetSelectedRows<MAccountInfo>();
                if (collection == null || collection.Count == 0)
                {
                    UMessageBox.Waring(Properties.Resources.H_309);
                    return;
                }
                // This order is required: CreateAuthorAccounts reads SelectedUsers.
                this.SelectedUsers = CreateImportUser(collection);
                List<MAccountAuthor> myAuthorAccounts = CreateAuthorAccounts();
                this.t_pp_Waiting.Visible = true;
                AnonymityEventHandle exe = delegate ()
                {
                    this.BeginAccountBatchAuthor(myAuthorAccounts);
                };
                // Calling BeginInvoke on the delegate runs the batch on a thread-pool thread, so
                // the dialog keeps repainting while the waiting panel is shown.
                exe.BeginInvoke(null, null);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            } 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The waiting panel is added to Controls first, which puts it at the front of the z-order,
        /// so it draws over the grid when made visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.t_dge_UserList = new UStyle.UDataGridViewExtend(this.components);
            this.t_btn_Import = new UStyle.UButton(this.components);
            this.t_btn_Cancel = new UStyle.UButton(this.components);
            this.t_pp_Waiting = new UStyle.UProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_UserList)).BeginInit();
            this.SuspendLayout();
            // 
            // t_dge_UserList
            // 
            this.t_dge_UserList.AllowFilter = false;
            this.t_dge_UserList.AllowUserToAddRows = false;
            this.t_dge_UserList.AllowUserToDeleteRows = false;
            this.t_dge_UserList.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = Color.AliceBlue;
            this.t_dge_UserList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dge_UserList.BackgroundColor = Color.White;
            this.t_dge_UserList.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.t_dge_UserList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dge_UserList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.t_dge_UserList.ExcelExportConfig = null;
            this.t_dge_UserList.Location = new Point(9, 41);
            this.t_dge_UserList.MultiSelect = false;
            this.t_dge_UserList.Name = "t_dge_UserList";
            this.t_dge_UserList.RowHeadersWidth = 24;
            this.t_dge_UserList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            this.t_dge_UserList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dge_UserList.RowTemplate.Height = 23;
            this.t_dge_UserList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dge_UserList.Size = new Size(640, 373);
            this.t_dge_UserList.TabIndex = 1;
            // 
            // t_btn_Import
            // 
            this.t_btn_Import.BackColor = Color.Transparent;
            this.t_btn_Import.Location = new Point(513, 420);
            this.t_btn_Import.Name = "t_btn_Import";
            this.t_btn_Import.Size = new Size(65, 23);
            this.t_btn_Import.TabIndex = 6;
            this.t_btn_Import.Text = "导入(&I)";
            this.t_btn_Import.UseVisualStyleBackColor = false;
            this.t_btn_Import.Click += new EventHandler(this.t_btn_Import_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = Color.Transparent;
            this.t_btn_Cancel.Location = new Point(584, 420);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new Size(65, 23);
            this.t_btn_Cancel.TabIndex = 7;
            this.t_btn_Cancel.Text = "取消(&C)";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_pp_Waiting
            // 
            this.t_pp_Waiting.BackColor = Color.White;
            this.t_pp_Waiting.BorderStyle = BorderStyle.FixedSingle;
            this.t_pp_Waiting.Description = "请耐心等待片刻,正在从云平台查询账号...";
            this.t_pp_Waiting.DescriptionFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.t_pp_Waiting.Location = new Point(169, 141);
            this.t_pp_Waiting.MaximumSize = new Size(600, 86);
            this.t_pp_Waiting.MinimumSize = new Size(260, 64);
            this.t_pp_Waiting.Name = "t_pp_Waiting";
            this.t_pp_Waiting.Size = new Size(315, 79);
            this.t_pp_Waiting.TabIndex = 8;
            this.t_pp_Waiting.Title = "";
            this.t_pp_Waiting.TitleFont = new Font("宋体", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.t_pp_Waiting.Visible = false;
            // 
            // FrmImportUser
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(658, 460);
            this.Controls.Add(this.t_pp_Waiting);
            this.Controls.Add(this.t_btn_Import);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_dge_UserList);
            this.Name = "FrmImportUser";
            this.Text = "从云平台导入账号";
            this.Load += new EventHandler(this.FrmImportUser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_UserList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
