using System;
using Galdalin.CommonLibrary.Office.Word;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.Office.Events;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    public static class WorkpaperPrintCommandWord
    {
        /// <summary>
        /// Must be paired with SetAfterPrint. Capture stores the current option value, and Restore
        /// puts it back.
        /// </summary>
        public static void SetBeforePrint(ICommandContextWord commandContext)
        {
            try
            {
                //Если не отключить обновление полей в документе, то при вызове Print():
                //могут появиться сообщения непонятного содержания (пример: Empty expression in formula), 
                //обращения к таблицам будет осуществляться через тело отмены/возобновления операции (ухудшается производительность).
                //поэтому на время печати документа отключаем обновление полей
                WordOptions.UpdateFieldsAtPrint.Capture(commandContext.WordApp);
                
                WordOptions.UpdateFieldsAtPrint.Set(commandContext.WordApp, false);

                // Keeps the application print event handler from acting on this print.
                WordApplicationEvents.DisablePrintEvent = true;
            }
            catch (Exception ex)
            {
                using (var tracer = new MethodAspect("WorkpaperPrintCommand.SetBeforePrint invoke", ex))
                    tracer.RethrowException();

                throw;
            }
        }

        public static void SetAfterPrint(ICommandContextWord commandContext)
        {
            try
            {
                //Отключили обновление полей на время печати - возвращаем прежнее значение настройки.
                WordOptions.UpdateFieldsAtPrint.Restore(commandContext.WordApp);

                // Re-enables print event handling. If Restore throws, this line is skipped and the
                // flag stays true.
                WordApplicationEvents.DisablePrintEvent = false;
            }
            catch (Exception ex)
            {
                using (var tracer = new MethodAspect("WorkpaperPrintCommand.SetAfterPrint invoke", ex))
                    tracer.RethrowException();

                throw;
            }
        }
    }
}
