/*
 * Removes entries whose model reports itself empty from a List or a BindingList. The passed
 * collection is edited in place and the same instance is returned. Both overloads share one loop,
 * and each item's ModelInstance.JudgeIsEmpty decides whether it goes.
 */
namespace BRIRITOR.Common
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using BRIRITOR.Common.DBUtility.RJEntity;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 通用的方法逻辑
    /// </summary>
    /// <version>2.12</version>
    public static class Groupware
    {

        /// <summary>
        /// 自动移除完全为空的项
        /// </summary>
        /// <param name="myCollection">需要检查的集合</param>
        /// <returns>移除空项之后的集合</returns>
        /// <creative date="2012-09-20" version="2.9"></creative>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> AutoRemoveEmptyItems<T>(List<T> myCollection)
            where T : IModelOperate
        {
            if (myCollection == null)
                return null;

            // Walks from the end so that RemoveAt never shifts an item still to be visited. For
            // example, with [A, empty, empty], i=2 removes, then i=1 removes, leaving [A] with
            // nothing skipped.
            for (int i = myCollection.Count - 1; i >= 0; i--) {
                bool isEmpty = myCollection[i].ModelInstance.JudgeIsEmpty();

                if (isEmpty) {
                    myCollection.RemoveAt(i);
                }
            }

            return myCollection;
        }

        /// <summary>
        /// 自动移除完全为空的项
        /// </summary>
        /// <param name="myCollection">需要检查的集合</param>
        /// <returns>移除空项之后的集合</returns>
        /// <creative date="2012-09-20" version="2.9"></creative>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BindingList<T> AutoRemoveEmptyItems<T>(BindingList<T> myCollection)
            where T : IModelOperate
        {
            if (myCollection == null)
                return null;

            // Each RemoveAt on a BindingList raises a ListChanged event, so bound controls get one
            // notification per removed item.
            for (int i = myCollection.Count - 1; i >= 0; i--) {
                bool isEmpty = myCollection[i].ModelInstance.JudgeIsEmpty();

                if (isEmpty) {
                    myCollection.RemoveAt(i);
                }
            }

            return myCollection;
        }

    }

}
