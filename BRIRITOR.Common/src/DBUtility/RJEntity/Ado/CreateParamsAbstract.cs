/*
 * Builds ADO.NET parameter arrays for a model's insert, update, delete, select, relation and
 * partial-update commands. It reads property values from the model by reflection, guided by the
 * field collection passed in at construction. Every parameter comes from the abstract
 * CreateFieldParams, so a provider subclass decides the concrete parameter type and how each value
 * is converted. CreateParams picks a builder from the record state: insert and update share one
 * path, while delete and select use only the primary-key fields. When the owner names a
 * last-modified field, a DateTime.Now parameter for it is appended unless the fields being written
 * already include that name. Subclasses also get helpers that turn a bitmap into bytes and that
 * reject empty dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.IO;
using BRIRITOR.Common.Properties;

namespace BRIRITOR.Common.DBUtility.RJEntity.Ado
{
    #region ICreateIDataParameters接口及其实现类

    /// <summary>
    /// 创建IDataParameter[]数组的接口
    /// </summary>
    internal abstract class CreateParamsAbstract<T> : ICreateParams where T : IDataParameter
    {
        /// <summary>
        /// 字段集合
        /// </summary>
        private FieldCollection m_FieldCollection;

        /// <summary>
        /// 创建字段的参数,由子类继承实现
        /// </summary>
        /// <param name="myField">字段信息</param>
        /// <param name="myValue">值</param>
        /// <returns>用于参数化的数据参数</returns>
        protected abstract T CreateFieldParams(Model.MFieldInfo myField, object myValue);

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fieldCollection">模型字段的集合</param>
        public CreateParamsAbstract(FieldCollection fieldCollection)
        {
            // The collection is kept for the object's lifetime and read by every builder below,
            // including its Owner for the last-modified field name and its PrimaryFields list.
            this.m_FieldCollection = fieldCollection;
        }

        /// <summary>
        /// 创建插入操作的参数
        /// </summary>
        /// <param name="model">模型对象</param>
        /// <param name="myType">模型类型</param>
        /// <returns>插入操作中使用的参数</returns>
        private IDataParameter[] CreateInsertParams(object model, Type myType)
        {
            List<IDataParameter> paramsList = new List<IDataParameter>();
            foreach (string key in this.m_FieldCollection.Keys)
            {
                Model.MFieldInfo fieldInfo = this.m_FieldCollection[key];

                // Fields with a SourceInfo get no parameter, so the array holds one entry per
                // stored field, in key order, and may be shorter than the collection.
                if (fieldInfo.SourceInfo != null)    //来源(桥接)字段不保存
                    continue;
                // The model's property is looked up by AttributeName, not by the column's
                // FieldName; if the type has no such property, an RJEntityException is thrown and
                // no array is returned.
                PropertyInfo propertyInfo = myType.GetProperty(fieldInfo.AttributeName);
                if (propertyInfo == null)
                    throw new RJEntityException(string.Format(Resources.DBUtility_109, fieldInfo.AttributeName),
                                                 ExceptionType.ArgumentOutOfRange);
                object myValue = propertyInfo.GetValue(model, null);
                T param = CreateFieldParams(fieldInfo, myValue);
                paramsList.Add(param);
            }
            // The timestamp parameter is added only when a last-modified name is set and the
            // collection has no key with that name. If the model maps that column itself, its own
            // value is used instead of DateTime.Now.
            if (!string.IsNullOrEmpty(this.m_FieldCollection.Owner.LastedModifyFieldName))
            {
                if (!this.m_FieldCollection.ContainsKey(this.m_FieldCollection.Owner.LastedModifyFieldName))
                {
                    T  timeParam = CreateLastedModifyParams();
                    paramsList.Add(timeParam);
                }
            }
           
            return paramsList.ToArray();
        }

        /// <summary>
        /// 创建更新操作的参数
        /// </summary>
        /// <param name="model">模型对象</param>
        /// <param name="myType">模型类型</param>
        /// <returns>更新操作中使用的参数</returns>
        private IDataParameter[] CreateUpdateParams(object model, Type myType)
        {
            // An update binds the same full set of parameters as an insert, including the appended
            // timestamp, so both commands must expect the same parameter names.
            IDataParameter[] paramsArray = this.CreateInsertParams(model, myType);
            return paramsArray;
        }

        /// <summary>
        /// 创建主键参数
        /// </summary>
        /// <param name="myType">模型类型</param>
        /// <returns>主键参数</returns>
        private IDataParameter[] CreatePrimaryParams(Type myType, object model = null)
        {
            // The array holds exactly one slot per primary field, in the order of PrimaryFields,
            // and each slot is filled in turn.
            IDataParameter[] paramsArray = new IDataParameter[this.m_FieldCollection.PrimaryFields.Count];
            int index = 0;
            foreach (Model.MFieldInfo fieldInfo in this.m_FieldCollection.PrimaryFields)
            {
                PropertyInfo propertyInfo = myType.GetProperty(fieldInfo.AttributeName);
                if (propertyInfo == null)
                    throw new RJEntityException(string.Format(Resources.DBUtility_109, fieldInfo.AttributeName),
                                                 ExceptionType.ArgumentOutOfRange);
                // With no model, as in the select path, each key parameter is created with a null
                // value and filled in afterwards by the caller.
                object myValue = null;
                if (model != null)
                    myValue = propertyInfo.GetValue(model, null);
                T param = CreateFieldParams(fieldInfo, myValue);
                paramsArray[index] = param;
                index++;
            }
            return paramsArray;
        }

        /// <summary>
        /// 获取属性名的列表
        /// </summary>
        /// <param name="updateFields">被修改的属性名</param>
        /// <param name="isAddModify">是否添加修改时间</param>
        /// <returns>特定字段名列表</returns>
        private List<string> GetModifyFieldNames(string[] updateFields, out bool isAddModify)
        {
            bool hasModifyTime = false;
            List<string> names = new List<string>();

            for (int i = 0; i < updateFields.Length; i++)
            {
                // This matches on exact, case-sensitive string equality, so a caller listing the
                // timestamp field under different casing still gets an extra timestamp appended.
                if (updateFields[i] == this.m_FieldCollection.Owner.LastedModifyFieldName)
                    hasModifyTime = true;
                names.Add(updateFields[i]);
            }
            // Primary-key field names are appended after the requested fields unless already
            // listed. This keeps the key parameters available for the WHERE clause even when the
            // caller passes only changed columns.
            foreach (Model.MFieldInfo field in this.m_FieldCollection.PrimaryFields)
            {
                if (names.Contains(field.FieldName))
                    continue;
                names.Add(field.FieldName);
            }
            // Example: with the last-modified name "ModifyTime" and updateFields ["Name"],
            // hasModifyTime stays false, so isAddModify is true. With no last-modified name set,
            // it is always false.
            if (!string.IsNullOrEmpty(this.m_FieldCollection.Owner.LastedModifyFieldName))
                isAddModify = !hasModifyTime;
            else
                isAddModify = false;
            return names;
        }

        /// <summary>
        /// 创建最近操作时间的ADO.NET参数接口
        /// </summary>
        /// <returns>最近操作时间的ADO.NET参数接口</returns>
        private T CreateLastedModifyParams()
        {
            // A throwaway field description is built here because the timestamp column need not
            // exist in the collection; only its name and DateTime type are set.
            Model.MFieldInfo fieldInfo = new Model.MFieldInfo();
            fieldInfo.FieldName = this.m_FieldCollection.Owner.LastedModifyFieldName;
            fieldInfo.AttributeTypeName = Model.AttributeTypes.DateTime;
            T timeParam = this.CreateFieldParams(fieldInfo, DateTime.Now);
            return timeParam;
        }

        #region ICreateIDataParameters 成员

        /// <summary>
        /// 创建操作单条记录的参数
        /// </summary>
        /// <param name="model">模型对象</param>
        /// <param name="objState">对象状态</param>
        /// <param name="myType">模型类型</param>
        /// <returns>数据参数接口</returns>
        public IDataParameter[] CreateParams(object model, RecordStates objState, Type myType)
        {
            IDataParameter[] interfaces = null;
            // For any state other than Add, Modify or Delete, no case matches and null is
            // returned.
            switch (objState)
            {
                case RecordStates.Add:
                    interfaces = CreateInsertParams(model, myType);
                    break;
                case RecordStates.Modify:
                    interfaces = CreateUpdateParams(model, myType);
                    break;
                case RecordStates.Delete:
                    interfaces = CreatePrimaryParams(myType, model);
                    break;
            }
            return interfaces;
        }

        /// <summary>
        /// 创建查询操作的参数
        /// </summary>
        /// <param name="myType">模型类型</param>
        /// <param name="primaryValues">主键的值</param>
        /// <returns>数据参数接口</returns>
        public IDataParameter[] CreateParamsOfSelect(Type myType, params object[] primaryValues)
        {
            // Key parameters start with null values and are then filled positionally, so
            // primaryValues must follow the order of PrimaryFields.
            IDataParameter[] paramsArray = this.CreatePrimaryParams(myType);
            if (primaryValues != null)
            {
                for (int i = 0; i < primaryValues.Length; i++)
                {
                    // The lengths never change inside the loop. When more values are passed than
                    // there are keys, it exits at i = 0 and leaves every key value null.
                    if (paramsArray.Length < primaryValues.Length)
                    {
                        break;
                    }
                    paramsArray[i].Value = primaryValues[i];
                }
            }
            return paramsArray;
        }


        /// <summary>
        /// 创建关系操作的参数
        /// </summary>
        /// <param name="myType">模型类型</param>
        /// <param name="relationValue">关系字段的值</param>
        /// <returns>数据参数接口</returns>
        public IDataParameter CreateRelationParams(Type myType, object relationValue)
        {
            T returnParam = default(T);
           
            foreach (Model.MFieldInfo fieldInfo in this.m_FieldCollection.PrimaryFields)
            {
                // Each pass builds a parameter for RelationField, not for the loop's primary
                // field. The value from the last pass is returned, or default(T) when there are no
                // primary fields.
                returnParam = this.CreateFieldParams(this.m_FieldCollection.RelationField, relationValue);             
            }
            return returnParam;
        }

        /// <summary>
        /// 创建修改操作的参数
        /// </summary>
        /// <param name="model">模型对象</param>
        /// <param name="myType">模型类型</param>
        /// <param name="updateFields">被修改的属性</param>
        /// <returns>数据参数接口</returns>
        public IDataParameter[] CreateModifyParams(object model, Type myType, string[] updateFields)
        {
            bool isAddModify = false;
            List<string> updateFieldList = this.GetModifyFieldNames(updateFields, out isAddModify);
            // One extra slot is reserved at the end for the timestamp. For example, two requested
            // names plus one key give a count of 3, and a length of 4 when isAddModify is true.
            int fieldLength = isAddModify ? updateFieldList.Count + 1 : updateFieldList.Count;

            IDataParameter[] paramsArray = new IDataParameter[fieldLength]; ;
            for (int i = 0; i < updateFieldList.Count; i++)
            {
                string attributeName = updateFieldList[i];
                // Names are checked against the collection's keys, and a name that is not a key
                // gets no parameter; parameters keep the same index as their name in the list.
                if (!this.m_FieldCollection.ContainsKey(attributeName))
                    continue;
                Model.MFieldInfo fieldInfo = this.m_FieldCollection[attributeName];
                PropertyInfo propertyInfo = myType.GetProperty(fieldInfo.AttributeName);
                if (propertyInfo == null)
                    throw new RJEntityException(string.Format(Resources.DBUtility_109, fieldInfo.AttributeName),
                                                 ExceptionType.ArgumentOutOfRange);
                object myValue = propertyInfo.GetValue(model, null);
                T param = CreateFieldParams(fieldInfo, myValue);
                paramsArray[i] = param;
            }
            // The timestamp always goes in the last slot, after all listed fields.
            if (isAddModify)
            {
                T  timeParam = this.CreateLastedModifyParams();
                paramsArray[fieldLength - 1] = timeParam;
            }
            return paramsArray;
        }

        #endregion

        /// <summary>
        /// 转换图像类型
        /// </summary>
        /// <param name="myBitmap">位图对象</param>
        /// <returns>字节数组</returns>
        protected byte[] ConvertBitmap(Bitmap myBitmap)
        {
            // A null bitmap yields null, which the caller then assigns as the parameter value.
            if (myBitmap == null)
                return null;
            using (MemoryStream imageStream = new MemoryStream())
            {
                // Images are always stored as PNG-encoded bytes, whatever format the bitmap was
                // loaded from.
                myBitmap.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
                return imageStream.ToArray();
            }
        }

        /// <summary>
        /// 为兼容mysql,oracle数据库,避免把代表空值的日期类型写入到数据库中
        /// </summary>
        /// <param name="myValue">值</param>
        protected bool JudgeDateValidate(object myValue)
        {   
            if (myValue == null || myValue==System.DBNull.Value)
                return false;
            DateTime date;
            // The value is parsed from its string form, so a DateTime passes through ToString and
            // TryParse under the current culture; a value whose text can't be parsed counts as
            // invalid.
            var result = DateTime.TryParse(myValue.ToString(), out date);
            if (!result)
                return false;
            // Only the date part is compared, so a value like 0001-01-01 08:30 also counts as
            // empty.
            if (date.Date == DateTime.MinValue)
                return false;
            return true;
        }
    }

    #endregion
}
