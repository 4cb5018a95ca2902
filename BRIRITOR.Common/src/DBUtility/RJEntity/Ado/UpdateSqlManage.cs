/*
 * Turns a model object and its related models into an ordered list of MUpdateInfo entries, each
 * with a table name, operation state, SQL text and parameter values. SubCreateSql finds the table
 * mapping for the model's runtime type. It emits a statement for the model itself when its state
 * is not None. It then walks its relation properties recursively for changed children and adds
 * delete statements for children the model recorded as removed. SQL text comes from a new
 * CreateUpdateSqlScript, and parameter values come from an ICreateParams object chosen by the
 * database type given to the constructor. CreateModifySql builds a single update over a chosen
 * list of fields.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using BRIRITOR.Common.DBUtility.RJEntity.Mapping;
using System.Collections;
using System.Reflection;

namespace BRIRITOR.Common.DBUtility.RJEntity.Ado
{
    /// <summary>
    /// 更新SQL文本管理类。
    /// 负责当前模型将要被写入数据库中的SQL脚本。
    /// </summary>
    class UpdateSqlManage
    {
        #region 字段定义
        /// <summary>
        /// 数据库类型。
        /// </summary>
        private DatabaseTypes m_DbType;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="dbType">数据库类型。</param>
        public UpdateSqlManage(DatabaseTypes dbType)
        {
            // The database type chooses both the placeholder prefix of each script and the
            // parameter builder.
            m_DbType = dbType;
        }
        #endregion

        #region 更新SQL文本的操作
        /// <summary>
        /// 创建参数的集合。
        /// </summary>
        /// <param name="model">模型对象。</param>
        /// <param name="objType">类型</param>
        /// <returns>返回参数的集合。</returns>
        private object[] CreateParams(IModelOperate model, Type objType,FieldCollection myFieldCollection)
        {
            // Values are built for the model's current state, the same state that chose the
            // statement in SubCreateSql, so the parameters line up with the placeholders.
            ICreateParams myParam =  ParamsFactory.CreateParamObj(m_DbType, myFieldCollection);
            object[] value = myParam.CreateParams(model, model.ModelInstance.State,objType);
            return value;
        }

        /// <summary>
        /// 获取关系上的SQL脚本。
        /// </summary>
        /// <param name="myScriptModel">脚本模型。</param>
        /// <param name="model">模型对象。</param>
        /// <param name="objType">类型。</param>
        private List<MUpdateInfo> GetRelationSql(MTableInfo myScriptModel, IModelOperate model, Type objType)
        {
            //取消对关系的保存操作。
            if (myScriptModel.RelationCollection == null || myScriptModel.RelationCollection.Count == 0) return null;
            // Statements for changed related models come before the delete statements for removed
            // ones.
            List<MUpdateInfo> myList = GetRelationSqlOfUpdate(myScriptModel, model, objType);
            List<MUpdateInfo> deleteSql = GetRelationUpdateSqlOfDelete(myScriptModel, model, objType);
            if (deleteSql !=null) myList.AddRange(deleteSql);
            return myList;
          
        }
        /// <summary>
        /// 读取关系上的数据。
        /// </summary>
        /// <param name="myScriptModel">脚本模型。</param>
        /// <param name="model">模型对象。</param>
        /// <param name="objType">类型。</param>
        private List<MUpdateInfo> GetRelationSqlOfUpdate(MTableInfo myScriptModel, IModelOperate model, Type objType)
        {
            List<MUpdateInfo> relationUpdateList = new List<MUpdateInfo>();
            foreach (MRelationInfo myInfo in myScriptModel.RelationCollection)
            {
                //获取关系的信息。
                PropertyInfo relationPpt = objType.GetProperty(myInfo.AttributeName, DataHelperFactory.ATTRIBUTE_BINDING_FLAGS);
                // The relation property is found by its mapped attribute name with the shared
                // binding flags and read by reflection from the model.
                object value = relationPpt.GetValue(model, null);
                List<MUpdateInfo> relationUpdate = null;

                // Relations marked as generic are treated as lists of models; any other relation
                // must hold one IModelOperate, and a null or different value is skipped.
                if (myInfo.IsGenericType)
                {
                    //集合的操作。
                    relationUpdate = CreateSqlOfGenericObject(value);
                }
                else 
                {
                    IModelOperate iModel = value as IModelOperate;
                    //关系模型为空
                    if (iModel == null) continue;
                    relationUpdate = SubCreateSql(iModel);
                }
                if (relationUpdate != null)
                    relationUpdateList.AddRange(relationUpdate);
            }
            return relationUpdateList;
        }
        /// <summary>
        /// 创建集合模型的SQL脚本。
        /// </summary>
        /// <param name="sender">发送关系的集合。</param>
        /// <returns>返回创建的SQL脚本队列。</returns>
        private List<MUpdateInfo> CreateSqlOfGenericObject(object sender)
        {
            // A value that is not an IList returns null, which the caller skips; items that are
            // not models are skipped one by one.
            IList myList = sender as IList;
            if (myList == null) return null;
            List<MUpdateInfo> relationUpdateList = new List<MUpdateInfo>();
            //遍历集合。
            for (int i = 0; i < myList.Count; i++)
            {
                IModelOperate iSender = myList[i] as IModelOperate;
                if (iSender == null)
                    continue;
                // Unchanged items are walked too: SubCreateSql writes no statement for them, only
                // the changes of their own relations.
                List<MUpdateInfo> relationUpdate = SubCreateSql(iSender);
                relationUpdateList.AddRange(relationUpdate);
            }
            return relationUpdateList;
        }

        /// <summary>
        /// 获取关系的删除脚本。
        /// </summary>
        /// <param name="myScriptModel">脚本模块。</param>
        /// <param name="model">模型对象。</param>
        /// <param name="objType">类型。</param>
        private List<MUpdateInfo> GetRelationUpdateSqlOfDelete(MTableInfo myScriptModel, IModelOperate model, Type objType)
        {
            if (myScriptModel.RelationCollection == null) return null;
            List<MUpdateInfo> deleteSqlCollection = new List<MUpdateInfo>();
            foreach (MRelationInfo myInfo in myScriptModel.RelationCollection)
            {
                // The model keeps, per relation, the children removed from it; a relation with no
                // such list is skipped.
                List<IModelOperate> deleteCollect = model.ModelInstance.GetDeleteCollect(myInfo);
                if (deleteCollect == null) continue;
                foreach (IModelOperate modelItem in deleteCollect)
                {
                    //添加删除脚本。
                    List<MUpdateInfo> deleteList = SubCreateSql(modelItem);                 
                    deleteSqlCollection.AddRange(deleteList);
                    //递归添加关系删除脚本。
                    Type childType = modelItem.GetType();
                    // The removed child's own runtime type gives the mapping used to reach the
                    // relations of that child.
                    MTableInfo relationTableInfo = ObjectMapping.Instance.GetTableConfigInfo(childType);
                    List<MUpdateInfo> myList = GetRelationUpdateSqlOfDelete(relationTableInfo, modelItem, childType);
                    if (myList != null)
                        deleteSqlCollection.AddRange(myList);
                }
            }
            return deleteSqlCollection;
        }
        /// <summary>
        /// 创建脚本的子方法。
        /// </summary>
        /// <param name="model">更新模型。</param>
        /// <returns>返回的脚本队列。</returns>
        public List<MUpdateInfo> SubCreateSql(IModelOperate model)
        {
            
            // The mapping comes from the runtime type, so subclasses use their own table
            // configuration.
            Type objType = model.GetType();
            MTableInfo myScriptModel = ObjectMapping.Instance.GetTableConfigInfo(objType);
            List<MUpdateInfo> makeSqlList = new List<MUpdateInfo>();
            //创建自身。
            if (model.ModelInstance.State != RecordStates.None)
            {
                // A new script object is created for each model, so its cached statement text is
                // not kept across calls.
                CreateUpdateSqlScript myScript = new CreateUpdateSqlScript(myScriptModel,m_DbType);
                MUpdateInfo myInfo = new MUpdateInfo();
                myInfo.TableName = myScriptModel.TableName;
                myInfo.OperateType = model.ModelInstance.State;
                myInfo.BizData = model;
                // Set only when the table maps a last-modified column, which is the column the
                // script appends to insert and update statements.
                myInfo.AutoLastedTime = !string.IsNullOrEmpty(myScriptModel.LastedModifyFieldName);
                myInfo.SqlText = myScript.CreateUpdateSql(model.ModelInstance.State);
                myInfo.Params = CreateParams(model, objType, myScriptModel.FieldCollection);
                makeSqlList.Add(myInfo);
            }
            //创建关系。
            List<MUpdateInfo> relationList = GetRelationSql(myScriptModel, model, objType);
            if (relationList != null)
                makeSqlList.AddRange(relationList);
            return makeSqlList;
        }


        /// <summary>
        /// 创建单表操作的脚本。
        /// </summary>
        /// <param name="model">模型对象。</param>
        /// <param name="updateFields">更新字段集合。</param>
        /// <returns>返回的脚本队列。</returns>
        public List<MUpdateInfo> CreateModifySql(IModelOperate model,string[] updateFields)
        {
            // Builds one update for the named fields only: relations are not walked, and the
            // operation is always Modify whatever the model's state is.
            Type objType = model.GetType();
            MTableInfo myScriptModel = ObjectMapping.Instance.GetTableConfigInfo(objType);
            ICreateParams myParam = ParamsFactory.CreateParamObj(m_DbType, myScriptModel.FieldCollection);
            // Parameter values are built from the same updateFields list as the set clause, so
            // both follow the same order.
            object[] value = myParam.CreateModifyParams(model, objType, updateFields); 
            CreateUpdateSqlScript myScript = new CreateUpdateSqlScript(myScriptModel, m_DbType);
            MUpdateInfo myInfo = new MUpdateInfo();
            myInfo.TableName = myScriptModel.TableName;
            myInfo.OperateType = RecordStates.Modify ;
            myInfo.BizData = model;
            myInfo.SqlText = myScript.CreateModifySql(model, updateFields);
            myInfo.Params = value;
            List<MUpdateInfo> makeSqlList = new List<MUpdateInfo>();
            makeSqlList.Add(myInfo);
            return makeSqlList;
        }
        #endregion
    }
}
