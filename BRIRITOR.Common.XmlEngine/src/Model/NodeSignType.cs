/*
 * Numbers the node kinds from Root 0 through XTable 5.
 */
namespace BRIRITOR.Common.XmlEngine.Model
{
    using System;

    internal enum NodeSignType
    {
        Container = 1,
        Field = 3,
        Object = 4,
        Root = 0,
        Table = 2,
        XTable = 5
    }
}
