namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
        /// <summary>
        /// Команды контекстного меню
        /// </summary>
        public enum ContextMenuCommands
        {
                /// <summary>
                /// Обновить рабочие бумаги
                /// </summary>
                RefreshWP,
                /// <summary>
                /// Добавить риск на уровне подразделения
                /// </summary>
                AddFinancialLevelRisk,
                /// <summary>
                /// Добавить риск на уровне ожидаений
                /// </summary>
                AddAssertionLevelRisk,
                /// <summary>
                /// Добавить риск на уровне шагов программы
                /// </summary>
                AddMajorProgramLevelRisk,
                /// <summary>
                /// Добавить риск на уровне требований соответствия
                /// </summary>
                AddComplianceRequirementLevelRisk,
                /// <summary>
                /// Редактировать риск
                /// </summary>
                EditRisk,
                /// <summary>
                /// Открыть библиотеку программ
                /// </summary>
                ProgramStepLibrary,
                /// <summary>
                /// Запустить Диагностику заданий
                /// </summary>
                ShowDiagnostics,
                /// <summary>
                /// Найти связи
                /// </summary>
                FindDiagnostic,
                /// <summary>
                /// Окно локализации risk
                /// </summary>
                SignOff,
                /// <summary>
                /// Вставить в текст пункт соответствия
                /// </summary>
                AnswerEffects,
                /// <summary>
                /// Вставить в текст ссылку на рабочую бумагу
                /// </summary>
                InsertWPReference,
                /// <summary>
                /// Создать запись о том, что рабочая бумага была завершена
                /// </summary>
                CreateWPnote,
                /// <summary>
                /// Перейти к документу по ссылке
                /// </summary>
                OpenWPReference,
        }

}
