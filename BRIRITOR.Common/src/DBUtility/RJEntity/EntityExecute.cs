/*
 * Reads and writes mapped model objects through one IDataHelper. For writes, UpdateSqlManage
 * produces a list of SQL statements with parameters, and ExecuteUpdateSql runs them.
 * ExecuteUpdateSql opens a helper transaction only when AutoTransaction is on and no transaction
 * begun through this object is open. Reads go through ObjectReader. The m_IsInTransaction flag
 * links these paths: ExecuteInTransaction and BeginUpdate set it, and EndUpdate and CancelUpdate
 * clear it. Most reads, and each successful non-delete update, then call EndInit on the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using BRIRITOR.Common.DBUtility.RJEntity.Ado;
using BRIRITOR.Common.DBUtility.RJEntity.Mapping;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using BRIRITOR.Common.DBUtility.RJEntity.ORMAuto;
using BRIRITOR.Common.DBUtility.Stateless;

namespace BRIRITOR.Common.DBUtility.RJEntity
{
    /// <summary>
    /// 实体访问器：通过映射与SQL脚本读取、统计、新增、修改、删除模型对象。
    /// </summary>
    public class EntityExecute
    {
        private readonly IDataHelper m_DbHelper;
        private readonly ObjectReader m_Reader;
        private readonly UpdateSqlManage m_UpdateManage;
        /// <summary>
        /// 是否处于由本访问器打开的事务中。
        /// </summary>
        private bool m_IsInTransaction;

        /// <summary>
        /// A null helper is rejected before anything is built; the reader and update manager are
        /// bound to this helper and its database type.
        /// </summary>
        public EntityExecute(IDataHelper dbHelper)
        {
            if (dbHelper == null) throw new RJEntityException(ExceptionType.ArgumentNull, "dbHelper");
            m_DbHelper = dbHelper;
            m_Reader = new ObjectReader(dbHelper);
            m_UpdateManage = new UpdateSqlManage(dbHelper.DatabaseType);
            AutoTransaction = true;
        }

        /// <summary>
        /// 数据库访问助手。
        /// </summary>
        public IDataHelper DbHelper
        {
            get { return m_DbHelper; }
        }

        /// <summary>
        /// 更新模型时是否自动开启事务（已在事务中时不再开启）。
        /// </summary>
        public bool AutoTransaction { get; set; }

        /// <summary>
        /// 每执行一条更新脚本后调用。
        /// </summary>
        public UpdateEventHandler AfterUpdateData { get; set; }

        #region 事务
        /// <summary>
        /// 在一个事务中执行，出错时回滚。
        /// </summary>
        public void ExecuteInTransaction(EntityExecuteEventHandler myExecuteMethod)
        {
            // A null delegate does nothing and opens no transaction.
            if (myExecuteMethod == null) return;
            m_DbHelper.ExecuteInTransaction(delegate(IDataHelper sender)
            {
                // The flag is set inside the helper's transaction, so updates the callback makes
                // run directly instead of opening a nested transaction; finally clears it even
                // when the callback throws.
                m_IsInTransaction = true;
                try
                {
                    myExecuteMethod(this);
                }
                finally
                {
                    m_IsInTransaction = false;
                }
            });
        }

        public void BeginUpdate()
        {
            // The flag is set only after the helper begins, so a failing BeginUpdate leaves it
            // false.
            m_DbHelper.BeginUpdate();
            m_IsInTransaction = true;
        }

        public void EndUpdate()
        {
            // The flag is cleared before the helper ends, so it stays cleared even if ending
            // throws.
            m_IsInTransaction = false;
            m_DbHelper.EndUpdate();
        }

        public void CancelUpdate()
        {
            m_IsInTransaction = false;
            m_DbHelper.CancelUpdate();
        }
        #endregion

        #region 更新
        /// <summary>
        /// 添加对象到数据库（见 IDataHelper.AddObject）。
        /// </summary>
        public void AddObject(object sender)
        {
            m_DbHelper.AddObject(sender);
        }

        /// <summary>
        /// 按模型（及其关系）的状态写入数据库，成功后模型重新开始记录修改。
        /// </summary>
        public void UpdateModel(IModelOperate model)
        {
            if (model == null) throw new RJEntityException(ExceptionType.ArgumentNull, "model");
            // If a statement throws, EndInit is skipped and the model keeps its state; EndInit is
            // also skipped for deleted models.
            List<MUpdateInfo> sqlList = m_UpdateManage.SubCreateSql(model);
            ExecuteUpdateSql(sqlList);
            if (model.ModelInstance.State != RecordStates.Delete)
                model.ModelInstance.EndInit();
        }

        /// <summary>
        /// 删除模型。
        /// </summary>
        public void DeleteModel(IModelOperate model)
        {
            if (model == null) throw new RJEntityException(ExceptionType.ArgumentNull, "model");
            // The state must be Delete before SubCreateSql runs, so that the generated statements
            // are deletes; EndInit is never called here.
            model.ModelInstance.State = RecordStates.Delete;
            ExecuteUpdateSql(m_UpdateManage.SubCreateSql(model));
        }

        /// <summary>
        /// 只更新模型的指定字段（字段名）。
        /// </summary>
        public void ModifyModel(IModelOperate model, params string[] updateFields)
        {
            if (model == null) throw new RJEntityException(ExceptionType.ArgumentNull, "model");
            // Only the named fields are written, and EndInit is not called.
            ExecuteUpdateSql(m_UpdateManage.CreateModifySql(model, updateFields));
        }

        /// <summary>
        /// 按条件删除（条件可为 where 子句的内容或整条 delete 语句）。
        /// </summary>
        public int Delete<T>(string condition) where T : class, IModelOperate
        {
            // For example, "ID = 5" becomes a delete on T's mapped table with that where clause,
            // while "delete from X where ..." runs unchanged; null counts as empty. This runs
            // ExecuteCommand directly, so neither AutoTransaction nor AfterUpdateData applies.
            string sqlText = condition == null ? string.Empty : condition.Trim();
            if (!sqlText.StartsWith("delete ", StringComparison.OrdinalIgnoreCase))
            {
                MTableInfo tableInfo = ObjectMapping.Instance.GetTableConfigInfo<T>();
                CreateUpdateSqlScript myScript = new CreateUpdateSqlScript(tableInfo, m_DbHelper.DatabaseType);
                sqlText = myScript.CreateDeleteSql(CreateReadSqlScript.CreateWhereSql(sqlText));
            }
            return m_DbHelper.ExecuteCommand(sqlText);
        }

        private void ExecuteUpdateSql(List<MUpdateInfo> sqlList)
        {
            DataExecuteEventHandler execute = delegate(IDataHelper sender)
            {
                foreach (MUpdateInfo item in sqlList)
                {
                    // Statements with empty text are skipped, and AfterUpdateData fires after each
                    // statement that is executed.
                    if (string.IsNullOrEmpty(item.SqlText)) continue;
                    m_DbHelper.ExecuteCommand(item.SqlText, item.Params);
                    if (AfterUpdateData != null) AfterUpdateData(item);
                }
            };
            // Inside an outer transaction, or with AutoTransaction off, the statements get no
            // transaction of their own. A failure midway then leaves the earlier statements
            // applied unless the caller's transaction rolls back.
            if (AutoTransaction && !m_IsInTransaction)
                m_DbHelper.ExecuteInTransaction(execute);
            else
                execute(m_DbHelper);
        }
        #endregion

        #region 读取
        /// <summary>
        /// 按主键读取模型，没有时返回空。
        /// </summary>
        public T GetModel<T>(string primaryId) where T : class, IModelOperate
        {
            T model = m_Reader.ReadObject<T>(primaryId);
            // EndInit runs only when a model was found.
            if (model != null) model.ModelInstance.EndInit();
            return model;
        }

        /// <summary>
        /// 由数据集创建模型。
        /// </summary>
        public T GetModel<T>(DataSet myDataSet, bool useAttribute) where T : class, IModelOperate
        {
            // A new reader is built on each call, and the model comes back without EndInit.
            return new ReadModelsExtend().GetModel<T>(myDataSet, useAttribute);
        }

        /// <summary>
        /// 按条件读取列表，没有记录时返回空。
        /// </summary>
        /// <param name="condition">where 子句的内容、"where"/"order by" 开头的子句或整条 select 语句。</param>
        /// <param name="isReadSub">是否读取关系对象。</param>
        /// <param name="isEndInit">是否结束初始化（此后记录修改状态）。</param>
        public List<T> GetList<T>(string condition, bool isReadSub = false, bool isEndInit = true) where T : class, IModelOperate
        {
            List<T> result = m_Reader.ReadObjectList<T>(condition, isReadSub);
            // A null list is passed through as is; otherwise every item gets EndInit.
            if (result != null && isEndInit) result.ForEach(item => item.ModelInstance.EndInit());
            return result;
        }

        /// <summary>
        /// 按条件读取绑定列表，没有记录时返回空。
        /// </summary>
        public BindingList<T> GetBindingList<T>(string condition, bool isReadSub = false, bool isEndInit = true) where T : class, IModelOperate
        {
            BindingList<T> result = m_Reader.GetBindingList<T>(condition, isReadSub);
            if (result != null && isEndInit)
            {
                foreach (T item in result) item.ModelInstance.EndInit();
            }
            return result;
        }

        /// <summary>
        /// 按条件读取第一个模型，没有时返回空。
        /// </summary>
        public T GetModelByCondition<T>(string condition, bool isReadSub = false, bool isEndInit = true) where T : class, IModelOperate
        {
            // Passes 1 to the reader and uses only the first item; a null or empty result gives
            // null.
            List<T> result = m_Reader.ReadObjectList<T>(condition, isReadSub, 1);
            if (result == null || result.Count == 0) return null;
            if (isEndInit) result[0].ModelInstance.EndInit();
            return result[0];
        }

        /// <summary>
        /// 按条件统计记录数。
        /// </summary>
        public int GetCount<T>(string condition) where T : class, IModelOperate
        {
            // The condition goes through CreateWhereSql before counting, whereas GetList hands its
            // condition to the reader unchanged.
            return m_Reader.GetCount<T>(CreateReadSqlScript.CreateWhereSql(condition));
        }
        #endregion
    }
}
