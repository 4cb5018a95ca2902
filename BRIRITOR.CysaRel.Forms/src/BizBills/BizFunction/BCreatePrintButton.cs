/*
 * Builds the print drop-down button for a bill toolbar and runs print, preview and print design
 * for it. Each action first checks PrintOperator for a matching callback; if one is set, it calls
 * SubmitBizData and then that callback. Otherwise it submits the bill, builds a MSourceCollection
 * through OnCreatePrintSource, and hands it to a lazily created PrintEngine. SubmitBizData and
 * OnCreatePrintSource are called without a null check, so they must be assigned before any print
 * action runs.
 */
using System;
using BRIRITOR.Common;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.ReportPrint;
using BRIRITOR.ReportPrint.Model;

namespace BRIRITOR.CysaRel.Forms.BizBills.BizFunction
{
    /// <summary>
    /// 带有创建打印按钮的构造类
    /// </summary>
    class BCreatePrintButton : BCreateAbstract
    {
         /// <summary>
        /// 送交账本数据的事件
        /// </summary>
        public AnonymityEventHandle SubmitBizData { get; set; }
        /// <summary>
        /// Supplies the print data source after the bill has been submitted; a null result stops
        /// the action with a warning.
        /// </summary>
        public CreatePrintSourceEventHandle OnCreatePrintSource { get; set; }
        private PrintEngine m_PrintManager;
        public MPrintOperate PrintOperator { get; set; }
        /// <summary>
        /// Optional factory for the engine; when unset, a plain PrintEngine is constructed instead.
        /// </summary>
        public Func<PrintEngine> OnCreatePrinter { get; set; }


        #region Ctor
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myConfig">单据配置</param>
        /// <param name="myToolBar">工具栏</param>
        public BCreatePrintButton(MBillsConfig myConfig,ToolStrip myToolBar )
            : base(myConfig)
        {
            // The button gets Ctrl+P, while preview uses Ctrl+E and design uses Ctrl+D, so the
            // three shortcuts stay distinct.
            this.ButtonImage = Resources.Print;
            this.ButtonName = "Print_Name";
            this.ButtonTitle = string.Format(Resources.H_2039, this.CurrentConfig.MenuName);
            // The tooltip is the title with every "(" and "&" removed; in WinForms item text "&"
            // marks a mnemonic and would otherwise show up in the tooltip.
            this.ToolTipText = this.ButtonTitle.Replace("(", "").Replace("&", "");
            this.SubButtonKeys = Keys.P | Keys.Control;
        }

        /// <summary>
        /// Creates the engine on first use and then reuses it for print, preview and design.
        /// OnCreatePrinter is consulted only while no engine is cached, so assigning it after the
        /// first access has no effect. If the factory returns null, it is called again on the next
        /// access.
        /// </summary>
        private PrintEngine PrintManager
        {
            get
            {
                if (this.m_PrintManager == null)
                {
                    if (this.OnCreatePrinter != null)
                        this.m_PrintManager = this.OnCreatePrinter();                    
                    else
                        this.m_PrintManager = new PrintEngine();
                }
                return this.m_PrintManager;
            }
        }

        #endregion


        /// <summary>
        /// 创建预览事件
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem CreatePreviewItem()
        {
            ToolStripMenuItem dropDownItem = new ToolStripMenuItem();
            dropDownItem.Text = string.Format(Resources.H_2040,this.CurrentConfig.MenuName);
            dropDownItem.Margin = new Padding(1, 0, 0, 0);
            dropDownItem.Image = Resources.Preview;
            dropDownItem.ShortcutKeys = Keys.E | Keys.Control;
            dropDownItem.Click += new EventHandler(this.PreviewButton_Click);
            return dropDownItem;
        }

        /// <summary>
        /// 创建设计菜单
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem CreateDesignItem()
        {            
            ToolStripMenuItem dropDownItem = new ToolStripMenuItem();
            dropDownItem.Text = Resources.H_2042;
            dropDownItem.Image = Resources.ReportDesigner;
            dropDownItem.ShortcutKeys = Keys.D | Keys.Control;
            dropDownItem.Click += new EventHandler(this.DesignerButton_Click);

            return dropDownItem;
        }

        /// <summary>
        /// Design goes to PrintOperator.OpenPrintDesigner when that is set. Otherwise the submitted
        /// source is passed to PrintEngine.Design. Any exception is shown in a message box rather
        /// than thrown to the menu.
        /// </summary>
        private void DesignerButton_Click(object sender, EventArgs e)
        {
            try
            {

                //首先提交单据内容
                if (this.PrintOperator != null
                    && this.PrintOperator.OpenPrintDesigner != null)
                {
                    this.SubmitBizData();
                    this.PrintOperator.OpenPrintDesigner();                    
                }
                else
                {
                    MSourceCollection bill = this.SubmitAndReadSource();
                    if (bill == null) return;
                    this.PrintManager.Design(bill);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void PreviewButton_Click(object sender, EventArgs e)
        {
            try
            {                
                // Exceptions from BillsPeview are caught only on this menu path; a direct call to
                // BillsPeview lets them propagate.
                this.BillsPeview();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        
        #region 执行菜单操作
        /// <summary>
        /// Handles the main button click and follows the same operator-first-then-engine order as
        /// preview and design, ending in PrintEngine.Print.
        /// </summary>
        internal override void ExecuteButtonFunction(object sender, EventArgs e)
        {
            try
            {
                //首先提交单据内容
                if (this.PrintOperator != null
                    && this.PrintOperator.OnPrint != null)
                {
                    this.SubmitBizData();
                    this.PrintOperator.OnPrint();
                    return;
                }
                    
                var bill = this.SubmitAndReadSource();
                if (bill == null) return;
                this.PrintManager.Print(bill);                
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 创建系统用菜单
        internal override ToolStripItem CreateButton()
        {
            // With no PrintOperator, every menu part is enabled; with one, its ShowPrintMenu and
            // ShowPreviewMenu flags decide.
            bool showMenu = this.PrintOperator == null || this.PrintOperator.ShowPrintMenu;
            ToolStripDropDownButton buttonItem = this.CreateDropDownButton(showMenu);

            // 添加菜单
            if (this.PrintOperator == null
                    || this.PrintOperator.ShowPreviewMenu)
            {
                ToolStripMenuItem dropDownItem = this.CreatePreviewItem();
                buttonItem.DropDownItems.Add(dropDownItem);
            }

            // The separator is added only together with the design item, so a menu without design
            // support has no trailing separator.
            if (this.CurrentConfig.SupportPrintDesign)
            {
                //Add SplitterBar
                ToolStripSeparator splitterItem = new ToolStripSeparator();
                buttonItem.DropDownItems.Add(splitterItem);

                //Add Designer Item
                ToolStripMenuItem desItem = this.CreateDesignItem();
                buttonItem.DropDownItems.Add(desItem);
            }

            return buttonItem;
        }

        #endregion

        /// <summary>
        /// 进行打印预览
        /// </summary>
        public void BillsPeview()
        {
            if (this.PrintOperator != null
                && this.PrintOperator.OpenPrintPreview != null)
            {
                this.SubmitBizData();
                this.PrintOperator.OpenPrintPreview();
            }
            else
            {
                MSourceCollection bill = this.SubmitAndReadSource();
                if (bill == null) return;

                PrintManager.Preview(bill);
            }
            
        }

        /// <summary>
        /// 提交单据内容并读取打印数据源
        /// </summary>
        /// <returns></returns>
        public MSourceCollection SubmitAndReadSource()
        {
            this.SubmitBizData();
            MSourceCollection bill = this.OnCreatePrintSource();

            if (bill == null)
            {
                UMessageBox.Waring(Resources.H_2132);
                return null;
            }

            return bill;
        }

    }
}
