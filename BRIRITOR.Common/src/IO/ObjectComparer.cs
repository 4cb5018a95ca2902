/*
 * Sorts objects of T by one property picked by name at run time. The constructor looks up the
 * property once, public or non-public, and rejects an unknown name at once. Compare reads that
 * property from both objects and compares the boxed values with the default object comparer, so
 * the values must implement IComparable. Descending order negates the result; any other Direction
 * value sorts ascending.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 按对象的某个属性排序的比较器。
    /// </summary>
    public class ObjectComparer<T> : IComparer<T>
    {
        private readonly PropertyInfo m_Property;
        private readonly Direction m_Direction;

        public ObjectComparer(Type objType, string propertyName, Direction direction)
        {
            m_Property = objType.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m_Property == null) throw new ArgumentOutOfRangeException("propertyName", propertyName);
            m_Direction = direction;
        }

        public int Compare(T x, T y)
        {
            int result = Comparer<object>.Default.Compare(m_Property.GetValue(x, null), m_Property.GetValue(y, null));
            return m_Direction == Direction.DESC ? -result : result;
        }
    }
}
