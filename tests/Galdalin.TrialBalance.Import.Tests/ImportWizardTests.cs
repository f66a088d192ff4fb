using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Csa;
using Galdalin.TrialBalance.Import.FormImportWizard;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Infrastructure.Enums;
using UpgradeHelpers.VB6.DB.ADO;
using Xunit;

namespace Galdalin.TrialBalance.Import.Tests
{
    public class ImportWizardTests
    {
        /// <summary>An interface whose calls are answered by member name (null where the function gives nothing).</summary>
        private class Answering<T> : RealProxy
        {
            private readonly Func<string, object> _answer;

            public Answering(Func<string, object> answer) : base(typeof(T)) { _answer = answer; }

            public T Object => (T)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(_answer(call.MethodName), null, 0, call.LogicalCallContext, call);
            }
        }

        // The wizard as 129's import command opens it: made by the factory for the command's binder (read from the
        // entity context, here an annual binder in place of the database) and shown on its import source page, with
        // the text file source chosen, Back disabled and Next enabled.
        [Fact]
        public void Factory_opens_the_wizard_on_its_import_source_page()
        {
            var binder = new Answering<IBinderEntity>(name => name == "get_PeriodSequenceType" ? (object)PeriodType.Annual : null).Object;
            var context = new Answering<IContext>(name => name == "GetBinder" ? binder : null).Object;
            using (Context.Holder.InjectInstance(context))
            using (var wizard = (Form)FormImportWizardFactory.Create(CommandContextMock.CreateInstance(CommandId.None), ImportSourceType.Unspecified, null))
            {
                wizard.Show();
                Control Find(string name) => wizard.Controls.Find(name, true).Single();

                Assert.Same(Find("_mainTab_Page0_ImportSourcePage"), ((TabControl)Find("_mainTabControl")).SelectedTab);
                Assert.True(((RadioButton)Find("_importSourcePage_TextFileRadioButton")).Checked);
                Assert.False(Find("_bottomPane_BackButton").Enabled);
                Assert.True(Find("_bottomPane_NextButton").Enabled);
            }
        }

        // A grouping mapping is saved as the two root ids of each side, split at the dollar sign once the tag's leading
        // type letter is dropped; a tag of one letter saves empty ids.
        [Fact]
        public void Grouping_mapping_rows_hold_each_sides_root_ids_without_the_tags_type_letter()
        {
            var mapping = new DataTable("mapping");
            foreach (var column in new[] { "AoRootID1", "AoRootID2", "AceRootID1", "AceRootID2" })
                mapping.Columns.Add(column);
            using (var recordSet = new ADORecordSetHelper())
            {
                recordSet.Tables.Add(mapping);
                GroupingInfoMappingMdbFile.SaveMapping(recordSet, new MappingItemModel { EngagementTag = "G12$3", ExternalTag = "S7" });
                GroupingInfoMappingMdbFile.SaveMapping(recordSet, new MappingItemModel { EngagementTag = "G5", ExternalTag = "G" });
            }

            Assert.Equal(new object[] { "12", "3", "7", "" }, mapping.Rows[0].ItemArray);
            Assert.Equal(new object[] { "5", "", "", "" }, mapping.Rows[1].ItemArray);
        }

        // A CSA import that rounded reports the rounding account's number, description and the amount the proxy
        // rounded by, for the wizard's summary.
        [Fact]
        public void Csa_import_that_rounded_reports_the_rounding_amount()
        {
            var proxy = new Answering<ICsaImportProxy>(name =>
                name == "ImportAccountsAndGroupings" || name == "get_IsRounding" ? true
                : name == "get_NumberOfAccountsImported" ? 3
                : name == "get_RoundingAccountId" ? "9999"
                : name == "get_RoundingAccountDescription" ? "Rounding"
                : name == "get_RoundingAmount" ? (object)"0.42" : null).Object;
            var entity = new Answering<ITrialBalanceEntity>(name => null).Object;
            var context = new Answering<IImportContext>(name => name == "get_TrialBalanceEntity" ? entity : null).Object;
            var request = new CsaImportRequest { CsaImportProxy = proxy };
            var result = new CsaImportResult();

            var imported = typeof(CsaImporter).GetMethod("ImportAccountsAndGroupings", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new CsaImporter(), new object[] { context, request, result });

            Assert.Equal(true, imported);
            Assert.Equal("9999", result.RoundingAccountNumber);
            Assert.Equal("0.42", result.RoundingAmount);
        }
    }
}
