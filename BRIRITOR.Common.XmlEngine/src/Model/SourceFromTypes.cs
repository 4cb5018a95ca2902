/*
 * Numbers four source kinds, Condition, Dictionary, Object and DataSet, with values 0 to 3.
 */
namespace BRIRITOR.Common.XmlEngine.Model
{
    using System;
    using System.Collections.Generic;

    internal enum SourceFromTypes
    {
        Condition = 0,
        DataSet = 3,
        Dictionary = 1,
        Object = 2
    }
}
