namespace Galdalin.KnowledgeCoach.Word
{
        /// <summary>
        /// Тип строки шаг программы
        /// </summary>
        public enum ProgramStepType
        {
                /// <summary>
                /// Не определен
                /// </summary>
                None = 0,
                /// <summary>
                /// сам Шаг программы
                /// </summary>
                ProgramStep = 1,
                /// <summary>
                /// подстрока шага программы в программе (характеристики, цели процедуры)
                /// </summary>
                ProgramSubStep = 2,
                // Members the VSTO facade (012) uses (3 to 6: no number stands for them in the tree).
                AddProgramStepBefore = 3,
                AddProgramStepAfter = 4,
                Custom = 5,
                CustomSub = 6,
        }

	/// <summary>
	/// Тип хендлера
	/// </summary>
	public enum MessageHelperType
	{
		/// <summary>
		/// The values must equal the Win32 SetWindowsHookEx hook ids, because they are passed to
		/// that API as numbers; 0 to 14 are consecutive.
		/// </summary>
		WH_JOURNALRECORD = 0,
		WH_JOURNALPLAYBACK = 1,
		WH_KEYBOARD = 2,
		WH_GETMESSAGE = 3,
		WH_CALLWNDPROC = 4,
		WH_CBT = 5,
		WH_SYSMSGFILTER = 6,
		WH_MOUSE = 7,
		WH_HARDWARE = 8,
		WH_DEBUG = 9,
		WH_SHELL = 10,
		WH_FOREGROUNDIDLE = 11,
		WH_CALLWNDPROCRET = 12,
		WH_KEYBOARD_LL = 13,
		WH_MOUSE_LL = 14,
		// The VSTO facade (012) names the hooks by what it traps: mouse-down through the mouse hook, closing the
		// window through the CBT hook.
		MouseDown = WH_MOUSE,
		BeforeClose = WH_CBT
	}
}
