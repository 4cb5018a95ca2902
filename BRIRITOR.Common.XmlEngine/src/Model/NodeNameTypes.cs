/*
 * Two enums with explicit values: data property kinds from None 0 to Binary 4, and three node
 * naming modes with Default as 0.
 */
namespace BRIRITOR.Common.XmlEngine.Model
{
    using System;
    using System.Data.SqlTypes;

    internal enum DataPropertyType
    {
        Binary = 4,
        Date = 2,
        Int = 3,
        None = 0,
        String = 1
    }

    public enum NodeNameTypes
    {
        DataProperty = 2,
        Default = 0,
        NodeName = 1
    }
}
