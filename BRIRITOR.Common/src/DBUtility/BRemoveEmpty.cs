/*
 * Strips "empty" child entities out of an entity's mapped relation lists and decides whether an
 * entity counts as empty, using the table mapping that ObjectMapping returns for its runtime type.
 * AutoRemove and JudgeObjectEmpty both look up that mapping and call RemoveEmptyItems.
 * RemoveEmptyItems calls JudgeObjectEmpty on every child of each generic relation list, so pruning
 * recurses through nested relations. An entity is non-empty as soon as any relation list keeps an
 * item. Otherwise JudgeAttributeEmpty and JudgeAppointEmptyValue compare its mapped properties
 * against ItemEmptyAttribute settings. Judging an entity therefore also changes its child lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace BRIRITOR.Common.DBUtility
{
    /// <summary>
    /// 移除空值对象
    /// </summary>
    class BRemoveEmpty
    {
        
        /// <summary>
        /// 根据属性名获取对象属性类型
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private PropertyInfo GetObjectPropertyInfo(Type objType,string attributeName)
        {
            // Looks the property up with DataHelperFactory's binding flags; a missing property
            // raises an RJEntityException of kind ArgumentOutOfRange, so callers never receive
            // null.
            PropertyInfo propertyInfo=objType.GetProperty(attributeName,DataHelperFactory.ATTRIBUTE_BINDING_FLAGS);
            if (propertyInfo == null)
            {
                string message = string.Format(Properties.Resources.DBUtility_107, objType.Name, attributeName);
                throw new RJEntity.RJEntityException(message, ExceptionType.ArgumentOutOfRange);
            }
            return propertyInfo;
        }

         /// <summary>
         /// 移除空的对象集合，只针对数据集运行以后
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="myConfig"></param>
         /// <returns></returns>
         [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveEmptyItems(object sender,Type myType, RJEntity.Model.MTableInfo myConfig)
        {
            // With no relations there is nothing to prune, and false tells JudgeObjectEmpty that
            // no child survived, so it goes on to check plain properties.
            if (myConfig.RelationCollection == null||myConfig.RelationCollection.Count==0)
                return false;
            bool resultBool = false;
            foreach (RJEntity.Model.MRelationInfo item in myConfig.RelationCollection)
            {
                // Only relations flagged as generic are treated as collections, and the value is
                // read through the non-generic IList, so a value that is not an IList is skipped
                // like an empty one.
                if (!item.IsGenericType)
                    continue;
                PropertyInfo propertyInfo = GetObjectPropertyInfo(myType, item.AttributeName);
                object propertyResult= propertyInfo.GetValue(sender,null);
                IList propertyResultList = propertyResult as IList;
                if (propertyResultList == null||propertyResultList.Count==0)
                {
                    continue;
                }
                // Walks from the last index down because RemoveAt shifts later items left; with
                // children [A,B,C] where A and C are empty, C goes at index 2, then A at 0,
                // leaving [B] without skipping anything.
                for (int i = propertyResultList.Count - 1; i >= 0; i--)
                {
                    object child = propertyResultList[i];
                    bool isEmpty = JudgeObjectEmpty(child);
                    if (isEmpty)
                        propertyResultList.RemoveAt(i);
                }
                // One surviving child in any relation is enough to make the result true.
                if (propertyResultList.Count > 0)
                    resultBool = true;
            }
            return resultBool;
        }

         /// <summary>
         /// 判断对象的空属性是否为空
         /// </summary>
         /// <param name="myConfig"></param>
         /// <returns></returns>
         [MethodImpl(MethodImplOptions.NoInlining)]
         private bool JudgeAttributeEmpty(object sender, RJEntity.Model.MTableInfo myConfig, PropertyInfo[] propertyInfoList)
        {
            List<RJEntity.CustomAttribute.ItemEmptyAttribute> IgnoreList = GetEmptyConfigList(propertyInfoList);
            // Starts as empty and turns false at the first property that holds a meaningful value;
            // null values, empty text, unmapped properties and ignored properties never count
            // against emptiness.
            bool resultBool = true;
            foreach (PropertyInfo myProperty in propertyInfoList)
            {
                RJEntity.CustomAttribute.ItemEmptyAttribute ignoreItem = IgnoreList.Find((myItem) => myItem.AttributeName == myProperty.Name);
                if (ignoreItem != null)
                {
                    // An ItemEmptyAttribute with IsIgnore set, or with no EmptyValue, removes the
                    // property from the check entirely.
                    if (ignoreItem.IsIgnore || ignoreItem.EmptyValue == null)
                        continue;
                }
                object propertyResult = myProperty.GetValue(sender, null);
                if (propertyResult == null)
                    continue;
                string propertyStringResult = propertyResult.ToString();
                if (string.IsNullOrEmpty(propertyStringResult))
                    continue;

                RJEntity.Model.MFieldInfo attributeItem = myConfig.FieldCollection.Values.FirstOrDefault((myField) => myField.AttributeName == myProperty.Name);
                if (attributeItem == null)
                    continue;
                // Without an ItemEmptyAttribute any non-empty text counts, so an int property
                // holding 0 prints "0" and makes the object non-empty unless the property declares
                // EmptyValue 0.
                if (ignoreItem == null)
                {
                    resultBool = false;
                    break;
                }
                // With an ItemEmptyAttribute the value is empty only if it equals the declared
                // EmptyValue, and the loop stops at the first mismatch.
                resultBool = JudgeAppointEmptyValue(propertyStringResult, attributeItem.AttributeTypeName, ignoreItem);
                if (false == resultBool)
                    break;
            }
            return resultBool;
        }

         /// <summary>
         /// 判断是否符合制定的类型
         /// </summary>
         /// <param name="myStringValue"></param>
         /// <param name="myAttributeTypes"></param>
         /// <param name="myEmptyConfig"></param>
         /// <returns></returns>
         [MethodImpl(MethodImplOptions.NoInlining)]
         private bool JudgeAppointEmptyValue(string myStringValue, RJEntity.Model.AttributeTypes myAttributeTypes, RJEntity.CustomAttribute.ItemEmptyAttribute myEmptyConfig)
        {
            bool resultBool = false;
            // Types not listed here leave the result false, so a property of such a type that
            // holds a value marks the object non-empty; each Parse throws FormatException when the
            // text does not fit the mapped type.
            switch (myAttributeTypes)
            {
                case RJEntity.Model.AttributeTypes.Int32:
                    // Unboxing cast: EmptyValue must be a boxed int exactly or an
                    // InvalidCastException is thrown, whereas Int64, Single and Double go through
                    // Convert and accept other numeric boxes.
                    int myInt32 =(int)myEmptyConfig.EmptyValue;
                    int targetInt32 = int.Parse(myStringValue);
                    resultBool = myInt32 == targetInt32;
                    break;
                case RJEntity.Model.AttributeTypes.Int64:
                    long myInt64 = Convert.ToInt64(myEmptyConfig.EmptyValue);
                    long targetInt64 = long.Parse(myStringValue);
                    resultBool = myInt64 == targetInt64;
                    break;
                case RJEntity.Model.AttributeTypes.Single:
                    // Both the configured value and the parsed text are turned into decimal before
                    // comparing.
                    decimal mySingle = Convert.ToDecimal(myEmptyConfig.EmptyValue);
                    decimal targetSingle = decimal.Parse(myStringValue);
                    resultBool = mySingle == targetSingle;
                    break;
                case RJEntity.Model.AttributeTypes.Double:
                    decimal myDouble = Convert.ToDecimal(myEmptyConfig.EmptyValue);
                    decimal targetDouble = decimal.Parse(myStringValue);
                    resultBool = myDouble == targetDouble;
                    break;
                case RJEntity.Model.AttributeTypes.Decimal:
                    // Also an unboxing cast, so EmptyValue must be a boxed decimal.
                    decimal myDecimal= (decimal)myEmptyConfig.EmptyValue;
                    decimal targetDecimal = decimal.Parse(myStringValue);
                    resultBool = myDecimal == targetDecimal;
                    break;
                case RJEntity.Model.AttributeTypes.DateTime:
                    DateTime myDateTime = (DateTime)myEmptyConfig.EmptyValue;
                    DateTime targetDateTime = DateTime.Parse(myStringValue);
                    // Only the date parts are compared, so an EmptyValue on a given day matches
                    // any time of that day.
                    resultBool = myDateTime.Date == targetDateTime.Date;
                    break;
                case RJEntity.Model.AttributeTypes.Char:
                    char myChar =(char)myEmptyConfig.EmptyValue;
                    // char.Parse accepts exactly one character of text.
                    char targetChar = char.Parse(myStringValue);
                    resultBool = myChar == targetChar;
                    break;
            }

            return resultBool;
        }

         /// <summary>
         /// 获取忽略属性的空设置
         /// </summary>
         /// <returns></returns>
         [MethodImpl(MethodImplOptions.NoInlining)]
         private List<RJEntity.CustomAttribute.ItemEmptyAttribute> GetEmptyConfigList(PropertyInfo[] propertyInfoList)
        {
            List<RJEntity.CustomAttribute.ItemEmptyAttribute> resultList = new List<RJEntity.CustomAttribute.ItemEmptyAttribute>();
            foreach (PropertyInfo item in propertyInfoList)
            {
                Attribute[] attributeList = Attribute.GetCustomAttributes(item);
                foreach (Attribute subItem in attributeList)
                {
                    // Exact type match, so subclasses of ItemEmptyAttribute are not collected, and
                    // the break keeps only the first match per property.
                    if (subItem.GetType() == typeof(RJEntity.CustomAttribute.ItemEmptyAttribute))
                    {
                        RJEntity.CustomAttribute.ItemEmptyAttribute myAttribute = (RJEntity.CustomAttribute.ItemEmptyAttribute)subItem;
                        // Stamps the property name on the attribute so JudgeAttributeEmpty can
                        // find the setting by name.
                        myAttribute.AttributeName = item.Name;
                        resultList.Add(myAttribute);
                        break;
                    }
                }
            }
            return resultList;
        }
        
         /// <summary>
         /// 自动移空
         /// </summary>
         /// <param name="sender"></param>
         [MethodImpl(MethodImplOptions.NoInlining)]
         public void AutoRemove(RJEntity.IModelOperate sender)
        {
            // A null entity raises a DbHelperException of kind ArgumentNull.
            if (sender == null)
                throw new DbHelperException(ExceptionType.ArgumentNull, Properties.Resources.DBUtility_000018);
            Type myType = sender.GetType();
            RJEntity.Model.MTableInfo tableModel = RJEntity.Mapping.ObjectMapping.Instance.GetTableConfigInfo(myType);
            // Types without a table mapping are left untouched.
            if (tableModel == null)
                return;
            // The returned flag is discarded; only the pruning of child lists matters here.
            RemoveEmptyItems(sender, myType, tableModel);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool JudgeObjectEmpty(object sender)
        {
            if (sender == null)
                throw new DbHelperException(ExceptionType.ArgumentNull, Properties.Resources.DBUtility_000018);
            Type myType = sender.GetType();
            RJEntity.Model.MTableInfo tableModel = RJEntity.Mapping.ObjectMapping.Instance.GetTableConfigInfo(myType);
            // Unmapped objects are never judged empty, so a parent's RemoveEmptyItems keeps them
            // in its list.
            if (tableModel == null)
                return false;
            bool result = RemoveEmptyItems(sender, myType, tableModel);
            // A surviving child makes the object non-empty without looking at its own properties.
            if (result)
                return false;
            // All public properties are passed in, but JudgeAttributeEmpty only weighs those that
            // also appear in the mapping's FieldCollection.
            PropertyInfo[] propertyInfoList = myType.GetProperties();
            bool myResult= JudgeAttributeEmpty(sender, tableModel, propertyInfoList);
            return myResult;
            
        }
    }
}
