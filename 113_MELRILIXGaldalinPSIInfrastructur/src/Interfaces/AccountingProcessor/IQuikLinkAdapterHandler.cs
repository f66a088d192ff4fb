using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Represents the call backs that the QuikLink Adapter can invoke.Clients subscribe for these events
    /// based on requirements.
    /// </summary>
    public interface IQuikLinkAdapterHandler
    {
        /// <summary>
        /// Called when a message comes in to the QuikLink Adapters message window.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="msg">The msg.</param>
        void WndProcHandler(object adapter, Message msg);

        /// <summary>
        /// This Event is raised during Jump from a IntelliConnect Page to Quick link Adapter. 
        /// The adapter passes the current Control context to Intelli Connect.
        /// IntelliConnect can return one or more Tax Form names that relate to the control context. 
        /// Passing back more than one Tax Form name(with each delimited by a semicolon or any other delimiter) 
        /// will cause Lacerte IntelliConnect to present a list of forms for the user to choose from. 
        /// Passing back a single Tax Form name will scroll you to the  instance of the Tax Form if found.
       /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="TaxLineCode">The tax line code.</param>
      void QuikLinkjump(object adapter, string TaxLineCode);

       /// <summary>
        /// This method is invoked when the Dyna link has been called and the line count is changed.
       /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="LineCount">The line count.</param>
        /// <param name="CompRecord">The comp record.</param>
      void QuikLinkDataTrans(object adapter, int LineCount, string CompRecord);
      
  }
}
