/*
 * Runs a tax grouping conversion for the one trial balance described by the request captured at
 * creation. Execute opens a context scope and a TaxGroupingUpdater together and returns the
 * updater's result, and both are disposed in reverse order when the call returns.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.TaxGroupingUpdate;

namespace Galdalin.TrialBalance.BL.CommandQuery.TbCommands
{
    public class TaxGroupingUpdateCommand
    {

        #region Constructors and Private Members
        readonly TaxGroupingUpdateRequest _request;

        private TaxGroupingUpdateCommand(TaxGroupingUpdateRequest request)
        {
            _request = request;
        }

        #endregion

        #region Public API

        public TaxGroupingUpdateResult Execute()
        {
            using (var r = Context.Instance)
            using (var taxGroupingUpdater = new TaxGroupingUpdater())
            {
                return taxGroupingUpdater.ConvertTaxGroupingsForOneTrialBalance(_request);
            }
        }

        /// <summary>
        /// This is the only way to build the command, since the constructor is private.
        /// </summary>
        public static TaxGroupingUpdateCommand Create(TaxGroupingUpdateRequest request)
        {
            return new TaxGroupingUpdateCommand(request);
        }
        #endregion
    }
}
