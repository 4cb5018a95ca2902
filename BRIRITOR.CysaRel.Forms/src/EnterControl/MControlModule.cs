/*
 * Holds one module's per-user control settings, as returned by BControlManage, and lets forms pick
 * controls by group or by name. IsChanged must be set by the caller for UpdateControlInfo to save
 * the items.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BRIRITOR.CysaRel.Forms.EnterControl
{
    public class MControlModule
    {
        // Properties
        public string ModuleId { get; set; }
        public bool IsChanged { get; set; }
        public BindingList<MUserControlInfo> Items { get; set; }

        private Dictionary<string, MUserControlInfo> m_ControlCollect;

        // Methods
        public MControlModule()
        {
        }

        /// <summary>
        /// Returns a new list holding the same item instances whose GroupId equals groupId; an
        /// unknown group gives an empty list.
        /// </summary>
        public BindingList<MUserControlInfo> GetControlByGroup(string groupId)
        {
            BindingList<MUserControlInfo> itemCollection = new BindingList<MUserControlInfo>();
            foreach (MUserControlInfo item in this.Items)
            {
                if (item.GroupId != groupId)
                {
                    continue;
                }
                itemCollection.Add(item);
            }
            return itemCollection;
        }

        /// <summary>
        /// Looks the name up in a lazily built dictionary and otherwise scans Items, caching the
        /// first match. Misses are not cached and rescan each time. A null name makes ContainsKey
        /// throw ArgumentNullException.
        /// </summary>
        public MUserControlInfo GetControlInfo(string myName)
        {
            if (this.m_ControlCollect == null)
            {
                this.m_ControlCollect = new Dictionary<string, MUserControlInfo>();
            }
            if (this.m_ControlCollect.ContainsKey(myName))
            {
                return this.m_ControlCollect[myName];
            }
            foreach (MUserControlInfo item in this.Items)
            {
                if (item.ControlName != myName)
                {
                    continue;
                }
                this.m_ControlCollect.Add(item.ControlName, item);
                return item;
            }
            return null;
        }
    }
}
