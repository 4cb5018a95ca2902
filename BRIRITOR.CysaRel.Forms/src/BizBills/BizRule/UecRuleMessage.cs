/*
 * Shows rule engine results one at a time in a read-only text box, with up and down buttons to
 * step through them and a label giving position and total. Assigning RuleResult replaces the list,
 * goes back to the first message and refreshes, while each button click moves the index within 0
 * to Count-1 and refreshes. Every refresh recomputes button states and the label, and for a
 * non-null current result it shows its Message and raises AfterChangedRuleResult with that result.
 */
namespace BRIRITOR.CysaRel.Forms.BizBills.BizRule
{
    using BRIRITOR.Common.RuleEngine.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using BRIRITOR.UStyle;

    /// <summary>
    /// 规则引擎返回消息显示格式化
    /// </summary>
    internal class UecRuleMessage : UUserControl
    {
        /// <summary>
        /// 必须的设计器变量
        /// </summary>
        private IContainer components;
        /// <summary>
        /// 向下控制按钮
        /// </summary>
        private UButton t_btnDown;
        /// <summary>
        /// 向上控制按钮
        /// </summary>
        private UButton t_btnUp;
        /// <summary>
        /// 消息显示框
        /// </summary>
        private UTextBox t_txt_Message;
        /// <summary>
        /// 消息总条数
        /// </summary>
        private ULabel t_lbl_Count;
        /// <summary>
        /// 消息内容下标
        /// </summary>
        private int m_MessageIndex;
        /// <summary>
        /// 规则消息数量
        /// </summary>
        private string m_CountString;
        /// <summary>
        /// 结论规则
        /// </summary>
        private List<MRuleResult> m_RuleResult;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UecRuleMessage()
        {
            m_MessageIndex = 0;
            m_CountString = string.Empty;
            this.components = null;
            // The designer controls are built before the list exists, and nothing in
            // InitializeComponent reads RuleResult.
            InitializeComponent();
            
            //初始化容器
            m_RuleResult = new List<MRuleResult>();
        }

        /// <summary>
        /// 规则结论
        /// </summary>
        public List<MRuleResult> RuleResult
        {
            get { return m_RuleResult; }
            set
            {
                //重置消息状态
                this.m_RuleResult = value;
                // The index goes back to 0 so a shorter new list cannot leave it past the end.
                this.m_MessageIndex = 0;
                this.m_CountString = string.Empty;
                this.RefreshMessage();
            }
        }

        /// <summary>
        /// 当规则内容改变后触发该事件
        /// </summary>
        internal event ChangedRuleResultEventHandle AfterChangedRuleResult;

        /// <summary>
        /// 向上控制按钮
        /// </summary>
        private void t_btnUp_Click(object sender, EventArgs e)
        {
            // The index stops at the first message; the refresh still runs, so the event fires
            // again for the same result.
            if (this.m_MessageIndex - 1 >= 0)
            {
                this.m_MessageIndex--;
            }
            this.RefreshMessage();
        }

        /// <summary>
        /// 向下控制按钮
        /// </summary>
        private void t_btnDown_Click(object sender, EventArgs e)
        {
            // The index stops at the last message, Count-1; as with Up, the refresh and event
            // happen even when it does not move.
            if (this.m_MessageIndex + 1 < this.RuleResult.Count)
            {
                this.m_MessageIndex++;
            }
            this.RefreshMessage();
        }

		/// <summary>
		/// 设置上下按钮
		/// </summary>
		private void SetUpDownButton()
		{
			//设置上下按钮
			t_btnUp.Enabled = false;
			// Both buttons start disabled, so with zero or one result neither can be pressed; with
			// 3 results, index 0 enables only Down, index 2 only Up and index 1 both.
			t_btnDown.Enabled = false;
			if (this.RuleResult.Count <= 1)
			{
				return;
			}
			if (this.m_MessageIndex == 0)
			{
				t_btnUp.Enabled = false;
			}
			else
			{
				t_btnUp.Enabled = true;
			}
			if (this.m_MessageIndex == this.RuleResult.Count - 1)
			{
				t_btnDown.Enabled = false;
			}
			else
			{
				t_btnDown.Enabled = true;
			}
		}

        /// <summary>
        /// 刷新消息
        /// </summary>
        private void RefreshMessage()
        {
            //设置按钮状态
            this.SetUpDownButton();
            //更新界面
            this.t_lbl_Count.Text = string.Format("消息：({0}/{1})", this.m_MessageIndex + 1, this.RuleResult.Count);
            // The label shows the index plus one, e.g. "消息：(2/3)" at index 1 of 3. A null entry
            // keeps the previous text on screen and raises no event.
            if (this.RuleResult[this.m_MessageIndex] != null)
            {
                this.t_txt_Message.Text = this.RuleResult[this.m_MessageIndex].Message;
                if (this.AfterChangedRuleResult != null)
                {
                    this.AfterChangedRuleResult(this.RuleResult[this.m_MessageIndex]);
                }
            }
        }

        #region 窗体设计

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The child buttons, text box and label are constructed with components as their
            // container in InitializeComponent.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UecRuleMessage));
            this.t_btnDown = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnUp = new BRIRITOR.UStyle.UButton(this.components);
            this.t_txt_Message = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_lbl_Count = new BRIRITOR.UStyle.ULabel(this.components);
            this.SuspendLayout();
            // 
            // t_btnDown
            // 
            this.t_btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btnDown.BackColor = System.Drawing.Color.Transparent;
            this.t_btnDown.Image = ((System.Drawing.Image)(resources.GetObject("t_btnDown.Image")));
            this.t_btnDown.Location = new System.Drawing.Point(242, 91);
            this.t_btnDown.Name = "t_btnDown";
            this.t_btnDown.Size = new System.Drawing.Size(27, 25);
            this.t_btnDown.TabIndex = 3;
            this.t_btnDown.UseVisualStyleBackColor = false;
            this.t_btnDown.Click += new System.EventHandler(this.t_btnDown_Click);
            // 
            // t_btnUp
            // 
            this.t_btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btnUp.BackColor = System.Drawing.Color.Transparent;
            this.t_btnUp.Image = ((System.Drawing.Image)(resources.GetObject("t_btnUp.Image")));
            this.t_btnUp.Location = new System.Drawing.Point(209, 91);
            this.t_btnUp.Name = "t_btnUp";
            this.t_btnUp.Size = new System.Drawing.Size(27, 25);
            this.t_btnUp.TabIndex = 2;
            this.t_btnUp.UseVisualStyleBackColor = false;
            this.t_btnUp.Click += new System.EventHandler(this.t_btnUp_Click);
            // 
            // t_txt_Message
            // 
            this.t_txt_Message.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Message.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Message.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Message.Location = new System.Drawing.Point(5, 4);
            this.t_txt_Message.Multiline = true;
            this.t_txt_Message.Name = "t_txt_Message";
            this.t_txt_Message.ReadOnly = true;
            this.t_txt_Message.Size = new System.Drawing.Size(265, 82);
            this.t_txt_Message.TabIndex = 4;
            // 
            // t_lbl_Count
            // 
            this.t_lbl_Count.AutoSize = true;
            this.t_lbl_Count.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Count.Location = new System.Drawing.Point(8, 100);
            this.t_lbl_Count.Name = "t_lbl_Count";
            this.t_lbl_Count.Size = new System.Drawing.Size(35, 12);
            this.t_lbl_Count.TabIndex = 5;
            this.t_lbl_Count.Text = "消息:";
            // 
            // UecRuleMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_lbl_Count);
            this.Controls.Add(this.t_txt_Message);
            this.Controls.Add(this.t_btnDown);
            this.Controls.Add(this.t_btnUp);
            this.Name = "UecRuleMessage";
            this.Size = new System.Drawing.Size(274, 121);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
