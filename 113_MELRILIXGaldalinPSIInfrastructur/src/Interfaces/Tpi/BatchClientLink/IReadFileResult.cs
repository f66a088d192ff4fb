using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Reads the excel or CSV file and updates the result. This is done instead of using the ITpiDataReader interface to readthe file because the Initialize method needs to be passed 
    /// file path for Tax&Practice while the IDataReader interface does not support that. 
    /// </summary>    
    public interface IReadFileResult : IBatchClientResult, IResult
    {
        /// <summary>
        /// Gets or sets the Columns from the File.(Excel or CSV)
        /// </summary>        
        List<IColumn> Schema
        {
            // Column list read from the file header.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the file Data.
        /// </summary>
        /// <value>The Data.</value>
        DataTable Data
        {
            // Row data from the file, kept next to the schema.
            get;
            set;
        }
    }
}
