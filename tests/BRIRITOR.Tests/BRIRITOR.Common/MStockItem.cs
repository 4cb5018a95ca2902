/*
 * MStockItem is an entity mapped by DBTable and DBField attributes onto T_Stock_Item, with Item_Id
 * as primary key; StockTable holds the create statements for that table. The entity creates its
 * ModelManage lazily on first access and binds it to itself, and the constructor taking true also
 * calls SetAdd on it.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.Tests.P014
{
    /// <summary>
    /// A test entity mapped by attributes, built the way the parts build theirs (MObjectAbstract).
    /// </summary>
    [DBTable("T_Stock_Item")]
    public class MStockItem : IModelOperate
    {
        /// <summary>
        /// Null until ModelInstance is first read.
        /// </summary>
        private ModelManage m_ModelInstance;

        public MStockItem() { }

        public MStockItem(bool isSetAdd)
        {
            // Goes through the property, so SetAdd is called on a manager already bound to this
            // object.
            if (isSetAdd) ModelInstance.SetAdd();
        }

        public ModelManage ModelInstance
        {
            get
            {
                // Lazy creation also serves instances built by the parameterless constructor.
                if (m_ModelInstance == null)
                {
                    m_ModelInstance = new ModelManage();
                    m_ModelInstance.SetObject(this);
                }
                return m_ModelInstance;
            }
        }

        [DBField("Item_Id", DBFieldUsages.PrimaryKey)]
        public string ItemId { get; set; }

        [DBField("Item_Name")]
        public string ItemName { get; set; }

        [DBField("Qty")]
        public int Qty { get; set; }

        [DBField("Price")]
        public decimal Price { get; set; }

        [DBField("Create_Time")]
        public DateTime CreateTime { get; set; }

        [DBField("Is_Active")]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// The DDL of the test table for each engine.
    /// </summary>
    internal static class StockTable
    {
        /// <summary>
        /// Column names match the DBField names above; the MySQL statement is the same text.
        /// </summary>
        public const string SQLITE = "create table T_Stock_Item (Item_Id varchar(36) primary key, Item_Name varchar(50), Qty int, Price decimal(10,2), Create_Time datetime, Is_Active boolean)";
        public const string MYSQL = "create table T_Stock_Item (Item_Id varchar(36) primary key, Item_Name varchar(50), Qty int, Price decimal(10,2), Create_Time datetime, Is_Active boolean)";
    }
}
