using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Batch clientlink result information
    /// </summary>    
    public interface IBatchClientResult : IResult
    {
        /// <summary>
        /// Gets or sets the success status.
        /// </summary>
        /// <value>The success status.</value>
        Boolean IsSuccess {get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        /// <value>The error code.</value>
        String ErrorCode { get; set; }
        
        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>The error message.</value>
        String ErrorMessage { get; set;}
    }
}
