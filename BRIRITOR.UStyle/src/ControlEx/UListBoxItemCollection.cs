/*
 * Exposes a UListBox's items as a typed list but stores nothing itself: every member reads or
 * writes the owner's OldItems. A change made here therefore appears there, and the other way
 * round. The typed members take UListBoxItem. The explicit IList members let designers and binding
 * code pass plain objects: they check the type where an item is stored and convert with as where
 * it is only looked up. Add and Insert reject null with a UStyleException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 文件功能描述：列表子项集合
    /// </summary>
    [ListBindable(false)]
    public class UListBoxItemCollection : IList
    {
        #region  构造函数
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public UListBoxItemCollection(UListBox owner)
        {
            // The owner is needed by every member, since each one dereferences Owner.OldItems; a
            // null owner fails on first use.
            _owner = owner;
        }
        #endregion
        #region  属性
        
        /// <summary>
        /// 所有者
        /// </summary>
        internal UListBox Owner
        {
            get
            {
                return _owner;
            }
        }
        /// <summary>
        /// 索引属性
        /// </summary>
        public UListBoxItem this[int index]
        {
            get
            {
                // The cast uses as, so an entry that is not a UListBoxItem reads as null instead
                // of throwing.
                return Owner.OldItems[index] as UListBoxItem;
            }
            set
            {
                Owner.OldItems[index] = value;
            }
        }
        /// <summary>
        /// 子项数
        /// </summary>
        public int Count
        {
            get
            {
                return Owner.OldItems.Count;
            }
        }
        /// <summary>
        /// 是否只读
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return Owner.OldItems.IsReadOnly;
            }
        }
        #endregion

        #region  公开方法
        
        /// <summary>
        /// 添加方法
        /// </summary>
        public int Add(UListBoxItem myModel)
        {
            if (myModel == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "myModel");
            // Returns the index that OldItems.Add gives the new item.
            return Owner.OldItems.Add(myModel);
        }
        /// <summary>
        /// 将子项批量添加进集合中
        /// </summary>
        /// <param name="myCollect"></param>
        public void AddRange(UListBoxItemCollection myCollect)
        {
            // Each item goes through Add, so a null entry in the source throws partway through,
            // and the items before it stay added.
            foreach (UListBoxItem item in myCollect)
            {
                this.Add(item);
            }
        }
        /// <summary>
        /// 将子项批量添加进集合中
        /// </summary>
        /// <param name="myCollect"></param>
        public void AddRange(UListBoxItem[] myCollect)
        {
            // The array is passed straight to OldItems.AddRange, without the per-item null check
            // that Add makes.
            Owner.OldItems.AddRange(myCollect);
        }
        /// <summary>
        /// 清除所有子项
        /// </summary>
        public void Clear()
        {
            Owner.OldItems.Clear(); ;
        }
        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="myModel">数据模型</param>
        /// <returns>是否存在</returns>
        public bool Contains(UListBoxItem myModel)
        {
            return Owner.OldItems.Contains(myModel);
        }
        /// <summary>
        /// 将集合加到数组中
        /// </summary>
        public void CopyTo(UListBoxItem[] destination, Int32 arrayIndex)
        {
            Owner.OldItems.CopyTo(destination, arrayIndex);
        }
        public int IndexOf(UListBoxItem myModel)
        {
            return Owner.OldItems.IndexOf(myModel);
        }
        public void Insert(int index, UListBoxItem myModel)
        {
            if (myModel == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "myModel");
            // Range checking of index is left to OldItems.Insert.
            Owner.OldItems.Insert(index, myModel);
        }
        public void Remove(UListBoxItem myModel)
        {
            // What happens for an item that is not present is left to OldItems.Remove.
            Owner.OldItems.Remove(myModel);
        }
        public void RemoveAt(int index)
        {
            Owner.OldItems.RemoveAt(index);
        }

        /// <summary>
        /// 取得遍历数据
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return Owner.OldItems.GetEnumerator();
        }
        #endregion

        #region  接口实现 IList
        /// <summary>
        /// The is test is false for null, so a null value fails here with ArgumentFormatError and
        /// never reaches Add's ArgumentNull check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int System.Collections.IList.Add(object value)
        {
            //参数校验
            if (!(value is UListBoxItem))
            {
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentFormatError,
                                 "ListBoxItem");
            }
            return Add(value as UListBoxItem);
        }

        void System.Collections.IList.Clear()
        {
            Clear();
        }

        bool System.Collections.IList.Contains(object value)
        {
            // A value of any other type becomes null before the lookup, so the lookup searches for
            // null.
            return Contains(value as UListBoxItem);
        }

        int System.Collections.IList.IndexOf(object value)
        {
            return IndexOf(value as UListBoxItem);
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            if (!(value is UListBoxItem))
            {
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentFormatError,
                                "value");
            }
            Insert(index, value as UListBoxItem);
        }

        bool System.Collections.IList.IsFixedSize
        {
            get
            {
                // Reports a variable size; whether a write succeeds is left to OldItems.
                return false;
            }
        }

        bool System.Collections.IList.IsReadOnly
        {
            get
            {
                return IsReadOnly;
            }
        }

        void System.Collections.IList.Remove(object value)
        {
            // A value of another type becomes null and is passed to Remove as null.
            Remove(value as UListBoxItem);
        }

        void System.Collections.IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                //参数校验
                if (!(value is UListBoxItem))
                {
                    throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentFormatError,
                                     "value");
                }
                // The set goes through the typed indexer, so a value stored this way is always a
                // UListBoxItem.
                this[index] = value as UListBoxItem;
            }
        }

        void System.Collections.ICollection.CopyTo(System.Array array, int index)
        {
            // The cast throws InvalidCastException unless the target really is a UListBoxItem
            // array, even when the array's element type could hold the items.
            CopyTo((UListBoxItem[])array, index);
        }

        int System.Collections.ICollection.Count
        {
            get
            {
                return Count;
            }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get
            {
                // No locking is done here; callers that lock SyncRoot lock this wrapper object,
                // not the owner's store.
                return false;
            }
        }

        object System.Collections.ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        #endregion
        #region  变量
        private UListBox _owner;
        #endregion
    }
}
