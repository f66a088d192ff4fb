using System;
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common
{
    ///<summary>
    ///Global concept in Norton included in the UX for workstreams 
    ///Used in adapter to filter the return group set.
    ///</summary>  
    public class BusinessUnit
    {
        /// <summary>
        /// Plain class with no serialization attributes; it carries whatever the adapter fills in.
        /// </summary>
        public Guid BusinessUnitId { get; set; }

        public string BusinessUnitName { get; set; }

        #region Methods

        /// <summary>
        /// Throws NullReferenceException when BusinessUnitName is null, because ToString is called
        /// on the name itself.
        /// </summary>
        public override string ToString()
        {
            return " BusinessUnitId: " + this.BusinessUnitId.ToString() +
                "\n BusinessUnitName: " + this.BusinessUnitName.ToString();
        }

        #endregion
    }

    public class ErrorDC
    {
        /// <summary>
        /// Carries an error code and text on the batch link filter, kept apart from the ErrorInfo
        /// struct.
        /// </summary>
        public int ErrorCode { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Global concept in Norton included in the UX for workstreams
    /// Used in adapter to filter the return group set
    /// </summary>
    public class Office
    {
        public Guid OfficeId { get; set; }

        public string OfficeName { get; set; }

        public List<BusinessUnit> BusinessUnits { get; set; }

        #region Methods

        /// <summary>
        /// Throws when OfficeName or BusinessUnits is null. For a populated list it prints the List
        /// type name, not the business units it holds.
        /// </summary>
        public override string ToString()
        {
            return " OfficeId: " + this.OfficeId.ToString() +
                "\n OfficeName: " + this.OfficeName.ToString() +
                "\n BusinessUnits: " + this.BusinessUnits.ToString();
        }

        #endregion
    }

    /// <summary>
    /// The ID that is entered into the Foundation Tax Return's default ID tag for the Prepared By field for workstream ID sheets.
    /// </summary>
    public class Preparer
    {
        public string PreparerId { get; set; }

        public string PreparerName { get; set; }

        #region Methods

        /// <summary>
        /// Throws when PreparerId or PreparerName is null; both are strings with no default.
        /// </summary>
        public override string ToString()
        {
            return " PreparerId: " + this.PreparerId.ToString() +
                "\n PreparerName: " + this.PreparerName.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Same as Global ReturnGroup concept in Norton. It is stored or custom user-defined groups of returns that can be opened via project linking.
    /// </summary>
    public class ReturnGroup
    {
        public Guid ReturnGroupId { get; set; }

        public string ReturnGroupName { get; set; }

        #region Methods

        /// <summary>
        /// The Guid prints as Guid.Empty when it is unset, but a null ReturnGroupName throws.
        /// </summary>
        public override string ToString()
        {
            return " ReturnGroupId: " + this.ReturnGroupId.ToString() +
                "\n ReturnGroupName: " + this.ReturnGroupName.ToString();
        }
        #endregion
    }

    /// <summary>
    /// The ID that is entered into the Foundation Tax Return's default ID tag for the Signed By field for workstream ID sheets. 
    /// </summary> 
    public class Signer
    {
        public Guid SignerId { get; set; }

        public string SignerName { get; set; }

        public string SignerCode { get; set; }

        #region Methods

        /// <summary>
        /// A null SignerName or SignerCode throws here; SignerId cannot be null.
        /// </summary>
        public override string ToString()
        {
            return " SignerId: " + this.SignerId.ToString() +
                "\n SignerName: " + this.SignerName.ToString() +
                "\n SignerCode: " + this.SignerCode.ToString();
        }
        #endregion
    }  
}
