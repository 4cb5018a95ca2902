/*
 * Pairs a control whose display changes with the control that change should affect, as two plain
 * settable references with no checks or behaviour of their own.
 */
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BizBills.BizRule
{
    /// <summary>
    /// 存放了控件显示发生更改时，所应当影响的相关控件
    /// </summary>
    class MControlMapped
    {
        private Control _current;

        /// <summary>
        /// 当前的控件
        /// </summary>
        public Control Current
        {
            get { return _current; }
            set { _current = value; }
        }

        private Control _container;

        /// <summary>
        /// 受影响的控件
        /// </summary>
        public Control Container
        {
            get { return _container; }
            set { _container = value; }
        }
    }
}
