/*
 * Test models for a three-level relation: a customer holds orders and each order holds detail
 * lines, each class mapped to its table by attributes. MOrder and MOrderLine implement
 * IModelOperate with a ModelManage built on demand and bound to the object, while MCustomer gets
 * that from MObjectAbstract. The SQLITE constants hold the create statements for the tables.
 */
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.Tests.P014
{
    /// <summary>
    /// A bill with detail lines, related the way the parts relate theirs ([DBRelation] on a list).
    /// </summary>
    [DBTable("T_Order")]
    public class MOrder : IModelOperate
    {
        private ModelManage m_ModelInstance;

        public MOrder() { }

        /// <summary>
        /// Passing true marks the new object as to be added; going through ModelInstance creates
        /// and binds the manager first.
        /// </summary>
        public MOrder(bool isSetAdd)
        {
            if (isSetAdd) ModelInstance.SetAdd();
        }

        public ModelManage ModelInstance
        {
            get
            {
                // Built on first access and bound to this object, so every later call works on the
                // same manager.
                if (m_ModelInstance == null)
                {
                    m_ModelInstance = new ModelManage();
                    m_ModelInstance.SetObject(this);
                }
                return m_ModelInstance;
            }
        }

        [DBField("Order_Id", DBFieldUsages.PrimaryKey)]
        public string OrderId { get; set; }

        [DBField("Title")]
        public string Title { get; set; }

        [DBRelation(true, true)]
        public List<MOrderLine> Lines { get; set; }

        /// <summary>
        /// Two statements, joined by the semicolon that ends the first; the line table's Order_Id
        /// column matches the order's key column.
        /// </summary>
        public const string SQLITE = "create table T_Order (Order_Id varchar(36) primary key, Title varchar(50));"
            + "create table T_Order_Line (Line_Id varchar(36) primary key, Order_Id varchar(36), Qty int)";
    }

    [DBTable("T_Order_Line")]
    public class MOrderLine : IModelOperate
    {
        private ModelManage m_ModelInstance;

        public MOrderLine() { }

        public MOrderLine(bool isSetAdd)
        {
            if (isSetAdd) ModelInstance.SetAdd();
        }

        public ModelManage ModelInstance
        {
            get
            {
                if (m_ModelInstance == null)
                {
                    m_ModelInstance = new ModelManage();
                    m_ModelInstance.SetObject(this);
                }
                return m_ModelInstance;
            }
        }

        [DBField("Line_Id", DBFieldUsages.PrimaryKey)]
        public string LineId { get; set; }

        /// <summary>
        /// RelationKey column holding the parent order's Order_Id, the value that ties a line to
        /// its MOrder.
        /// </summary>
        [DBField("Order_Id", DBFieldUsages.RelationKey)]
        public string OrderId { get; set; }

        [DBField("Qty")]
        public int Qty { get; set; }
    }

    /// <summary>
    /// A customer holding its bills, one more level above the bill's detail lines; built on the parts' own base model.
    /// </summary>
    [DBTable("T_Customer")]
    public class MCustomer : BRIRITOR.CysaRel.MObjectAbstract
    {
        public MCustomer() { }

        /// <summary>
        /// The base class handles the add flag, which the IModelOperate classes above handle
        /// themselves.
        /// </summary>
        public MCustomer(bool isSetAdd) : base(isSetAdd) { }

        [DBField("Customer_Id", DBFieldUsages.PrimaryKey)]
        public string CustomerId { get; set; }

        [DBRelation(false, true)]
        public List<MOrder> Orders { get; set; }

        public const string SQLITE = "create table T_Customer (Customer_Id varchar(36) primary key)";
    }
}
