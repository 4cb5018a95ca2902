/*
 * A yellow banner control that lists plugins needing attention and offers stop, buy and close
 * actions. BindData stores the list, builds the hint text from each plugin's tool name and hint
 * info, and sizes the control to the measured text. Stop asks for confirmation, stops each stored
 * plugin through BPluginInit and hides the banner. Buy runs the payment callback from PluginConfig
 * when one is set, shows a message if any listed plugin is in the Noraml state, then hides.
 * BindData must run before either button is used, because both loop over the stored list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.UStyle;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.Common.Text;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    internal class UesPluginWarning : UserControl
    {
        private List<MPluginEntity> m_WarningPlugins;
        private System.ComponentModel.IContainer components = null;
        private UButton t_btn_Stop;
        private UButton t_btn_Buy;
        private ULabel t_lbl_Hint;
        private UPanel uPanel1;
        private ULabel t_lbl_Close;

        public UesPluginWarning()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps a reference to the caller's list and rebuilds the hint text on each call; TrimEnd
        /// drops trailing whitespace that the last formatted entry may leave.
        /// </summary>
        public void BindData( List<MPluginEntity> myCollection )
        {
            m_WarningPlugins = myCollection;
            this.t_lbl_Hint.Text = string.Empty;
            foreach (MPluginEntity sub in m_WarningPlugins)
                this.t_lbl_Hint.Text += string.Format(Properties.Resources.HP_008, sub.PluginDefine.ToolName, sub.HintInfo);
            this.t_lbl_Hint.Text = this.t_lbl_Hint.Text.TrimEnd();

            // The measuring Graphics is disposed right away; a measured height of 20 gives 32, the
            // designer's default height.
            Graphics myGraph = this.CreateGraphics();
            FormatText format = new FormatText();
            int nHeight = format.GetStringMaxHeight(myGraph, this.t_lbl_Hint.Text, this.Font, false);
            myGraph.Dispose();
            this.Height = nHeight + 12;
        }

        private void t_btn_Stop_Click(object sender, EventArgs e)
        {
            try
            {
                // Any answer other than Yes cancels without stopping anything.
                if (UMessageBox.Ask(Properties.Resources.HP_010, DialogSizes.Standard) != DialogResult.Yes)
                    return;
                BPluginInit init = new BPluginInit();
                foreach (MPluginEntity sub in m_WarningPlugins)
                {
                    init.StopPlugin(sub);
                }
                // The banner hides only after every stop succeeds; an exception shows a message
                // and leaves the banner visible, with earlier plugins already stopped.
                this.Visible = false;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Buy_Click(object sender, EventArgs e)
        {
            try
            {
                if (PluginConfig.OpenPluginPaymentForm != null)
                    PluginConfig.OpenPluginPaymentForm();
                // The scan ends at the first plugin in the Noraml state.
                bool bIsHasNormal = false;
                foreach (MPluginEntity sub in m_WarningPlugins)
                {
                    if (sub.State == PluginStates.Noraml)
                    {
                        bIsHasNormal = true;
                        break;
                    }
                }
                if (bIsHasNormal)
                    UMessageBox.Enter(Properties.Resources.H_2167, DialogSizes.Standard);
                this.Visible = false;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_Close_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The hint label fills the width left by the right-docked 194-pixel button panel, indented
        /// 20 pixels by the control's padding.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_btn_Stop = new UButton(this.components);
            this.t_btn_Buy = new UButton(this.components);
            this.t_lbl_Hint = new ULabel(this.components);
            this.uPanel1 = new UPanel(this.components);
            this.t_lbl_Close = new ULabel(this.components);
            this.uPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_btn_Stop
            // 
            this.t_btn_Stop.BackColor = Color.Transparent;
            this.t_btn_Stop.ImageOffset = new Point(0, 0);
            this.t_btn_Stop.Location = new Point(15, 3);
            this.t_btn_Stop.Name = "t_btn_Stop";
            this.t_btn_Stop.Size = new Size(65, 23);
            this.t_btn_Stop.TabIndex = 0;
            this.t_btn_Stop.Text = string.Empty;
            this.t_btn_Stop.UseVisualStyleBackColor = false;
            this.t_btn_Stop.Click += new EventHandler(this.t_btn_Stop_Click);
            // 
            // t_btn_Buy
            // 
            this.t_btn_Buy.BackColor = Color.Transparent;
            this.t_btn_Buy.ImageOffset = new Point(0, 0);
            this.t_btn_Buy.Location = new Point(86, 3);
            this.t_btn_Buy.Name = "t_btn_Buy";
            this.t_btn_Buy.Size = new Size(65, 23);
            this.t_btn_Buy.TabIndex = 1;
            this.t_btn_Buy.Text = string.Empty;
            this.t_btn_Buy.UseVisualStyleBackColor = false;
            this.t_btn_Buy.Click += new EventHandler(this.t_btn_Buy_Click);
            // 
            // t_lbl_Hint
            // 
            this.t_lbl_Hint.BackColor = Color.Transparent;
            this.t_lbl_Hint.Dock = DockStyle.Fill;
            this.t_lbl_Hint.ForeColor = Color.Red;
            this.t_lbl_Hint.Location = new Point(20, 0);
            this.t_lbl_Hint.Name = "t_lbl_Hint";
            this.t_lbl_Hint.Size = new Size(465, 32);
            this.t_lbl_Hint.TabIndex = 2;
            this.t_lbl_Hint.Text = string.Empty;
            this.t_lbl_Hint.TextAlign = ContentAlignment.MiddleLeft;
            this.t_lbl_Hint.UseCompatibleTextRendering = true;
            // 
            // uPanel1
            // 
            this.uPanel1.Controls.Add(this.t_lbl_Close);
            this.uPanel1.Controls.Add(this.t_btn_Buy);
            this.uPanel1.Controls.Add(this.t_btn_Stop);
            this.uPanel1.Dock = DockStyle.Right;
            this.uPanel1.Location = new Point(485, 0);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new Size(194, 32);
            this.uPanel1.TabIndex = 3;
            // 
            // t_lbl_Close
            // 
            this.t_lbl_Close.BackColor = Color.Transparent;
            this.t_lbl_Close.Image = Properties.Resources.Quit;
            this.t_lbl_Close.Location = new Point(160, 4);
            this.t_lbl_Close.Name = "t_lbl_Close";
            this.t_lbl_Close.Size = new Size(28, 21);
            this.t_lbl_Close.TabIndex = 2;
            this.t_lbl_Close.Text = string.Empty;
            this.t_lbl_Close.Click += new EventHandler(this.t_lbl_Close_Click);
            // 
            // UesPluginWarning
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(255, 255, 128);
            this.Controls.Add(this.t_lbl_Hint);
            this.Controls.Add(this.uPanel1);
            this.Name = "UesPluginWarning";
            this.Padding = new Padding(20, 0, 0, 0);
            this.Size = new Size(679, 32);
            this.uPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
