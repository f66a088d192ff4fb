namespace Galdalin.TrialBalance.BL.Office
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Word;

    /// <summary>
    /// WordInProc Class
    /// </summary>
    public class WordInProcGlobals
    {
        private static Application _application = null;

        /// <summary>
        /// Sets the WordApp
        /// </summary>
        /// <value>The Word application.</value>
        /// <exception cref="ApplicationException">Invalid call to WordInProcGlobals.Application (_application == null)</exception>
        public static Application WordApp
        {
            set 
            {
                _application = value;
            }

            get
            {
                if (_application == null)
                {
                    // Fails loudly instead of returning null; callers that may run before set-up
                    // should check HasApplication first.
                    throw new ApplicationException("Invalid call to WordInProcGlobals.Application (_application == null)");
                }

                return _application;
            }
        }

        /// <summary>
        /// Returns true if the Word in proc application has been instantiated
        /// </summary>
        public static bool HasApplication
        {
            get
            {
                // Lets callers test for the instance without triggering the exception thrown by
                // the WordApp getter.
                return _application != null;
            }
        }

        /// <summary>
        /// Gets the GetRunningObjectTable from Ole32dll.
        /// </summary>>
        /// <param name="reserved">The reserved number.</param>
        /// <param name="prot">The prot.</param>
        /// <returns></returns>
        [DllImport("Ole32.dll")]
        private static extern int GetRunningObjectTable(int reserved, out System.Runtime.InteropServices.ComTypes.IRunningObjectTable prot);

        /// <summary>
        /// Gets the CreateBindCtx from Ole32dll.
        /// </summary>
        /// <param name="reserved">The reserved number.</param>
        /// <param name="ppbc">The ppbc.</param>
        /// <returns></returns>
        [DllImport("Ole32.dll")]
        private static extern int CreateBindCtx(uint reserved, out System.Runtime.InteropServices.ComTypes.IBindCtx ppbc);

        /// <summary>
        /// Brings the word to top.
        /// </summary>
        public static void BringWordToTop()
        {
            // Bringing Word forward is best effort; any failure is swallowed so the caller
            // continues.
            try
            {
                if (HasApplication)
                {
                    WordGlobalFunctions.BringToTop(WordApp);
                }
            }
            catch
            {
            }
        }
    }
}
