/*
 * An abstract link from a cell to one column of a trial balance: it holds the trial balance name,
 * a column mapping id, a grouping id and an optional fund link. The trial balance is resolved
 * lazily through the binder and the column by id, and both are cached until the name or id
 * changes. The same state is rendered as a TBLink(...) formula text, evaluated through
 * TbLinkEvaluator, and written to or read from XML.
 */
using System;
using System.Linq;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using MyFormulaParser;
using Galdalin.TrialBalance.BL.Enums;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    [Log(AttributeExclude = true)]
    public abstract class TBLink : ITBLink
    {
        private readonly IBinderEntity _binder;
        private string _trialBalanceName = string.Empty;
        private ITrialBalanceEntity _trialBalance;
        /// <summary>
        /// The default -1 selects the ACCOUNT pseudo-column in the switches below.
        /// </summary>
        private int _balanceTypePeriodMappingIntId = -1;
        private IColumnEntity _column;
        private int _groupingListIntId;
        private IFundLink _fundLink;

        public abstract TBLinkType LinkType { get; }
        public abstract string Target { get; set; }
        public string Formula => GenerateFormula();
        public object Value => Evaluate();

        public IBinderEntity Binder => _binder;

        public string TrialBalanceName
        {
            get { return _trialBalanceName; }
            set
            {
                // Both caches are cleared so the next read resolves against the new name.
                _column = null;
                _trialBalance = null;
                _trialBalanceName = value;
            }
        }

        public ITrialBalanceEntity TrialBalance
        {
            // A null result is not remembered, so the binder is asked again on every read until it
            // returns a trial balance.
            get { return _trialBalance ?? (_trialBalance = Binder.GetTrialBalance(TrialBalanceName)); }
            set
            {
                // Assigning null keeps the old name, so a later read reloads the trial balance by
                // that name.
                if (value != null)
                    _trialBalanceName = value.Name;
                _column = null;
                _trialBalance = value;
            }
        }

        public int BalanceTypePeriodMappingIntID
        {
            get { return _balanceTypePeriodMappingIntId; }
            set
            {
                _column = null;
                _balanceTypePeriodMappingIntId = value;
            }
        }

        public IColumnEntity Column
        {
            get
            {
                // Null when there is no trial balance, no columns, or no column whose Id equals
                // the mapping id.
                return _column ?? (_column = TrialBalance?.Columns?.FirstOrDefault(c => c.Id == BalanceTypePeriodMappingIntID));
            }
        }

        public string BalanceTypePeriodMappingAbbreviation
        {
            get
            {
                // -2 and -1 are fixed pseudo-columns; any other id uses the cached column's
                // abbreviation, or an empty string if none matches.
                switch (BalanceTypePeriodMappingIntID)
                {
                    case -2:
                        return "DESCRIPTION";
                    case -1:
                        return "ACCOUNT";
                    default:
                        return Column != null ? Column.Abbreviation : string.Empty;
                }
            }
        }

        public BalanceTypeCategory ColumnType
        {
            get
            {
                switch (BalanceTypePeriodMappingIntID)
                {
                    case -2:
                        return BalanceTypeCategory.Description;
                    case -1:
                        return BalanceTypeCategory.Index;
                    default:
                        // An id with no matching column is treated as a Balance column.
                        return Column?.BalanceType.Category ?? BalanceTypeCategory.Balance;
                }
            }
        }

        public int GroupingListIntID
        {
            get { return _groupingListIntId; }
            set { _groupingListIntId = value; }
        }

        public IFundLink FundLink
        {
            get { return _fundLink; }
            set { _fundLink = value; }
        }

        protected TBLink(IBinderEntity binder)
        {
            if (binder == null)
                throw new ArgumentNullException(nameof(binder));

            _binder = binder;
        }

        protected TBLink(ITBLink copy)
            : this(copy, copy.Binder)
        {
        }

        /// <summary>
        /// The name setter runs before the direct cache assignment, so the copy's resolved trial
        /// balance survives; Target is a virtual call made from the constructor.
        /// </summary>
        protected TBLink(ITBLink copy, IBinderEntity binder)
            : this(binder)
        {
            TrialBalanceName = copy.TrialBalanceName;
            FundLink = copy.FundLink;
            BalanceTypePeriodMappingIntID = copy.BalanceTypePeriodMappingIntID;
            Target = copy.Target;
            GroupingListIntID = copy.GroupingListIntID;
            // Reading copy.TrialBalance may make the source link resolve its own trial balance
            // through its binder.
            _trialBalance = copy.TrialBalance;
        }

        private object Evaluate()
        {
            try
            {
                using (Context.Instance)
                {
                    var eval = new TbLinkEvaluator();
                    return eval.Evaluate(this);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Any failure is traced and reported as the "#VALUE!" string instead of
                // propagating.
                return "#VALUE!";
            }
        }

        private string GenerateFormula()
        {
            // With name "TB1", no fund link, id 5 mapped to a column abbreviated "CY", Target
            // "1000" and grouping 2, this gives TBLink("TB1","CY[5]","1000","2","<link type
            // number>").
            return string.Format("TBLink(\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\")"
                , GenerateFormula_TrialBalance_Fund()
                , GenerateFormula_Period_Balance()
                , Target
                , GroupingListIntID
                , (int)LinkType
                );
        }

        private string GenerateFormula_TrialBalance_Fund()
        {
            // With an FD fund link targeting "X" this yields "TB1.FD[X]", the form
            // FundLinkFactory.TryParse splits back apart.
            if (FundLink == null)
                return TrialBalanceName;
            else
                return string.Format("{0}.{1}[{2}]"
                    , TrialBalanceName
                    , FundLink.FundLinkType.ToString("F")
                    , FundLink.Target
                    );
        }

        private string GenerateFormula_Period_Balance()
        {
            switch (BalanceTypePeriodMappingIntID)
            {
                case -1: return "ACCOUNT[ACCOUNT]";
                case -2: return "DESCRIPTION[DESCRIPTION]";
                // -3 has its own formula text here, but the abbreviation and column type
                // properties treat it as an ordinary column id.
                case -3: return "UQ[UQ]";
                default:
                    return string.Format("{0}[{1}]"
                        , BalanceTypePeriodMappingAbbreviation
                        , BalanceTypePeriodMappingIntID
                        );
            }
        }

        public XmlElement ToXml()
        {
            var o_tblinkEl = new XmlDocument();
            o_tblinkEl.LoadXml("<TBLink/>");
            o_tblinkEl.DocumentElement.SetAttribute("LinkType", LinkType.ToString("F"));
            o_tblinkEl.DocumentElement.SetAttribute("TrialBalanceName", TrialBalanceName);
            o_tblinkEl.DocumentElement.SetAttribute("GroupingListIntID", GroupingListIntID.ToString());
            o_tblinkEl.DocumentElement.SetAttribute("BalanceTypePeriodMappingIntID", BalanceTypePeriodMappingIntID.ToString());
            o_tblinkEl.DocumentElement.SetAttribute("Target", Target);

            // The fund link is nested as the first child, which is where ReadXml looks for it.
            if (FundLink != null)
                o_tblinkEl.DocumentElement.AppendChild(o_tblinkEl.ImportNode(FundLink.ToXml(), true));

            return o_tblinkEl.DocumentElement;
        }

        public void ReadXml(XmlElement element)
        {
            // LinkType is not read back, so the caller must create the right subclass before
            // calling this.
            TrialBalanceName = element.GetAttribute("TrialBalanceName");
            // int.Parse throws if either id attribute is missing, because GetAttribute then
            // returns an empty string.
            GroupingListIntID = int.Parse(element.GetAttribute("GroupingListIntID"));
            BalanceTypePeriodMappingIntID = int.Parse(element.GetAttribute("BalanceTypePeriodMappingIntID"));
            Target = element.GetAttribute("Target");

            // Without a child element, any fund link already on this object is left as it was.
            if (element.ChildNodes.Count != 0)
                FundLink = FundLinkFactory.CreateFundLink((XmlElement)element.ChildNodes[0]);
        }
    }
}
