/*
 * Shows rows in a grid as a modal picker and returns the bound object of the chosen row. Callers
 * share one form through Instance, assign GridStyle (which copies the style, binds it and resizes
 * the form), then show it. Enter, a data-cell double-click and the OK button all run
 * SelectedRecord, which stores the current row's DataBoundItem, sets DialogResult to OK and
 * closes. Cancel closes with DialogResult Cancel, and a label tracks the current row position
 * against the row count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.UStyle.BaseForm
{
    internal class UMultiSelectForm : UBaseForm
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards, so every caller shares one
        /// form, grid and selection state.
        /// </summary>
        static private UMultiSelectForm s_Instance;
        private DataGridViewStyleConfig m_GridStyle;
        /// <summary>
        /// Base width in pixels for the form; the GridStyle setter adds row-header growth to it and
        /// the Load handler adds 24 more.
        /// </summary>
        private int m_GridWidth;
        private object m_SelectedResult;
        /// <summary>
        /// Format that takes the 1-based current row and the row count; it is loaded in the static
        /// constructor.
        /// </summary>
        static readonly private string COUNT_FORMAT;

        private System.ComponentModel.IContainer components = null;
        private UDataGridViewExtend t_dgvRecordList;
        private ULabel t_lblCount;
        private UButton t_btn_Enter;
        private UButton t_btn_Cancel;

        public UMultiSelectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面のインスタンスです。
        /// </summary>
        /// <value>画面のインスタンス</value>
        public static UMultiSelectForm Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new UMultiSelectForm();
                return s_Instance;
            }
        }

        /// <summary>
        /// 表示データ内容を設定、取得します。
        /// </summary>
        /// <value>DataGridView用のStyle情報</value>
        public DataGridViewStyleConfig GridStyle
        {
            get { return m_GridStyle; }
            set
            {
                // Preset to Cancel so that closing the form without a selection reports Cancel.
                this.DialogResult = DialogResult.Cancel;
                // Binds a copy, so the caller's column objects are not attached to this grid.
                m_GridStyle = CopyStyle(value);
                if (m_GridStyle != null)
                {
                    t_dgvRecordList.BindGridStyle = m_GridStyle;
                    int intHeaderWidthOld = t_dgvRecordList.RowHeadersWidth;
                    t_dgvRecordList.ReSetRowHeaderWidth();
                    int intHeaderChangedWidth = t_dgvRecordList.RowHeadersWidth - intHeaderWidthOld;
                    // The header change is tripled: if the row header grows from 24 to 34 pixels,
                    // GridWidth rises by 30.
                    GridWidth += intHeaderChangedWidth * 3;
                    Width = GridWidth;
                    t_lblCount.Text = string.Format(COUNT_FORMAT, 1, t_dgvRecordList.RowCount);
                    // Read-only grids switch to whole-row selection so that a click highlights the
                    // full record.
                    if (t_dgvRecordList.ReadOnly == true)
                        t_dgvRecordList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                }
            }
        }

        /// <summary>
        /// 選択結果を取得します。
        /// </summary>
        /// <value>選択行のデータ</value>
        public object SelectedResult
        {
            get { return m_SelectedResult; }
        }

        /// <summary>
        /// 選択行のインデックスを取得します。
        /// </summary>
        /// <value>選択行のインデックス</value>
        public int SelectedIndex
        {
            // Read live from the grid's current row rather than stored when the selection is made.
            get { return t_dgvRecordList.CurrentRow.Index; }
        }

        /// <summary>
        /// 画面の横幅を設定、取得します。
        /// </summary>
        /// <value>画面の横幅</value>
        public int GridWidth
        {
            get { return m_GridWidth; }
            set { m_GridWidth = value; }
        }

        /// <summary>
        /// <para>ＦＯＲＭＬＯＡＤ処理</para>
        /// </summary>
        /// <param name="sender">送付元</param>
        /// <param name="e">イベント引数</param>
        private void UMultiSelectForm_Load(object sender, EventArgs e)
        {
            // Adds 24 pixels beyond GridWidth, so a form last sized in the GridStyle setter ends
            // up 24 pixels wider when shown.
            Width = GridWidth + 24;
        }


        /// <summary>
        /// OKボタン押下
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            SelectedRecord();
        }

        /// <summary>
        /// Cancelボタン押下
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// データGrid：セルダブルクリック
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void t_dgvRecordList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // An index of -1 means a header cell, and double-clicks there do not select.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;
            SelectedRecord();
        }

        /// <summary>
        /// データGrid：CurrentCellChanged
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void t_dgvRecordList_CurrentCellChanged(object sender, EventArgs e)
        {
            // Only changes made while the grid has focus update the label.
            if (t_dgvRecordList.Focused == false)
                return;

            if (t_dgvRecordList.CurrentRow != null)
                t_lblCount.Text = string.Format(COUNT_FORMAT, t_dgvRecordList.CurrentRow.Index + 1, t_dgvRecordList.RowCount);
        }

        /// <summary>
        /// キー押下イベント（Enter）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_dgvRecordList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Marks the key as handled so that no KeyPress follows it before the form closes.
                e.SuppressKeyPress = true;
                SelectedRecord();
            }
        }

        /// <summary>
        /// Styleのコピー
        /// </summary>
        /// <param name="oldStyle">旧Style</param>
        /// <returns>Styleのコピー</returns>
        private DataGridViewStyleConfig CopyStyle(DataGridViewStyleConfig oldStyle)
        {
            // Null input gives null, and the GridStyle setter then skips binding.
            if (oldStyle == null)
                return null;
            DataGridViewStyleConfig newStyle = new DataGridViewStyleConfig();
            newStyle.BindSource = oldStyle.BindSource;
            newStyle.EnableSort = oldStyle.EnableSort;
            newStyle.EndColumnAutoSize = oldStyle.EndColumnAutoSize;
            newStyle.ReadOnly = oldStyle.ReadOnly;
            for (int i = 0; i < oldStyle.Items.Count; i++)
            {
                // Each column is cloned so the copy owns separate column objects, while BindSource
                // is assigned as is.
                newStyle.Items.Add(oldStyle.Items[i].Clone() as DataGridViewColumn);
            }
            return newStyle;
        }

        /// <summary>
        /// 選択行のデータを取得
        /// </summary>
        private void SelectedRecord()
        {
            // Without a current row, nothing is stored and the form stays open.
            if (t_dgvRecordList.CurrentRow == null)
                return;
            // The data-source object behind the row is handed to callers through SelectedResult.
            m_SelectedResult = t_dgvRecordList.CurrentRow.DataBoundItem;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the grid, label and buttons that InitializeComponent created with
            // it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is anchored on all sides and grows with the form, while the label and buttons
        /// are anchored to the bottom and move when it is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.t_dgvRecordList = new UDataGridViewExtend(this.components);
            this.t_lblCount = new ULabel(this.components);
            this.t_btn_Enter = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);
            ((ISupportInitialize)(this.t_dgvRecordList)).BeginInit();
            this.SuspendLayout();
            // 
            // t_dgvRecordList
            // 
            this.t_dgvRecordList.AllowFilter = false;
            this.t_dgvRecordList.AllowUserToAddRows = false;
            this.t_dgvRecordList.AllowUserToDeleteRows = false;
            this.t_dgvRecordList.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = Color.AliceBlue;
            this.t_dgvRecordList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dgvRecordList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.t_dgvRecordList.BackgroundColor = Color.White;
            this.t_dgvRecordList.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font(ObfuscatorStrings.StringTable.Get(910), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.t_dgvRecordList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dgvRecordList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.t_dgvRecordList.ExcelExportConfig = null;
            this.t_dgvRecordList.Location = new Point(12, 46);
            this.t_dgvRecordList.Name = "t_dgvRecordList";
            this.t_dgvRecordList.RowHeadersWidth = 24;
            this.t_dgvRecordList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            this.t_dgvRecordList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dgvRecordList.RowTemplate.Height = 23;
            this.t_dgvRecordList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dgvRecordList.Size = new Size(302, 325);
            this.t_dgvRecordList.TabIndex = 0;
            this.t_dgvRecordList.CellDoubleClick += new DataGridViewCellEventHandler(this.t_dgvRecordList_CellDoubleClick);
            this.t_dgvRecordList.CurrentCellChanged += new EventHandler(this.t_dgvRecordList_CurrentCellChanged);
            this.t_dgvRecordList.KeyDown += new KeyEventHandler(this.t_dgvRecordList_KeyDown);
            // 
            // t_lblCount
            // 
            this.t_lblCount.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.t_lblCount.AutoSize = true;
            this.t_lblCount.BackColor = Color.Transparent;
            this.t_lblCount.Location = new Point(19, 385);
            this.t_lblCount.Name = "t_lblCount";
            this.t_lblCount.Size = new Size(47, 12);
            this.t_lblCount.TabIndex = 1;
            this.t_lblCount.Text = ObfuscatorStrings.StringTable.Get(8732);
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.t_btn_Enter.BackColor = Color.Transparent;
            this.t_btn_Enter.ImageOffset = new Point(0, 0);
            this.t_btn_Enter.Location = new Point(178, 380);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new Size(65, 23);
            this.t_btn_Enter.TabIndex = 2;
            this.t_btn_Enter.Text = ObfuscatorStrings.StringTable.Get(8864);
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new EventHandler(this.t_btn_Enter_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.t_btn_Cancel.BackColor = Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new Point(0, 0);
            this.t_btn_Cancel.Location = new Point(249, 380);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new Size(65, 23);
            this.t_btn_Cancel.TabIndex = 3;
            this.t_btn_Cancel.Text = ObfuscatorStrings.StringTable.Get(8908);
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new EventHandler(this.t_btn_Cancel_Click);
            // 
            // UMultiSelectForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(326, 413);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_lblCount);
            this.Controls.Add(this.t_dgvRecordList);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(280, 300);
            this.Name = "UMultiSelectForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ObfuscatorStrings.StringTable.Get(15218);
            this.Load += new EventHandler(this.UMultiSelectForm_Load);
            ((ISupportInitialize)(this.t_dgvRecordList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs before the type is first used and loads the count format.
        /// </summary>
        static UMultiSelectForm()
        {
            COUNT_FORMAT = ObfuscatorStrings.StringTable.Get(15228);
        }
    }
}
