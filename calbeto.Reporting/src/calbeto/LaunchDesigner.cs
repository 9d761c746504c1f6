/*
 * Opens a FastReport designer for a report and tracks each open designer window by wrapping its
 * form in an ApplicationContext. These contexts are stored in a list held by a lazily created
 * singleton. DesignInOwnThread runs the launch procedure directly on the caller's thread. That
 * procedure shows the designer, brings it to the foreground and registers its context. When a
 * designer form closes, EndMessageLoop removes its context. InvokeShutdown queues a Close call for
 * every live form and removes those contexts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FastReport;
namespace calbeto;

internal class LaunchDesigner
{
    private static LaunchDesigner _instance;

    private List<ApplicationContext> _openThreads;

    private delegate void CloseFormDelegate(Form form);
    /// <summary>
    /// Created on first access, with no locking around the check.
    /// </summary>
    public static LaunchDesigner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LaunchDesigner();
            }
            return _instance;
        }
    }

    private LaunchDesigner()
    {
        _openThreads = new List<ApplicationContext>();
    }

    private void FinalizeResources()
    {
    }

    private static void CloseForm(Form form)
    {
        form.Close();
    }

    public void InvokeShutdown()
    {
        // Contexts to drop are collected here and removed after the loop, because removing from
        // _openThreads while enumerating it would throw.
        List<ApplicationContext> list = new List<ApplicationContext>();
        ApplicationContext applicationContext = null;
        IEnumerator<ApplicationContext> enumerator = _openThreads.GetEnumerator();
        {
            while (enumerator.MoveNext())
            {
                applicationContext = enumerator.Current;
                Form mainForm = applicationContext.MainForm;
                // Null or disposed forms are skipped and their contexts remain in the list.
                if (mainForm != null && !mainForm.IsDisposed)
                {
                    try
                    {
                        // BeginInvoke posts the close to the form's UI thread and returns without
                        // waiting for it. If the call throws, the context is not added to the
                        // removal list and stays tracked.
                        mainForm.BeginInvoke(new CloseFormDelegate(CloseForm), mainForm);
                        list.Add(applicationContext);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        enumerator = list.GetEnumerator();
        {
            while (enumerator.MoveNext())
            {
                ApplicationContext item = enumerator.Current;
                _openThreads.Remove(item);
            }
        }
    }

    public void DesignInOwnThread(Report report)
    {
        LaunchDesignerThreadProc(report);
    }

    [DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    /// <summary>
    /// Takes an object and returns silently when it is not a Report.
    /// </summary>
    private static void LaunchDesignerThreadProc(object data)
    {
        Report report = data as Report;
        if (report == null)
        {
            return;
        }

        report.Design(false);
        // Subscribing here means that closing the designer window removes its context through
        // EndMessageLoop.
        report.Designer.ParentForm.FormClosed += EndMessageLoop;
        // Reading Handle creates the window handle if it does not exist yet.
        IntPtr hwnd = report.Designer.ParentForm.Handle;
        if (hwnd != IntPtr.Zero)
        {
            SetForegroundWindow(hwnd);
        }
        ApplicationContext item = new ApplicationContext(report.Designer.ParentForm);
        Instance._openThreads.Add(item);
    }

    private static void EndMessageLoop(object sender, FormClosedEventArgs e)
    {
        List<ApplicationContext> list = null;
        ApplicationContext applicationContext = null;
        Form form = sender as Form;
        if (Instance._openThreads != null)
        {
            list = new List<ApplicationContext>();
            // Iterating a copy lets matching contexts be removed from _openThreads without
            // breaking the enumeration.
            list.AddRange(Instance._openThreads);
            IEnumerator<ApplicationContext> enumerator;

            if (form != null)
            {
                enumerator = list.GetEnumerator();
                {
                    while (enumerator.MoveNext())
                    {
                        applicationContext = enumerator.Current;
                        // Reference comparison, so every context wrapping this form is removed.
                        if (applicationContext.MainForm == form)
                        {
                            Instance._openThreads.Remove(applicationContext);
                        }
                    }
                }
            }

            (list as IDisposable)?.Dispose();
        }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Only the finalizer path, where disposing is false, calls FinalizeResources. With true,
        // nothing happens.
        if (!disposing)
        {
            FinalizeResources();
        }
    }
}
