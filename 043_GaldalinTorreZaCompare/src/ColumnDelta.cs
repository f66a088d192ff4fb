/*
 * Extends the base delta with a column type, which starts as Undefined until a reader assigns a
 * parsed value.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Compare
{
    public class ColumnDelta : BaseDelta
    {
        public ColumnDelta(IObjectCreator objObjectCreator)
            :base(objObjectCreator)
        {
            Type = ColumnType.Undefined;
        }
        public ColumnType Type { get; set; }
    }
}
