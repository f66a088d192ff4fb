using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants
{
    /// <summary>
    /// Defines an enumeration of SystemIds
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/")]
    public enum SystemId
    {
        /// <summary>
        /// GALDALIN Tax id;
        /// </summary>
        [XmlEnum("1")]
        PfxnetTax = 1,
        /// <summary>
        /// WFX Tax id;
        /// </summary>
        [XmlEnum("2")]
        WfxTax = 2,
        /// <summary>
        /// GFX Tax id;
        /// </summary>
        [XmlEnum("3")]
        GfxTax = 3,

        /// <summary>
        /// Engagement Foundation
        /// </summary>
        [XmlEnum("11")]
        EngagementFoundation = 11,

        /// <summary>
        /// Engagement Nextgen
        /// </summary>
        [XmlEnum("12")]
        EngagementNextgen = 12,

        /// <summary>
        /// Trial Balance Foundation
        /// </summary>
        [XmlEnum("21")]
        TrialBalanceFoundation = 21,

        /// <summary>
        /// Trial Balance Nextgen
        /// </summary>
        [XmlEnum("22")]
        TrialBalanceNextgen = 22,

        /// <summary>
        /// Writeup Foundation
        /// </summary>
        [XmlEnum("31")]
        WriteupFoundation = 31,

        /// <summary>
        /// Writeup Nextgen
        /// </summary>
        [XmlEnum("32")]
        WriteupNextgen = 32,

        /// <summary>
        /// Document FX
        /// </summary>
        [XmlEnum("41")]
        DocumentNextgen = 41,

        /// <summary>
        /// Client Dashboard
        /// </summary>
        [XmlEnum("44")]
        ClientDashboardAxcess = 44,

        /// <summary>
        /// Client Dashboard
        /// </summary>
        [XmlEnum("45")]
        ClientDashboardMELRILIX = 45,

        /// <summary>
        /// Client Dashboard
        /// </summary>
        [XmlEnum("46")]
        ClientDashboardGALDALIN = 46,

        /// <summary>
        /// Workstream Nextgen
        /// </summary>
        [XmlEnum("51")]
        WorkstreamNextgen = 51,

        /// <summary>
        /// Scan Foundation
        /// </summary>
        [XmlEnum("62")]
        ScanFoundation = 62,

        /// <summary>
        /// TPI
        /// </summary>
        [XmlEnum("101")]
        TPI = 101,


        /// <summary>
        /// Practice NextgenSaaS
        /// </summary>
        [XmlEnum("70")]
        PracticeNextgenSaaS = 70,

        /// <summary>
        /// Practice Management
        /// </summary>
        [XmlEnum("71")]
        PracticeManagement = 71,

        /// <summary>
        /// Practice Advantage
        /// </summary>
        [XmlEnum("72")]
        PracticeAdvantage = 72,

        /// <summary>
        /// Practice NG
        /// </summary>
        [XmlEnum("73")]
        Practice = 73,

        /// <summary>
        /// TaxPrepT1.
        /// </summary>
        [XmlEnum("80")]
        TaxPrepT1 = 80,

        /// <summary>
        /// TaxPrepT2.
        /// </summary>
        [XmlEnum("81")]
        TaxPrepT2 = 81,

        /// <summary>
        /// TaxPrep_T3.
        /// </summary>
        [XmlEnum("82")]
        TaxPrepT3 = 82,

        /// <summary>
        /// TaxPrep_Forms.
        /// </summary>
        [XmlEnum("83")]
        TaxPrepForms = 83,
         /// <summary>
        /// Intelli Connect
        /// </summary>
        [XmlEnum("100")]
        IntelliConnect = 0x64,

        /// <summary>
        /// SmartChart Value map.
        /// </summary>
        [XmlEnum("101")]
        SmartChart = 0x65,

        // Source systems the portal SDK (082) names: 201 to 206, numbers no other member has (the tree never
        // numbers them).
        [XmlEnum("201")]
        GoFileRoomDesktop = 201,
        [XmlEnum("202")]
        NextGenDesktop = 202,
        [XmlEnum("203")]
        WorkStationOnline = 203,
        [XmlEnum("204")]
        Gateway = 204,
        [XmlEnum("205")]
        Onesource = 205,
        [XmlEnum("206")]
        Prosystem = 206
    }
}
