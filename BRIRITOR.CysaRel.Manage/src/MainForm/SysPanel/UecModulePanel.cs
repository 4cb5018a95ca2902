/*
 * A Windows Forms user control that shows one column of module buttons in a page container, with
 * images and offsets taken from an MColumnConfig. BindModuleList must run first: it stores the
 * config, builds the single-group page source (applying any per-user stored order when dragging is
 * allowed) and binds it through RefreshInterfaceLayout. The other public refresh methods then work
 * on that stored source. Clicking a button opens its business form. When dragging is allowed, a
 * drop writes each button's new index back into the per-user order records and saves them.
 */
namespace BRIRITOR.CysaRel.Manage.MainForm.SysPanel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using BRIRITOR.ClientUpdate.LocalDB;
    using BRIRITOR.Common;
    using BRIRITOR.Monitoring;
    using BRIRITOR.CysaRel.AuthInfo;
    using BRIRITOR.CysaRel.Forms;
    using BRIRITOR.UStyle;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.PageContainerEx;

    internal class UecModulePanel : UserControl
    {
        /// <summary>
        /// Built by BindModuleList; it always holds exactly one group, which is why later methods
        /// read GroupCollection[0].
        /// </summary>
        private MPageSource m_BizSource;
        private readonly BizDataManage m_BizDataManager;
        private readonly BLocalItemManage m_ModuleItemManager;
        /// <summary>
        /// Per-user order records for the current column, loaded only when dragging is allowed.
        /// Page items keep references to these entries in their Tag, so a drop edits them in place
        /// before the whole list is saved.
        /// </summary>
        private List<MModuleItem> m_LocalModules;
        /// <summary>
        /// Container width captured at bind time, used to centre the items when the control later
        /// resizes.
        /// </summary>
        private int m_NormalWidth;

        public UecModulePanel()
        {
            this.m_NormalWidth = 0;
            this.components = null;
            this.InitializeComponent();
            this.m_BizDataManager = new BizDataManage();
            this.m_ModuleItemManager = new BLocalItemManage();
        }

        public override object InitializeLifetimeService()
        {
            //为了永远生存,返回null
            return null;
        }

        /// <summary>
        /// 当前配置参数
        /// </summary>
        public MColumnConfig CurrentConfig { get; private set; }

        #region 通用方法
        /// <summary>
        /// 鼠标点击加载窗口
        /// </summary>
        private void t_upc_Biz_AfterClickPageItem(MPageItem sender)
        {
            try
            {
                // Any failure while opening the form is shown in a message box rather than leaving
                // the click handler.
                FrameRunConfig.OpenBizForm(sender.ItemName, sender.Title, sender.CmdText);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 鼠标拖放保存位置
        /// </summary>
        private void t_upc_Biz_AfterUpdatePageItem(MPageSource sender)
        {
            // With dragging disabled there are no order records to update, so nothing is saved.
            if (!this.CurrentConfig.AllowDrop) return;

            try
            {
                //业务模块只支持一个元素,所以取第一个就可以了
                if (sender.GroupCollection == null || sender.GroupCollection.Count == 0) return;

                this.Cursor = Cursors.WaitCursor;

                MPageGroup group = sender.GroupCollection[0];
                foreach (MPageItem myItem in group.Items)
                {
                    // Tag is null when no order record matched the module, and such items are
                    // skipped.
                    MModuleItem myModule = myItem.Tag as MModuleItem;
                    if (myModule == null) continue;
                    //保存新位置
                    myModule.SeqNo = myItem.Index;
                }
                // The full list is saved, including records created in OrderByLocalIndex for
                // modules that had none stored.
                this.m_ModuleItemManager.UpdateModuleItem(this.m_LocalModules);
                this.Cursor = Cursors.Default;
            }
            catch (Exception e)
            {
                UMessageBox.Exception(e);
            }
        }

        /// <summary>
        /// 创建一个组容器
        /// </summary>
        private MPageSource CreateBindGroupSource(MColumnConfig myConfig)
        {
            //数据源
            MPageSource source = new MPageSource("AlramReport", "")
            {
                IsGroup = false
            };

            //数据组
            MPageGroup group = new MPageGroup(myConfig.ColumnId, myConfig.ColumnId, myConfig.ColumnId);
            // Only this one group is added, so the source never holds more than one group.
            source.Add(group);

            //获取有序的模块集合
            List<MModuleDefine> myList = this.OrderByLocalIndex(myConfig.ColumnId, myConfig.BindModules);
            foreach (MModuleDefine myItem in myList)
            {
                MPageItem item = new MPageItem();
                item.ItemName = myItem.ModuleId;
                item.Title = myItem.ModuleName;
                // An empty or null hint falls back to the module name.
                item.Hint = !string.IsNullOrEmpty(myItem.Hint) ? myItem.Hint : myItem.ModuleName;
                item.Index = myItem.SeqNo;
                item.Image = StyleManage.GetImage(myItem.ModuleId, "OwnerResource");
                item.State = this.GetPageItemState(myItem.ModuleId);
                // m_LocalModules is only filled when dragging is allowed, so without it Tag can be
                // null or refer to a list from an earlier bind.
                item.Tag = this.m_LocalModules?.Find((MModuleItem mySub) =>
                {
                    return mySub.ModuleId == myItem.ModuleId;
                });
                group.Add(item);
            }
            return source;
        }

        /// <summary>
        /// 重新排序,应用本地排序
        /// </summary>
        private List<MModuleDefine> OrderByLocalIndex(string groupName, List<MModuleDefine> source)
        {
            // A null or empty list is returned unchanged.
            if (source == null || source.Count == 0) return source;
            if (!this.CurrentConfig.AllowDrop)
            {
                // Without dragging, the defined SeqNo alone decides the order.
                return source.OrderBy(myItem => myItem.SeqNo).ToList();
            }
            // Stored order records for this column and user; when none exist, a fresh set numbered
            // by position in BindModules is used instead.
            this.m_LocalModules = this.m_ModuleItemManager.GetModuleItem(groupName);
            if (this.m_LocalModules == null || this.m_LocalModules.Count == 0)
                this.m_LocalModules = this.CreateLocalItemCache();
            foreach (MModuleDefine myModule in source)
            {
                MModuleItem myLocal = this.m_LocalModules.Find((MModuleItem mySub) =>
                {
                    return mySub.ModuleId == myModule.ModuleId;
                });
                if (myLocal == null)
                {
                    // A module with no stored record gets SeqNo 0, so it sorts with the first
                    // items. For example, with source [A, B, D], stored A=1 and B=0, and D new,
                    // the stable sort gives B, D, A.
                    myLocal = new MModuleItem(true)
                    {
                        ItemId = LocalCodeManage.CreateUUID(),
                        GroupId = this.CurrentConfig.ColumnId,
                        ModuleId = myModule.ModuleId,
                        UserId = UserPersonalize.UserInfo.UserId,
                        SeqNo = 0
                    };
                    this.m_LocalModules.Add(myLocal);
                }
                // Overwrites the SeqNo on the config's own module objects, and
                // CreateBindGroupSource then copies it into the item Index.
                myModule.SeqNo = myLocal.SeqNo;
            }
            return source.OrderBy(myItem => myItem.SeqNo).ToList();
        }

        /// <summary>
        /// 构建模块的缓存数据
        /// </summary>
        private List<MModuleItem> CreateLocalItemCache()
        {
            List<MModuleItem> myResult = new List<MModuleItem>();
            // When BindModules is null, the lifted comparison is false and an empty list results.
            for (int i = 0; i < this.CurrentConfig.BindModules?.Count; i++)
            {
                MModuleItem myItem = new MModuleItem(true);
                myItem.ItemId = LocalCodeManage.CreateUUID();
                myItem.GroupId = this.CurrentConfig.ColumnId;
                myItem.ModuleId = this.CurrentConfig.BindModules[i].ModuleId;
                myItem.UserId = UserPersonalize.UserInfo.UserId;
                // The initial order is simply the position in BindModules: 0, 1, 2 and so on.
                myItem.SeqNo = i;
                myResult.Add(myItem);
            }
            return myResult;
        }

        /// <summary>
        /// 获取记录状态信息
        /// </summary>
        private PageItemState GetPageItemState(string moduleId)
        {
            // Modules the current user does not have, or that BizDataManage reports as not
            // enabled, are shown as Forbidden.
            PageItemState myState = PageItemState.Forbidden;

            MModuleDefine myModule = UserPersonalize.UserInfo.GetModule(moduleId);
            if (myModule == null) return myState;

            //是否加载完毕
            myState = this.m_BizDataManager.IsModuleEnable(moduleId) ?
                PageItemState.Normal : PageItemState.Forbidden;
            return myState;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 绑定模块 
        /// </summary>
        public void BindModuleList(MColumnConfig myConfig)
        {
            // A null config is rejected before any state is changed.
            if (myConfig == null) throw new CysaRelException(
                ExceptionType.System, "请初始化需要绑定的模块");

            //缓存当前的配置数据
            this.CurrentConfig = myConfig;

            //是否允许拖拽
            this.t_upc_Biz.AllowDrop = this.CurrentConfig.AllowDrop;

            //应用配置参数
            this.t_lbl_First.Image = this.CurrentConfig.ColumnImage;
            this.t_lbl_Arrow.Image = this.CurrentConfig.ArrowImage;
            this.t_lbl_Line.Image = this.CurrentConfig.SplitLineImage;
            this.t_lbl_First.Height = this.CurrentConfig.ColumnImageHeight;
            // The top spacer is 24 pixels shorter than the column image, for example 194 gives
            // 170.
            this.t_lbl_Top.Height = this.CurrentConfig.ColumnImageHeight - 24;

            //只记录正常宽度
            this.m_NormalWidth = this.t_upc_Biz.Width;

            //创建模块组,绑定模块列表
            this.m_BizSource = CreateBindGroupSource(this.CurrentConfig);

            //更新接口信息
            this.RefreshInterfaceLayout();
        }

        /// <summary>
        /// 更新图片资源
        /// </summary>
        public void RefreshPanelImage(MColumnConfig myConfig)
        {
            //应用配置参数
            this.t_lbl_First.Image = myConfig.ColumnImage;
            this.t_lbl_Arrow.Image = myConfig.ArrowImage;
            this.t_lbl_Line.Image = myConfig.SplitLineImage;
            // Depends on m_BizSource, so BindModuleList must have been called first.
            MPageGroup myGroup = this.m_BizSource.GroupCollection[0];
            foreach (MPageItem myItem in myGroup.Items)
                myItem.Image = StyleManage.GetImage(myItem.ItemName, "OwnerResource");
        }

        /// <summary>
        /// 重新获取模块的状态
        /// </summary>
        public void RefreshModuleState()
        {
            //业务模块只支持一个元素,所以取第一个就可以了
            MPageGroup group = this.m_BizSource.GroupCollection[0];
            // Recomputes each button's state from the item name, which holds the module id.
            foreach (MPageItem myItem in group.Items)
            {
                myItem.State = this.GetPageItemState(myItem.ItemName);
            }
        }

        /// <summary>
        /// 设置接口是否有效
        /// </summary>
        public void SetInterfaceState(bool isLock)
        {
            // Passing true disables the whole button container.
            this.t_upc_Biz.Enabled = !isLock;
        }

        /// <summary>
        /// 刷新布局信息
        /// </summary>
        public void RefreshInterfaceLayout()
        {
            this.SuspendLayout();
            // Shifts items by half of the width gained since binding, for example 160 to 200 gives
            // 20 pixels. A narrower control gives a negative shift.
            int myWidth = (this.t_upc_Biz.Width - this.m_NormalWidth) / 2;
            this.t_upc_Biz.ItemOffset = new Point(this.CurrentConfig.ItemOffset.X + myWidth, this.CurrentConfig.ItemOffset.Y);
            // One row per 30 pixels, using integer division; 230 gives 7, matching the designer
            // value.
            this.t_upc_Biz.RowCount = this.t_upc_Biz.Height / 30;
            // Rebinding applies the new offset and row count to the current source.
            this.t_upc_Biz.BindSource(this.m_BizSource);
            this.ResumeLayout();
        }
        #endregion

        #region 窗体生成代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The managers created in the
            // constructor are not released.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_Arrow = new ULabel(this.components);
            this.t_lbl_Line = new ULabel(this.components);
            this.t_upc_Biz = new UPageContainer();
            this.t_gbList = new UGroupBox(this.components);
            this.t_lbl_First = new ULabel(this.components);
            this.uPanel1 = new UPanel(this.components);
            this.t_lbl_Top = new ULabel(this.components);
            this.uPanel2 = new UPanel(this.components);
            this.t_upc_Biz.SuspendLayout();
            this.uPanel1.SuspendLayout();
            this.uPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_lbl_Arrow
            // 
            this.t_lbl_Arrow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.t_lbl_Arrow.BackColor = Color.Transparent;
            this.t_lbl_Arrow.Location = new Point(1, 48);
            this.t_lbl_Arrow.Name = "t_lbl_Arrow";
            this.t_lbl_Arrow.Size = new Size(24, 26);
            this.t_lbl_Arrow.TabIndex = 18;
            // 
            // t_lbl_Line
            // 
            this.t_lbl_Line.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.t_lbl_Line.BackColor = Color.Transparent;
            this.t_lbl_Line.Location = new Point(14, 120);
            this.t_lbl_Line.Name = "t_lbl_Line";
            this.t_lbl_Line.Size = new Size(1, 230);
            this.t_lbl_Line.TabIndex = 19;
            // 
            // t_upc_Biz
            // 
            this.t_upc_Biz.AllowDrop = false;
            this.t_upc_Biz.AllowGroup = false;
            this.t_upc_Biz.BackColor = Color.Transparent;
            this.t_upc_Biz.CaptionTextFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.t_upc_Biz.ColumnCount = 1;
            this.t_upc_Biz.Controls.Add(this.t_gbList);
            this.t_upc_Biz.Dock = DockStyle.Fill;
            this.t_upc_Biz.DrawType = UGroupBoxDrawTypes.None;
            this.t_upc_Biz.ItemOffset = new Point(0, 0);
            this.t_upc_Biz.ItemTextFont = new Font("微软雅黑", 9F);
            this.t_upc_Biz.Location = new Point(0, 120);
            this.t_upc_Biz.Name = "t_upc_Biz";
            this.t_upc_Biz.PageButtonOffset = new Point(-40, 12);
            this.t_upc_Biz.PageButtonStyle = PageButtonStyles.Button;
            this.t_upc_Biz.PageItemType = PageItemTypes.Button;
            this.t_upc_Biz.RowCount = 7;
            this.t_upc_Biz.ShowAddButton = false;
            this.t_upc_Biz.Size = new Size(160, 230);
            this.t_upc_Biz.SizeMode = PictureBoxSizeMode.Normal;
            this.t_upc_Biz.TabIndex = 17;
            this.t_upc_Biz.TitleTextAlign = TextAligns.Middle;
            this.t_upc_Biz.AfterClickPageItem += new PageItemClickEventHandle(this.t_upc_Biz_AfterClickPageItem);
            this.t_upc_Biz.AfterUpdatePageItem += new PageSaveEventHandle(this.t_upc_Biz_AfterUpdatePageItem);
            // 
            // t_gbList
            // 
            this.t_gbList.CaptionTextFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.t_gbList.Dock = DockStyle.Fill;
            this.t_gbList.DrawType = UGroupBoxDrawTypes.None;
            this.t_gbList.Location = new Point(0, 0);
            this.t_gbList.Name = "t_gbList";
            this.t_gbList.Padding = new Padding(3, 10, 3, 3);
            this.t_gbList.Size = new Size(160, 230);
            this.t_gbList.TabIndex = 0;
            this.t_gbList.TabStop = false;
            // 
            // t_lbl_First
            // 
            this.t_lbl_First.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.t_lbl_First.BackColor = Color.Transparent;
            this.t_lbl_First.ImageAlign = ContentAlignment.TopCenter;
            this.t_lbl_First.Location = new Point(0, 0);
            this.t_lbl_First.Name = "t_lbl_First";
            this.t_lbl_First.Size = new Size(160, 194);
            this.t_lbl_First.TabIndex = 16;
            // 
            // uPanel1
            // 
            this.uPanel1.Controls.Add(this.t_lbl_First);
            this.uPanel1.Controls.Add(this.t_upc_Biz);
            this.uPanel1.Controls.Add(this.t_lbl_Top);
            this.uPanel1.Dock = DockStyle.Fill;
            this.uPanel1.Location = new Point(0, 0);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new Size(160, 350);
            this.uPanel1.TabIndex = 20;
            // 
            // t_lbl_Top
            // 
            this.t_lbl_Top.BackColor = Color.Transparent;
            this.t_lbl_Top.Dock = DockStyle.Top;
            this.t_lbl_Top.Location = new Point(0, 0);
            this.t_lbl_Top.Name = "t_lbl_Top";
            this.t_lbl_Top.Size = new Size(160, 120);
            this.t_lbl_Top.TabIndex = 18;
            // 
            // uPanel2
            // 
            this.uPanel2.Controls.Add(this.t_lbl_Line);
            this.uPanel2.Controls.Add(this.t_lbl_Arrow);
            this.uPanel2.Dock = DockStyle.Right;
            this.uPanel2.Location = new Point(160, 0);
            this.uPanel2.Name = "uPanel2";
            this.uPanel2.Size = new Size(28, 350);
            this.uPanel2.TabIndex = 21;
            // 
            // UecModulePanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.uPanel1);
            this.Controls.Add(this.uPanel2);
            this.DoubleBuffered = true;
            this.Name = "UecModulePanel";
            this.Size = new Size(188, 350);
            this.t_upc_Biz.ResumeLayout(false);
            this.uPanel1.ResumeLayout(false);
            this.uPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Owns the designer-created labels and panels that take it in their constructors.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ULabel t_lbl_First;
        private UPageContainer t_upc_Biz;
        private UGroupBox t_gbList;
        private ULabel t_lbl_Arrow;
        private ULabel t_lbl_Line;
        private UPanel uPanel1;
        private UPanel uPanel2;
        private ULabel t_lbl_Top;
        #endregion
    }
}
