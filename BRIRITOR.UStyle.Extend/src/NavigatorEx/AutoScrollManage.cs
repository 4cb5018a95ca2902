/*
 * Moves a bound record list to the next record when Enter is pressed in the last registered input
 * control. RegisterControl is called once per item, and InitLastControl and InitCurrencyManager
 * must both run before Enter is handled. On Enter, if a later record exists, the position advances
 * and focus jumps back to the first control; otherwise Ctrl+Home is sent through SendKeys.
 */
using BRIRITOR.UStyle.Properties;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.NavigatorEx
{
    internal class AutoScrollManage
    {
        private CurrencyManager m_BindManager;
        private Control m_FirstControl, m_LastControl;

        public void InitCurrencyManager(CurrencyManager sender)
        {
            m_BindManager = sender;
        }

        public void RegisterControl(UNavigatorItem myModel)
        {
            // Label items are skipped, so they can never become the first or last focus target.
            if (myModel.BindControlType == ControlTypes.ULabel) return;
            // The first control registered is kept, and each later one overwrites the last, so the
            // last control registered ends up as the last target.
            if (m_FirstControl == null)
            {
                m_FirstControl = myModel.BindControl;
            }
            else
                m_LastControl = myModel.BindControl;
        }

        public void InitLastControl()
        {
            BControlAutoFocus.Instance.StopControlFocusByEnter(m_LastControl);
            // The handler is removed before it is added, so repeated calls still leave a single
            // subscription.
            m_LastControl.KeyDown -= new KeyEventHandler(BindControlAutoRecordScroll);
            m_LastControl.KeyDown += new KeyEventHandler(BindControlAutoRecordScroll);
        }

        private void BindControlAutoRecordScroll(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;

            // Example: at position 1 of 3 records, 2 < 3, so the list moves to position 2. At
            // position 2, 3 < 3 is false, so Ctrl+Home is sent instead.
            if (m_BindManager.Position + 1 < m_BindManager.Count)
            {
                m_BindManager.Position++;
                m_FirstControl.Focus();
            }
            else
                SendKeys.Send("^{HOME}");
        }
    }
}
