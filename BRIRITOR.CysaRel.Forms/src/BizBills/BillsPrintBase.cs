/*
 * Builds the print drop-down button for a bill form and connects it to a print engine and a source
 * of print data. CreateButton stores the config, runs the InitPrint hook, then hands
 * BCreatePrintButton the submit handler, the print operator, a factory for the lazily created
 * engine and a factory for print data. It then inserts any extra menu items. Subclasses must
 * implement CreatePrintSource; the other hooks return null or do nothing unless overridden.
 * CreateButton must run before PreviewBills or SubmitAndReadSource, because both use the button
 * creator it sets up.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.CysaRel.Forms.BizBills.BizFunction;
using BRIRITOR.ReportPrint;
using BRIRITOR.ReportPrint.Model;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
    /// <summary>
    /// 单据打印基类
    /// </summary>
    public abstract class BillsPrintBase
    {
        /// <summary>
        /// 按钮创建器
        /// </summary>
        private BCreatePrintButton m_PrintButtonCreator;

        /// <summary>
        /// 打印管理器
        /// </summary>
        private PrintEngine m_PrintEngineer;

        /// <summary>
        /// 提交界面数据事件
        /// </summary>
        internal AnonymityEventHandle SubmitInterfaceData { get; set; }

        /// <summary>
        /// 读取待打印数据的事件
        /// </summary>
        public Func<IModelOperate> OnReadCurrentData { get; internal set; }

        /// <summary>
        /// 当前配置
        /// </summary>
        public MBillsConfig CurrentConfig { get; private set; }

        /// <summary>
        /// 打印管理器
        /// </summary>
        public PrintEngine PrintEngineer
        {
            get
            {
                // The engine is created on first access and then cached; if CreatePrintManager
                // returns null, the next access tries again.
                if (m_PrintEngineer == null)
                {
                    m_PrintEngineer = this.CreatePrintManager();
                    if (m_PrintEngineer != null)
                    {
                        // Only the first parameter reaches AfterPrintBills; a null or empty list
                        // skips the hook.
                        m_PrintEngineer.AfterPrintDocument = (moduleId, myParams) =>
                        {
                            if (myParams == null || myParams.Count == 0)
                                return;
                            this.AfterPrintBills(moduleId, myParams[0]);
                        };
                    }
                }
                return m_PrintEngineer;
            }
        }

        /// <summary>
        /// 初始化打印器
        /// </summary>
        /// <returns></returns>
        private MPrintOperate InitPrintOperator()
        {
            MPrintOperate oper = CreatePrintOperator();
            // The base CreatePrintOperator returns null, so without an override the button creator
            // receives no operator.
            if (oper == null)
                return null;

            // Owner links the operator back to this print base.
            oper.Owner = this;
            return oper;
        }

        /// <summary>
        /// 需要设置配置信息，配置布局，默认、常规
        /// </summary>
        protected abstract MSourceCollection CreatePrintSource(IModelOperate sender);

        /// <summary>
        /// 初始化打印配置
        /// </summary>
        protected virtual void InitPrint()
        {

        }

        /// <summary>
        /// 创建打印菜单
        /// </summary>
        /// <returns></returns>
        protected virtual List<ToolStripMenuItem> CreatePrintMenus()
        {
            return null;
        }

        /// <summary>
        /// 创建打印器
        /// </summary>
        /// <returns></returns>
        protected virtual MPrintOperate CreatePrintOperator()
        {
            return null;
        }

        /// <summary>
        /// 打印完成的事件（预览 打印 设计打印 都会执行）
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="myParam"></param>
        protected virtual void AfterPrintBills(string moduleId, MBizParam myParam)
        {

        }

        /// <summary>
        /// 创建打印管理器
        /// </summary>
        /// <returns></returns>
        protected virtual PrintEngine CreatePrintManager()
        {
            var myEngineer = new PrintEngine();
            return myEngineer;
        }

        /// <summary>
        /// 创建按钮
        /// </summary>
        /// <returns></returns>
        internal ToolStripItem CreateButton(MBillsConfig myConfig, ToolStrip myToolBar)
        {
            // CurrentConfig is set before InitPrint so that an override can read it.
            this.CurrentConfig = myConfig;
            this.InitPrint();
            m_PrintButtonCreator = new BCreatePrintButton(myConfig, myToolBar);
            m_PrintButtonCreator.SubmitBizData = this.SubmitInterfaceData;
            m_PrintButtonCreator.PrintOperator = this.InitPrintOperator();
            // The lambda defers creating the engine until the button creator first asks for it.
            m_PrintButtonCreator.OnCreatePrinter = () => this.PrintEngineer;
            m_PrintButtonCreator.OnCreatePrintSource = CreateBillsPrintSource;
            // The menu insertion below relies on the created button being a
            // ToolStripDropDownButton whenever CreatePrintMenus returns items.
            var myResult = m_PrintButtonCreator.CreateButton() as ToolStripDropDownButton;

            var myMenus = this.CreatePrintMenus();
            if (myMenus != null)
            {
                int count = myResult.DropDownItems.Count;
                // With print design supported, the last two existing items stay at the end. For
                // example, with 5 items the new menus go in at index 3.
                if (this.CurrentConfig.SupportPrintDesign)
                    count -= 2;
                foreach (var myItem in myMenus)
                {
                    myItem.Margin = new Padding(1, 0, 0, 0);
                    // Each item goes in at the same index, so the menus appear in reverse of their
                    // list order.
                    myResult.DropDownItems.Insert(count, myItem);
                }

            }
            return myResult;
        }

        /// <summary>
        /// 预览单据
        /// </summary>
        internal void PreviewBills()
        {
            // Needs CreateButton to have run first, since m_PrintButtonCreator is set only there.
            this.m_PrintButtonCreator.BillsPeview();
        }

        /// <summary>
        /// Delegates to the button creator, which submits the interface data and then reads the
        /// print source; CreateButton must have run first.
        /// </summary>
        protected MSourceCollection SubmitAndReadSource()
        {
            var mySource = this.m_PrintButtonCreator.SubmitAndReadSource();
            return mySource;
        }

        /// <summary>
        /// 创建打印数据
        /// </summary>
        /// <returns></returns>
        private MSourceCollection CreateBillsPrintSource()
        {
            // OnReadCurrentData is invoked directly, so it must be assigned before the button
            // requests print data.
            var myDataModel = this.OnReadCurrentData.Invoke();
            var mySource = CreatePrintSource(myDataModel);
            return mySource;
        }
    }
}
