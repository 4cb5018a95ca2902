using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    /// <summary>
    /// Dialog that lists every state in StateNodeConfig except CurrentStatus. It returns the chosen
    /// key through NewStatus, with DialogResult.OK.
    /// </summary>
    public class FrmChangeState : UBaseForm
    {
        #region 字段
        #region 私有字段
        #region 控件
        private IContainer components;

        private ULabel uLabel1;

        private UTreeView t_tvw_Status;

        private UButton t_btn_OK;

        private UButton t_btn_Cancel;

        private ImageList t_iml_Tree;
        #endregion 控件
        #endregion
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmChangeState()
        {
            this.components = null;
            this.InitializeComponent();
        }
        #endregion 构造函数

        #region 属性
        /// <summary>
        /// 节点配置
        /// </summary>
        public Dictionary<string, string> StateNodeConfig
        {
            get;
            set;
        }

        /// <summary>
        /// 当前模块Id
        /// </summary>
        public string CurrentModuleId { get; set; }

        /// <summary>
        /// 当前状态
        /// </summary>
        public string CurrentStatus { get; set; }

        /// <summary>
        /// 新状态
        /// </summary>
        public string NewStatus { get; private set; }

        /// <summary>
        /// 不可使用"暂存中"状态
        /// </summary>
        public bool DisableTempState { get; set; }
        #endregion 属性

        #region 事件

        private void FrmChangeStatus_Load(object sender, System.EventArgs e)
        {
            try
            {
                // StateNodeConfig must be set before the form loads. A null dictionary throws
                // here, the message box shows it, and the tree stays empty.
                foreach (var state in this.StateNodeConfig.Keys)
                {
                    if (state == this.CurrentStatus) continue;
                    if (state == FormConfig.TempSaveStateId && !this.DisableTempState) continue;

                    var node = new TreeNode();
                    node.Text = this.StateNodeConfig[state];
                    // The node keeps the state key in Tag and shows the dictionary value as its
                    // text.
                    node.Tag = state;

                    this.t_tvw_Status.Nodes.Add(node);
                }
            }
            catch (System.Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 事件(btn) - 双击节点
        /// </summary>
        private void t_tvw_Status_DoubleClick(object sender, System.EventArgs e)
        {
            //调用“确定”按钮事件
            this.t_btn_OK_Click(null, null);
        }

        /// <summary>
        /// 事件(btn) - 确定
        /// </summary>
        private void t_btn_OK_Click(object sender, System.EventArgs e)
        {
            if (this.t_tvw_Status.SelectedNode == null)
            {
                // With nothing selected the dialog stays open and NewStatus is left unchanged. A
                // double-click with no selection also ends here.
                UMessageBox.Enter(Resources.H_2094);
            }
            else
            {
                // NewStatus is set only here, so Cancel never changes it.
                this.NewStatus = this.t_tvw_Status.SelectedNode.Tag as string;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// 事件(btn) - 取消
        /// </summary>
        private void t_btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion 事件

        #region 释放资源
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 释放资源

        #region 设计器代码
        /// <summary>
        /// 设计器代码
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmChangeState));
            this.uLabel1 = new ULabel(this.components);
            this.t_tvw_Status = new UTreeView(this.components);
            this.t_iml_Tree = new ImageList(this.components);
            this.t_btn_OK = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);

            this.SuspendLayout();
            //
            // uLabel1
            //
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = Color.Transparent;
            this.uLabel1.Location = new Point(12, 44);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new Size(137, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "请选择单据要修改到的状态：";
            //
            // t_tvw_Status
            //
            this.t_tvw_Status.BackColor = Color.White;
            this.t_tvw_Status.ImageIndex = 0;
            this.t_tvw_Status.ImageList = this.t_iml_Tree;
            this.t_tvw_Status.Location = new Point(11, 61);
            this.t_tvw_Status.Name = "t_tvw_Status";
            this.t_tvw_Status.SelectedImageIndex = 0;
            this.t_tvw_Status.Size = new Size(294, 263);
            this.t_tvw_Status.TabIndex = 1;
            this.t_tvw_Status.DoubleClick += new System.EventHandler(this.t_tvw_Status_DoubleClick);
            //
            // t_iml_Tree
            //
            this.t_iml_Tree.ImageStream = ((ImageListStreamer)(resources.GetObject("t_iml_Tree.ImageStream")));
            this.t_iml_Tree.TransparentColor = Color.Transparent;
            this.t_iml_Tree.Images.SetKeyName(0, "folder_closed_16.png");
            //
            // t_btn_OK
            //
            this.t_btn_OK.BackColor = Color.Transparent;
            this.t_btn_OK.Location = new Point(169, 334);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new Size(65, 23);
            this.t_btn_OK.TabIndex = 2;
            this.t_btn_OK.Text = "确定";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            //
            // t_btn_Cancel
            //
            this.t_btn_Cancel.BackColor = Color.Transparent;
            this.t_btn_Cancel.Location = new Point(240, 334);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new Size(65, 23);
            this.t_btn_Cancel.TabIndex = 3;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            //
            // FrmChangeState
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new Size(316, 368);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_tvw_Status);
            this.Controls.Add(this.uLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmChangeState";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "修改状态";
            this.Load += new System.EventHandler(this.FrmChangeStatus_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion 设计器代码
    }
}
