/*
 * Event arguments that pass progress messages to the waiting form held in Owner.
 */
using System;
namespace BRIRITOR.UStyle.Model
{
    public class MExecuteArgs : EventArgs
    {
        internal BaseForm.FrmThreadWating Owner { get; set; }
        /// <summary>
        /// Owner must be assigned first. While Owner is null, this call throws a
        /// NullReferenceException.
        /// </summary>
        public void ShowInfo(string msg)
        {
            Owner.LoadData(msg);
        }
    }
}
