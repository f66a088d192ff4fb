/*
 * Extends the batch result with what was read from a file: the column schema as a list and the
 * rows as a DataTable; both stay null until set.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using System.Data;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi.BatchClientLink
{
    public class ReadFileResult : BatchClientResult, IReadFileResult
    {
        public List<IColumn> Schema
        {
            get;
            set;
        }

        public DataTable Data { get; set; }
    }

}
