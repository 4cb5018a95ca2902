/*
 * Shows a dialog where the column styles of one grid can be edited: whether each column is
 * visible, its caption, its width and its order. On load it fills a working list from the local
 * styles of StyleManage, sorted by DisplayIndex, and binds it to the grid. Edits, row moves and
 * the default-reset all change only that list and mark the rows they touch Modify. OK then merges
 * those rows back into LocalStyles and marks unmatched Normal entries Delete. StyleManage must be
 * set before the form loads.
 */
namespace BRIRITOR.UStyle.GridEx
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using BRIRITOR.Common.IO;
    using BRIRITOR.UStyle.Common;
    using BRIRITOR.UStyle.Properties;

    internal class UColumnStyleForm : UBaseForm
    {
        /// <summary>
        /// Supplies the style source (local styles, FixedMinWidth, GridStyleName) and the
        /// DataHelper that reads defaults; set through StyleManage by the caller.
        /// </summary>
        private ColumnStyleManage m_StyleManage;
        /// <summary>
        /// Working list bound to the grid; its order is the row order, and OK reads its State
        /// flags.
        /// </summary>
        private List<MColumnStyle> m_CurrentStyle;
        private System.ComponentModel.IContainer components;
        private UDataGridViewExtend t_dgvGrid;
        private UButton t_btn_Up;
        private UButton t_btn_Down;
        private UButton t_btn_OK;
        private UButton t_btn_Cancel;
        private UButton t_btn_Default;

        /// <summary>
        /// InitializeComponent replaces the null components with a container that Dispose later
        /// releases.
        /// </summary>
        public UColumnStyleForm()
        {
            this.components = null;
            this.InitializeComponent();
        }

        public ColumnStyleManage StyleManage
        {
            get
            {
                return this.m_StyleManage;
            }
            set
            {
                this.m_StyleManage = value;
            }
        }

        private void UColumnStyleForm_Load(object sender, EventArgs e)
        {
            // The list comes from LocalStyles.CopyItem, so edits act on this list and reach
            // LocalStyles only through OK.
            this.m_CurrentStyle = this.StyleManage.StyleSource.LocalStyles.CopyItem();
            ObjectComparer<MColumnStyle> cp = new ObjectComparer<MColumnStyle>(typeof(MColumnStyle), MColumnStyle.DISPLAY_INDEX, Direction.ASC);
            // Sorting by DisplayIndex ascending puts rows in display order, which MoveColumnIndex
            // relies on when it treats DisplayIndex as a row position.
            this.m_CurrentStyle.Sort(cp);
            this.BindGridStyle();
        }

        private void t_dgvGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            MColumnStyle myModel = this.t_dgvGrid.Rows[e.RowIndex].DataBoundItem as MColumnStyle;

            // 表格设置开启了自动调宽，不能按照设置的宽度显示
            if (this.StyleManage.StyleSource.FixedMinWidth)
            {
                MColumnStyle mys = this.StyleManage.StyleSource.LocalStyles.Items.Find(mySub => mySub.ColumnName == myModel.ColumnName);
                if (mys != null && myModel.Width < mys.Width)
                {
                    myModel.Width = mys.Width;

                    UMessageBox.Enter(ResourcesEx.H_073);
                    return;
                }
            }

            myModel.State = ColumnStyleStates.Modify;
        }

        private void t_btn_Up_Click(object sender, EventArgs e)
        {
            this.MoveColumnIndex(true);
        }

        private void t_btn_Down_Click(object sender, EventArgs e)
        {
            this.MoveColumnIndex(false);
        }

        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            // Only rows flagged Modify are merged. A name not yet in LocalStyles gets a new Add
            // entry with all fields copied; an existing entry takes only order, caption, width and
            // visibility.
            foreach (MColumnStyle item in this.m_CurrentStyle)
            {
                if (item.State == ColumnStyleStates.Modify)
                {
                    MColumnStyle myElement = this.StyleManage.StyleSource.LocalStyles.GetColumnStyle(item.ColumnName);
                    if (myElement == null)
                    {
                        myElement = new MColumnStyle();

                        myElement.DisplayIndex = item.DisplayIndex;
                        myElement.Owner = this.StyleManage.StyleSource.LocalStyles;
                        myElement.State = ColumnStyleStates.Add;

                        myElement.ColumnName = item.ColumnName;
                        myElement.Caption = item.Caption;
                        myElement.Width = item.Width;
                        myElement.Readonly = item.Readonly;
                        myElement.ColumnBindType = item.ColumnBindType;
                        myElement.Visible = item.Visible;
                        myElement.Tag = item.Tag;

                        this.StyleManage.StyleSource.LocalStyles.Items.Add(myElement);
                    }
                    else
                    {
                        myElement.DisplayIndex = item.DisplayIndex;
                        myElement.Caption = item.Caption;
                        myElement.Width = item.Width;
                        myElement.Visible = item.Visible;
                        myElement.State = ColumnStyleStates.Modify;
                    }
                }
            }

            // Entries the first loop touched are no longer Normal and are skipped, so only
            // untouched entries can be marked Delete. An example is a local column missing from
            // the defaults after a reset.
            for (int i = 0; i < this.StyleManage.StyleSource.LocalStyles.Items.Count; i++)
            {
                MColumnStyle mys = this.StyleManage.StyleSource.LocalStyles.Items[i];
                if (mys.State != ColumnStyleStates.Normal)
                { 
                    continue; 
                }

                bool isExistsInNew = this.m_CurrentStyle.Exists(mySub => mySub.ColumnName == mys.ColumnName);
                if (!isExistsInNew) mys.State = ColumnStyleStates.Delete;
            }
            

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes without touching LocalStyles or setting DialogResult to OK, so edits in the
        /// working list are dropped.
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void t_btn_Default_Click(object sender, EventArgs e)
        {
            // Replaces the whole working list with defaults read for this grid's style name. Every
            // row comes back as Modify, so OK writes all of them.
            ColumnStyleCollection defaultStyles = this.StyleManage.DataHelper.ReadDefaultColumnStyles(this.StyleManage.StyleSource.GridStyleName);
            this.m_CurrentStyle = this.GetDefaultStyle(defaultStyles);
            this.m_CurrentStyle.Sort(new ObjectComparer<MColumnStyle>(typeof(MColumnStyle), MColumnStyle.DISPLAY_INDEX, Direction.ASC));
            this.BindGridStyle();
        }

        private void MoveColumnIndex(bool isMoveUp)
        {
            // The select column cannot move, and no column can swap into its place.
            MColumnStyle myCur = this.t_dgvGrid.CurrentRow.DataBoundItem as MColumnStyle;
            if (myCur.ColumnName == ControlConst.SELECT_COLUMN_NAME)
            {
                UMessageBox.Enter(ResourcesEx.H_060);
                return;
            }

            int curDisplayIndex = myCur.DisplayIndex;
            int newDisplayIndex = (isMoveUp ? curDisplayIndex - 1 : curDisplayIndex + 1);
            // Moving up needs an index above 0, and moving down needs one below the last row. For
            // example, with 5 rows, index 4 can't move down. Moving index 3 up gives 2.
            if ((isMoveUp && curDisplayIndex > 0)
                || (!isMoveUp && curDisplayIndex < (this.t_dgvGrid.RowCount - 1)))
            {
                MColumnStyle myTarget = this.t_dgvGrid.Rows[newDisplayIndex].DataBoundItem as MColumnStyle;
                if (myTarget.ColumnName == ControlConst.SELECT_COLUMN_NAME)
                {
                    UMessageBox.Enter(ResourcesEx.H_061);
                    return;
                }

                // Both rows swap DisplayIndex and are marked Modify, so OK writes the new order
                // for both.
                myCur.DisplayIndex = newDisplayIndex;
                myCur.State = ColumnStyleStates.Modify;

                myTarget.DisplayIndex = curDisplayIndex;
                myTarget.State = ColumnStyleStates.Modify;

                // The bound list is reordered in place, then both rows are repainted so the grid
                // shows the swap without rebinding.
                List<MColumnStyle> source = this.t_dgvGrid.DataSource as List<MColumnStyle>;
                source.Remove(myCur);
                source.Insert(newDisplayIndex, myCur);

                this.t_dgvGrid.InvalidateRow(curDisplayIndex);
                this.t_dgvGrid.InvalidateRow(newDisplayIndex);

                // Keeps the same column's cell current and selects the moved row, so repeated
                // clicks keep moving the same column.
                this.t_dgvGrid.CurrentCell = this.t_dgvGrid[this.t_dgvGrid.CurrentCell.ColumnIndex, newDisplayIndex];
                this.t_dgvGrid.CurrentCell.OwningRow.Selected = true;
            }
        }

        /// <summary>
        /// Takes the DataGridViewColumn defaults when DefaultItems is set, and otherwise the stored
        /// Items. Each result is a new style marked Modify.
        /// </summary>
        private List<MColumnStyle> GetDefaultStyle(ColumnStyleCollection myDefaultStyles)
        {
            List<MColumnStyle> results = new List<MColumnStyle>();
            if (myDefaultStyles.DefaultItems != null)
            {
                foreach (DataGridViewColumn column in myDefaultStyles.DefaultItems)
                {
                    MColumnStyle style = new MColumnStyle();

                    style.DisplayIndex = column.DisplayIndex;
                    style.ColumnName = column.Name;
                    style.Caption = column.HeaderText;
                    style.Visible = column.Visible;
                    style.Width = column.Width;
                    style.State = ColumnStyleStates.Modify;

                    results.Add(style);
                }
            }
            else
            {
                foreach (MColumnStyle mys in myDefaultStyles.Items)
                {
                    MColumnStyle style = new MColumnStyle();
                    style.DisplayIndex = mys.DisplayIndex;
                    style.ColumnName = mys.ColumnName;
                    style.Caption = mys.Caption;
                    style.Visible = mys.Visible;
                    style.Width = mys.Width;
                    style.State = ColumnStyleStates.Modify;

                    results.Add(style);
                }
            }

            return results;
        }

        private void BindGridStyle()
        {
            // Three editable columns are set up: a visible checkbox, the caption and a width
            // spinner up to 500 in steps of 5. Sorting is off so clicking a header can't reorder
            // the rows away from DisplayIndex.
            DataGridViewStyleConfig config = new DataGridViewStyleConfig();
            config.EnableSort = false;
            config.EndColumnAutoSize = true;

            config.AddCheckBox(MColumnStyle.VISIBLE, MColumnStyle.VISIBLE_TITLE, 80, false, true, false, true);
            config.Add(MColumnStyle.CAPTION, MColumnStyle.CAPTION_TITLE, 175, true);
            config.AddNumericUpDown(MColumnStyle.WIDTH, MColumnStyle.WIDTH_TITLE, 90, false, 500, 5);
            config.BindSource = this.m_CurrentStyle;

            this.t_dgvGrid.ReadOnly = false;
            this.t_dgvGrid.AllowUserToAddRows = false;
            this.t_dgvGrid.AllowUserToDeleteRows = false;
            this.t_dgvGrid.AllowUserToResizeColumns = false;
            this.t_dgvGrid.AllowUserToResizeRows = false;
            this.t_dgvGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dgvGrid.BindGridStyle = config;

            // Whenever a select column is in the list, row 0 is locked and greyed.
            if (this.m_CurrentStyle.Exists(mySub => mySub.ColumnName == ControlConst.SELECT_COLUMN_NAME))
            {
                this.t_dgvGrid.Rows[0].ReadOnly = true;
                this.t_dgvGrid.Rows[0].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Releases the components container created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: buttons on the right, the grid on the left, and the click, cell-change
        /// and load handlers wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle myRowStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle myRowStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle myRowStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            t_btn_Up = new UButton(components);
            t_btn_Down = new UButton(components);
            t_btn_OK = new UButton(components);
            t_btn_Cancel = new UButton(components);
            t_btn_Default = new UButton(components);
            t_dgvGrid = new UDataGridViewExtend(components);
            ((System.ComponentModel.ISupportInitialize)(this.t_dgvGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // t_btn_Up
            // 
            this.t_btn_Up.BackColor = System.Drawing.Color.Transparent;      
            this.t_btn_Up.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Up.Location = new System.Drawing.Point(413, 44);
            this.t_btn_Up.Name = "t_btn_Up";
            this.t_btn_Up.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Up.TabIndex = 1;
            this.t_btn_Up.Text = @"上移";
            this.t_btn_Up.UseVisualStyleBackColor = false;
            this.t_btn_Up.Click += new System.EventHandler(this.t_btn_Up_Click);
            // 
            // t_btn_Down
            // 
            this.t_btn_Down.BackColor = System.Drawing.Color.Transparent;   
            this.t_btn_Down.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Down.Location = new System.Drawing.Point(413, 73);
            this.t_btn_Down.Name = "t_btn_Down";
            this.t_btn_Down.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Down.TabIndex = 2;
            this.t_btn_Down.Text = "下移";
            this.t_btn_Down.UseVisualStyleBackColor = false;
            this.t_btn_Down.Click += new System.EventHandler(this.t_btn_Down_Click);
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;       
            this.t_btn_OK.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_OK.Location = new System.Drawing.Point(413, 102);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(75, 23);
            this.t_btn_OK.TabIndex = 3;
            this.t_btn_OK.Text = "确定";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;      
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(413, 131);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Cancel.TabIndex = 4;
            this.t_btn_Cancel.Text = @"取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Default
            // 
            this.t_btn_Default.BackColor = System.Drawing.Color.Transparent;   
            this.t_btn_Default.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Default.Location = new System.Drawing.Point(413, 365);
            this.t_btn_Default.Name = "t_btn_Default";
            this.t_btn_Default.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Default.TabIndex = 5;
            this.t_btn_Default.Text = @"恢复默认";
            this.t_btn_Default.UseVisualStyleBackColor = false;
            this.t_btn_Default.Click += new System.EventHandler(this.t_btn_Default_Click);
            // 
            // t_dgvGrid
            // 
            this.t_dgvGrid.AllowFilter = false;
            this.t_dgvGrid.AllowUserToAddRows = false;
            this.t_dgvGrid.AllowUserToDeleteRows = false;
            this.t_dgvGrid.AllowUserToOrderColumns = true;
            myRowStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dgvGrid.AlternatingRowsDefaultCellStyle = myRowStyle1;
            this.t_dgvGrid.BackgroundColor = System.Drawing.Color.White;
            this.t_dgvGrid.BindGridStyle = null;
            myRowStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            myRowStyle2.BackColor = System.Drawing.SystemColors.Control;
            myRowStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            myRowStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            myRowStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            myRowStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            myRowStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            myRowStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dgvGrid.ColumnHeadersDefaultCellStyle = myRowStyle2;
            this.t_dgvGrid.ColumnHeadersHeight = 32;
            this.t_dgvGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dgvGrid.ExcelExportConfig = null;
            this.t_dgvGrid.Location = new System.Drawing.Point(9, 44);
            this.t_dgvGrid.Name = "t_dgvGrid";
            this.t_dgvGrid.RowHeadersWidth = 24;
            this.t_dgvGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            myRowStyle3.BackColor = System.Drawing.Color.White;
            myRowStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            myRowStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dgvGrid.RowsDefaultCellStyle = myRowStyle3;
            this.t_dgvGrid.RowTemplate.Height = 23;
            this.t_dgvGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.t_dgvGrid.Size = new System.Drawing.Size(395, 345);
            this.t_dgvGrid.TabIndex = 0;
            this.t_dgvGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.t_dgvGrid_CellValueChanged);
            // 
            // UColumnStyleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(498, 399);
            this.Controls.Add(this.t_btn_Default);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_btn_Down);
            this.Controls.Add(this.t_btn_Up);
            this.Controls.Add(this.t_dgvGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UColumnStyleForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "表格列样式设置";
            this.Load += new System.EventHandler(this.UColumnStyleForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.t_dgvGrid)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
