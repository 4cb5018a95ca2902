/*
 * Tracks the record state of one model object. The state is either an explicit Add or Delete mark,
 * or a Modify state derived by comparing current property values with a snapshot. SetObject must
 * bind the model before any other call, because every member reaches m_Object through reflection
 * and the ObjectMapping table mapping. EndInit snapshots the mapped properties and the objects
 * held on relation properties, and recurses into those children. GetDeleteCollect later compares
 * that relation snapshot with the current contents to find removed children and marks them Delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using BRIRITOR.Common.DBUtility.RJEntity.Mapping;
using BRIRITOR.Common.DBUtility.RJEntity.Model;

namespace BRIRITOR.Common.DBUtility.RJEntity
{
    /// <summary>
    /// 模型的状态管理器：记录新增/删除状态，EndInit 时保存属性与关系的原值，
    /// 此后属性值与原值不同即为修改状态。
    /// </summary>
    public class ModelManage
    {
        private IModelOperate m_Object;
        private RecordStates m_State = RecordStates.None;
        /// <summary>
        /// EndInit 时的属性值（以属性名为键）。
        /// </summary>
        private Dictionary<string, object> m_OriginalValues;
        /// <summary>
        /// EndInit 时各关系属性上的对象（以关系属性名为键）。
        /// </summary>
        private Dictionary<string, List<IModelOperate>> m_OriginalRelations;

        /// <summary>
        /// 绑定所管理的模型对象。
        /// </summary>
        public void SetObject(IModelOperate sender)
        {
            m_Object = sender;
        }

        /// <summary>
        /// 标记为新增。
        /// </summary>
        public void SetAdd()
        {
            m_State = RecordStates.Add;
        }

        /// <summary>
        /// 记录状态。
        /// </summary>
        public RecordStates State
        {
            get
            {
                // Modify is never stored but computed on each read, and only while no mark is set
                // and a snapshot exists. Before EndInit, an edited object that carries no mark
                // reads as None.
                if (m_State == RecordStates.None && m_OriginalValues != null && HasChanged())
                    return RecordStates.Modify;
                return m_State;
            }
            internal set
            {
                m_State = value;
            }
        }

        private MTableInfo TableInfo
        {
            // The mapping is looked up on every access and not cached. With no object bound,
            // GetType throws NullReferenceException.
            get { return ObjectMapping.Instance.GetTableConfigInfo(m_Object.GetType()); }
        }

        /// <summary>
        /// 结束初始化：状态置为未改变，并保存当前属性与关系的值作为原值。
        /// </summary>
        public void EndInit()
        {
            MTableInfo tableInfo = TableInfo;
            // Resetting to None means EndInit also clears any earlier Add or Delete mark.
            m_State = RecordStates.None;
            m_OriginalValues = new Dictionary<string, object>();
            foreach (MFieldInfo field in tableInfo.FieldCollection.Values)
            {
                PropertyInfo property = GetProperty(field.AttributeName, false);
                // A field whose property the model lacks is skipped silently. When several fields
                // map to one property, only the first value is kept.
                if (property == null || m_OriginalValues.ContainsKey(field.AttributeName)) continue;
                m_OriginalValues.Add(field.AttributeName, property.GetValue(m_Object, null));
            }
            m_OriginalRelations = new Dictionary<string, List<IModelOperate>>();
            // With no relations the relation snapshot stays empty, so GetDeleteCollect returns
            // null for every relation.
            if (tableInfo.RelationCollection == null) return;
            foreach (MRelationInfo relation in tableInfo.RelationCollection)
            {
                List<IModelOperate> items = GetRelationItems(relation);
                m_OriginalRelations[relation.AttributeName] = items;
                // Children are snapshotted recursively, so one EndInit on a root resets every
                // object reachable through mapped relations.
                foreach (IModelOperate item in items)
                    item.ModelInstance.EndInit();
            }
        }

        /// <summary>
        /// 是否需要写入数据库。
        /// </summary>
        public bool IsNeedUpdate()
        {
            return State != RecordStates.None;
        }

        public object GetAttributeValue(string attributeName)
        {
            return GetProperty(attributeName, true).GetValue(m_Object, null);
        }

        public void SetAttributeValue(string attributeName, object value)
        {
            PropertyInfo property = GetProperty(attributeName, true);
            // The target type unwraps Nullable<T>, so an int? property accepts a long value
            // converted to int, and null passes straight through.
            Type valueType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (value != null && !valueType.IsInstanceOfType(value))
            {
                // An enum is parsed from the value's text, so a name or a numeric string both
                // work. Other types go through Convert.ChangeType, which throws if the value
                // cannot convert.
                if (valueType.IsEnum) value = Enum.Parse(valueType, value.ToString());
                else value = Convert.ChangeType(value, valueType);
            }
            property.SetValue(m_Object, value, null);
        }

        /// <summary>
        /// 获取 EndInit 时的属性值，未结束初始化时为空。
        /// </summary>
        public object GetOriginalAttributeValue(string attributeName)
        {
            object value = null;
            // An unknown name, or a property that EndInit skipped, gives null, the same as a
            // stored null.
            if (m_OriginalValues != null) m_OriginalValues.TryGetValue(attributeName, out value);
            return value;
        }

        /// <summary>
        /// 获取第一个主键字段的值。
        /// </summary>
        public object GetPrimaryValue()
        {
            List<MFieldInfo> primaryFields = TableInfo.FieldCollection.PrimaryFields;
            if (primaryFields == null || primaryFields.Count == 0) return null;
            // With a composite key, only the first field in PrimaryFields order is used.
            return GetAttributeValue(primaryFields[0].AttributeName);
        }

        /// <summary>
        /// 获取属性对应的字段名，没有映射时为空。
        /// </summary>
        public string GetFieldName(string attributeName)
        {
            foreach (MFieldInfo field in TableInfo.FieldCollection.Values)
            {
                if (field.AttributeName == attributeName) return field.FieldName;
            }
            return null;
        }

        public string GetTableName()
        {
            return TableInfo.TableName;
        }

        /// <summary>
        /// 判断模型是否为空对象（其空的子项同时被移除）。
        /// </summary>
        public bool JudgeIsEmpty()
        {
            return new BRemoveEmpty().JudgeObjectEmpty(m_Object);
        }

        /// <summary>
        /// 获取关系上自 EndInit 后被移除的对象，并标记为删除。
        /// </summary>
        public List<IModelOperate> GetDeleteCollect(MRelationInfo relation)
        {
            List<IModelOperate> originals;
            // Null means no snapshot exists for this relation. That differs from an empty list,
            // which means nothing was removed.
            if (m_OriginalRelations == null || !m_OriginalRelations.TryGetValue(relation.AttributeName, out originals))
                return null;
            List<IModelOperate> current = GetRelationItems(relation);
            // Contains relies on each model's Equals, so identity decides membership unless the
            // model overrides Equals. For example, a snapshot of {A,B,C} against a current {A,C}
            // yields {B}.
            List<IModelOperate> deleted = originals.FindAll(item => !current.Contains(item));
            foreach (IModelOperate item in deleted)
                item.ModelInstance.State = RecordStates.Delete;
            return deleted;
        }

        private List<IModelOperate> GetRelationItems(MRelationInfo relation)
        {
            List<IModelOperate> items = new List<IModelOperate>();
            PropertyInfo property = m_Object.GetType().GetProperty(relation.AttributeName, DataHelperFactory.ATTRIBUTE_BINDING_FLAGS);
            object value = property == null ? null : property.GetValue(m_Object, null);
            // A list property contributes only its IModelOperate elements, a single-object
            // property contributes that object, and a missing property or null value contributes
            // nothing.
            IList list = value as IList;
            if (list != null)
            {
                foreach (object item in list)
                {
                    IModelOperate model = item as IModelOperate;
                    if (model != null) items.Add(model);
                }
            }
            else if (value is IModelOperate)
            {
                items.Add((IModelOperate)value);
            }
            return items;
        }

        private bool HasChanged()
        {
            foreach (KeyValuePair<string, object> item in m_OriginalValues)
            {
                object current = GetProperty(item.Key, true).GetValue(m_Object, null);
                // object.Equals compares boxed values by value. A property changed from 5 to 7 and
                // back to 5 therefore does not count as modified.
                if (!object.Equals(current, item.Value)) return true;
            }
            return false;
        }

        private PropertyInfo GetProperty(string attributeName, bool isThrow)
        {
            // With isThrow false a missing property returns null. With isThrow true it raises
            // RJEntityException with ArgumentOutOfRange.
            PropertyInfo property = m_Object.GetType().GetProperty(attributeName, DataHelperFactory.ATTRIBUTE_BINDING_FLAGS);
            if (property == null && isThrow)
            {
                string message = string.Format(Properties.Resources.DBUtility_107, m_Object.GetType().Name, attributeName);
                throw new RJEntityException(message, ExceptionType.ArgumentOutOfRange);
            }
            return property;
        }
    }
}
