/*
 * Builds an MTableInfo mapping for a type only from custom attributes read by reflection: one
 * class-level attribute for the table and one for its join sources, plus a field or relation
 * attribute on each property. CreateTableInfo is the only public entry. It creates the table
 * record first, then fills in fields, relations and sources in turn, and each step reads the type
 * again with no state kept between calls. Fields and relations come from two separate passes over
 * all public properties, so one property with both attributes yields both a field and a relation.
 * An attribute counts only when exactly one instance of it is found, inherited ones included.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using System.Runtime.CompilerServices;

namespace BRIRITOR.Common.DBUtility.RJEntity.Mapping
{
    /// <summary>
    /// 映射创建器，根据反射特性项创建映射信息
    /// </summary>
    internal class CreateMappingByReflection
    {
        #region 成员

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateMappingByReflection()
        {
            
        }

        #endregion

        #region IObjectMapping 成员

        /// <summary>
        /// 创建表信息
        /// </summary>
        /// <param name="objType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTableInfo CreateTableInfo(Type objType)
        {
            // The table record must exist before the fields are read, because GetFieldCollectoin
            // links the field collection back to it as its owner.
            MTableInfo config = CreateTableConfig(objType);
            config.ObjType = objType;
            config.FieldCollection = GetFieldCollectoin(config, objType);
            config.RelationCollection = GetRelationCollection(objType);
            config.SourceCollection = GetSourceCollection(objType);
            return config;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MTableInfo CreateTableConfig(Type objType)
        {
            MTableInfo myConfig = new MTableInfo();
            // Inherited attributes count here; if the type has no single DBTableAttribute,
            // TableName and LastedModifyFieldName are never assigned.
            object[] objs = objType.GetCustomAttributes(typeof(DBTableAttribute), true);
            if (objs.Length == 1)
            {
                DBTableAttribute attr = (DBTableAttribute)objs[0];
                myConfig.TableName = attr.TableName;
                myConfig.LastedModifyFieldName = attr.LastedModifyFieldName;
            }
            return myConfig;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FieldCollection GetFieldCollectoin(MTableInfo myConfig, Type myType)
        {
            FieldCollection myFieldCollection = new FieldCollection();
            // The owner is set before any field is added, so the collection is already linked to
            // its table while it fills.
            myFieldCollection.Owner = myConfig;
            // 通过反射获取类型字段相关配置信息
            PropertyInfo[] myInfos = myType.GetProperties();
            foreach (PropertyInfo proInfo in myInfos)
            {
                MFieldInfo myFieldInfo = GetFieldConfigInfo(proInfo);
                if (myFieldInfo == null) continue;
                // Fields are keyed by the column name taken from the attribute, not by the
                // property name.
                myFieldCollection.Add(myFieldInfo.FieldName, myFieldInfo);
            }
            // EndInit is called once, only after every field has been added.
            myFieldCollection.EndInit();
            return myFieldCollection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<MRelationInfo> GetRelationCollection(Type myType)
        {
            List<MRelationInfo> myRelationCollection = new List<MRelationInfo>();
            PropertyInfo[] myInfos = myType.GetProperties();
            foreach (PropertyInfo proInfo in myInfos)
            {
                MRelationInfo myFieldInfo = GetRelatonConfigInfo(proInfo);
                // Properties without exactly one DBRelationAttribute give null and are skipped, so
                // the list may be empty but is never null.
                if (myFieldInfo == null) continue;
                myRelationCollection.Add(myFieldInfo);
            }
            return myRelationCollection;
        }

        #endregion

        #region 从RelatonAttribute中创建RelationConfigInfo

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MRelationInfo GetRelatonConfigInfo(PropertyInfo proInfo)
        {
            object[] objs = proInfo.GetCustomAttributes(typeof(DBRelationAttribute), true);
            if (objs.Length != 1) return null;
            DBRelationAttribute attr = (DBRelationAttribute)objs[0];
            MRelationInfo relationInfo = new MRelationInfo();
            relationInfo.AttributeName = proInfo.Name;
            relationInfo.IsRelationRead = attr.IsRelationRead;
            relationInfo.IsRelationUpdate = attr.IsRelationUpdate;
            relationInfo.IsGenericType = proInfo.PropertyType.IsGenericType;
            relationInfo.ObjectTypeName = proInfo.PropertyType.Name;
            // Only the first generic argument is kept: a List<Order> property gives ObjectTypeName
            // "List`1" and NestedType Order, while a plain Order property gives Order for both.
            if (relationInfo.IsGenericType)
            {
                var argType = proInfo.PropertyType.GetGenericArguments()[0];
                relationInfo.NestedType = argType;
            }
            else
            {
                relationInfo.NestedType = proInfo.PropertyType;
            }
            return relationInfo;
        }

        #endregion

        #region 从FieldAttribute中创建FieldConfigInfo

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MFieldInfo GetFieldConfigInfo(PropertyInfo proInfo)
        {
            object[] objs = proInfo.GetCustomAttributes(typeof(DBFieldAttribute), true);
            if (objs.Length != 1) return null;
            DBFieldAttribute attr = (DBFieldAttribute)objs[0];
            MFieldInfo fieldInfo = new MFieldInfo();
            fieldInfo.FieldName = attr.FieldName;
            fieldInfo.Length = attr.Length;
            fieldInfo.IsEnum = attr.IsEnum;
            // IsEnum must already be assigned here, because ConvertAttributeType reads it and
            // returns Int32 for enum fields.
            fieldInfo.AttributeTypeName = ConvertAttributeType(proInfo, fieldInfo);
            fieldInfo.AttributeName = proInfo.Name;
            // Usages other than PrimaryKey and RelationKey leave both key flags unset.
            switch (attr.Usage)
            {
                case DBFieldUsages.PrimaryKey:
                    fieldInfo.IsPrimaryKey = true;
                    break;
                case DBFieldUsages.RelationKey:
                    fieldInfo.IsForeignKey = true;
                    break;
            }
            // A non-empty SourceID is always recorded as a relation-table source; an empty or null
            // one leaves SourceInfo unset.
            if (!string.IsNullOrEmpty(attr.SourceID))
            {
                MFieldSourceInfo myFieldSourceInfo = new MFieldSourceInfo();
                myFieldSourceInfo.SourceID = attr.SourceID;
                myFieldSourceInfo.SourceType = SourceTypes.RelationTable;
                fieldInfo.SourceInfo = myFieldSourceInfo;
            }
            return fieldInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, MSourceInfo> GetSourceCollection(Type myType)
        {
            object[] objs = myType.GetCustomAttributes(typeof(DBSourceAttribute), true);
            // Returns null rather than an empty dictionary when the type has no single
            // DBSourceAttribute, so SourceCollection can be null.
            if (objs.Length != 1) return null;
            DBSourceAttribute attr = (DBSourceAttribute)objs[0];
            Dictionary<string, MSourceInfo> myDictionary = new Dictionary<string, MSourceInfo>();
            // Each item is copied, so Aliases is set on the copy and never on the attribute's own
            // item.
            foreach (MSourceInfo item in attr.Items)
            {
                MSourceInfo myItem = new MSourceInfo();
                myItem.SourceID = item.SourceID;
                myItem.TableName = item.TableName;
                myItem.JoinChar = item.JoinChar;
                myItem.JoinFieldName = item.JoinFieldName;
                myItem.ParentJoinFieldName = item.ParentJoinFieldName;
                // The alias is one letter taken from the count before insertion: the first source
                // gets "b" (0 + 98), the second "c", and so on.
                myItem.Aliases = Convert.ToChar(myDictionary.Count + 98).ToString();
                // A repeated SourceID throws a Business exception, and the whole mapping build
                // fails.
                if (myDictionary.ContainsKey(myItem.SourceID))
                    throw new RJEntityException(Common.Properties.Resources.DBUtility_108, ExceptionType.Business);
                myDictionary.Add(myItem.SourceID, myItem);
            }
            return myDictionary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private AttributeTypes ConvertAttributeType(PropertyInfo proInfo, MFieldInfo myFieldInfo)
        {
            // Enum fields map to Int32 whatever the property's declared type is.
            if (myFieldInfo.IsEnum) return AttributeTypes.Int32;
            string typeName = proInfo.PropertyType.Name;
            // The simple type name is compared, so a byte[] property matches "Byte[]".
            if (typeName == "Byte[]")
            {
                return AttributeTypes.Binary;
            }
            else if (typeName == "IMAGE_TYPE_NAME" || typeName == "System.Drawing.Image")
            {
                return AttributeTypes.Image;
            }
            return SwitchObject.ReadAttributeTypeName(proInfo.PropertyType.Name);
        }

        #endregion
    }
}
