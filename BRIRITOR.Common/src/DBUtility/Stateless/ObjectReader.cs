/*
 * Builds objects from database rows, using the table configuration that ObjectMapping returns for
 * each type. Each public read method gets SQL from a script builder and runs it through the shared
 * IDataHelper reader. CreateModel then copies each non-null column into the property named by its
 * field mapping, after FormatValue converts the value. When a relation is flagged for reading,
 * SetRelationValues runs one more query per relation, keyed by the parent's first primary-key
 * value. ReadModelValue turns those results into a collection or a single object, and it follows
 * the child's own relations in the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using BRIRITOR.Common.DBUtility.RJEntity.Mapping;
using System.ComponentModel;
using BRIRITOR.Common.DBUtility.RJEntity.Ado;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.Properties;
using BRIRITOR.Common.DBUtility.RJEntity.ORMAuto;
using System.Drawing;
using System.IO;

namespace BRIRITOR.Common.DBUtility.Stateless
{
    /// <summary>
    ///  创建一个新的对象
    /// </summary>
    internal class ObjectReader
    {
        #region Instance
        /// <summary>
        /// The read-script builder is created here for the helper's database type, so the SQL
        /// dialect stays fixed for the life of this reader and the helper must not be null.
        /// </summary>
        public ObjectReader(IDataHelper dbHelpe)
        {

            m_DbHelpe = dbHelpe;
            m_ReadSqlManager = new CreateReadSqlScript(dbHelpe.DatabaseType);
        }
        #endregion

     
        #region Members

        private IDataHelper m_DbHelpe = null;
        private CreateReadSqlScript m_ReadSqlManager = null;

       


        #endregion       

        #region ReadSqlModel

        /// <summary>
        /// 根据对象类型，创建Model对象的Sql语句
        /// </summary>
        /// <returns></returns>
        private T CreateGenericModel<T>(MTableInfo myTableConfig, Type objType, MUpdateInfo mySqlInfo) where T : class
        { 
            // This stays null when the query returns no rows, and ReadObject treats that as not
            // found.
            T myModel = null;
                m_DbHelpe.ExecuteDataReader((IDataReader reader, ref bool isContinue) =>
                {
                    // Only the first row is mapped, because clearing isContinue asks the reader
                    // loop to stop. Any further rows that match the primary-key query are ignored.
                    // The "as T" cast gives null if the mapped object is not a T.
                    myModel = CreateModel(myTableConfig, reader, myModel) as T;
                    isContinue = false;
                    
                }, mySqlInfo.SqlText, mySqlInfo.Params);

            return myModel;
        }

        /// <summary>
        /// 根据数据库中的值，创建一个对象
        /// </summary>
        /// <param name="myTablInfo">要创建的对象类型表</param>
        /// <param name="myReader">数据源游标</param>
        /// <param name="myObj">当前已经的对象： 如果对象为Null，需要构建新的对象，了否则为读取对象 </param>
        private object CreateModel(MTableInfo myTablInfo, IDataReader myReader, object myObj = null)
        {
            // When no target is passed, a new instance of the mapped type is built with its
            // parameterless constructor. When an object is passed in, it is filled in place.
            if (myObj == null) 
                myObj = Activator.CreateInstance(myTablInfo.ObjType);

            //获取所有字段，识别出所有个字段类型
            foreach (string colName in myTablInfo.FieldCollection.Keys)
            {
                // Each configured field is read from the result set by its column name, so every
                // mapped field must appear among the selected columns.
                object value = myReader[colName];

                // NULL columns are skipped, so the property keeps its current value, which is the
                // type's default on a new instance.
                if(value == DBNull.Value)
                    continue;

                MFieldInfo myfieldInfo = myTablInfo.FieldCollection[colName];
                // This throws DbHelperException when the mapped attribute has no matching public
                // property on the type.
                PropertyInfo myPropertyInfo = GetObjectPropertyInfo(myTablInfo.ObjType, myfieldInfo.AttributeName);
                value = FormatValue(value, myfieldInfo.AttributeTypeName);

                myPropertyInfo.SetValue(myObj, value, null);
            }
            return myObj;
        }

        /// <summary>
        /// 将值格式化为指定的数据类型
        /// </summary>
        /// <param name="myValue">值</param>
        /// <param name="myType">数据类型</param>
        /// <returns>格式化后的值</returns>
        private object FormatValue(object myValue, AttributeTypes myType)
        {
            switch (myType)
            {
                // Types that this switch does not list pass through unchanged. Their database
                // value must therefore already be assignable to the property, or SetValue throws.
                case AttributeTypes.String:
                case AttributeTypes.NString:
                    myValue = myValue.ToString();
                    break;
                case AttributeTypes.Char:
                    // The value is converted through its text form. Char.Parse needs exactly one
                    // character, so "A" gives 'A' and "AB" throws FormatException.
                    myValue = Char.Parse(myValue.ToString());
                    break;
                case AttributeTypes.Single:
                    // Single.Parse and Double.Parse read the text with the current culture. For
                    // example, "1.5" parses as one and a half only where the decimal separator is
                    // a period.
                    myValue = Single.Parse(myValue.ToString());
                    break;
                case AttributeTypes.Double:
                    myValue = Double.Parse(myValue.ToString());
                    break;
                case AttributeTypes.Boolean:
                    string myCurrentValue = myValue.ToString();
                    // A native boolean keeps its value. Otherwise only the text "1" maps to true,
                    // and any other value, including "True" or "-1", becomes false.
                    myValue = (myValue is bool) ? (bool)myValue : ((myCurrentValue == "1") ? true : false);
                    break;
                case AttributeTypes.Image:
                    // A value that is not a byte array, or an empty array, gives a null image
                    // rather than an exception.
                    byte[] myBuffer = myValue as byte[];
                    if (myBuffer == null || myBuffer.Length == 0)
                        return null;
                    MemoryStream mySteam = new MemoryStream(myBuffer);
                    // The stream is not disposed, because Image.FromStream needs its stream to
                    // stay open for as long as the image is used.
                    myValue = Image.FromStream(mySteam);
                    break;
            }
            return myValue;
        }

    

        /// <summary>
        /// 获取类型属性信息
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        private PropertyInfo GetObjectPropertyInfo(Type objType, string attributeName)
        {
            // Only public instance properties are found here. SubSetRelationValue tries the
            // factory's binding flags first.
            PropertyInfo myPropertyInfo = objType.GetProperty(attributeName);

            if (myPropertyInfo == null)
            {
                string myMsg = string.Format(Resources.DBUtility_107, objType.Name, attributeName);
                throw new DbHelperException(myMsg, ExceptionType.ArgumentOutOfRange);
            }
            return myPropertyInfo;
        }

        #endregion

        #region ReadList方法
        /// <summary>
        /// 格式化对象集，为一个对象集合
        /// </summary>
        /// <param name="myTableConfig"></param>
        /// <param name="myOjbCollection"></param>
        /// <param name="collectionManager"></param>
        /// <param name="isReadSub"></param>
        /// <returns></returns>
        private object FormatObjectCollection<T>(MTableInfo myTableConfig, object[] myOjbCollection, GenericCollectionManage collectionManager, bool isReadSub) where T : class
       {
            // For each loaded object, relations are loaded first when isReadSub is set, keyed by
            // the object's first primary-key value. The object is then added to the target
            // collection, and the manager's CurrentObj is returned as the finished collection.
            for (int i = 0; i < myOjbCollection.Length; i++)
            {
                // The cast throws InvalidCastException if an element is not a T.
                T obj = (T)myOjbCollection[i];
                if (isReadSub)
                {
                    string primaryId = GetPrimaryValue(myTableConfig.FieldCollection.PrimaryFields, obj);
                    SetRelationValues(obj, myTableConfig, primaryId);
                }
                collectionManager.AddItem(myOjbCollection[i]);
            }

            object myModel = collectionManager.CurrentObj;
            return myModel;
        }
        #endregion

        #region 生成子对象

        /// <summary>
        /// 读取关系值
        /// </summary>
        private void SetRelationValues<T>(T parentModel, MTableInfo myScriptModel,  string myPrimaryId) where T : class
        {
            // A table with no relation collection leaves the object exactly as it was mapped from
            // its row.
            if (myScriptModel.RelationCollection == null)
                return;
            foreach (MRelationInfo myRelation in myScriptModel.RelationCollection)
            {
                // A relation that is not flagged for reading is skipped, so its property keeps its
                // current value.
                if (!myRelation.IsRelationRead)
                    continue;
                SubSetRelationValue(parentModel, myScriptModel.ObjType, myRelation,  myPrimaryId);
            }
        }

        /// <summary>
        /// 读不同关系对象之

        /// </summary>
        /// <param name="myRelation"></param>
        /// <param name="parentModel"></param>
        private void SubSetRelationValue<T>(T parentModel, Type parentType, MRelationInfo myRelation,  string myPrimaryId) where T : class
        {
            Type  myChildType = myRelation.GetRelationObjectType();
            MTableInfo myChildTablInfo = ObjectMapping.Instance.GetTableConfigInfo(myChildType);
            // The child query is built from the parent's primary-key text. A parent without
            // primary fields therefore passes an empty string here.
            MUpdateInfo mySqlInfo = m_ReadSqlManager.GetModelReadSqlScriptByRelation(myChildTablInfo, myChildType, myPrimaryId);
            
            // This may call SetRelationValues again on each child, so relation loading works down
            // through the object graph.
            object myValue = ReadModelValue(myChildTablInfo, myRelation, mySqlInfo) ;

            // The factory's binding flags are tried first, then the default public lookup. If
            // neither finds the property, a DbHelperException is thrown.
            PropertyInfo myInfo = parentType.GetProperty(myRelation.AttributeName,DataHelperFactory.ATTRIBUTE_BINDING_FLAGS);
            if (myInfo == null)
           {
             myInfo = parentType.GetProperty(myRelation.AttributeName);
               if (myInfo == null)
               {
                    string myMsg = string.Format(Resources.DBUtility_107, parentType.Name, myRelation.AttributeName);
                    throw new DbHelperException(myMsg, ExceptionType.ArgumentOutOfRange);
               }
           }

            // When the child query returned no rows, null is assigned here, which clears any value
            // the property had before.
            myInfo.SetValue(parentModel, myValue, null);
        }

        #region 构建生成Value


        /// <summary>
        /// 根据数据列表构建Value
        /// </summary>
        /// <param name="myTablInfo"></param>
        /// <param name="myRelation"></param>
        /// <param name="mySqlInfo"></param>
        /// <returns></returns>
        private object ReadModelValue(MTableInfo myTablInfo, MRelationInfo myRelation, MUpdateInfo mySqlInfo)
        {
            object[] myValueCollection = ReadModelCollection(myTablInfo, mySqlInfo);

            // No child rows gives null for both collection and single relations.
            if (myValueCollection == null || myValueCollection.Length == 0)
                return null;

            object myValue = null;
            // IsGenericType selects a collection relation. Otherwise only the first child row is
            // used.
            if (myRelation.IsGenericType)
                myValue = ReadGenericModel(myTablInfo, myRelation, myValueCollection);
            else
                myValue = ReadSingleModel(myTablInfo, myValueCollection);

            return myValue;
        }

        /// <summary>
        /// A topCount of 0 means no limit, and the first branch reads every row.
        /// </summary>
        private object[] ReadModelCollection(MTableInfo myTablInfo, MUpdateInfo mySqlInfo,int topCount = 0)
        {
            List<object> myCollection = new List<object>();

            //未设置Top or 设置Top 跳读直接读取

            if (topCount == 0)
            {
                this.m_DbHelpe.ExecuteDataReader((IDataReader reader, ref bool isContinue) =>
                {
                    object myModel = CreateModel(myTablInfo, reader, null);
                    myCollection.Add(myModel);
                    isContinue = true;
                   
                }, mySqlInfo.SqlText, mySqlInfo.Params);
            }
            else
            {
                this.m_DbHelpe.ExecuteDataReader((IDataReader reader, ref bool isContinue) =>
                {
                    // topCount is decreased once for each mapped row. With topCount 2, rows one
                    // and two are mapped (2→1→0), and the third callback sees 0 and stops. A
                    // negative topCount also takes this branch and stops at the first row with
                    // nothing read.
                    if (topCount <= 0)
                    {
                        isContinue = false; return;
                    }
                    object myModel = CreateModel(myTablInfo, reader, null);
                    myCollection.Add(myModel);
                    isContinue = true;
                    topCount--;

                }, mySqlInfo.SqlText, mySqlInfo.Params);
            }
            // When no rows match, an empty array is returned rather than null.
            return myCollection.ToArray();
        }

        private object ReadGenericModel(MTableInfo myTablInfo, MRelationInfo myRelation, object[] myValueCollection)
        {
            // The collection type comes from the relation, so each child is added to whatever
            // collection the relation's manager builds.
            GenericCollectionManage collectManager = new GenericCollectionManage(myRelation);

            foreach (object myValue in myValueCollection)
            {
                // The item is added before its own relations are loaded. Because the object in the
                // collection is the same reference, the relation values set afterwards still show
                // in the collection.
                collectManager.AddItem(myValue);

                // A child whose table has readable relations triggers one more query for each of
                // those relations, so a large collection can cost many round trips.
                if (myTablInfo.RelationCollection != null && myTablInfo.RelationCollection.Count > 0)
                {
                    if (myValue == null)
                    {
                        continue;
                    }
                    string primaryId = GetPrimaryValue(myTablInfo.FieldCollection.PrimaryFields, myValue);
                    SetRelationValues(myValue, myTablInfo, primaryId);
                }
            }
            return collectManager.CurrentObj;
        }

        private object ReadSingleModel(MTableInfo myTablInfo, object[] myValueCollection)
        {
            // Only the first row is kept; any other rows returned for a single relation are
            // discarded.
            object myValue = myValueCollection[0];
            if (myTablInfo.RelationCollection != null && myTablInfo.RelationCollection.Count > 0)
            {
                if (myValue != null)
                {
                    string primeryId = GetPrimaryValue(myTablInfo.FieldCollection.PrimaryFields, myValue);
                    SetRelationValues(myValue, myTablInfo, primeryId);
                }
            }

            return myValue;
        }
        #endregion

        #endregion

        #region 辅助方法


        /// <summary>
        /// 获取主键
        /// </summary>
        /// <param name="myPrimaryKeys"></param>
        /// <param name="myObj"></param>
        /// <returns></returns>
        private string GetPrimaryValue(List<MFieldInfo> myPrimaryKeys, object myObj)
        {
            // A type with no primary fields gives an empty key. Child queries then receive an
            // empty id.
            if (myPrimaryKeys == null || myPrimaryKeys.Count == 0)
                return string.Empty;

            // Only the first primary field is used, so any other parts of a composite key are
            // ignored. An int key of 42 becomes "42" through ToString.
            MFieldInfo myPrimaryKey = myPrimaryKeys[0];
            Type myObjType = myObj.GetType();

            PropertyInfo info = GetObjectPropertyInfo(myObjType, myPrimaryKey.AttributeName);
            object value = info.GetValue(myObj, null);
            // A null key value also gives an empty string rather than an exception.
            if (value == null)
                return string.Empty;

            return value.ToString();
        }

        #endregion



        #region IObjectHelper Members
        /// <summary>
        /// 根据主键获取对象
        /// </summary>
        /// <PARAM name="myPrimaryId">主键</PARAM>
        /// <returns></returns>
        public T ReadObject<T>(string myPrimaryId) where T:class
        {
            // A null or empty id is rejected before any mapping lookup or SQL is built.
            if (string.IsNullOrEmpty(myPrimaryId))
                throw new DbHelperException(ExceptionType.ArgumentNull, Resources.DBUtility_80);

            Type objType = typeof(T);

            MTableInfo myTableConfig = ObjectMapping.Instance.GetTableConfigInfo(objType);

            MUpdateInfo myScriptModel = m_ReadSqlManager.GetModelReadSqlScriptByPrimary(myTableConfig, objType, myPrimaryId);
            // When no row matches, null is returned and no relations are read.
            T myModel = CreateGenericModel<T>(myTableConfig, objType, myScriptModel);
            if (myModel == null)
                return default(T);

            // Relations are keyed by the id passed in, not by the key value read back from the
            // row.
            SetRelationValues(myModel, myTableConfig, myPrimaryId);
            return myModel;
        }

        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="filterSql">不需要加 Where 字符</param>
        /// <returns></returns>
        public List<T> ReadObjectList<T>(string filterSql = "",bool isReadSub = false,int topCount = 0) where T : class
        {
            MTableInfo myTablInfo = ObjectMapping.Instance.GetTableConfigInfo<T>();
            // filterSql holds only the condition, without the WHERE keyword. It is handed to the
            // builder as raw text.
            MUpdateInfo mySqlInfo = m_ReadSqlManager.GetModelReadSqlByCondition(myTablInfo, filterSql);
          
            

            object[] myValueCollection = ReadModelCollection(myTablInfo, mySqlInfo,topCount);

            // This stays null when no rows match, so callers receive null rather than an empty
            // list.
            List<T> myreader = null;
            if (myValueCollection != null && myValueCollection.Length > 0)
            {
                // The manager is created for List<T>, so the "as" cast below gets the list that
                // was filled.
                GenericCollectionManage myCollectionManger = new GenericCollectionManage(typeof(List<T>), typeof(T));
                object myList  =FormatObjectCollection<T>(myTablInfo, myValueCollection, myCollectionManger, isReadSub);
                myreader = myList as List<T>;
            }
            return myreader;
        }

        /// <summary>
        /// 读取相应BindingList类型
        /// </summary>
        /// <param name="filterSql"></param>
        /// <param name="isReadSub">是否加载子对象</param>
        /// <param name="topCount">加载记录数量</param>
        /// <returns></returns>
        public BindingList<T> GetBindingList<T>(string filterSql = "", bool isReadSub = false,int topCount=0) where T : class
        {
            MTableInfo myTablInfo = ObjectMapping.Instance.GetTableConfigInfo<T>();
            MUpdateInfo mySqlInfo = m_ReadSqlManager.GetModelReadSqlByCondition(myTablInfo, filterSql);
            object[] myValueCollection = ReadModelCollection(myTablInfo, mySqlInfo,topCount);

            // As in ReadObjectList, this stays null when no rows match.
            BindingList<T> myreader = null;
            if (myValueCollection != null && myValueCollection.Length > 0)
            {
                GenericCollectionManage myCollectionManger = new GenericCollectionManage(typeof(BindingList<T>), typeof(T));
                object myList = FormatObjectCollection<T>(myTablInfo, myValueCollection, myCollectionManger, isReadSub);
                myreader = myList as BindingList<T>;
            }
            return myreader;
        }

        /// <summary>
        /// 获取记录数量
        /// </summary>
        /// <param name="filterSql"></param>
        /// <returns></returns>
        public int GetCount<T>(string filterSql = "") where T : class
        {
            MTableInfo myTablInfo = ObjectMapping.Instance.GetTableConfigInfo<T>();
            // The count query comes from the update-script builder rather than the read builder.
            // No parameters are sent, so any values must be written into filterSql itself.
            CreateUpdateSqlScript mySqlManager = new CreateUpdateSqlScript(myTablInfo, this.m_DbHelpe.DatabaseType);
            MUpdateInfo mySqlInfo = new MUpdateInfo();
            mySqlInfo.SqlText = mySqlManager.CreateCountSql(filterSql);
            mySqlInfo.Params = null;
            object value = m_DbHelpe.GetObject(mySqlInfo.SqlText, mySqlInfo.Params);
            // A null scalar counts as zero. Otherwise the scalar's text must parse as an int, so
            // "17" gives 17 and a decimal string such as "17.0" throws.
            if (value == null)
                return 0;
            return int.Parse(value.ToString());
        }

        /// <summary>
        /// 获取主键
        /// </summary>
        /// <PARAM name="model"></PARAM>
        /// <returns></returns>
        public string ReadPrimaryId(object model)
        {
            // Only the model itself is needed here, because its runtime type selects the table
            // configuration.
            if (model == null)
                throw new DbHelperException(ExceptionType.ArgumentNull, Resources.DBUtility_83);
            Type objType = model.GetType();
            MTableInfo myTablInfo = ObjectMapping.Instance.GetTableConfigInfo(objType);
            // An empty string comes back when the type has no primary fields or when the key
            // property is null.
            string value = GetPrimaryValue(myTablInfo.FieldCollection.PrimaryFields, model);
            return value;
        }

        /// <summary>
        /// 某种类型的对象是否存在
        /// </summary>
        /// <param name="primaryId"></param>
        /// <returns></returns>
        public bool IsExist<T>(string primaryId) where T : class
        {
            if (string.IsNullOrEmpty(primaryId))
                throw new DbHelperException(ExceptionType.ArgumentNull, Resources.DBUtility_84);

            //判断主键的情况

            MTableInfo myTablInfo = ObjectMapping.Instance.GetTableConfigInfo<T>();

            // A type without primary fields is rejected here with an exception, while
            // ReadPrimaryId returns an empty string in that case.
            if (myTablInfo.FieldCollection.PrimaryFields == null || myTablInfo.FieldCollection.PrimaryFields.Count == 0)
                throw new RJEntityException(Resources.DBUtility_111, ExceptionType.FormatException);

            MUpdateInfo mySqlInfo = m_ReadSqlManager.GetModelReadSqlScriptByPrimary(myTablInfo, typeof(T), primaryId);

            bool isExist = false;
            // The first returned row sets the flag and stops the read. No columns are mapped, so
            // no object is built.
            m_DbHelpe.ExecuteDataReader((IDataReader reader, ref bool isContinue) =>
            {
                isExist = true;
                isContinue = false;
            }, mySqlInfo.SqlText, mySqlInfo.Params);

            return isExist;
        }
        #endregion
    }
}
