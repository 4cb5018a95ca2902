/*
 * Loads and stores each user's personal layout and paging settings for a bill management form,
 * using a shared standard record as the fallback. GetManageConfig looks up the row for the module
 * and the current user. When there is none, it reads the standard row through GetMStdManageConfig,
 * copies it with CreateLocalManageConfig and saves the copy through UpdateManageConfig.
 * ResumeManageConfig deletes the current user's rows, so the next GetManageConfig rebuilds them
 * from the standard ones. The two model classes map the standard table and the per-user table,
 * which share the same setting columns.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.UStyle;
using System;
using BRIRITOR.UStyle.PaginationEx;

namespace BRIRITOR.CysaRel.Forms.BillsManage.ConfigInfo
{
    /// <summary>
    /// 窗体个性配置处理类(非标准窗体可不配置)
    /// <para>如果个性化配置中没有该主键的配置,则应使用从标准配置中创建</para>
    /// <para>然后用户可以设置个性化配置中信息</para>
    /// </summary>
    public sealed class BFormConfigManage
    {
        #region 自定义方法

        /// <summary>
        /// 根据主键获取个性化的用户配置
        /// <para>如果该用户还没有进行个性化配置则会创建该用户的个性化配置(为空则抛出一个异常)</para>
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        public MUserManageConfig GetManageConfig(string moduleId)
        {
            // Only null and empty ids are rejected; an id made of spaces passes and is queried as
            // given.
            if (string.IsNullOrEmpty(moduleId))
            { throw new CysaRelException(ExceptionType.Argument, "[moduleId]为Null!"); }
            #region 个性化配置
            // Both values go through SqlEscape because they are placed inside quoted SQL literals.
            // The user id comes from UserPersonalize, so the same module gives a different row for
            // each user.
            string _wString = string.Format("Module_Id='{0}' AND User_Sign='{1}'",
                SqlEscape(moduleId), SqlEscape(UserPersonalize.UserInfo.UserId));
            MUserManageConfig _myModel =
                BizEntityHelper.GetModelByCondition<MUserManageConfig>(_wString, false, true);
            // A missing personal row is not an error; the standard row is copied for this user
            // instead. If the standard row is also missing, GetMStdManageConfig throws and nothing
            // is written.
            if (null == _myModel)
            {
                MStdManageConfig _stdModel = GetMStdManageConfig(moduleId);
                _myModel = CreateLocalManageConfig(_stdModel);
                // The copy is written before it is returned, and the returned object is the same
                // instance that was passed to UpdateManageConfig.
                UpdateManageConfig(_myModel);
            }
            #endregion
            return _myModel;
        }
        /// <summary>
        /// 更新单据管理相关的个性配置
        /// </summary>
        /// <param name="myModel">单据窗体配置对象</param>
        public void UpdateManageConfig(MUserManageConfig myModel)
        {
            // Null is rejected here so UpdateModel never receives it. This one method handles both
            // the new copies made by GetManageConfig and any edits that callers pass in.
            if (null == myModel)
            { throw new CysaRelException(ExceptionType.Argument, "[myModel]为Null!"); }
            BizEntityHelper.UpdateModel(myModel);
        }
        /// <summary>
        /// 还原个性化配置使之使用标准配置
        /// </summary>
        public void ResumeManageConfig()
        {
            // The condition has no Module_Id term, so the current user's personal rows for every
            // module are deleted, not just one. Each module then falls back to its standard row on
            // its next GetManageConfig call.
            string _wString = string.Format("User_Sign='{0}'", SqlEscape(UserPersonalize.UserInfo.UserId));
            BizEntityHelper.Delete<MUserManageConfig>(_wString);
        }
        /// <summary>
        /// 根据模块主键获取标准管理配置
        /// <para>如果没有标准配置则会抛出一个异常</para>
        /// </summary>
        /// <param name="moduleId">模块主键</param>
        /// <returns></returns>
        internal MStdManageConfig GetMStdManageConfig(string moduleId)
        {
            // Unlike GetManageConfig, this internal method does not check moduleId itself, so any
            // other caller must pass a usable id.
            string _wString = string.Format("Module_Id='{0}'", SqlEscape(moduleId));
            MStdManageConfig _myModel =
                BizEntityHelper.GetModelByCondition<MStdManageConfig>(_wString, false, false);
            // Without a standard row there is nothing to seed a personal copy from, so this case
            // throws instead of returning null.
            if (null == _myModel)
            {
                // The message text comes from a resource string that takes the module id as its
                // first format argument.
                string _msg = string.Format(
                    BRIRITOR.CysaRel.Forms.Properties.Resources.H_2097, moduleId);
                throw new CysaRelException(_msg, ExceptionType.Other);
            }
            // The standard row is shared by all users; GetManageConfig reads it only to build a
            // personal copy.
            return _myModel;
        }

        /// <summary>
        /// 通过模块配置类创建数据库个性化配置对象
        /// </summary>
        /// <param name="mySource"></param>
        /// <returns></returns>
        private MUserManageConfig CreateLocalManageConfig(MStdManageConfig mySource)
        {
            // By the constructor's parameter description, true marks the new object as being in
            // Add state, which means it is a new record.
            MUserManageConfig _nModel = new MUserManageConfig(true);
            // A fresh RecordId is needed because RecordId is the primary key of the per-user
            // table. ConfigId is copied from the standard row and so repeats across users.
            _nModel.RecordId = LocalCodeManage.CreateUUID();
            // 标准模型
            _nModel.ConfigId = mySource.ConfigId;
            // Each setting column is copied one to one. A column added to both model classes must
            // also be copied here, or new personal rows get that column's default value.
            _nModel.ModuleId = mySource.ModuleId;
            _nModel.NodeCreateType = mySource.NodeCreateType;
            _nModel.NodeDisplayMode = mySource.NodeDisplayMode;
            _nModel.DataLoadMode = mySource.DataLoadMode;
            _nModel.TopMaxRecord = mySource.TopMaxRecord;
            _nModel.PageMaxRecord = mySource.PageMaxRecord;
            _nModel.StatisticsCurrentPage = mySource.StatisticsCurrentPage;
            _nModel.AllowSwitch = mySource.AllowSwitch;
            _nModel.MainSplitterDistance = mySource.MainSplitterDistance;
            _nModel.BillSplitterDistance = mySource.BillSplitterDistance;
            // UserSign ties the row to the current user. It is the column that both
            // GetManageConfig and ResumeManageConfig filter on.
            _nModel.UserSign = UserPersonalize.UserInfo.UserId;
            return _nModel;
        }

        /// <summary>
        /// 转义条件值中的单引号
        /// </summary>
        /// <param name="value">条件值</param>
        /// <returns></returns>
        private static string SqlEscape(string value)
        {
            // Doubling each single quote keeps the value inside its quoted literal; for example,
            // a'b becomes a''b. Null is returned unchanged.
            return null == value ? value : value.Replace("'", "''");
        }

        #endregion
    }

    #region 多表数据库数据模型

    /// <summary>
    /// 单据窗体标准配置表
    /// <para>设置此配置之后对所有用户有效</para>
    /// </summary>
    [DBTable("Sys_C_Manage_Config")]
    class MStdManageConfig : MObjectAbstract
    {
        /// <summary>
        /// 创建一个实例
        /// </summary>
        public MStdManageConfig() { }

        /// <summary>
        /// 构造函数
        /// <para>经常在代码中用到新建记录的,都使用此构造函数,以便记录被更改记录时把新的属性值写入更改记录。</para>
        /// </summary>
        /// <param name="isSetAdd">是否标记为Add状态</param>
        public MStdManageConfig(bool isSetAdd) : base(isSetAdd) { }

        /// <summary>
        /// 配置主键
        /// <para>不能为空</para>
        /// <para>可以用模块主键(ModuleId)作为配置主键(ConfigId)</para>
        /// </summary>
        [DBField("Config_Id", DBFieldUsages.PrimaryKey)]
        public string ConfigId
        { get; set; }

        /// <summary>
        /// 模块主键
        /// <para>外观连接模式的ModuleId字段名.如:FormName,PageClass...必须全局唯一</para>
        /// <para>RuleSequence字段名</para>
        /// </summary>
        [DBField("Module_Id")]
        public string ModuleId
        { get; set; }

        /// <summary>
        /// 树节点创建模式
        /// </summary>
        [DBField("Node_Create_Type", IsEnum = true)]
        public NodeCreateTypes NodeCreateType
        { get; set; }

        /// <summary>
        /// 树节点显示形式
        /// </summary>
        [DBField("Node_Display_Mode", IsEnum = true)]
        public NodeDisplayModes NodeDisplayMode
        { get; set; }

        /// <summary>
        /// 数据呈现模式
        /// </summary>
        [DBField("Data_Load_Mode", IsEnum = true)]
        public DataLoadModes DataLoadMode
        { get; set; }

        /// <summary>
        /// 默认最顶端的多少条记录
        /// </summary>
        [DBField("Top_Max_Record")]
        public int TopMaxRecord
        { get; set; }

        /// <summary>
        /// 默认每页多少条记录
        /// </summary>
        [DBField("Page_Max_Record")]
        public int PageMaxRecord
        { get; set; }

        /// <summary>
        /// 是否统计本页数据(Ture:统计本页数据;False:统计全部数据)
        /// </summary>
        [DBField("Is_Statistics_Current")]
        public bool StatisticsCurrentPage
        { get; set; }

        /// <summary>
        /// 是否允许在视图显示单据和列表显示单据之间快速切换
        /// <para>设置为False时跳过视图显示列表显示和自动展开的单据;设置为True时按普通处理</para>
        /// </summary>
        [DBField("Allow_Switch")]
        public bool AllowSwitch
        { get; set; }

        /// <summary>
        /// 窗体左部树节点的宽度
        /// </summary>
        [DBField("Main_Splitter_Distance")]
        public int MainSplitterDistance
        { get; set; }

        /// <summary>
        /// 详细资料与主窗体数据列表的高度比(详细资料宽度)
        /// <para>(在默认的窗体左部是列表右边是详细资料的布局下表示详细资料宽度,否则它表示列表的宽度)</para>
        /// <para>此属性将被存入个性化配置中和：FormProperty一起作用做直观设置和布局</para>
        /// </summary>
        [DBField("Bill_Splitter_Distance")]
        public int BillSplitterDistance
        { get; set; }
    }

    /// <summary>
    /// 单据窗体个性配置表
    /// <para>此配置只针对当前用户有效</para>
    /// </summary>
    [DBTable("Sys_L_Manage_Config")]
    public class MUserManageConfig : MObjectAbstract
    {
        /// <summary>
        /// 创建一个实例
        /// </summary>
        public MUserManageConfig() { }

        /// <summary>
        /// 构造函数
        /// <para>经常在代码中用到新建记录的,都使用此构造函数,以便记录被更改记录时把新的属性值写入更改记录。</para>
        /// </summary>
        /// <param name="isSetAdd">是否标记为Add状态</param>
        public MUserManageConfig(bool isSetAdd) : base(isSetAdd) { }

        /// <summary>
        /// 记录主键
        /// <para>不能为空</para>
        /// </summary>
        [DBField("Record_Id", DBFieldUsages.PrimaryKey)]
        public string RecordId
        { get; set; }

        /// <summary>
        /// 配置主键
        /// <para>不能为空</para>
        /// <para>可以用模块主键(ModuleId)作为配置主键(ConfigId)</para>
        /// </summary>
        [DBField("Config_Id")]
        public string ConfigId
        { get; set; }

        /// <summary>
        /// 模块主键
        /// <para>外观连接模式的ModuleId字段名.如:FormName,PageClass...必须全局唯一</para>
        /// <para>RuleSequence字段名</para>
        /// </summary>
        [DBField("Module_Id")]
        public string ModuleId
        { get; set; }

        /// <summary>
        /// 树节点创建模式
        /// </summary>
        [DBField("Node_Create_Type", IsEnum = true)]
        public NodeCreateTypes NodeCreateType
        { get; set; }

        /// <summary>
        /// 树节点显示形式
        /// </summary>
        [DBField("Node_Display_Mode", IsEnum = true)]
        public NodeDisplayModes NodeDisplayMode
        { get; set; }

        /// <summary>
        /// 数据呈现模式
        /// </summary>
        [DBField("Data_Load_Mode", IsEnum = true)]
        public DataLoadModes DataLoadMode
        { get; set; }

        /// <summary>
        /// 默认最顶端的多少条记录
        /// </summary>
        [DBField("Top_Max_Record")]
        public int TopMaxRecord
        { get; set; }

        /// <summary>
        /// 默认每页多少条记录
        /// </summary>
        [DBField("Page_Max_Record")]
        public int PageMaxRecord
        { get; set; }

        /// <summary>
        /// 是否统计本页数据(Ture:统计本页数据;False:统计全部数据)
        /// </summary>
        [DBField("Is_Statistics_Current")]
        public bool StatisticsCurrentPage
        { get; set; }

        /// <summary>
        /// 是否允许在视图显示单据和列表显示单据之间快速切换
        /// <para>设置为False时跳过视图显示列表显示和自动展开的单据;设置为True时按普通处理</para>
        /// </summary>
        [DBField("Allow_Switch")]
        public bool AllowSwitch
        { get; set; }

        /// <summary>
        /// 记录配置签名
        /// </summary>
        [DBField("User_Sign")]
        public string UserSign
        { get; set; }

        /// <summary>
        /// 窗体左部树节点的宽度
        /// </summary>
        [DBField("Main_Splitter_Distance")]
        public int MainSplitterDistance
        { get; set; }

        /// <summary>
        /// 详细资料与主窗体数据列表的高度比(详细资料宽度)
        /// <para>(在默认的窗体左部是列表右边是详细资料的布局下表示详细资料宽度,否则它表示列表的宽度)</para>
        /// <para>此属性将被存入个性化配置中和：FormProperty一起作用做直观设置和布局</para>
        /// </summary>
        [DBField("Bill_Splitter_Distance")]
        public int BillSplitterDistance
        { get; set; }
    }

    #endregion
}
