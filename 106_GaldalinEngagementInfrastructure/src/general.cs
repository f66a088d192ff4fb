namespace Galdalin.Engagement.Infrastructure
{
    using System;
    using System.Windows.Forms;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.CommonUI;
	using Galdalin.CommonLibrary.Tracing;

    /// <summary>
    /// Applies a show policy and a rethrow policy to one exception; every exception raised inside,
    /// including the one it rethrows, is passed to GaldalinTrace.WriteException.
    /// </summary>
    public static class ConfigurableExceptionHandler
    {
		// Exception message is displayed if dialog was shown.
		// The only reason client specifically would want to prevent rethrowing if exception was shown is to provide
		// typical way to remap exception to some other exception by catching exception higher and throwing a new one.
		// And sometimes ability to control display from this class is helpful.
        public enum Rethrow { IfNotShown, Never, Always }
		
		
        public enum Show {Never, Always}
		
		
		
		// Delegate type for a function that shows an exception and reports whether it was shown.
		public delegate bool DelegateShowException(Exception ex); 

		/// <summary>
		/// Returns false instead of throwing when the display itself fails, so a broken dialog
		/// cannot replace the original exception.
		/// </summary>
		private static bool ShowException(Exception ex, int skipFrames)
		{
			bool success;

			try
            {
				// One frame is added so the displayer skips this wrapper as well as the caller's
				// frames.
				ExceptionDisplayer.DisplayException(ex, skipFrames + 1);
				success = true;
            }
			catch (Exception) //don't let it escape to due to fail of showing
            {
				success = false;
            }
			return success;
		}
		
		public static void HandleException(ConfigurableExceptionHandler.Show show, ConfigurableExceptionHandler.Rethrow rethrow, Exception ex)
		{
			// Logs the policies and message before anything is shown; ex must not be null here,
			// since its Message is read.
			GaldalinTrace.WriteFunctionCall($"{show},{rethrow},{ex.Message}", 0);

			try
			{
				bool exceptionShown = false;

				// With Show.Never, exceptionShown stays false, so IfNotShown then takes the
				// rethrow branch.
				if (show == Show.Always)
					exceptionShown = ShowException(ex, 1);


				// Never suppresses the rethrow; IfNotShown suppresses it only after a successful
				// display.
				if (rethrow == Rethrow.Never || (rethrow == Rethrow.IfNotShown && exceptionShown))
				{
					// do nothing;
				}
				else
				{
					throw ex;
				}
			}
			catch (Exception scx)
			{
				GaldalinTrace.WriteException(scx);
				throw;
			}
		}
	}

    public class DisplayableException : Exception, IDisplayableException
    {
        public DisplayableException(string message)
            : base(message)
        {

        }
        #region IDisplayable Members

        /// <summary>
        /// Returns the dialog result as an int, or 0 without showing anything when the message is
        /// null or empty.
        /// </summary>
        public int DisplayErrorMessage()
        {
            if (!String.IsNullOrEmpty(this.Message))
            {
                return (int)AppMessageBox.ShowError(this.Message);
            }
            else
                return 0;
        }
        #endregion
    }
}
