using System.Linq;
using System.Runtime.InteropServices;


namespace Galdalin.CommonLibrary.ComInterfaces {
    /// <summary>
    /// Interface used from outside to control the ribbon interface. Usual CommandButton type items 
    /// don't need it since the ribbons are asking the status by themselves. If a ribbon is changing 
    /// its content itself, it must call Invalidate to force the ribbon to ask about the states of the
    /// ribbon controls after the change. The ribbon retrieve the status of its controls by calling
    /// the <see cref="ICommunicateRibbonToOffice"/> interface.
    /// </summary>
    [ComVisible(true), GuidAttribute("5BAE4B2D-DEE5-46CA-814F-D981318CA2BD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICommunicateOfficeToRibbon {

        /// <summary>
        /// Registers a document so that the document can be controlled from the ribbon
        /// through the specified <see cref="ICommunicateRibbonToOffice"/> instance.
        /// </summary>
        /// <param name="fullPathWithName">Path and filename</param>
        /// <param name="objCommunicateRibbonToWord">The instance to which the document is registered</param>
        void RegisterDocument(
            string fullPathWithName,
            ICommunicateRibbonToOffice objCommunicateRibbonToWord
            );
        /// <summary>
        /// Makes the ribbon ask again for the state of one control, named by its ID, after that
        /// control changed.
        /// </summary>
        void InvalidateControl(string ribbonID);
        /// <summary>
        /// Makes the ribbon ask again for the state of every control, so use it when several
        /// controls change at once.
        /// </summary>
        void Invalidate();
    }
}
