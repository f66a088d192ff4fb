/*
 * Holds one static text buffer shared by the DoWork partial class.
 */
namespace RunSQLPackage_Form
{
    using System.Text;

    internal partial class DoWork
    {
        /// <summary>
        /// Starts null because it has no initializer.
        /// </summary>
        private static StringBuilder strOut;
    }
}
