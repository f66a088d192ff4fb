using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Office.Common;
using System;

namespace Galdalin.CommonLibrary.Office.Word
{
    /// <summary>
    /// Word应用程序选项扩展
    /// 提供对Word应用程序级别设置的便捷访问
    /// </summary>
    public static class WordOptions
    {
        /// <summary>
        /// UpdateFieldsAtPrint值管理
        /// 用于临时禁用打印时自动更新域，避免同名批注删除机制失效
        /// 使用示例:
        /// <code>
        /// // 完整模式：禁用逻辑删除批注引起的更新
        /// WordOptions.UpdateFieldsAtPrint.Capture(wordApp);
        /// try {
        ///     WordOptions.UpdateFieldsAtPrint.Set(wordApp, false);
        ///     // 执行文档操作
        /// } finally {
        ///     WordOptions.UpdateFieldsAtPrint.Restore(wordApp);
        /// }
        /// // 简单模式：只设置值，不恢复
        /// WordOptions.UpdateFieldsAtPrint.Set(wordApp, false);
        /// </code>
        /// </summary>
        public static class UpdateFieldsAtPrint
        {
            /// <summary>
            /// Held in a static field, so one captured value is shared by every caller and thread;
            /// nested or concurrent Capture calls overwrite each other and Restore writes back
            /// whichever value was captured last.
            /// </summary>
            private static bool _capturedValue;

            /// <summary>
            /// 捕获当前UpdateFieldsAtPrint值（完整模式）
            /// 在需要修改此上下文级别设置之前调用
            /// 配对使用: Capture ... Try ... Restore
            /// </summary>
            /// <param name="wordApp">Word应用程序实例</param>
            public static void Capture(_Application wordApp)
            {
                try
                {
                    // Reading through COM can fail if the application has been closed or is busy;
                    // the failure is wrapped so callers see one exception type carrying the
                    // original as inner exception.
                    _capturedValue = wordApp.Options.UpdateFieldsAtPrint;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(
                        $"捕获UpdateFieldsAtPrint值失败: {ex.Message}", ex);
                }
            }

            /// <summary>
            /// 恢复之前捕获的UpdateFieldsAtPrint值（完整模式）
            /// 在操作完成后调用，通常在finally块中
            /// 配对使用: Capture ... Try ... Restore
            /// </summary>
            /// <param name="wordApp">Word应用程序实例</param>
            public static void Restore(_Application wordApp)
            {
                try
                {
                    // Before any Capture this restores the field's default of false rather than
                    // the application's setting.
                    Set(wordApp, _capturedValue);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(
                        $"恢复UpdateFieldsAtPrint值失败: {ex.Message}", ex);
                }
            }

            /// <summary>
            /// 设置UpdateFieldsAtPrint值
            /// 可单独使用（只设置不恢复）或配合Restore使用（完整模式）
            /// 单独使用: Set(wordApp, false)
            /// 完整模式: Capture ... Try { Set(...) } finally { Restore(wordApp) }
            /// </summary>
            /// <param name="wordApp">Word应用程序实例</param>
            /// <param name="value">要设置的值</param>
            public static void Set(_Application wordApp, bool value)
            {
                try
                {
                    // This is an application-wide option, so the change affects every open
                    // document until it is set again.
                    wordApp.Options.UpdateFieldsAtPrint = value;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(
                        $"设置UpdateFieldsAtPrint值失败: {ex.Message}", ex);
                }
            }
        }
    }
}
