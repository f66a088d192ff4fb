using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;

// Disabling Documentation warnings
#pragma warning disable 1591

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Link request that carries binder details; every binder field is nullable, so each one may be
    /// left unset.
    /// </summary>
    public interface ILinkProjectEngInDC : ILinkProjectInDC, IWorkstreamBase
    {
        /// <summary>
        /// Gets or sets the BinderID
        /// </summary>
        Guid? BinderID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the BinderName.
        /// </summary>
        string BinderName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the PeriodEnd.
        /// </summary>
        DateTime? PeriodEnd
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the BinderFrequency.
        /// </summary>
        int? BinderFrequency
        {
            get;
            set;
        }

     }

#pragma warning restore 
}
