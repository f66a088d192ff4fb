/*
 * Checks that legacy report writeup creation can run, then hands off to an orchestrator under the
 * state manager. One factory, built from the command context and the entity query factory,
 * supplies the model, the Excel helper and the orchestrator. A missing workbook or an
 * engagement-only context throws, while the license, writeup trial balance, in-place and template
 * checks just end the command.
 */
namespace Galdalin.TrialBalance.Commands.Office.TB
{
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Office;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate;

    public static class LegacyReportWriteupCreateCommandOffice
    {
        public static void Invoke(ICommandContextExcel commandContext)
        {
            // The shared context is disposed only after the orchestrator has finished, because its
            // entity query factory feeds the factory.
            using (var context = Context.Instance)
            {
                if (commandContext.Workbook == null)
                    throw new ErrorMessageException(MessageId.NoAotickActiveWorkbook);
                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.ActivatedWorkpaperNotAvailableToEveryOne);
                ILegacyReportWriteupCreateFactory factory = new LegacyReportWriteupCreateFactory(commandContext, context.EntityQueryFactory);
                var model = factory.CreateModel();
                var excel = factory.CreateExcel();
                var binderGuid = commandContext.BinderGuid;
                // Failing the license or writeup trial balance checks ends the command quietly,
                // with no exception.
                if (!model.HasValidLicense(binderGuid))
                    return;
                if (!model.HasWriteupTrialBalance(binderGuid))
                    return;

                // The command also stops when Excel is running in place or the template is
                // missing.
                if(excel.ExcelIsInPlace(commandContext.ExcelApp))
                    return;
                if(!excel.AotickTemplateExists())
                    return;

                var orchestrator = factory.CreateOrchestator();
                orchestrator.RunWithStateMgr();
            }
        }
    }
}
