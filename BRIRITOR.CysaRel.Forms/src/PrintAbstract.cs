/*
 * Base for list-screen print commands: a toolbar split button whose main click prints the selected
 * rows. Its dropdown holds a preview item and, when SupportPrintDesign is set, a design item. All
 * three actions go through BeginInitBillsPrint, which checks the selection, reads the selected
 * rows and module id, lets a subclass cancel, and builds the print source. It then hands that
 * source to the shared PrintEngine to print, preview or design. The base CreatePrintSource returns
 * null, so nothing reaches the engine until a subclass overrides it. JudgeSelectedRecoreds and
 * ReadSelectedRows are invoked without null checks, so both must be assigned before any action
 * runs.
 */
namespace BRIRITOR.CysaRel.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using BRIRITOR.UStyle;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.ReportPrint;
    using BRIRITOR.Common;
    using BRIRITOR.Common.DBUtility.RJEntity;
    using System.Drawing;
    using BRIRITOR.ReportPrint.Model;
    using BRIRITOR.CysaRel.Forms.Properties;

    #region 控制打印(用于列表界面)
    public abstract class PrintAbstract : CreateMenuAbstract
    {
        public PrintAbstract()
        {
            // The main button prints on click, with Ctrl+P as its shortcut.
            this.ButtonImage = Resources.Print;
            this.ButtonName = "ABPRINT";
            this.SubButtonKeys = Keys.P | Keys.Control;
        }

        /// <summary>
        /// 是否支持打印设计
        /// </summary>
        public bool SupportPrintDesign { get; set; }

        /// <summary>
        /// 选中数据，读取的方法
        /// </summary>
        public ReadSelectedDataEventHandle ReadSelectedRows { get; set; }

        /// <summary>
        /// 打印控制的管理器
        /// </summary>
        public PrintEngine PrintEngineer
        {
            get
            {
                // Created on first access; if CreatePrintManager returns null the getter returns
                // null and retries on the next access.
                if (m_PrintEngineer == null)
                {
                    m_PrintEngineer = CreatePrintManager();
                    if (m_PrintEngineer != null)
                        m_PrintEngineer.AfterPrintDocument = AfterPrintBills;
                }
                return m_PrintEngineer;
            }
        }

        #region Private Members
        /// <summary>
        /// 打印控制的管理器
        /// </summary>
        private PrintEngine m_PrintEngineer;

        /// <summary>
        /// Fills the placeholders in the split-button title and the preview item text, so it must
        /// be set before CreateButton.
        /// </summary>
        internal string MenuName { get; set; }

        #endregion

        #region 辅助方法
        /// <summary>
        /// 创建打印预览
        /// </summary>
        private ToolStripMenuItem CreatePreviewItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = string.Format(Resources.H_2040, this.MenuName);
            item.Margin = new Padding(1, 0, 0, 0);
            item.Image = Resources.Preview;
            item.ShortcutKeys = Keys.E | Keys.Control;
            item.Click += new EventHandler(this.PrintPreview_Click);
            return item;
        }

        /// <summary>
        /// 创建打印设计
        /// </summary>
        private ToolStripMenuItem CreateDesignItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = Resources.H_2042;
            item.Image = Resources.ReportDesigner;
            item.ShortcutKeys = Keys.D | Keys.Control;
            item.Click += new EventHandler(this.PrintDesigner_Click);
            return item;
        }
        #endregion

        #region ButtonClick Event
        /// <summary>
        /// Lets the print, preview and design paths share all preparation and differ only in the
        /// final engine call.
        /// </summary>
        private delegate void BillsPrintEventHandle(PrintEngine myManager, MSourceCollection mySource);

        internal ValidatedEventHandle JudgeSelectedRecoreds { get; set; }

        private void BeginInitBillsPrint(string hintInfo, BillsPrintEventHandle myDelegate)
        {
            // A failed selection check shows the caller's hint as a warning and stops before any
            // rows are read.
            bool isValidated = this.JudgeSelectedRecoreds();
            if (!isValidated)
            {
                UMessageBox.Waring(hintInfo);
                return;
            }
            string moduleId;
            // The module id comes back through the out parameter and is passed to both
            // BeforePrintBills and CreatePrintSource.
            List<DataRowView> selectLines = this.ReadSelectedRows(out moduleId);
            bool isSuccess = this.BeforePrintBills(moduleId, selectLines);
            // A false result from the hook cancels quietly; the hook is responsible for any
            // message.
            if (!isSuccess) return;
            MSourceCollection sourceFiles = this.CreatePrintSource(moduleId, selectLines);
            // A null source ends the action without a message, which is the base behaviour of
            // CreatePrintSource.
            if (sourceFiles == null) return;
            myDelegate(this.PrintEngineer, sourceFiles);
        }

        /// <summary>
        /// 打印
        /// </summary>
        internal override void ExecuteButtonFunction(object sender, EventArgs e)
        {
            // Exceptions from the delegates, the hooks or the engine are caught here and shown in
            // a message box instead of escaping the click handler.
            try
            {
                this.BeginInitBillsPrint(Resources.H_2100, delegate(PrintEngine myManager, MSourceCollection mySource)
                {
                    myManager.Print(mySource);
                });
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 打印按钮
        /// </summary>
        protected void Print_Click(object sender, EventArgs e)
        {
            // Shares the main button's path, so menu and toolbar printing behave the same.
            this.ExecuteButtonFunction(sender, e);
        }

        /// <summary>
        /// 打印设计
        /// </summary>
        protected void PrintDesigner_Click(object sender, EventArgs e)
        {
            try
            {
                this.BeginInitBillsPrint(Resources.H_2098, delegate(PrintEngine myManager, MSourceCollection mySource)
                {
                    myManager.Design(mySource);
                });
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        protected void PrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                this.BeginInitBillsPrint(Resources.H_2099, delegate(PrintEngine myManager, MSourceCollection mySource)
                {
                    myManager.Preview(mySource);
                });
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 根据选中的行，创建打印的内容。
        /// <remarks>要重写实现打印的模板</remarks>
        /// </summary>
        /// <param name="myModuleId">报表编号</param>
        /// <param name="mySelectedRows">选中的行</param>
        /// <returns>source</returns>
        protected virtual MSourceCollection CreatePrintSource(string myModuleId, List<DataRowView> mySelectedRows)
        {
            // Returning null makes BeginInitBillsPrint stop before the engine is called.
            return null;
        }

        /// <summary>
        /// 在打印单据之前触发的事件
        /// </summary>
        /// <param name="myModuleId">报表编号</param>
        /// <param name="mySelectedRows">选中的行</param>
        protected virtual bool BeforePrintBills(string myModuleId, List<DataRowView> mySelectedRows)
        {
            // Returning false cancels the job; the default lets every selection print.
            return true;
        }

        /// <summary>
        /// 在打印单据之后触发的事件
        /// </summary>
        protected virtual void AfterPrintBills(string moduleId, List<MBizParam> myParams)
        {

        }

        /// <summary>
        /// 创建打印管理
        /// </summary> 
        protected virtual PrintEngine CreatePrintManager()
        {
            // Override to supply a configured engine; the getter wires AfterPrintBills onto
            // whatever is returned.
            PrintEngine myEngine = new PrintEngine();
            return myEngine;
        }
        #endregion

        /// <summary>
        /// 创建分割的按钮
        /// </summary>
        internal override ToolStripItem CreateButton()
        {
            // ButtonTitle is set from MenuName before the split button is created.
            this.ButtonTitle = string.Format(Resources.H_2039, this.MenuName);
            ToolStripMenuItem preview = this.CreatePreviewItem();
         
            ToolStripSplitButton splitButton = this.CreateDropDownSplitButton();
            splitButton.Margin = new Padding(0, 4, 8, 5);
            splitButton.DropDownItems.Add(preview);

            // The separator and design item are added only when design is supported, so otherwise
            // preview is the sole dropdown entry.
            if (this.SupportPrintDesign)
            {
                ToolStripSeparator line = new ToolStripSeparator();
                splitButton.DropDownItems.Add(line);
                ToolStripMenuItem design = this.CreateDesignItem();
                splitButton.DropDownItems.Add(design);
            }
            return splitButton;
        }
    }
    #endregion
}
