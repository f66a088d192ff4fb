namespace Galdalin.TrialBalance.BL.Requests
{
    using System;
    using Galdalin.TrialBalance.Infrastructure;

    /// <summary>
    /// Represents a request to Update an existing grouping list
    /// <para></para>
    /// (Grouping/Classification List)
    /// </summary>
    public class GroupingListUpdateRequest
    {
        /// <summary>
        /// Every field keeps its type default until set, so a request built with the empty
        /// constructor has null strings and zero numbers.
        /// </summary>
        private BinderGuid m_BinderGuid;
        private AlternateWorkpaperGuid m_TrialBalanceDocId;
        /// <summary>
        /// A long, while Id below is an int; the two identifiers are separate values, and nothing
        /// here keeps them consistent.
        /// </summary>
        private long m_TrialBalanceId;
        private int m_Id;
        /// <summary>
        /// Plain short rather than an enum, so any number up to short.MaxValue is accepted, not
        /// just the listed vendor types.
        /// </summary>
        private short m_VendorTypeId;
        private string m_Name;
        private short m_TaxEntityId;
        /// <summary>
        /// A short holds four-digit years, since its maximum is 32767, but nothing here stops zero
        /// or a negative year.
        /// </summary>
        private short m_CreationYear;
        /// <summary>
        /// Kept as a string rather than a bool, so values other than "Y" and "N", including null,
        /// are not rejected here.
        /// </summary>
        private string m_SelectedGroupingListFlag;
        private int m_Sequence;
        /// <summary>
        /// A short with no limit on its range; values other than 9 and 1 can still be assigned.
        /// </summary>
        private short m_M3Status;

        /// <summary>
        /// Constructor
        /// </summary>
        public GroupingListUpdateRequest()
        { }

        /// <summary>
        /// Reference to the Binder
        /// </summary>
        public BinderGuid BinderGuid { get => m_BinderGuid; set => m_BinderGuid = value; }

        /// <summary>
        /// Reference to the Grouping/Classification List
        /// </summary>
        public AlternateWorkpaperGuid TrialBalanceDocId { get => m_TrialBalanceDocId; set => m_TrialBalanceDocId = value; }

        /// <summary>
        /// Internal identifier of the Grouping/Classification List
        /// </summary>
        public long TrialBalanceId { get => m_TrialBalanceId; set => m_TrialBalanceId = value; }

        /// <summary>
        /// Internal identifier of the Grouping List
        /// also known as the Grouping/Classification List ID
        /// </summary>
        public int Id { get => m_Id; set => m_Id = value; }

        /// <summary>
        /// Internal identifier of the vendor type that was used
        /// when the Grouping/Classification List was created
        /// <para></para>
        /// (i.e. GALDALIN = 1, M3 = 2)
        /// </summary>
        public short VendorTypeId { get => m_VendorTypeId; set => m_VendorTypeId = value; }

        /// <summary>
        /// Descriptive name of the Grouping/Classification List
        /// </summary>
        public string Name { get => m_Name; set => m_Name = value; }

        /// <summary>
        /// Internal identifier of the Tax Entity Type that was 
        /// used when the Grouping/Clasification List was created
        /// </summary>
        public short TaxEntityId { get => m_TaxEntityId; set => m_TaxEntityId = value; }

        /// <summary>
        /// The year (YYYY) that the Grouping/Classification List was created on
        /// </summary>
        public short CreationYear { get => m_CreationYear; set => m_CreationYear = value; }

        /// <summary>
        /// Flag that indicates whether the Grouping/Classification List is
        /// selected for display
        /// <para></para>
        /// "Y", "N"
        /// </summary>
        public string SelectedGroupingListFlag { get => m_SelectedGroupingListFlag; set => m_SelectedGroupingListFlag = value; }

        /// <summary>
        /// Position in which Grouping/Classification Lists are displayed
        /// </summary>
        public int Sequence { get => m_Sequence; set => m_Sequence = value; }

        /// <summary>
        /// M3 Status (9 = Closed, 1 = Open)
        /// </summary>
        public short M3Status { get => m_M3Status; set => m_M3Status = value; }
    }
}
