/*
 * Builds a model object from the first matching row of a DataSet and then fills its relation
 * properties recursively from other rows, including rows of the same table that point back to the
 * same type. While rows are read, each primary key and relation field is replaced by a new
 * 32-hex-digit GUID string. A shared mapping list keeps each original key text beside its new
 * value. The original text is used to filter child rows, and the new value is written into the
 * child's relation field. GetModel is the entry point: it resets that list and stores the DataSet,
 * and every other method reads both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using BRIRITOR.Common.DBUtility.RJEntity.Mapping;
using BRIRITOR.Common.DBUtility.RJEntity.Model;

namespace BRIRITOR.Common.DBUtility.RJEntity
{
    //该类专门支持对象的“自我关联”Model生成。
    class ReadModelsExtend
    {
        /// <summary>
        /// DataSet set by GetModel and read by ReadModelCollection for every relation lookup, so no
        /// relation can be read before GetModel has run.
        /// </summary>
        private DataSet m_DataSetSource;

        //主键映射数组
        private List<MPrimaryMapped> m_PrimaryMapped;

        /// <summary>
        /// One instance keeps its mapping list and DataSet between calls, so concurrent GetModel
        /// calls on the same instance would overwrite each other's state.
        /// </summary>
        public ReadModelsExtend() {
            m_PrimaryMapped = new List<MPrimaryMapped>();
        }

        #region GetModel 根据Dataset生成对应类型的Model实例

        /// <summary>
        /// Returns default(T) when no table or row is found. Otherwise it returns the model built
        /// from row 0 with its relations filled, its key replaced by a GUID string.
        /// </summary>
        public T GetModel<T>(DataSet myDataSet, bool useAttribute) where T : IModelOperate {
            m_DataSetSource = myDataSet;

            // Clearing here makes the root's primary mapping the first entry, which the relation
            // step below reads as m_PrimaryMapped[0].
            m_PrimaryMapped.Clear();

            Type objectType = typeof(T);

            //查找对应的配置文件
            MTableInfo tableInfo = ObjectMapping.Instance.GetTableConfigInfo(objectType);

            //查找可以对应的DataRow
            DataTable findTable = null;
            // With useAttribute the table is looked up by the model type's name; otherwise by the
            // configured table name. The same switch picks attribute or field names for columns
            // throughout.
            if (useAttribute)
            {
                findTable = myDataSet.Tables[tableInfo.ObjType.Name];
            }
            else
            {
                findTable = myDataSet.Tables[tableInfo.TableName];
            }

            if ((findTable == null) || (findTable.Rows.Count == 0))
            {
                return default(T);
            }

            //加载对应的Model
            T findObject = (T)this.CreateModel(tableInfo, findTable.Rows[0], useAttribute, null);
            if (findObject == null)
            {
                return default(T);
            }

            //扩展各关联属性的赋值
            this.SetRelationValues(findObject, tableInfo, useAttribute, m_PrimaryMapped[0].OriginalValue);

            //返回值
            return findObject;
        }
        #endregion

        #region CreateModel
        /// <summary>
        /// Always adds a new primary mapping, and may add a relation mapping, before the row is
        /// read. The row's values then fill in their OriginalValue fields.
        /// </summary>
        private object CreateModel(MTableInfo myTablInfo, DataRow myRow, bool useAttribute, string myPrimaryId)
        {
            //获得主键以及关系字段映射
            MPrimaryMapped primaryMapped = this.GetPrimaryMapped(myTablInfo, useAttribute);
            MPrimaryMapped relationMapped = this.GetRelationMapped(myTablInfo, useAttribute, myPrimaryId);
            //创建Model
            object createdModel = null;
            if (useAttribute)
            {
                createdModel = this.CreateModelByAttribute(myTablInfo, myRow, primaryMapped, relationMapped);
            }
            else
            {
                createdModel = this.CreateModelByField(myTablInfo, myRow, primaryMapped, relationMapped);
            }

            //返回值
            return createdModel;
        }

        /// <summary>
        /// Reads each configured field from the column named by its attribute name. Key and
        /// relation values are swapped for the mapped new values before the property is set.
        /// </summary>
        private object CreateModelByAttribute(MTableInfo myTablInfo, DataRow myRow, MPrimaryMapped myPrimary, MPrimaryMapped myRelation)
        {
            //创建实例
            object createdModel = Activator.CreateInstance(myTablInfo.ObjType);

            //为实例赋值
            foreach (MFieldInfo fieldInfo in myTablInfo.FieldCollection.Values)
            {
                //如果没有对应的列，那么就跳转
                if (!(myRow.Table.Columns.Contains(fieldInfo.AttributeName)))
                {
                    continue;
                }

                //获得初始值
                object objValue = myRow[fieldInfo.AttributeName];

                //处理主键的映射对应处理主键处理
                if (fieldInfo.AttributeName == myPrimary.PrimaryKey)
                {
                    // A DBNull key gives empty text as OriginalValue; the model still receives the
                    // new GUID string.
                    myPrimary.OriginalValue = objValue.ToString();
                    objValue = myPrimary.NewValue;
                }

                //处理主键的映射对应关系字段
                if ((myRelation != null) && (fieldInfo.AttributeName == myTablInfo.FieldCollection.RelationField.AttributeName))
                {
                    // Recording the child's own relation text here overwrites the shared mapping's
                    // OriginalValue with the same parent key text it was found by.
                    myRelation.OriginalValue = objValue.ToString();
                    objValue = myRelation.NewValue;
                }

                //获得属性布告
                PropertyInfo findProperty = myTablInfo.ObjType.GetProperty(fieldInfo.AttributeName);

                //属性布告为空
                if (findProperty == null)
                {
                    continue;
                }

                //转换值
                objValue = this.FormatValue(objValue, fieldInfo.AttributeTypeName);

                //设置属性
                if (!((objValue == null) || (objValue == DBNull.Value) || string.IsNullOrEmpty(objValue.ToString())))
                {
                    // Generic properties other than Nullable<T>, such as a List<T>, are never set
                    // here.
                    if (findProperty.PropertyType.IsGenericType)
                    {
                        if (findProperty.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            // Convert.ChangeType cannot target Nullable<T> directly, so the value
                            // is converted to the underlying type before SetValue.
                            findProperty.SetValue(createdModel, Convert.ChangeType(objValue, Nullable.GetUnderlyingType(findProperty.PropertyType)), null);
                        }
                    }
                    else
                    {
                        findProperty.SetValue(createdModel, objValue, null);
                    }
                }
            }

            //返回值
            return createdModel;
        }

        /// <summary>
        /// Same steps as CreateModelByAttribute, except the column is located by FieldName while
        /// the property is still found by AttributeName.
        /// </summary>
        private object CreateModelByField(MTableInfo myTablInfo, DataRow myRow, MPrimaryMapped myPrimary, MPrimaryMapped myRelation)
        {
            //创建实例
            object createdModel = Activator.CreateInstance(myTablInfo.ObjType);

            //为实例赋值
            foreach (MFieldInfo fieldInfo in myTablInfo.FieldCollection.Values)
            {
                //如果没有对应的列，那么就跳转
                if (!(myRow.Table.Columns.Contains(fieldInfo.FieldName)))
                {
                    continue;
                }

                //获得初始值
                object objValue = myRow[fieldInfo.FieldName];

                //处理主键的映射对应处理主键处理
                if (fieldInfo.FieldName == myPrimary.PrimaryKey)
                {
                    myPrimary.OriginalValue = objValue.ToString();
                    objValue = myPrimary.NewValue;
                }

                //处理主键的映射对应关系字段
                if ((myRelation != null) && (fieldInfo.FieldName == myTablInfo.FieldCollection.RelationField.FieldName))
                {
                    myRelation.OriginalValue = objValue.ToString();
                    objValue = myRelation.NewValue;
                }

                //获得属性布告
                PropertyInfo findProperty = myTablInfo.ObjType.GetProperty(fieldInfo.AttributeName);

                //属性布告为空
                if (findProperty == null)
                {
                    continue;
                }

                //转换值
                objValue = this.FormatValue(objValue, fieldInfo.AttributeTypeName);

                //设置属性
                if (!((objValue == null) || (objValue == DBNull.Value) || string.IsNullOrEmpty(objValue.ToString())))
                {
                    if (findProperty.PropertyType.IsGenericType)
                    {
                        if (findProperty.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            findProperty.SetValue(createdModel, Convert.ChangeType(objValue, Nullable.GetUnderlyingType(findProperty.PropertyType)), null);
                        }
                    }
                    else
                    {
                        findProperty.SetValue(createdModel, objValue, null);
                    }
                }
            }

            return createdModel;
        }
        #endregion

        #region SetRelationValues 递归方法设置关联属性

        /// <summary>
        /// Fills each relation marked IsRelationRead. myPrimaryId is the parent's original key
        /// text, used to select child rows.
        /// </summary>
        private void SetRelationValues<T>(T parentModel, MTableInfo myScriptModel, bool useAttribute, string myPrimaryId) where T : IModelOperate {
            if (myScriptModel.RelationCollection == null) {
                return;
            }

            foreach (MRelationInfo info in myScriptModel.RelationCollection) {
                if (!info.IsRelationRead) {
                    continue;
                }
                this.SubSetRelationValue(parentModel, myScriptModel.ObjType, info, useAttribute, myPrimaryId);
            }
        }
        /// <summary>
        /// Sets the parent's relation property even when no rows match; it then receives null.
        /// </summary>
        private void SubSetRelationValue<T>(T parentModel, Type parentType, MRelationInfo myRelation, bool useAttribute, string myPrimaryId) where T : IModelOperate {
            //获得关联的类型
            Type subType = myRelation.GetRelationObjectType();
            //查找对应的配置文件
            MTableInfo tableInfo = ObjectMapping.Instance.GetTableConfigInfo(subType);
            //获得对应的Model
            object subModel = this.ReadModelValue(tableInfo, myRelation, useAttribute, myPrimaryId);
            //获得父类布告
            PropertyInfo myProperty = parentType.GetProperty(myRelation.AttributeName, DataHelperFactory.ATTRIBUTE_BINDING_FLAGS);
            myProperty.SetValue(parentModel, subModel, null);
        }
        #endregion

        #region ReadModelCollection 读取一组DataRow

        /// <summary>
        /// 读取Model
        /// </summary>
        private object ReadModelValue(MTableInfo myTablInfo, MRelationInfo myRelation, bool useAttribute, string myPrimaryId)
        {

            //读取Model集
            object[] readedCollection = this.ReadModelCollection(myTablInfo, useAttribute, myPrimaryId);


            //值为空，返回
            if ((readedCollection == null) || (readedCollection.Length == 0))
            {
                return null;
            }

            //定义种族
            object racialValue = null;

            //如果属性是泛型
            if (myRelation.IsGenericType)
            {
                racialValue = this.ReadGenericModel(myTablInfo, myRelation, useAttribute, readedCollection);
            }
            else
            {
                racialValue = this.ReadSingleModel(myTablInfo, useAttribute, readedCollection);
            }


            return racialValue;
        }

        /// <summary>
        /// 读取Model
        /// </summary>
        private object[] ReadModelCollection(MTableInfo myTablInfo, bool useAttribute, string myPrimaryId)
        {
            // The models are gathered into an array before any recursion. Recursive reads of the
            // same table replace its DefaultView.RowFilter, so that later filter cannot affect
            // this loop.
            List<object> returnValue = new List<object>();

            //获得表
            DataTable findTable = null;
            if (useAttribute)
            {
                findTable = m_DataSetSource.Tables[myTablInfo.ObjType.Name];
            }
            else
            {
                findTable = m_DataSetSource.Tables[myTablInfo.TableName];
            }

            // A missing table yields null, which ReadModelValue treats like an empty result.
            if (findTable == null)
            {
                return null;
            }

            //设定查询功能
            if (!(string.IsNullOrEmpty(myPrimaryId)))
            {
                string viewStatement = null;
                // Single quotes are doubled so the key text stays one literal inside the DataView
                // filter expression.
                string filterValue = myPrimaryId.Replace("'", "''");

                if (useAttribute)
                {
                    viewStatement = string.Format("{0}='{1}' ", myTablInfo.FieldCollection.RelationField.AttributeName, filterValue);
                }
                else
                {
                    viewStatement = string.Format("{0}='{1}' ", myTablInfo.FieldCollection.RelationField.FieldName, filterValue);
                }

                // The filter is placed on the table's shared DefaultView and stays there after
                // this method returns.
                findTable.DefaultView.RowFilter = viewStatement;
            }

            //循环取出每个DataRow
            for (int counter = 0; counter < findTable.DefaultView.Count; counter++)
            {
                DataRow readedRow = findTable.DefaultView[counter].Row;

                // Passing the parent key links children to their parent. For a parent with Id "7"
                // mapped to GUID g, each child with ParentId '7' finds that mapping through
                // GetRelationMapped, so its ParentId becomes g.
                object parentObject = this.CreateModel(myTablInfo, readedRow, useAttribute, myPrimaryId);
                if (parentObject == null)
                {
                    continue;
                }

                returnValue.Add(parentObject);
            }

            return returnValue.ToArray();
        }

        /// <summary>
        /// Adds every model to a new collection built from the relation. Models whose table has
        /// relations of their own are then filled recursively, giving a nested tree for
        /// self-related rows.
        /// </summary>
        private object ReadGenericModel(MTableInfo myTablInfo, MRelationInfo myRelation, bool useAttribute, object[] myValueCollection)
        {

            //定义种族
            GenericCollectionManage racialManage = new GenericCollectionManage(myRelation);

            foreach (object readedObject in myValueCollection)
            {
                //设置值
                racialManage.AddItem(readedObject);

                //如果配置文件中无关系字段
                if ((myTablInfo.RelationCollection == null) || (myTablInfo.RelationCollection.Count == 0))
                {
                    continue;
                }


                IModelOperate modelParent = readedObject as IModelOperate;

                if (modelParent == null)
                {
                    continue;
                }

                //获得主键
                string parentId = this.GetPrimaryValue(myTablInfo.FieldCollection.PrimaryFields, readedObject);

                //获得对应的列
                string myNewValue = parentId;
                // The model's key property now holds the new GUID, so the mapping is found by
                // NewValue, and its OriginalValue filters the next level of rows.
                MPrimaryMapped findMapped = this.m_PrimaryMapped.Find(mySub => (mySub.NewValue == myNewValue));
                this.SetRelationValues(modelParent, myTablInfo, useAttribute, findMapped.OriginalValue);
            }

            return racialManage.CurrentObj;
        }

        /// <summary>
        /// Takes only the first matching model and drops the rest, then fills its relations the
        /// same way ReadGenericModel does.
        /// </summary>
        private object ReadSingleModel(MTableInfo myTablInfo, bool useAttribute, object[] myValueCollection)
        {

            //定义种族
            object racialValue = myValueCollection[0];

            //如果配置文件中有关系字段
            if ((myTablInfo.RelationCollection != null) && (myTablInfo.RelationCollection.Count > 0))
            {

                IModelOperate modelParent = racialValue as IModelOperate;

                if (modelParent != null)
                {
                    //获得主键
                    string parentId = this.GetPrimaryValue(myTablInfo.FieldCollection.PrimaryFields, racialValue);

                    //获得对应的列
                    string myNewValue = parentId;
                    MPrimaryMapped findMapped = this.m_PrimaryMapped.Find(mySub => (mySub.NewValue == myNewValue));
                    this.SetRelationValues(modelParent, myTablInfo, useAttribute, findMapped.OriginalValue);
                }
            }


            return racialValue;
        }
        #endregion

        #region 各种获得渠道

        /// <summary>
        /// Only the first primary field is read, by its attribute name. A missing key list or a
        /// null value gives empty text.
        /// </summary>
        private string GetPrimaryValue(List<MFieldInfo> myPrimaryKeys, object myObj)
        {
            //如果主键为空
            if (myPrimaryKeys == null || myPrimaryKeys.Count == 0)
            {
                return string.Empty;
            }
            MFieldInfo keyInfo = myPrimaryKeys[0];
            //获得属性布告
            PropertyInfo findProperty = myObj.GetType().GetProperty(keyInfo.AttributeName);
            object parentId = findProperty.GetValue(myObj, null);
            //导数返回是空
            if (parentId == null)
            {
                return string.Empty;
            }

            return parentId.ToString();
        }

        /// <summary>
        /// Uses only the first primary field, so a composite key is mapped by its first column
        /// alone. Each call adds a new mapping with a fresh GUID whose OriginalValue is filled
        /// later by the row reader.
        /// </summary>
        private MPrimaryMapped GetPrimaryMapped(MTableInfo myTablInfo, bool useAttribute)
        {
            //获得过滤的key
            string myPrimaryKey = null;

            if (useAttribute)
            {
                myPrimaryKey = myTablInfo.FieldCollection.PrimaryFields[0].AttributeName;
            }
            else
            {
                myPrimaryKey = myTablInfo.FieldCollection.PrimaryFields[0].FieldName;
            }

            //增加映射
            MPrimaryMapped newMapped = new MPrimaryMapped();
            newMapped.PrimaryKey = myPrimaryKey;
            newMapped.NewValue = Guid.NewGuid().ToString("N");
            m_PrimaryMapped.Add(newMapped);

            return newMapped;
        }

        /// <summary>
        /// Reuses the mapping whose key name matches the relation field and, when a parent key is
        /// given, whose original value matches it; failing that, the first mapping with that
        /// original value, the parent's (made before its children's). Without a parent key, the
        /// first mapping with that name is taken. A new temporary key is made when none matches.
        /// </summary>
        private MPrimaryMapped GetRelationMapped(MTableInfo myTablInfo, bool useAttribute, string myPrimaryId)
        {
            //没有对应的字段，直接返回
            if (myTablInfo.FieldCollection.RelationField == null)
            {
                return null;
            }

            //定义种族
            MPrimaryMapped racialValue = null;
            string myRelationKey = null;


            if (useAttribute)
            {
                myRelationKey = myTablInfo.FieldCollection.RelationField.AttributeName;
            }
            else
            {
                myRelationKey = myTablInfo.FieldCollection.RelationField.FieldName;
            }

            //定义搜索
            if (string.IsNullOrEmpty(myPrimaryId))
            {
                racialValue = m_PrimaryMapped.Find(mySub => mySub.PrimaryKey == myRelationKey);
            }
            else
            {
                racialValue = m_PrimaryMapped.Find(mySub => (mySub.PrimaryKey == myRelationKey) && (mySub.OriginalValue == myPrimaryId));
                if (racialValue == null)
                {
                    racialValue = m_PrimaryMapped.Find(mySub => mySub.OriginalValue == myPrimaryId);
                }
            }

            // A relation field with no matching mapping, such as the root row's parent reference,
            // gets its own new GUID instead of any existing key.
            if (racialValue == null)
            {
                //没有找到就创建
                racialValue = new MPrimaryMapped();
                racialValue.PrimaryKey = myRelationKey;
                racialValue.NewValue = Guid.NewGuid().ToString("N");
                m_PrimaryMapped.Add(racialValue);
            }

            return racialValue;
        }
        #endregion

        #region 各种类型转换
        /// <summary>
        /// Types without a case here, such as text, are returned unchanged; only the listed types
        /// are parsed or converted.
        /// </summary>
        private object FormatValue(object myValue, AttributeTypes myType)
        {
            // DBNull passes through unformatted, so the callers skip it and the property stays unset.
            if (myValue == DBNull.Value) return myValue;
            switch (myType)
            {
                case AttributeTypes.Int32:
                    myValue = this.FormatValueOfInt32(myValue);
                    break;
                case AttributeTypes.Char:
                    // char.Parse needs exactly one character, so empty text throws.
                    myValue = char.Parse(myValue.ToString());
                    break;
                // float.Parse throws on text it cannot parse, unlike the Int32, Decimal and
                // DateTime cases, which fall back to a value.
                case AttributeTypes.Single:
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
        /// Text that fails to parse becomes 0.
        /// </summary>
        private object FormatValueOfInt32(object myObject)
        {
            // For example, "42" gives 42, while "abc" or empty text gives 0.
            int dataRacial;
            bool IsInt = int.TryParse(myObject.ToString(), out dataRacial);

            //如果是Int直接返回
            if (IsInt)
            {
                return dataRacial;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only the text "1" or "True" (any case) is true; "0" and empty text give false.
        /// </summary>
        private object FormatValueOfBoolean(object myObject)
        {
            string returnString = myObject.ToString();
            if (returnString == "1" || string.Equals(returnString, "True", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        private object FormatValueOfDecimal(object myObject)
        {
            decimal dataRacial;
            // Parsing follows the current culture's number format, so "1,5" can read differently
            // from one culture to another.
            bool IsDecimal = decimal.TryParse(myObject.ToString(), out dataRacial);

            //如果转换成功
            if (IsDecimal)
            {
                return dataRacial;
            }
            else
            {
                return decimal.Zero;
            }
        }

        private object FormatValueOfDateTime(object myObject)
        {
            DateTime dataRacial;
            // Text that does not parse as a date under the current culture is set to 1 January
            // 1900, not left unset.
            bool IsDate = DateTime.TryParse(myObject.ToString(), out dataRacial);

            //如果是正确的日期
            if (IsDate)
            {
                return dataRacial;
            }

            //返回一个较小的时间
            return new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// A value that is not a byte array makes the stream constructor throw. The stream stays
        /// open, because an Image loaded from a stream needs that stream for as long as the Image
        /// is used.
        /// </summary>
        private object FormatValueOfImage(object myObject)
        {
            MemoryStream readStream = new MemoryStream(myObject as Byte[]);
            return Image.FromStream(readStream);
        }

        /// <summary>
        /// Text is read as Base64 and throws if it is not valid Base64; a byte array or any other
        /// value passes through unchanged.
        /// </summary>
        private object FormatValueOfBinary(object myObject)
        {
            if (myObject.GetType().Name == "String")
            {
                Byte[] binByte = Convert.FromBase64String(myObject.ToString());
                return binByte;
            }

            return myObject;
        }
        #endregion
    }
}
