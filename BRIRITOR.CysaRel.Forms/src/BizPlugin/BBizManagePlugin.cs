/*
 * Loads the bill-management plugins for a management form and connects them to that form.
 * LoadBizEnterPlugin records the module and form, then lets LoadPlugins create each plugin object.
 * InitPlugin gives each plugin the form, the tool strip, the grid menu, a user context, the bottom
 * panel's first control and two callbacks. Through those callbacks a plugin can read the grid's
 * current or selected rows (ReadBizData) or ask the form to refresh (OnFunctionCalling).
 * CreatePluginRightMenu, BeforeGroovyFunction and AfterLoadData pass form events on to the loaded
 * plugins and merge their answers.
 */
using BRIRITOR.BizComm.Storage;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.UStyle;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    internal class BBizManagePlugin : BManageAbstract
    {
        /// <summary>
        /// Set only in LoadBizEnterPlugin and read by OnFunctionCalling, so a refresh request needs
        /// a prior load.
        /// </summary>
        ManageBaseForm m_ManageForm;

        /// <summary>
        /// Assigned by the caller before loading; InitPlugin copies it into every plugin.
        /// </summary>
        public ContextMenuStrip BindGridMenuStrip { get; set; }

        public ToolStrip BindToolStrip { get; set; }

        protected override SubPluginTypes PluginType
        {
            get { return SubPluginTypes.BillManagePlugIn; }
        }

        /// <summary>
        /// Wires one plugin to the form. Every property and handler is set before model.InitPlugin
        /// runs, so the plugin's own setup can already use them.
        /// </summary>
        private void InitPlugin(string moduleId, ManageBaseForm owner, BizManageAbstrace model, Control bizControl)
        {
            model.Owner = owner;
            model.BindToolStrip = BindToolStrip;
            model.BindGridMenuStrip = BindGridMenuStrip;
            model.UserPlugin = CreatUserPlugin(moduleId);

            model.BottomControl = bizControl;
            model.OnFunctionCalling += new CallEventHandler(OnFunctionCalling);
            // The lambda captures owner, so each later read works on the grid of the form passed
            // at load time.
            model.OnReadBizData = (CallTypes myType) => { return ReadBizData(myType, owner); };

            model.InitPlugin();
        }

        private object ReadBizData(CallTypes myType, ManageBaseForm owner)
        {
            object myValue = null;

            switch (myType)
            {
                case CallTypes.CurrentRow:
                    // An empty grid, or one with no current row, yields null.
                    if (owner.BindDataGridView.CurrentRow != null)
                        myValue = owner.BindDataGridView.CurrentRow.DataBoundItem;
                    break;
                case CallTypes.SelectedRows:
                    myValue = GetSelectedRows(owner.BindDataGridView);
                    break;
            }

            // Call types other than the two row requests return null.
            return myValue;
        }

        private List<DataRowView> GetSelectedRows(UDataGridViewExtend myGrid)
        {
            if (myGrid.SelectedRows == null) return null;

            List<DataRowView> myCollection = new List<DataRowView>();
            foreach (DataGridViewRow myRow in myGrid.SelectedRows)
            {
                // A row not bound to a DataRowView still adds an entry, which is null.
                DataRowView myDataRow = myRow.DataBoundItem as DataRowView;
                myCollection.Add(myDataRow);
            }

            return myCollection;
        }

        /// <summary>
        /// 调用主界面中的方法，如刷新数据
        /// </summary>
        /// <param name="bizData">有关子插件的数据</param>
        private bool OnFunctionCalling(CallTypes callType, params object[] bizData)
        {
            bool isHandle = false;

            switch (callType)
            {
                case CallTypes.OnRefreshData:
                    // Only OnRefreshData is acted on; other call types do nothing here.
                    m_ManageForm.RefreshBusinessData();
                    break;
            }

            return isHandle;
        }

        /// <summary>
        /// 加载业务管理窗口中的插件
        /// 原插件界面为底部(bottomPanel)方式
        /// </summary>
        public void LoadBizEnterPlugin(string moduleId, ManageBaseForm owner, Control bottomPanel)
        {
            if (string.IsNullOrEmpty(moduleId))
                throw new CysaRelException(ExceptionType.Warning, ParamMessages.ParamZero);
            if (owner == null)
                throw new CysaRelException(ExceptionType.Warning, ParamMessages.NullRef);

            this.ModuleId = moduleId;
            Control bizControl = null;
            // Only the panel's first child is passed to plugins; an empty or null panel gives them
            // null.
            if (bottomPanel != null && bottomPanel.Controls.Count > 0)
                bizControl = bottomPanel.Controls[0];
            m_ManageForm = owner;
            LoadPlugins(moduleId, owner, SubPluginTypes.BillManagePlugIn, delegate(MPluginEntity pluginConfig, object pluginObject)
            {

                BizManageAbstrace myPlugin = pluginObject as BizManageAbstrace;
                if (myPlugin == null) return;
                myPlugin.ModuleId = moduleId;
                // InitPlugin runs before EnableUsing, so a disabled plugin is still wired to the
                // form but is not registered as a sub-plugin.
                InitPlugin(moduleId, owner, myPlugin, bizControl);
                bool isEnable = myPlugin.EnableUsing();
                if (!isEnable) return;
                pluginConfig.AddSubPlugin(myPlugin);
            });
        }

        public List<ToolStripItem> CreatePluginRightMenu(string moduleId, string stateId)
        {
            List<ToolStripItem> myCollection = new List<ToolStripItem>();
            this.BeginExecutePlugin<BizManageAbstrace>(myPlugin =>
            {
                List<ToolStripItem> mySubCollection = myPlugin.CreateGridRightStriptItem(moduleId, stateId);
                // Plugins that return null or no items add nothing. The callback still returns
                // true.
                if (mySubCollection == null || mySubCollection.Count == 0) return true;

                myCollection.AddRange(mySubCollection);

                return true;

            });
            return myCollection;
        }

        public bool BeforeGroovyFunction(BizOperateType myType, string subModuleId)
        {
            bool myResult = true;
            this.BeginExecutePlugin<BizManageAbstrace>(myPlugin =>
            {
                bool isSuccess = myPlugin.BeforeGroovyFunction(myType, subModuleId);
                // One false result from any plugin that is called makes the overall result false;
                // the result stays true if no plugin objects.
                if (!isSuccess) myResult = false;
                return isSuccess;
            });


            return myResult;
        }

        public void AfterLoadData(DataGridView sender, string subModuleId)
        {
            this.BeginExecutePlugin<BizManageAbstrace>(myPlugin =>
            {
                // Each plugin receives the same grid after it loads data. The callback's result is
                // always true.
                myPlugin.AfterLoadData(sender, subModuleId);

                return true;
            });
        }




    }

}
