// Stand-in for MsHtmHstInterop.dll (the interop of mshtmhst.idl): IDocHostUIHandler, ICustomDoc and the
// OLE types in their signatures. Only what the product names; nothing of the browser engine is here.
using System;

namespace MsHtmHstInterop
{
    public struct tagMSG { public IntPtr hwnd; public uint message; public IntPtr wParam; public IntPtr lParam; public uint time; public tagPOINT pt; }
    public struct tagPOINT { public int x; public int y; }
    public struct tagRECT { public int left; public int top; public int right; public int bottom; }
    public struct _DOCHOSTUIINFO { public uint cbSize; public uint dwFlags; public uint dwDoubleClick; }

    public interface IDataObject { }
    public interface IDropTarget { }
    public interface IOleCommandTarget { }
    public interface IOleInPlaceActiveObject { }
    public interface IOleInPlaceUIWindow { }
    public interface IOleInPlaceFrame : IOleInPlaceUIWindow { }

    public interface IDocHostUIHandler
    {
        void ShowContextMenu(uint dwID, ref tagPOINT ppt, object pcmdtReserved, object pdispReserved);
        void GetHostInfo(ref _DOCHOSTUIINFO pInfo);
        void ShowUI(uint dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc);
        void HideUI();
        void UpdateUI();
        void EnableModeless(int fEnable);
        void OnDocWindowActivate(int fActivate);
        void OnFrameWindowActivate(int fActivate);
        void ResizeBorder(ref tagRECT prcBorder, IOleInPlaceUIWindow pUIWindow, int fRameWindow);
        void TranslateAccelerator(ref tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID);
        void GetOptionKeyPath(out string pchKey, uint dw);
        void GetDropTarget(IDropTarget pDropTarget, out IDropTarget ppDropTarget);
        void GetExternal(out object ppDispatch);
        void TranslateUrl(uint dwTranslate, string urlIn, out string urlOut);
        void FilterDataObject(IDataObject pDO, out IDataObject ppDORet);
    }

    /// <summary>Implemented by the browser's document object: hands it the host's UI handler.</summary>
    public interface ICustomDoc
    {
        void SetUIHandler(IDocHostUIHandler pUIHandler);
    }
}
