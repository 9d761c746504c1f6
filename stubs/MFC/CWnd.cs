// Stand-in for MFC's CWnd (native code, not served): a window with its handle, control id and size, and the
// message handlers its subclasses override.
using System;
using System.Runtime.InteropServices;

public unsafe class CWnd
{
    public IntPtr m_hWnd;
    public int m_nID;
    public int Width;
    public int Height;
    public bool IsInvalid;

    private static readonly CRuntimeClass* _class = (CRuntimeClass*)Marshal.AllocHGlobal(sizeof(CRuntimeClass));

    public static CRuntimeClass* GetThisClass()
    {
        return _class;
    }

    public int GetDlgCtrlID()
    {
        return m_nID;
    }

    public virtual int PreTranslateMessage(MFC.tagMSG* pMsg)
    {
        return 0;
    }

    public bool SetWindowPos(CWnd pWndInsertAfter, int x, int y, int cx, int cy, uint nFlags)
    {
        OnSize(0, cx, cy);
        return true;
    }

    public bool RedrawWindow(void* lpRectUpdate, void* prgnUpdate, uint flags)
    {
        IsInvalid = false;
        return true;
    }

    protected virtual bool OnCommand(IntPtr wParam, IntPtr lParam)
    {
        return false;
    }

    protected virtual int OnCreate(CREATESTRUCT lpCreateStruct)
    {
        m_nID = (int)lpCreateStruct.hMenu;
        Width = lpCreateStruct.cx;
        Height = lpCreateStruct.cy;
        return 0;
    }

    protected virtual void OnSize(uint nType, int cx, int cy)
    {
        Width = cx;
        Height = cy;
        IsInvalid = true;
    }

    protected virtual void OnDestroy()
    {
        m_hWnd = IntPtr.Zero;
    }

    protected virtual void OnSetFocus(CWnd pOldWnd)
    {
    }

    protected virtual void OnKillFocus(CWnd pNewWnd)
    {
    }
}

// Stand-in for Win32's CREATESTRUCT: hMenu carries a child window's control id.
public struct CREATESTRUCT
{
    public IntPtr hMenu;
    public IntPtr hwndParent;
    public int cx;
    public int cy;
}

// Stand-in for MFC's message map and runtime class records.
public struct AFX_MSGMAP
{
    public IntPtr pfnGetBaseMap;
}

public struct CRuntimeClass
{
    public int m_nObjectSize;
}
