/*
 * Shows a grid of notices fetched from BNoticeManage and filtered by the state radio buttons and
 * the expire check box. Load, each radio change and each expire toggle all go through
 * ShowNoticeList, which reads the filters, queries the manager and rebinds the grid. Clicking a
 * cell either opens a web link in the default browser or opens a FrmNoticeBrowser dialog. When the
 * StateNone filter is active, the list is queried again after a click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Notice
{
	internal class UecNoticeManage : UUserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UecNoticeManage()
		{
			ObfuscatorRuntime.RuntimeStartup.Initialize();
			this.components = null;
			this.InitializeComponent();
			// Created after InitializeComponent, but before Load fires, which is when the manager
			// is first used.
			this.m_NoticeManager = new BNoticeManage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindSystemNotice(List<MNotice> myCollection)
		{
			// Assigning the finished config to BindGridStyle binds the list and builds the
			// columns: a 40-wide image column, a 420-wide link column and a 40-wide text column.
			DataGridViewStyleConfig dataGridViewStyleConfig = new DataGridViewStyleConfig();
			dataGridViewStyleConfig.BindSource = myCollection;
			dataGridViewStyleConfig.EndColumnAutoSize = true;
			dataGridViewStyleConfig.AddImage(ObfuscatorStrings.StringTable.Get(15490), Resources.H_222, 40);
			DataGridViewLinkColumn dataGridViewLinkColumn = new DataGridViewLinkColumn();
			dataGridViewLinkColumn.Name = ObfuscatorStrings.StringTable.Get(15514);
			dataGridViewLinkColumn.DataPropertyName = ObfuscatorStrings.StringTable.Get(15514);
			dataGridViewLinkColumn.HeaderText = Resources.H_224;
			dataGridViewLinkColumn.Width = 420;
			dataGridViewStyleConfig.Add(dataGridViewLinkColumn);
			dataGridViewStyleConfig.Add(ObfuscatorStrings.StringTable.Get(1708), Resources.H_319, 40);
			this.t_dgv_Notice.BindGridStyle = dataGridViewStyleConfig;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowNoticeList()
		{
			int noticeType = this.GetNoticeType();
			int noticeState = this.GetNoticeState();
			// t_ckb_Expire is hidden and starts unchecked, so this passes false unless its Checked
			// value is set in code.
			List<MNotice> myCollection = this.m_NoticeManager.GetNoticeList(noticeType, noticeState, this.t_ckb_Expire.Checked);
			this.BindSystemNotice(myCollection);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetNoticeState()
		{
			// Maps the state radios to the query value: StateNone gives 1, StateRead gives 2, and
			// StateAll (or no radio checked) gives 0. StateNone is checked by default, so the
			// first load queries with 1.
			int result;
			if (this.t_rdb_StateNone.Checked)
			{
				result = 1;
			}
			else if (this.t_rdb_StateRead.Checked)
			{
				result = 2;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetNoticeType()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UecNoticeManage_Load(object sender, EventArgs e)
		{
			try
			{
				this.ShowNoticeList();
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetNoticeCheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;
			// When the user switches radios, both the old and the new button raise CheckedChanged.
			// Only the focused one passes this check, so a click reloads the list once, and
			// setting Checked in code does not reload it.
			if (radioButton != null && radioButton.Focused)
			{
				try
				{
					this.ShowNoticeList();
				}
				catch (Exception ex)
				{
					UMessageBox.Exception(ex);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_ckb_Expire_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				this.ShowNoticeList();
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_dgv_Notice_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (this.t_dgv_Notice.CurrentRow != null)
			{
				if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
				{
					try
					{
						// The notice is taken from CurrentRow, not from e.RowIndex. The dialog
						// below, however, is positioned by e.RowIndex.
						MNotice mnotice = this.t_dgv_Notice.CurrentRow.DataBoundItem as MNotice;
						if (mnotice.NoticeType == 3)
						{
							Uri noticeUri;
							if (UecNoticeManage.TryGetWebLink(mnotice.NoticeContent, out noticeUri))
							{
								Process.Start(noticeUri.AbsoluteUri);
								// Only type 3 notices whose link opens are marked read here.
								this.m_NoticeManager.SetNoticeRead(mnotice);
							}
						}
						else
						{
							List<MNotice> list = this.t_dgv_Notice.BindGridStyle.BindSource as List<MNotice>;
							FrmNoticeBrowser frmNoticeBrowser = new FrmNoticeBrowser();
							// The dialog gets the whole bound list, so the user can move between
							// notices from the clicked one.
							frmNoticeBrowser.LoadData(list, e.RowIndex);
							frmNoticeBrowser.ShowDialog();
						}
						if (this.t_rdb_StateNone.Checked)
						{
							this.ShowNoticeList();
						}
					}
					catch (Exception ex)
					{
						UMessageBox.Exception(ex);
					}
				}
			}
		}

		private static bool TryGetWebLink(string content, out Uri uri)
		{
			uri = null;
			if (string.IsNullOrEmpty(content))
			{
				return false;
			}
			Uri parsed;
			// Trims the content before parsing. Content with surrounding spaces is accepted if the
			// trimmed text is an absolute URI; relative text fails here.
			if (!Uri.TryCreate(content.Trim(), UriKind.Absolute, out parsed))
			{
				return false;
			}
			// Only http and https are accepted, so a file: or mailto: URI returns false and
			// nothing is opened.
			if (parsed.Scheme != Uri.UriSchemeHttp && parsed.Scheme != Uri.UriSchemeHttps)
			{
				return false;
			}
			uri = parsed;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// uPanel1 (the type radios) and uPanel2 (the state radios) sit at the same position;
		/// uPanel1 and uLabel1 are hidden, so only the state filter shows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			this.uGroupBox1 = new UGroupBox(this.components);
			this.uLabel2 = new ULabel(this.components);
			this.uLabel1 = new ULabel(this.components);
			this.uPanel2 = new UPanel(this.components);
			this.t_ckb_Expire = new UCheckBox(this.components);
			this.t_rdb_StateRead = new URadioButton(this.components);
			this.t_rdb_StateNone = new URadioButton(this.components);
			this.t_rdb_StateAll = new URadioButton(this.components);
			this.uPanel1 = new UPanel(this.components);
			this.t_rdb_TypeAll = new URadioButton(this.components);
			this.t_rdb_TypeOther = new URadioButton(this.components);
			this.t_rdb_TypeOrg = new URadioButton(this.components);
			this.t_rdb_TypeLorraRen = new URadioButton(this.components);
			this.t_dgv_Notice = new UDataGridViewExtend(this.components);
			this.uGroupBox1.SuspendLayout();
			this.uPanel2.SuspendLayout();
			this.uPanel1.SuspendLayout();
			((ISupportInitialize)this.t_dgv_Notice).BeginInit();
			base.SuspendLayout();
			this.uGroupBox1.CaptionTextFont = new Font(ObfuscatorStrings.StringTable.Get(556), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.uGroupBox1.Controls.Add(this.uLabel2);
			this.uGroupBox1.Controls.Add(this.uLabel1);
			this.uGroupBox1.Controls.Add(this.uPanel2);
			this.uGroupBox1.Controls.Add(this.uPanel1);
			this.uGroupBox1.Dock = DockStyle.Top;
			this.uGroupBox1.DrawType = UGroupBoxDrawTypes.TopLine;
			this.uGroupBox1.Location = new Point(0, 0);
			this.uGroupBox1.Name = ObfuscatorStrings.StringTable.Get(564);
			this.uGroupBox1.Size = new Size(658, 53);
			this.uGroupBox1.TabIndex = 2;
			this.uGroupBox1.TabStop = false;
			this.uGroupBox1.Text = ObfuscatorStrings.StringTable.Get(15528);
			this.uLabel2.AutoSize = true;
			this.uLabel2.BackColor = Color.Transparent;
			this.uLabel2.Location = new Point(35, 25);
			this.uLabel2.Name = ObfuscatorStrings.StringTable.Get(632);
			this.uLabel2.Size = new Size(53, 12);
			this.uLabel2.TabIndex = 2;
			this.uLabel2.Text = ObfuscatorStrings.StringTable.Get(15540);
			this.uLabel1.AutoSize = true;
			this.uLabel1.BackColor = Color.Transparent;
			this.uLabel1.Location = new Point(35, 26);
			this.uLabel1.Name = ObfuscatorStrings.StringTable.Get(700);
			this.uLabel1.Size = new Size(53, 12);
			this.uLabel1.TabIndex = 0;
			this.uLabel1.Text = ObfuscatorStrings.StringTable.Get(15552);
			this.uLabel1.Visible = false;
			this.uPanel2.Controls.Add(this.t_ckb_Expire);
			this.uPanel2.Controls.Add(this.t_rdb_StateRead);
			this.uPanel2.Controls.Add(this.t_rdb_StateNone);
			this.uPanel2.Controls.Add(this.t_rdb_StateAll);
			this.uPanel2.Location = new Point(94, 20);
			this.uPanel2.Name = ObfuscatorStrings.StringTable.Get(15564);
			this.uPanel2.Size = new Size(415, 23);
			this.uPanel2.TabIndex = 3;
			this.t_ckb_Expire.AutoSize = true;
			this.t_ckb_Expire.BackColor = Color.Transparent;
			this.t_ckb_Expire.Location = new Point(301, 3);
			this.t_ckb_Expire.Name = ObfuscatorStrings.StringTable.Get(15582);
			this.t_ckb_Expire.ReadOnlyColor = ReadOnlyColors.Unchanged;
			this.t_ckb_Expire.Size = new Size(84, 16);
			this.t_ckb_Expire.TabIndex = 4;
			this.t_ckb_Expire.Text = ObfuscatorStrings.StringTable.Get(15610);
			this.t_ckb_Expire.UseVisualStyleBackColor = false;
			this.t_ckb_Expire.Visible = false;
			this.t_ckb_Expire.CheckedChanged += new EventHandler(this.t_ckb_Expire_CheckedChanged);
			this.t_rdb_StateRead.AutoSize = true;
			this.t_rdb_StateRead.BackColor = Color.Transparent;
			this.t_rdb_StateRead.Location = new Point(202, 3);
			this.t_rdb_StateRead.Name = ObfuscatorStrings.StringTable.Get(15624);
			this.t_rdb_StateRead.Size = new Size(83, 16);
			this.t_rdb_StateRead.TabIndex = 2;
			this.t_rdb_StateRead.Tag = ObfuscatorStrings.StringTable.Get(15658);
			this.t_rdb_StateRead.Text = ObfuscatorStrings.StringTable.Get(15664);
			this.t_rdb_StateRead.UseVisualStyleBackColor = false;
			this.t_rdb_StateRead.CheckedChanged += new EventHandler(this.SetNoticeCheckedChanged);
			this.t_rdb_StateNone.AutoSize = true;
			this.t_rdb_StateNone.BackColor = Color.Transparent;
			this.t_rdb_StateNone.Checked = true;
			this.t_rdb_StateNone.Location = new Point(101, 3);
			this.t_rdb_StateNone.Name = ObfuscatorStrings.StringTable.Get(15678);
			this.t_rdb_StateNone.Size = new Size(83, 16);
			this.t_rdb_StateNone.TabIndex = 1;
			this.t_rdb_StateNone.TabStop = true;
			this.t_rdb_StateNone.Tag = ObfuscatorStrings.StringTable.Get(6142);
			this.t_rdb_StateNone.Text = ObfuscatorStrings.StringTable.Get(15712);
			this.t_rdb_StateNone.UseVisualStyleBackColor = false;
			this.t_rdb_StateNone.CheckedChanged += new EventHandler(this.SetNoticeCheckedChanged);
			this.t_rdb_StateAll.AutoSize = true;
			this.t_rdb_StateAll.BackColor = Color.Transparent;
			this.t_rdb_StateAll.Location = new Point(3, 3);
			this.t_rdb_StateAll.Name = ObfuscatorStrings.StringTable.Get(15726);
			this.t_rdb_StateAll.Size = new Size(71, 16);
			this.t_rdb_StateAll.TabIndex = 0;
			this.t_rdb_StateAll.Tag = ObfuscatorStrings.StringTable.Get(6594);
			this.t_rdb_StateAll.Text = ObfuscatorStrings.StringTable.Get(15758);
			this.t_rdb_StateAll.UseVisualStyleBackColor = false;
			this.t_rdb_StateAll.CheckedChanged += new EventHandler(this.SetNoticeCheckedChanged);
			this.uPanel1.Controls.Add(this.t_rdb_TypeAll);
			this.uPanel1.Controls.Add(this.t_rdb_TypeOther);
			this.uPanel1.Controls.Add(this.t_rdb_TypeOrg);
			this.uPanel1.Controls.Add(this.t_rdb_TypeLorraRen);
			this.uPanel1.Location = new Point(94, 20);
			this.uPanel1.Name = ObfuscatorStrings.StringTable.Get(15770);
			this.uPanel1.Size = new Size(415, 23);
			this.uPanel1.TabIndex = 1;
			this.uPanel1.Visible = false;
			this.t_rdb_TypeAll.AutoSize = true;
			this.t_rdb_TypeAll.BackColor = Color.Transparent;
			this.t_rdb_TypeAll.Location = new Point(3, 4);
			this.t_rdb_TypeAll.Name = ObfuscatorStrings.StringTable.Get(15788);
			this.t_rdb_TypeAll.Size = new Size(71, 16);
			this.t_rdb_TypeAll.TabIndex = 0;
			this.t_rdb_TypeAll.Tag = ObfuscatorStrings.StringTable.Get(6594);
			this.t_rdb_TypeAll.Text = ObfuscatorStrings.StringTable.Get(15758);
			this.t_rdb_TypeAll.UseVisualStyleBackColor = false;
			this.t_rdb_TypeAll.CheckedChanged += new EventHandler(this.SetNoticeCheckedChanged);
			this.t_rdb_TypeOther.AutoSize = true;
			this.t_rdb_TypeOther.BackColor = Color.Transparent;
			this.t_rdb_TypeOther.Location = new Point(301, 4);
			this.t_rdb_TypeOther.Name = ObfuscatorStrings.StringTable.Get(15818);
			this.t_rdb_TypeOther.Size = new Size(71, 16);
			this.t_rdb_TypeOther.TabIndex = 3;
			this.t_rdb_TypeOther.Tag = ObfuscatorStrings.StringTable.Get(15852);
			this.t_rdb_TypeOther.Text = ObfuscatorStrings.StringTable.Get(15858);
			this.t_rdb_TypeOther.UseVisualStyleBackColor = false;
			this.t_rdb_TypeOther.CheckedChanged += new EventHandler(this.SetNoticeCheckedChanged);
			this.t_rdb_TypeOrg.AutoSize = true;
			this.t_rdb_TypeOrg.BackColor = Color.Transparent;
			this.t_rdb_TypeOrg.Location = new Point(202, 4);
			this.t_rdb_TypeOrg.Name = ObfuscatorStrings.StringTable.Get(15870);
			this.t_rdb_TypeOrg.Size = new Size(71, 16);
			this.t_rdb_TypeOrg.TabIndex = 2;
			this.t_rdb_TypeOrg.Tag = ObfuscatorStrings.StringTable.Get(15658);
			this.t_rdb_TypeOrg.Text = ObfuscatorStrings.StringTable.Get(15900);
			this.t_rdb_TypeOrg.UseVisualStyleBackColor = false;
			this.t_rdb_TypeOrg.CheckedChanged += new EventHandler(this.SetNoticeCheckedChanged);
			this.t_rdb_TypeLorraRen.AutoSize = true;
			this.t_rdb_TypeLorraRen.BackColor = Color.Transparent;
			this.t_rdb_TypeLorraRen.Checked = true;
			this.t_rdb_TypeLorraRen.Location = new Point(101, 4);
			this.t_rdb_TypeLorraRen.Name = ObfuscatorStrings.StringTable.Get(15912);
			this.t_rdb_TypeLorraRen.Size = new Size(71, 16);
			this.t_rdb_TypeLorraRen.TabIndex = 1;
			this.t_rdb_TypeLorraRen.TabStop = true;
			this.t_rdb_TypeLorraRen.Tag = ObfuscatorStrings.StringTable.Get(6142);
			this.t_rdb_TypeLorraRen.Text = ObfuscatorStrings.StringTable.Get(15948);
			this.t_rdb_TypeLorraRen.UseVisualStyleBackColor = false;
			this.t_rdb_TypeLorraRen.CheckedChanged += new EventHandler(this.SetNoticeCheckedChanged);
			this.t_dgv_Notice.AllowFilter = false;
			this.t_dgv_Notice.AllowUserToAddRows = false;
			this.t_dgv_Notice.AllowUserToDeleteRows = false;
			this.t_dgv_Notice.AllowUserToOrderColumns = true;
			this.t_dgv_Notice.AllowUserToResizeColumns = false;
			this.t_dgv_Notice.AllowUserToResizeRows = false;
			dataGridViewCellStyle.BackColor = Color.AliceBlue;
			this.t_dgv_Notice.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
			this.t_dgv_Notice.BackgroundColor = Color.White;
			this.t_dgv_Notice.BindGridStyle = null;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = SystemColors.Control;
			dataGridViewCellStyle2.Font = new Font(ObfuscatorStrings.StringTable.Get(556), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.Padding = new Padding(0, 2, 0, 1);
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			this.t_dgv_Notice.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.t_dgv_Notice.ColumnHeadersHeight = 32;
			this.t_dgv_Notice.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.t_dgv_Notice.Dock = DockStyle.Fill;
			this.t_dgv_Notice.ExcelExportConfig = null;
			this.t_dgv_Notice.Location = new Point(0, 53);
			this.t_dgv_Notice.MultiSelect = false;
			this.t_dgv_Notice.Name = ObfuscatorStrings.StringTable.Get(15960);
			this.t_dgv_Notice.RowHeadersWidth = 27;
			this.t_dgv_Notice.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dataGridViewCellStyle3.BackColor = Color.White;
			dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(157, 218, 255);
			dataGridViewCellStyle3.SelectionForeColor = Color.Black;
			this.t_dgv_Notice.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.t_dgv_Notice.RowTemplate.Height = 23;
			this.t_dgv_Notice.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.t_dgv_Notice.Size = new Size(658, 467);
			this.t_dgv_Notice.TabIndex = 3;
			this.t_dgv_Notice.CellContentClick += new DataGridViewCellEventHandler(this.t_dgv_Notice_CellContentClick);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.t_dgv_Notice);
			base.Controls.Add(this.uGroupBox1);
			base.Name = ObfuscatorStrings.StringTable.Get(15988);
			base.Size = new Size(658, 520);
			this.Load += new EventHandler(this.UecNoticeManage_Load);
			this.uGroupBox1.ResumeLayout(false);
			this.uGroupBox1.PerformLayout();
			this.uPanel2.ResumeLayout(false);
			this.uPanel2.PerformLayout();
			this.uPanel1.ResumeLayout(false);
			this.uPanel1.PerformLayout();
			((ISupportInitialize)this.t_dgv_Notice).EndInit();
			base.ResumeLayout(false);
		}

		private BNoticeManage m_NoticeManager;

		private IContainer components;

		private UGroupBox uGroupBox1;

		private UPanel uPanel2;

		private URadioButton t_rdb_StateRead;

		private URadioButton t_rdb_StateNone;

		private URadioButton t_rdb_StateAll;

		private ULabel uLabel2;

		private UPanel uPanel1;

		private URadioButton t_rdb_TypeAll;

		private URadioButton t_rdb_TypeOther;

		private URadioButton t_rdb_TypeOrg;

		private URadioButton t_rdb_TypeLorraRen;

		private ULabel uLabel1;

		private UDataGridViewExtend t_dgv_Notice;

		private UCheckBox t_ckb_Expire;
	}
}
