/*
 * Lets the user edit a tree of departments under a single root node: Load creates the root and
 * BindDepartmentTree fills it from BDepartmentManage, recording each level code's node in
 * m_NodeCollection so children can find their parent. The name and remark boxes show the selected
 * department; BeforeSelect validates them and copies them back into the MDepartment held in the
 * node's Tag before the selection moves, and Add, Save and OK do the same before acting. Add
 * builds a child whose code comes from GetLevelCode and keeps it only in memory until Save or OK
 * passes the whole m_CurrentDepartments list to UpdateDepartments. Deleting a stored department
 * goes through the manager and rebinds the tree; m_IsChanged makes closing return DialogResult.OK,
 * and Tag carries the chosen department id back to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Common.IO;
using BRIRITOR.CysaRel.Manage.Properties;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    /// <summary>
    /// 部门窗体
    /// </summary>
    internal partial class FrmDepartment : UBaseForm
    {
        #region Field..

        /// <summary>
        /// 部门管理类
        /// </summary>
        private BDepartmentManage m_DepartmentManage = null;

        /// <summary>
        /// 部门树节点集合
        /// </summary>
        private Dictionary<String, TreeNode> m_NodeCollection = null;

        /// <summary>
        /// 当前登录单位下的部门集合
        /// </summary>
        private List<MDepartment> m_CurrentDepartments = null;

        /// <summary>
        /// 加载是否有改变
        /// </summary> 
        private bool m_IsChanged = false;

        /// <summary>
        /// 忽略AfterSelect事件
        /// </summary>
        private bool m_Ignore = false;

        /// <summary>
        /// 是否为简单使用
        /// </summary>
        private bool m_isEasyUsed = true;
        #endregion

        #region Ctors..

        /// <summary>
        /// 构造器
        /// </summary>
        public FrmDepartment()
        {
            InitializeComponent();

            m_DepartmentManage = new BDepartmentManage();
            m_NodeCollection = new Dictionary<String, TreeNode>();
        }

        /// <summary>
        /// 构造器
        /// </summary> 
        public FrmDepartment(bool isEasyUsed)
        {
            InitializeComponent();

            m_DepartmentManage = new BDepartmentManage();
            m_NodeCollection = new Dictionary<String, TreeNode>();
            // Only false makes FormClosing hand the selected department id back through Tag; the
            // parameterless constructor leaves this true.
            m_isEasyUsed = isEasyUsed;
        }
        #endregion

        #region Events..

        /// <summary>
        /// Load事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">Load参数</param>
        private void FrmDepartment_Load(Object sender, EventArgs e)
        {
            if (DesignMode) return;

            try
            {
                TreeNode rootNode = new TreeNode();
                // The root is recognised everywhere by this Name, and it carries no MDepartment in
                // Tag, so it is never validated, saved or deleted.
                rootNode.Name = "H_366";
                // The root shows the registered name when registration info exists, otherwise the
                // fallback resource text.
                rootNode.Text = BRIRITOR.Monitoring.InitMonitoring.RegisterInfo == null ? Resources.H_407 : BRIRITOR.Monitoring.InitMonitoring.RegisterInfo.RegisterCName;

                //增加根部门
                t_tvw_Department.Nodes.Add(rootNode);

                //绑定部门树
                BindDepartmentTree();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// Form关闭事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">关闭FormClosing参数</param>
        private void FrmDepartment_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // In this mode the form works as a picker: the id of the selected department is
            // returned to the caller through Tag.
            if (!m_isEasyUsed)
            {
                if (t_tvw_Department.SelectedNode != null)
                {
                    MDepartment department = t_tvw_Department.SelectedNode.Tag as MDepartment;
                    if (department != null)
                    {
                        // Tag is filled only when still empty, so an id already stored by the OK
                        // button is kept.
                        if (this.Tag == null || string.IsNullOrEmpty(this.Tag.ToString()))
                            this.Tag = department.DepartmentId;
                    }
                }
            }

            // Any earlier Save, OK or stored delete makes the form close with OK, even when it is
            // closed through Cancel, so the caller can reload departments.
            if (m_IsChanged)
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 增加按钮事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">增加Click参数</param>
        private void t_btn_Add_Click(Object sender, EventArgs e)
        {
            try
            {
                TreeNode selectNode = t_tvw_Department.SelectedNode;

                #region 保存不为根部门的当前编辑数据

                // The root has nothing to save; for any other node an empty name stops the add
                // before the current edits are copied into its department.
                if (selectNode.Name != "H_366")
                {
                    Boolean isValid = ValidateCurrentData();
                    if (!isValid) return;

                    SaveCurrentData(selectNode);
                }

                #endregion

                //创建新部门
                MDepartment newDepartment = new MDepartment(true);

                //获取编码
                newDepartment.LevelCode = GetLevelCode(selectNode);

                // A code longer than ten characters is refused with a message, which limits how
                // deep the tree can grow; nothing has been added yet at this point.
                if (newDepartment.LevelCode.Length > 10)
                {
                    UMessageBox.Enter(Resources.H_384, DialogSizes.Standard);
                    return;
                }

                //初始化一个新部门
                newDepartment.DepartmentId = LocalCodeManage.CreateUUID();
                // This default name is what AfterSelect puts into the name box once the new node
                // is selected below.
                newDepartment.DepartmentName = Resources.H_254;
                newDepartment.IsSystem = false;
                newDepartment.State = DepartmentStates.Normal;


                //初始化一个新部门节点
                TreeNode departmentNode = new TreeNode();
                departmentNode.Name = newDepartment.DepartmentId;
                departmentNode.Text = String.Format(Resources.H_255, newDepartment.LevelCode);
                departmentNode.Tag = newDepartment;

                //最后增加部门树节点
                selectNode.Nodes.Add(departmentNode);

                // The current node was already saved above, so BeforeSelect is told to skip its
                // validate-and-save step; AfterSelect still runs and loads the new department into
                // the text boxes.
                m_Ignore = true;
                t_tvw_Department.SelectedNode = departmentNode;
                m_Ignore = false;

                //将新部门加到当前登录单位下的部门集合中
                m_CurrentDepartments.Add(newDepartment);
                // Dictionary.Add throws if this code is already a key; the exception is shown by
                // the catch below.
                m_NodeCollection.Add(newDepartment.LevelCode, departmentNode);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">删除Click参数</param>
        private void t_btn_Delete_Click(Object sender, EventArgs e)
        {
            try
            {
                TreeNode selectNode = t_tvw_Department.SelectedNode;
                // With no selection there is nothing to delete, so a message is shown instead.
                if (selectNode == null)
                {

                    UMessageBox.Enter(Resources.H_237, DialogSizes.Standard);
                    return;
                }

                //获取当前节点
                MDepartment modelDepartment = selectNode.Tag as MDepartment;

                // A record in state New is removed from the local list and tree only, after a
                // confirmation; any other record goes through DeleteNodeOfNormal, which calls the
                // manager. The delete button is disabled for the root, whose Tag holds no
                // department.
                if (modelDepartment.ModelInstance.State == RecordStates.New)
                {
                    //确定是否状态
                    DialogResult result = UMessageBox.Ask(Resources.H_257);
                    if (result != DialogResult.Yes) return;

                    //删除新增节点
                    DeleteNodeOfAdd(selectNode);

                    //刷新部门树
                    t_tvw_Department.Nodes.Remove(selectNode);
                    // The root, always Nodes[0], becomes the selection afterwards, so the edit
                    // panel turns read-only.
                    t_tvw_Department.SelectedNode = t_tvw_Department.Nodes[0];
                }
                else
                {
                    //删除正常节点
                    DeleteNodeOfNormal(selectNode);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">保存Click参数</param>
        private void t_btn_Save_Click(Object sender, EventArgs e)
        {
            try
            {
                TreeNode selectNode = t_tvw_Department.SelectedNode;

                #region 保存不为根部门的当前编辑数据

                // Edits still in the text boxes are copied into the selected department first, so
                // the list sent to UpdateDepartments includes them.
                if (selectNode.Name != "H_366")
                {
                    Boolean isValid = ValidateCurrentData();
                    if (!isValid) return;

                    SaveCurrentData(selectNode);
                }

                #endregion

                //保存部门
                m_DepartmentManage.UpdateDepartments(m_CurrentDepartments);

                //修正是否有变化
                m_IsChanged = true;

                // The confirmation only appears when UpdateDepartments returned without throwing.
                UMessageBox.Enter(Resources.H_256);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">保存Click参数</param>
        private void t_btn_OK_Click(Object sender, EventArgs e)
        {
            try
            {
                TreeNode selectNode = t_tvw_Department.SelectedNode;

                #region 保存不为根部门的当前编辑数据

                if (selectNode.Name != "H_366")
                {
                    Boolean isValid = ValidateCurrentData();
                    if (!isValid) return;

                    SaveCurrentData(selectNode);
                }

                #endregion

                //保存部门
                m_DepartmentManage.UpdateDepartments(m_CurrentDepartments);

                //保存选择的id到返回值
                if (t_tvw_Department.SelectedNode != null)
                {
                    // Tag is set before Close so FormClosing, which fills Tag only when empty,
                    // keeps this id; the root has no department and leaves Tag untouched.
                    MDepartment department = t_tvw_Department.SelectedNode.Tag as MDepartment;
                    if (department != null)
                        this.Tag = department.DepartmentId;
                }

                //修正是否有变化
                m_IsChanged = true;

                //修正Form关闭状态
                if (m_IsChanged)
                    DialogResult = DialogResult.OK;

                // An invalid name returns earlier, so the form stays open until the name box is
                // filled.
                Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">取消Click参数</param>
        private void t_btn_Cancel_Click(Object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// TreeView选择结点的之前事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">BeforeSelect参数</param>
        private void t_tvw_Department_BeforeSelect(Object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Set only by the Add handler while it selects the node it just created.
                if (m_Ignore) return;

                TreeNode selectNode = t_tvw_Department.SelectedNode;
                if (selectNode == null) return;

                #region 保存不为根部门的当前编辑数据

                // Moving away from the root needs no validation because the root's text is never
                // saved.
                if (selectNode.Name == "H_366") return;

                Boolean isValid = ValidateCurrentData();
                // Cancelling keeps the user on the current department until its name is filled;
                // valid edits are written into its MDepartment and node text before the new node
                // is shown.
                if (isValid)
                    SaveCurrentData(selectNode);
                else
                    e.Cancel = true;

                #endregion
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// TreeView选择结点的之后事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">AfterSelect参数</param>
        private void t_tvw_Department_AfterSelect(Object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeNode selectNode = t_tvw_Department.SelectedNode;

                #region 改变根部门右边窗体状态

                // The root is shown read-only with its display text and no remark, and delete is
                // disabled because the root cannot be removed.
                if (selectNode.Name == "H_366")
                {
                    t_txt_DepartmentName.ReadOnly = true;
                    t_txt_Remark.ReadOnly = true;
                    t_btn_Delete.Enabled = false;

                    t_txt_DepartmentName.Text = selectNode.Text;
                    t_txt_Remark.Text = String.Empty;

                    return;
                }

                MDepartment parameters = selectNode.Tag as MDepartment;
                // A node without an MDepartment leaves the text boxes and button states as they
                // were.
                if (parameters == null) return;

                t_txt_DepartmentName.ReadOnly = false;
                t_txt_Remark.ReadOnly = false;
                t_btn_Delete.Enabled = true;

                t_txt_DepartmentName.Text = parameters.DepartmentName;
                t_txt_Remark.Text = parameters.Remark;

                #endregion
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region Functions..

        /// <summary>
        /// 绑定部门树
        /// </summary>
        private void BindDepartmentTree()
        {
            //清空树结点
            t_tvw_Department.Nodes[0].Nodes.Clear();

            //清空树结点集合
            m_NodeCollection.Clear();

            //获取部门
            m_CurrentDepartments = m_DepartmentManage.GetDepartments();
            // With no departments the remark box is locked and the method returns before sorting
            // or expanding; the empty list is kept, so Add can still append to it.
            if (m_CurrentDepartments.Count == 0)
            {
                t_txt_Remark.ReadOnly = true;
                return;
            }

            // The loop below attaches each node under the node registered for its parent prefix,
            // so that parent must be visited first; this ascending sort on Assemble fixes the
            // visiting order.
            ObjectComparer<MDepartment> comparer = new ObjectComparer<MDepartment>(typeof(MDepartment), "Assemble", Direction.ASC);
            m_CurrentDepartments.Sort(comparer);

            //初始化部门树结点
            foreach (MDepartment departmentModel in m_CurrentDepartments)
            {
                //实例化新树节点
                TreeNode departmentNode = new TreeNode();
                departmentNode.Name = departmentModel.DepartmentId;
                departmentNode.Text = String.Format("{0}({1})", departmentModel.DepartmentName, departmentModel.LevelCode);
                departmentNode.Tag = departmentModel;

                //获取有效树路径
                if (departmentModel.LevelCode.Length == 2)
                {
                    t_tvw_Department.Nodes[0].Nodes.Add(departmentNode);

                    if (!m_NodeCollection.ContainsKey(departmentModel.LevelCode))
                        m_NodeCollection.Add(departmentModel.LevelCode, departmentNode);

                    continue;
                }

                // The parent's code is the level code without its last two characters: for "0102",
                // storeLength is 2 and store is "01", so the node goes under the node registered
                // for "01".
                Int32 storeLength = departmentModel.LevelCode.Length - 2;
                String store = departmentModel.LevelCode.Substring(0, storeLength);
                // A department whose parent prefix has no node yet ends the whole loop, so later
                // departments are not added and the tree is not expanded.
                if (!m_NodeCollection.ContainsKey(store)) return;

                m_NodeCollection[store].Nodes.Add(departmentNode);
                // A level code appearing twice makes this Add throw, which reaches the catch in
                // the Load handler.
                m_NodeCollection.Add(departmentModel.LevelCode, departmentNode);
            }

            // Expanding every node shows the full hierarchy at once.
            t_tvw_Department.ExpandAll();
        }

        /// <summary>
        /// 验证当前数据
        /// </summary>
        /// <returns>当前数据是否验证完善</returns>
        private Boolean ValidateCurrentData()
        {
            // The department name is the only field checked; the name box is also marked MustInput
            // in the designer, while the remark may stay empty.
            Boolean nameIsEmpty = t_txt_DepartmentName.IsEmptyValue(false);
            if (nameIsEmpty) return false;

            return true;
        }

        /// <summary>
        /// 保存当前数据
        /// </summary>
        /// <param name="myNode">节点</param>
        private void SaveCurrentData(TreeNode myNode)
        {
            //获取当前节点
            MDepartment parameter = myNode.Tag as MDepartment;
            // The root node carries no MDepartment, so nothing is copied for it.
            if (parameter == null) return;

            parameter.DepartmentName = t_txt_DepartmentName.Text;
            parameter.Remark = t_txt_Remark.Text;

            //更新节点名称
            myNode.Text = String.Format("{0}({1})", parameter.DepartmentName, parameter.LevelCode);
        }

        /// <summary>
        /// 删除新增节点
        /// </summary>
        /// <param name="myNode">待删节点</param>
        private void DeleteNodeOfAdd(TreeNode myNode)
        {
            MDepartment modelDepartment = myNode.Tag as MDepartment;

            // Both the code lookup and the list entry go for this node, then the same happens for
            // each descendant, so no removed department stays in the list that Save sends.
            m_NodeCollection.Remove(modelDepartment.LevelCode);
            m_CurrentDepartments.Remove(modelDepartment);

            if (myNode.Nodes == null) return;

            foreach (TreeNode childNode in myNode.Nodes)
            {
                DeleteNodeOfAdd(childNode);
            }
        }

        /// <summary>
        /// 删除正常节点
        /// </summary>
        /// <param name="myNode">待删节点</param>
        private void DeleteNodeOfNormal(TreeNode myNode)
        {
            List<String> departmentIds = GetAllDepartmentId(myNode);
            if (departmentIds.Count == 0) return;

            // The node's id and all descendant ids are checked together, so a branch is deleted
            // only when no user belongs to any department in it.
            Boolean isExistUser = m_DepartmentManage.IsExistUserOfDepartments(departmentIds);
            if (isExistUser)
            {
                UMessageBox.Enter(Resources.H_258, DialogSizes.Standard);
                return;
            }

            //确定是否状态
            DialogResult result = UMessageBox.Ask(Resources.H_257);
            if (result != DialogResult.Yes) return;

            // The delete goes straight to storage; rebinding then reloads m_CurrentDepartments
            // from GetDepartments, so unsaved edits and added departments held only in memory are
            // replaced.
            m_DepartmentManage.DeleteDepartments(departmentIds);
            m_IsChanged = true;

            //重新绑定
            BindDepartmentTree();
            // The handler reads only the tree's SelectedNode, so passing null arguments works; it
            // refreshes the text boxes and delete button after the rebind.
            t_tvw_Department_AfterSelect(null, null);
        }
        
        /// <summary>
        /// 获取所有子节点的部门id
        /// </summary>
        /// <param name="myNode">父结点</param>
        /// <returns>部门id</returns>
        private List<String> GetAllDepartmentId(TreeNode myNode)
        {
            //获取当前节点的id
            List<String> departmentIds = new List<String>();
            // Node names equal department ids, since both BindDepartmentTree and Add set Name from
            // DepartmentId.
            departmentIds.Add(myNode.Name);

            //获取无子节点节点
            if (myNode.Nodes == null) return departmentIds;

            //循环查找最后子节点
            foreach (TreeNode childNode in myNode.Nodes)
            {
                if (childNode.Nodes == null) continue;

                List<String> departmentChildIds = GetAllDepartmentId(childNode);
                departmentIds.AddRange(departmentChildIds);
            }

            return departmentIds;
        }

        /// <summary>
        /// Returns the level code for a new child of the given node: a first child gets a fixed
        /// literal appended to the parent's code, while a later child takes the last child's code
        /// with its two final characters read as a number and incremented.
        /// </summary>
        private String GetLevelCode(TreeNode myNode)
        {
            String code = String.Empty;

            if (myNode.Nodes.Count == 0)
            {
                // The first department under the root has no parent code, so the literal alone
                // becomes its code.
                if (myNode.Name == "H_366") return "H_382";

                MDepartment modelDepartment = myNode.Tag as MDepartment;
                code = modelDepartment.LevelCode + "H_382";
            }
            else
            {
                // The last child is used because children are added in sorted order and new ones
                // are appended at the end.
                TreeNode lastNode = myNode.Nodes[myNode.Nodes.Count - 1];

                MDepartment modelDepartment = lastNode.Tag as MDepartment;

                String prefix = modelDepartment.LevelCode.Substring(0, modelDepartment.LevelCode.Length - 2);
                String suffix = modelDepartment.LevelCode.Substring(modelDepartment.LevelCode.Length - 2, 2);
                // For "0109", prefix is "01", suffix "09" and number 10, so the code is "0110";
                // for "0107", number is 8 and the literal goes between the prefix and "8". A
                // suffix that is not a number makes Convert throw, which the Add handler reports.
                Int32 number = Convert.ToInt32(suffix) + 1;
                if (number > 9)
                    code = prefix + number.ToString();
                else
                    code = prefix + "H_382" + number.ToString();
            }

            return code;
        }
        #endregion
    }
}
