/*
 * Builds an object graph from a DataSet. GetModel turns the first row of the table mapped to T
 * into an object, then SetRelationValues fills each readable relation property from related tables
 * and recurses into deeper relations. useAttribute picks whether tables and columns are found by
 * type and property names or by mapped table and field names. As rows become objects, each primary
 * key and matching relation field is replaced with a fresh GUID string. The old-to-new pairs kept
 * in m_PrimaryMapped let child rows be found by their parent's original id and then given the
 * parent's new id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.Mapping;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using System.IO;
using System.Drawing;

namespace BRIRITOR.Common.DBUtility.Stateless
{
    /// <summary>
    /// 处理从数据库或Model的转换
    /// </summary>
    internal class ObjectConvert
    {
        /// <summary>
        /// Set by GetModel and read again by ReadModelCollection, so every relation level reads its
        /// child tables from the same DataSet.
        /// </summary>
        private DataSet m_DataSetSource = null; //数据源
        /// <summary>
        /// Pairs are added in creation order as rows are converted, so index 0 is the top-level
        /// row's primary key pair once GetModel has cleared the list.
        /// </summary>
        private List<MPrimaryMapped> m_PrimaryMapped = null;//主键映射表（主要针对是新建的情况，查询时可略过）
        /// <summary>
        /// 构造方法
        /// </summary>
        public ObjectConvert()
        {
            // Created once per instance; GetModel clears it rather than replacing it, so pairs
            // from an earlier conversion never leak into the next.
            m_PrimaryMapped = new List<MPrimaryMapped>();
        }

        /// <summary>
        /// 获取单个对象值
        /// </summary>
        /// <param name="myDataSet">数据源</param>
        /// <param name="useAttribute">是否按属性名读取</param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetModel<T>(DataSet myDataSet, bool useAttribute) where T : class
        {
            this.m_DataSetSource = myDataSet;
            // Clearing here is what makes m_PrimaryMapped[0] below refer to this call's top row.
            this.m_PrimaryMapped.Clear();
            Type objType = typeof(T);
            MTableInfo tableInfo = ObjectMapping.Instance.GetTableConfigInfo(objType);
            if (tableInfo == null) throw new DbHelperException(string.Format(BRIRITOR.Common.Properties.Resources.DBUtility_112, objType.Name), ExceptionType.TypeLoadException);
            DataTable dt = null;
            // With useAttribute the table is looked up by the class name, otherwise by the mapped
            // table name; a missing table or one with no rows gives null rather than an exception.
            if (useAttribute) dt = myDataSet.Tables[tableInfo.ObjType.Name];
            else dt = myDataSet.Tables[tableInfo.TableName];
            if (dt == null || dt.Rows.Count == 0) return null;
            // Only the first row is read. A table with no rows returns null.
            T model = (T)CreateModel(tableInfo, dt.Rows[0], useAttribute, null);
            if (model == null) return null;
            //处理关系
            this.SetRelationValues<T>(model, tableInfo, useAttribute, this.m_PrimaryMapped[0].OriginalValue);
            return model;
        }

        #region 创建数据
        /// <summary>
        /// 创建对象
        /// </summary>
        private object CreateModel(MTableInfo myTablInfo, DataRow myRow, bool useAttribute, string myPrimaryId)
        {
            //获取主键
            MPrimaryMapped myPrimary = this.GetPrimaryMapped(myTablInfo, useAttribute);
            //获取关系
            MPrimaryMapped myRelation = this.GetRelationMapped(myTablInfo, useAttribute, myPrimaryId);
            object model = null;
            // Both builders differ only in which name locates the column; the property is always
            // found by AttributeName.
            if (useAttribute) model = this.CreateModelByAttribute(myTablInfo, myRow, myPrimary, myRelation);
            else model = this.CreateModelByField(myTablInfo, myRow, myPrimary, myRelation);
            return model;
        }
        /// <summary>
        /// 创建对象
        /// </summary>
        private object CreateModelByAttribute(MTableInfo myTablInfo, DataRow myRow, MPrimaryMapped myPrimary, MPrimaryMapped myRelation)
        {
            // The mapped type needs a public parameterless constructor for
            // Activator.CreateInstance to succeed.
            object model = Activator.CreateInstance(myTablInfo.ObjType);
            foreach (MFieldInfo tempField in myTablInfo.FieldCollection.Values)
            {
                // Fields without a matching column are skipped, leaving the property at its
                // default value.
                if (!myRow.Table.Columns.Contains(tempField.AttributeName)) continue;
                object tempRowValue = myRow[tempField.AttributeName]; //获取row的值
                // The key's text is saved before it is swapped for the generated id; the saved
                // text is what later lookups use to find related rows. For example, a row key of 7
                // records OriginalValue "7" and writes a 32-character hex GUID into the property.
                if (tempField.AttributeName == myPrimary.PrimaryKey)
                {
                    myPrimary.OriginalValue = tempRowValue.ToString();
                    tempRowValue = myPrimary.NewValue;
                }
                //判断关系
                if (myRelation != null && tempField.AttributeName == myTablInfo.FieldCollection.RelationField.AttributeName)
                {
                    // The foreign key takes the NewValue of the mapping GetRelationMapped chose,
                    // so a child row ends up holding the same generated id as its parent's key.
                    myRelation.OriginalValue = tempRowValue.ToString();
                    tempRowValue = myRelation.NewValue;
                }
                // Columns that have no public property of the same name are ignored.
                PropertyInfo relationInfo = myTablInfo.ObjType.GetProperty(tempField.AttributeName);
                if (relationInfo == null)
                {
                    continue;
                }
                // Formatting happens after the key swap, so generated ids also pass through the
                // field's type conversion.
                tempRowValue = this.FormatValue(tempRowValue, tempField.AttributeTypeName);
                // Null, DBNull and values that format to an empty string are not assigned, so the
                // property keeps its default value.
                if (tempRowValue == null || tempRowValue == DBNull.Value || string.IsNullOrEmpty(tempRowValue.ToString())) continue;
                if (relationInfo.PropertyType.IsGenericType)
                {
                    // Of the generic property types, only Nullable<T> is handled: the value is
                    // converted to the underlying type, e.g. an int for int?. Other generic
                    // properties are left unset.
                    if (relationInfo.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        relationInfo.SetValue(model, Convert.ChangeType(tempRowValue, Nullable.GetUnderlyingType(relationInfo.PropertyType)), null);
                    }
                }
                else
                {
                    // Non-generic properties take the formatted value as it is, so its runtime
                    // type must already fit the property type.
                    relationInfo.SetValue(model, tempRowValue, null);
                }
            }
            return model;
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        private object CreateModelByField(MTableInfo myTablInfo, DataRow myRow, MPrimaryMapped myPrimary, MPrimaryMapped myRelation)
        {
            object model = Activator.CreateInstance(myTablInfo.ObjType);
            foreach (MFieldInfo tempField in myTablInfo.FieldCollection.Values)
            {
                // Columns are located by the mapped database field name instead of the property
                // name.
                if (!myRow.Table.Columns.Contains(tempField.FieldName)) continue;
                object tempRowValue = myRow[tempField.FieldName]; //获取row的值
                // Here the primary key and relation comparisons use FieldName, because
                // GetPrimaryMapped and GetRelationMapped store field names when useAttribute is
                // false.
                if (tempField.FieldName == myPrimary.PrimaryKey)
                {
                    myPrimary.OriginalValue = tempRowValue.ToString();
                    tempRowValue = myPrimary.NewValue;
                }
                //判断关系
                if (myRelation != null && tempField.FieldName == myTablInfo.FieldCollection.RelationField.FieldName)
                {
                    myRelation.OriginalValue = tempRowValue.ToString();
                    tempRowValue = myRelation.NewValue;
                }
                // The property is still found by AttributeName, which bridges a database field
                // name to its class member.
                PropertyInfo relationInfo = myTablInfo.ObjType.GetProperty(tempField.AttributeName);
                if (relationInfo == null)
                {
                    continue;
                }
                tempRowValue = this.FormatValue(tempRowValue, tempField.AttributeTypeName);
                if (tempRowValue == null || tempRowValue == DBNull.Value || string.IsNullOrEmpty(tempRowValue.ToString())) continue;
                if (relationInfo.PropertyType.IsGenericType)
                {
                    if (relationInfo.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        relationInfo.SetValue(model, Convert.ChangeType(tempRowValue, Nullable.GetUnderlyingType(relationInfo.PropertyType)), null);
                    }
                }
                else
                {
                    relationInfo.SetValue(model, tempRowValue, null);
                }
            }
            return model;
        }

        /// <summary>
        /// 赋值关系对象
        /// </summary>
        private void SetRelationValues<T>(T parentModel, MTableInfo myScriptModel, bool useAttribute, string myPrimaryId) where T : class
        {
            // Types with no relations configured end the recursion here.
            if (myScriptModel.RelationCollection == null) return;
            foreach (MRelationInfo tempRelationCollection in myScriptModel.RelationCollection)
            {
                // Relations not marked for reading are left unset on the parent.
                if (!tempRelationCollection.IsRelationRead) continue;
                this.SubSetRelationValue<T>(parentModel, myScriptModel.ObjType, tempRelationCollection, useAttribute, myPrimaryId);
            }
        }

        /// <summary>
        /// 设置对象的关联表对象值
        /// </summary>
        private void SubSetRelationValue<T>(T parentModel, Type parentType, MRelationInfo myRelation, bool useAttribute, string myPrimaryId) where T : class
        {
            Type sunObjType = myRelation.GetRelationObjectType();
            MTableInfo sunTabelInfo = ObjectMapping.Instance.GetTableConfigInfo(sunObjType);
            // myPrimaryId is the parent's original key, which filters the child table down to that
            // parent's rows.
            object tempRelationValue = this.ReadModelValue(sunTabelInfo, myRelation, useAttribute, myPrimaryId);
            //赋值到当前对象属性中
            PropertyInfo tempPropertyInfo = parentType.GetProperty(myRelation.AttributeName, DataHelperFactory.ATTRIBUTE_BINDING_FLAGS);
            // The property is looked up with DataHelperFactory's binding flags; when no child rows
            // match, null is assigned.
            tempPropertyInfo.SetValue(parentModel, tempRelationValue, null);
        }
        /// <summary>
        /// 从DataTable中获取值
        /// </summary>
        private object ReadModelValue(MTableInfo myTablInfo, MRelationInfo myRelation, bool useAttribute, string myPrimaryId)
        {
            //验证数据源
            object[] valueCollection = this.ReadModelCollection(myTablInfo, useAttribute, myPrimaryId);
            // A missing child table or no matching rows both give null, so the relation property
            // is cleared, not left partly filled.
            if (valueCollection == null || valueCollection.Length == 0) return null;
            object model = null;
            // Collection-typed relations get every matched row, and single relations get only the
            // first.
            if (myRelation.IsGenericType) model = this.ReadGenericModel(myTablInfo, myRelation, useAttribute, valueCollection);
            else model = this.ReadSingleModel(myTablInfo, useAttribute, valueCollection);
            return model;
        }
        /// <summary>
        /// 从DataTable中获取值集合
        /// </summary>
        private object[] ReadModelCollection(MTableInfo myTablInfo, bool useAttribute, string myPrimaryId)
        {
            List<object> valueCollection = new List<object>();
            DataTable sunDataTable = null;
            // The child table is chosen by the same naming rule as the parent table.
            if (useAttribute) sunDataTable = m_DataSetSource.Tables[myTablInfo.ObjType.Name];
            else sunDataTable = m_DataSetSource.Tables[myTablInfo.TableName];
            if (sunDataTable == null) return null;
            //设置视图
            if (!string.IsNullOrEmpty(myPrimaryId))
            {
                string rowFilter = null;
                // Single quotes are doubled for the DataView filter expression, so an id of O'Neil
                // becomes the literal 'O''Neil'.
                string filterValue = myPrimaryId.Replace("'", "''");
                if (useAttribute) rowFilter = string.Format("{0} = '{1}'", myTablInfo.FieldCollection.RelationField.AttributeName, filterValue);
                else rowFilter = string.Format("{0} = '{1}'", myTablInfo.FieldCollection.RelationField.FieldName, filterValue);
                // The filter is stored on the table's shared DefaultView. When myPrimaryId is
                // empty this step is skipped, and whatever filter the view already had stays in
                // effect.
                sunDataTable.DefaultView.RowFilter = rowFilter;
            }
            // Rows are read through the view, so only rows that pass the filter become objects, in
            // view order.
            for (int i = 0; i < sunDataTable.DefaultView.Count; i++)
            {
                DataRow row = sunDataTable.DefaultView[i].Row;
                // Passing the parent's original id lets GetRelationMapped find the parent's pair
                // and put its new id into each child's foreign key.
                object subModel = this.CreateModel(myTablInfo, row, useAttribute, myPrimaryId);
                if (subModel == null) continue;
                valueCollection.Add(subModel);
            }
            return valueCollection.ToArray();
        }

        /// <summary>
        /// 读取泛形模型
        /// </summary>
        private object ReadGenericModel(MTableInfo myTablInfo, MRelationInfo myRelation, bool useAttribute, object[] myValueCollection)
        {
            // GenericCollectionManage builds the relation's collection type; CurrentObj is the
            // filled collection that gets returned.
            GenericCollectionManage collectionManage = new GenericCollectionManage(myRelation);
            foreach (object tempValueCollection in myValueCollection)
            {
                collectionManage.AddItem(tempValueCollection);
                // Grandchild relations are resolved per item, because each item needs its own
                // original key to filter its children.
                if (myTablInfo.RelationCollection != null && myTablInfo.RelationCollection.Count > 0)
                {    //赋值关系对象
                    if (tempValueCollection == null) continue;
                    // Items now hold the generated id in their key property, so the pair is found
                    // by NewValue to recover the row's original key.
                    string tempNewValue = this.GetPrimaryValue(myTablInfo.FieldCollection.PrimaryFields, tempValueCollection);
                    MPrimaryMapped tempPrimaryMap = this.m_PrimaryMapped.Find(mySub => mySub.NewValue == tempNewValue);
                    this.SetRelationValues<object>(tempValueCollection, myTablInfo, useAttribute, tempPrimaryMap.OriginalValue);
                }
            }
            return collectionManage.CurrentObj;
        }

        /// <summary>
        /// 读取单模型
        /// </summary>
        private object ReadSingleModel(MTableInfo myTablInfo, bool useAttribute, object[] myValueCollection)
        {
            //返回第一条数据
            object model = myValueCollection[0];
            // Only the first matched row is used; any other rows matching the same parent are
            // dropped.
            if (model == null) return model;
            //赋值关系对象
            if (myTablInfo.RelationCollection != null && myTablInfo.RelationCollection.Count > 0)
            {
                // Same lookup as in ReadGenericModel: generated key to original key, which then
                // drives the deeper relation filter.
                string tempNewValue = this.GetPrimaryValue(myTablInfo.FieldCollection.PrimaryFields, model);
                MPrimaryMapped tempPrimaryMap = this.m_PrimaryMapped.Find(mySub => mySub.NewValue == tempNewValue);
                this.SetRelationValues<object>(model, myTablInfo, useAttribute, tempPrimaryMap.OriginalValue);
            }
            return model;
        }
        /// <summary>
        /// 读取主键对象
        /// </summary>
        private string GetPrimaryValue(List<MFieldInfo> myPrimaryKeys, object myObj)
        {
            // Only the first primary field is read, so with a composite key only that field links
            // rows to their pairs.
            if (myPrimaryKeys == null || myPrimaryKeys.Count == 0) return string.Empty;
            MFieldInfo tempKey = myPrimaryKeys[0];
            PropertyInfo pInfo = myObj.GetType().GetProperty(tempKey.AttributeName);
            // The property is found by AttributeName whichever naming mode is in use, because the
            // value comes from the built object and not from the row.
            object valueObj = pInfo.GetValue(myObj, null);
            if (valueObj == null) return string.Empty;
            return valueObj.ToString();
        }

        /// <summary>
        /// 获取主键数据
        /// </summary>
        private MPrimaryMapped GetPrimaryMapped(MTableInfo myTablInfo, bool useAttribute)
        {
            string strPrimaryKey = null;
            // Assumes at least one primary field is mapped; the key name stored must match the
            // naming mode so the builders' comparisons hit.
            if (useAttribute) strPrimaryKey = myTablInfo.FieldCollection.PrimaryFields[0].AttributeName;
            else strPrimaryKey = myTablInfo.FieldCollection.PrimaryFields[0].FieldName;
            MPrimaryMapped tempPrimaryMapped = new MPrimaryMapped();
            tempPrimaryMapped.PrimaryKey = strPrimaryKey;
            // The "N" format gives 32 hex digits with no hyphens. Each converted row gets a
            // distinct generated key.
            tempPrimaryMapped.NewValue = Guid.NewGuid().ToString("N");
            this.m_PrimaryMapped.Add(tempPrimaryMapped);
            return tempPrimaryMapped;
        }

        /// <summary>
        /// 获取关系数据
        /// </summary>
        private MPrimaryMapped GetRelationMapped(MTableInfo myTablInfo, bool useAttribute, string myPrimaryId)
        {
            // Types without a relation field get no relation pair, and the builders then skip
            // their foreign-key swap.
            if (myTablInfo.FieldCollection.RelationField == null) return null;
            MPrimaryMapped tempPrimaryMapped = null;
            string strRelationKey = null;
            if (useAttribute) strRelationKey = myTablInfo.FieldCollection.RelationField.AttributeName;
            else strRelationKey = myTablInfo.FieldCollection.RelationField.FieldName;
            // With no parent id the first mapping recorded for this key is reused, so a top-level
            // child shares its parent's fresh identifier; with an id, only the mapping whose
            // original value matches is taken, by key name first, else the first one, the parent's.
            if (string.IsNullOrEmpty(myPrimaryId)) tempPrimaryMapped = this.m_PrimaryMapped.Find(mySub => mySub.PrimaryKey == strRelationKey);
            else tempPrimaryMapped = this.m_PrimaryMapped.Find(mySub => mySub.PrimaryKey == strRelationKey && mySub.OriginalValue == myPrimaryId)
                ?? this.m_PrimaryMapped.Find(mySub => mySub.OriginalValue == myPrimaryId);
            // If nothing matches, a new pair is added whose OriginalValue the builder fills in
            // from the row; later siblings with the same foreign key value then find and share it.
            if (tempPrimaryMapped == null)
            {
                tempPrimaryMapped = new MPrimaryMapped();
                tempPrimaryMapped.PrimaryKey = strRelationKey;
                tempPrimaryMapped.NewValue = Guid.NewGuid().ToString("N");
                this.m_PrimaryMapped.Add(tempPrimaryMapped);
            }
            return tempPrimaryMapped;
        }
        #endregion
        #region 数据类型格式化
        /// <summary>
        /// 格式化对象
        /// </summary>
        private object FormatValue(object myValue, AttributeTypes myType)
        {
            // DBNull passes through unformatted, so the callers skip it and the property stays unset.
            if (myValue == DBNull.Value) return myValue;
            switch (myType)
            {
                // Types without a case, such as strings, pass through unchanged.
                case AttributeTypes.Int32:
                    myValue = this.FormatValueOfInt32(myValue);
                    break;
                // char.Parse accepts only text of exactly one character and throws on anything
                // else.
                case AttributeTypes.Char:
                    myValue = char.Parse(myValue.ToString());
                    break;
                case AttributeTypes.Single:
                    // Unlike the Int32 and Decimal cases there is no fallback, so text that is not
                    // a number throws here.
                    myValue = float.Parse(myValue.ToString());
                    break;
                case AttributeTypes.Boolean:
                    myValue = this.FormatValueOfBoolean(myValue);
                    break;
                case AttributeTypes.Decimal:
                    myValue = this.FormatValueOfDecimal(myValue);
                    break;
                case AttributeTypes.DateTime:
                    myValue = this.FormatValueOfDateTime(myValue);
                    break;
                case AttributeTypes.Image:
                    myValue = this.FormatValueOfImage(myValue);
                    break;
                case AttributeTypes.Binary:
                    myValue = this.FormatValueOfBinary(myValue);
                    break;
            }
            return myValue;
        }
        /// <summary>
        /// 格式化整型
        /// </summary>
        private object FormatValueOfInt32(object myObject)
        {
            int retVal;
            // Parsing uses the current culture. For example, "12" gives 12, while "abc" or "3.5"
            // gives 0.
            bool isOk = int.TryParse(myObject.ToString(), out retVal);
            if (isOk) return retVal;
            return 0;
        }
        /// <summary>
        /// 格式化bool
        /// </summary>
        private object FormatValueOfBoolean(object myObject)
        {
            string strBool = myObject.ToString();
            // Only the text "1" or "True" (any case) is true; "0" and anything else are false.
            if (strBool == "1" || string.Equals(strBool, "True", StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }
        /// <summary>
        /// 格式化Decimal
        /// </summary>
        private object FormatValueOfDecimal(object myObject)
        {
            decimal retVal;
            // A value that fails to parse becomes decimal zero instead of being skipped, so it is
            // still assigned.
            bool isOk = decimal.TryParse(myObject.ToString(), out retVal);
            if (isOk) return retVal;
            return decimal.Zero;
        }
        /// <summary>
        /// 格式化DateTime
        /// </summary>
        private object FormatValueOfDateTime(object myObject)
        {
            DateTime dtTime;
            bool isOk = DateTime.TryParse(myObject.ToString(), out dtTime);
            if (isOk) return dtTime;
            // Unparsable date text becomes 1 January 1900 rather than being left unset.
            return new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// 格式化图片对象
        /// </summary>
        private object FormatValueOfImage(object myObject)
        {
            // The stream is not disposed, since Image.FromStream needs its stream to stay open for
            // as long as the image is used.
            MemoryStream ms = new MemoryStream(myObject as byte[]);
            return Image.FromStream(ms);
        }

        /// <summary>
        /// 格式化二进制对象
        /// </summary>
        private object FormatValueOfBinary(object myObject)
        {
            // Text values are treated as Base64 and decoded to bytes; byte arrays and other types
            // are returned unchanged.
            if (myObject.GetType().Name == "String")
            {
                byte[] retVal = Convert.FromBase64String(myObject.ToString());
                return retVal;
            }
            return myObject;
        }
        #endregion
    }
}
