/*
 * Settings for one column of the system panel: its id, width, images, item offset, bound modules
 * and whether dropping is allowed.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.CysaRel.AuthInfo;
using System.Drawing;

namespace BRIRITOR.CysaRel.Manage.MainForm.SysPanel
{
    public class MColumnConfig
    {
        /// <summary>
        /// Defaults are image height 120, item offset (30, 10) and width 180. BindModules stays
        /// null until it is assigned.
        /// </summary>
        public MColumnConfig()
        {
            this.ColumnImageHeight = 120;
            this.ItemOffset = new Point(30,10);
            this.ColumnWidth = 180;
        }

        public string ColumnId { get; set; }

        public int ColumnWidth { get; set; }

        public Image ColumnImage { get; set; }

        public Point ItemOffset { get; set; }

        public List<MModuleDefine> BindModules { get; set; }

        public Image ArrowImage { get; set; }

        public Image SplitLineImage { get; set; }

        public Boolean AllowDrop { get; set; }

        public Int32 ColumnImageHeight { get; set; }
    }
}
