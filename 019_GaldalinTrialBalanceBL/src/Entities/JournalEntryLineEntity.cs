using System;
using System.Linq;
using System.Xml.Linq;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Diagnostics;

namespace Galdalin.TrialBalance.BL.Entities
{
    /// <summary>
    /// encapsulate a journal entry line
    /// </summary>
     public class JournalEntryLineEntity : IJournalEntryLineEntity 
    {
        /// <summary>
        /// Row data the entity wraps; every amount, id and date below is read straight from it
        /// without copying.
        /// </summary>
        private readonly JournalEntryDetailDataModel _dataModel;
        private readonly IJournalEntryEntity _journalEntry;
        /// <summary>
        /// Holds the account lookup result so the scan over the trial balance accounts happens on
        /// first access rather than at construction.
        /// </summary>
        private readonly LazyProperty<IAccountEntity> _account;
        private string _link;

        /// <summary>
        /// create a new instance of a journal entry detail we attach to parent instance
        /// </summary>
        /// <param name="journalEntry"></param>
        /// <param name="dataModel"></param>
         public JournalEntryLineEntity(IJournalEntryEntity journalEntry, JournalEntryDetailDataModel dataModel)
         {
             // The account holder is created empty here; its first Get call fills it.
             _account = new LazyProperty<IAccountEntity>();
             _dataModel = dataModel;
             _journalEntry = journalEntry;
         }

        /// <summary>
        /// get parent entry
        /// </summary>
         public IJournalEntryEntity JournalEntry => _journalEntry;

         
         /// <summary>
         /// Integer key of the detail row, distinct from the parent entry's guid.
         /// </summary>
         public int JournalEntryLineId => _dataModel.JournalEntryDetailIntId;

         
         public Guid JournalEntryGuid => _dataModel.JournalEntryGuid;

        /// <summary>
        /// Account
        /// </summary>
         public IAccountEntity Account =>  _account.Get(()=>_journalEntry.TrialBalance.Accounts.FirstOrDefault(a=>a.AccountIntId == _dataModel.AccountIntId), null);

        /// <summary>
        /// debit amount
        /// </summary>
         public decimal Debit => _dataModel.Debit;

        /// <summary>
        /// credit amount
        /// </summary>
         public decimal Credit => _dataModel.Credit;

        /// <summary>
        /// Entry Type
        /// </summary>
         public short M3Type => _dataModel.M3Type;

        /// <summary>
        /// Link that represents the source of the entry line
        /// </summary>
         public string Link
        {
            // The parsed link is cached in _link, so the stored text is read and parsed at most
            // once per instance.
            get
            {
                // A null check is the cache test; string.Empty is a valid cached result and is not
                // reparsed.
                if (_link == null)
                {
                    // Text starting with "<" is treated as XML; anything else is a plain link. A
                    // null stored link throws here rather than returning empty.
                    if (_dataModel.JournalEntryLink.StartsWith("<"))
                        try
                        {
                            XDocument d = XDocument.Parse(_dataModel.JournalEntryLink);
                            // Takes the first "link" element at any depth; if there is none, First
                            // throws and the catch below applies.
                            _link = d.Descendants("link").First().Value;
                        }
                        catch (Exception)
                        {
                            // Malformed XML or a missing link element both yield an empty link
                            // instead of an exception to the caller.
                            _link = string.Empty;
                        }
                    else
                        _link = _dataModel.JournalEntryLink.Trim();
                }
                // Plain links are trimmed, so " abc " comes back as "abc"; XML element values are
                // returned untrimmed.
                return _link;
            }
        }

         /// <summary>
         /// Last date entry was edited
         /// </summary>
         public DateTime LastUpdatedDtTm => _dataModel.LastUpdatedDtTm;
    }
}
