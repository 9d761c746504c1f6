/*
 * Wraps Win32 calls, made through the PInvoke class, into extension methods on window handles and
 * WPF windows. Handles are enumerated along the caller's own window's sibling chain and filtered
 * by style and title. A handle's process path drives the icon lookup, and that icon feeds both the
 * BitmapFrame and the tray icon. Hiding to the tray stores a restore action per handle in a static
 * dictionary shared by MinUnminInTray and UnMinimizeAll, so a second call on the same handle
 * restores the window instead of hiding it. EnableMoving hooks the window's HwndSource, so the
 * window must already have a handle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Forms;

namespace QuariNex.Services.Navigator.Wpf.Win
{
    public static class WindowExtensions
    {
        /// <summary>
        /// Obtention du titre de la fenêtre spécifié par son handle
        /// </summary>
        /// <param name="hWnd">IntPtr</param>
        /// <returns>string</returns>
        public static string GetWindowName(this IntPtr hWnd)
        {
            // Text length plus one leaves room for the terminating null: for the title "Notepad"
            // (7 characters) the capacity is 8, and GetWindowText is given that capacity as its
            // limit.
            StringBuilder sb = new StringBuilder(PInvoke.GetWindowTextLength(hWnd) + 1);
            PInvoke.GetWindowText(hWnd, sb, sb.Capacity);

            return sb.ToString();
        }

        /// <summary>
        /// Obtention du chemin de l'exécutable de la fenêtre
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        private static string GetWindowPath(this IntPtr hWnd)
        {
            uint processId;
            // Only the process id is used; the returned thread id is discarded.
            PInvoke.GetWindowThreadProcessId(hWnd, out processId);

            // The module path is read into at most 1024 characters, the capacity passed to
            // GetModuleFileNameEx.
            StringBuilder sb = new StringBuilder(1024);
            try
            {
                using (Process process = Process.GetProcessById((int)processId))
                {
                    PInvoke.GetModuleFileNameEx(process.Handle, IntPtr.Zero, sb, sb.Capacity);
                }
            }
            catch
            {
                // Any failure, such as the process having exited or refusing access to its handle,
                // yields an empty path, which GetWindowIcon then treats as no icon.
                return "";
            }
            return sb.ToString();
        }

        /// <summary>
        /// Obtention de l'icone de la fenêtre à partir de sons handle
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        private static Icon GetWindowIcon(this IntPtr hWnd)
        {
            string path = GetWindowPath(hWnd);
            // An empty or stale path fails this test, so callers get null rather than an
            // exception.
            if (File.Exists(path))
            {
                return Icon.ExtractAssociatedIcon(path);
            }
            return null;
        }

        /// <summary>
        /// Obtention du BitmapFrame correspondant à l'icon de la fenêtre spécifié par son handle
        /// </summary>
        /// <param name="hWnd">IntPtr</param>
        /// <returns>BitmapFrame</returns>
        public static BitmapFrame GetWindowBitmapFrame(this IntPtr hWnd)
        {
            // Obtention de l'icône de la fenêtre
            using (Icon icon = GetWindowIcon(hWnd))
            {
                if (icon != null)
                {
                    // Conversion de l'icône d'un stream
                    using (MemoryStream iconStream = new MemoryStream())
                    {
                        icon.Save(iconStream);
                        // Save leaves the stream at its end, so rewinding lets BitmapFrame.Create
                        // read from the start; OnLoad decodes everything now, so disposing the
                        // stream and icon right afterwards does not affect the frame.
                        iconStream.Position = 0;

                        // Création du bitmapFrame à partir du stream
                        return BitmapFrame.Create(iconStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    }
                }
            }
            // Reached when no icon was found; callers must handle null.
            return null;
        }

        /// <summary>
        /// Obtention de l'état d'une fenêtre à partir de sons handle
        /// </summary>
        /// <param name="hWnd">IntPtr</param>
        /// <returns>StateWindow</returns>
        private static StateWindow GetCurrentState(this IntPtr hWnd)
        {
            // Minimized is tested first, so a style carrying both flags reports SW_MINIMIZE. The
            // result is the state later passed to ShowWindow on restore.
            WindowStyles styles = PInvoke.GetWindowLong(hWnd, GetWindowLongValue.GWL_STYLE);
            if (styles.Contains(WindowStyles.WS_MINIMIZE))
            {
                return StateWindow.SW_MINIMIZE;
            }
            if (styles.Contains(WindowStyles.WS_MAXIMIZE))
            {
                return StateWindow.SW_MAXIMIZE;
            }
            return StateWindow.SW_SHOW;
        }

        /// <summary>
        /// Retourne la liste des handle des fenêtres visibles et avec titre
        /// </summary>
        /// <param name="wnd">Window</param>
        /// <param name="includeItself">bool</param>
        /// <param name="includeAllWindows">bool</param>
        /// <returns>IEnumerable(Of IntPtr)</returns>
        public static IEnumerable<IntPtr> GetVisibleWindows(this Window wnd, bool includeItself, bool includeAllWindows)
        {
            IntPtr hFstWnd = new WindowInteropHelper(wnd).Handle;

            Predicate<IntPtr> cnd = delegate(IntPtr hWnd)
            {
                // The caller's own window is skipped unless includeItself is set.
                if (hWnd == hFstWnd && !includeItself)
                {
                    return false;
                }
                if (includeAllWindows)
                {
                    return PInvoke.GetWindowLong(hWnd, GetWindowLongValue.GWL_STYLE).Contains(WindowStyles.WS_VISIBLE);
                }
                // The default filter checks the style against the combined WS_VISIBLE and WS_GROUP
                // flags and requires a non-empty title; includeAllWindows keeps only the
                // visibility test and drops the title requirement.
                return PInvoke.GetWindowLong(hWnd, GetWindowLongValue.GWL_STYLE).Contains(WindowStyles.WS_VISIBLE | WindowStyles.WS_GROUP)
                        && PInvoke.GetWindowTextLength(hWnd) != 0;
            };

            // A window that has not been shown yet has a zero handle, and then nothing is yielded.
            if (hFstWnd != IntPtr.Zero)
            {
                // Walks from the first window at the caller's level through each next one in Z
                // order; the iterator is lazy, so styles are read only as the caller enumerates.
                for (IntPtr hNextWnd = PInvoke.GetWindow(hFstWnd, GetWndCmd.First);
                            hNextWnd != IntPtr.Zero;
                            hNextWnd = PInvoke.GetWindow(hNextWnd, GetWndCmd.Next))
                {
                    if (cnd(hNextWnd))
                    {
                        yield return hNextWnd;
                    }
                }
            }
        }

        // Dico pour stocker le comportement pour clic pour restaurer la fenêtre pour cloturer le notifyicon
        private static Dictionary<IntPtr, Action> dicoMinizer = new Dictionary<IntPtr, Action>();

        /// <summary>
        /// Minimize window to tray and restore it with click on tray.
        /// If tray is visible so prevent and restore it.
        /// Option to pass container object (eg : form) so tray will be destroy with it.
        /// Option to pass defaultIcon if notilfyIcon can't retrieve icon
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="defaultIcon"></param>
        public static void MinUnminInTray(this IntPtr hWnd, Icon defaultIcon)
        {
            // With no container, the tray icon lives until the window is restored.
            MinUnminInTray(hWnd, null, defaultIcon);
        }

        /// <summary>
        /// Minimize window to tray and restore it with click on tray.
        /// If tray is visible so prevent and restore it.
        /// Option to pass container object (eg : form) so tray will be destroy with it.
        /// Option to pass defaultIcon if notilfyIcon can't retrieve icon
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="container"></param>
        /// <param name="defaultIcon"></param>
        public static void MinUnminInTray(this IntPtr hWnd, System.ComponentModel.IContainer container, Icon defaultIcon)
        {
            // si le dictionnaire contient le hwnd de la fenêtre
            if (dicoMinizer.ContainsKey(hWnd))
            {
                // A second call on a hidden handle runs its restore action instead of hiding
                // again; the action already removes the entry, so this Remove finds nothing.
                dicoMinizer[hWnd]();
                dicoMinizer.Remove(hWnd);

                return; // fin
            }

            // The state is captured before hiding, so restoring returns the window to minimized,
            // maximized or normal.
            StateWindow initialState = GetCurrentState(hWnd);
            // With a container, the tray icon is also disposed along with that container.
            NotifyIcon tray = (container == null) ? new NotifyIcon() : new NotifyIcon(container);

            // Icône trouvé à partir du hWnd ou sinon à partir du paramètre
            Icon winIcon = GetWindowIcon(hWnd);
            // The window's own icon wins over defaultIcon; with neither, the tray icon has no
            // image.
            if (winIcon != null)
            {
                tray.Icon = winIcon;
            }
            else if (defaultIcon != null)
            {
                tray.Icon = defaultIcon;
            }
            tray.Visible = true;

            // Titles longer than 63 characters are truncated, so an 80-character title keeps its
            // first 63, because NotifyIcon rejects tooltip text of 64 characters or more.
            string newName = hWnd.GetWindowName() ?? "";
            // Notifyicon have tooltip text max = 64 char
            tray.Text = (newName.Length > 63) ? newName.Substring(0, 63) : newName;

            Action unMinizeFunction = delegate()
            {
                // Handle check
                if (PInvoke.IsWindow(hWnd))
                {
                    // IsWindow guards against a handle that was closed while hidden; the tray icon
                    // is removed either way.
                    PInvoke.ShowWindow(hWnd, initialState);
                }
                // Remove tray
                tray.Visible = false;
                tray.Dispose();
                if (winIcon != null)
                {
                    winIcon.Dispose();
                }

                // Removing the entry here makes both a tray click and a later call see the handle
                // as no longer hidden.
                dicoMinizer.Remove(hWnd);
            };

            // Enregistrement du comportement de la restauration de la fenêtre (avec tray comme donnée active)
            dicoMinizer.Add(hWnd, unMinizeFunction);

            // Evenement clic sur tray pour restorer fenêtre
            tray.Click += delegate
            {
                // A click on the tray restores the window through the same action stored in the
                // dictionary.
                unMinizeFunction.Invoke();
            };

            // Masquage de fenêtre
            PInvoke.ShowWindow(hWnd, StateWindow.SW_HIDE);
        }

        /// <summary>
        /// Permet de démaximizer toutes les fenêtres initialement minimisée
        /// </summary>
        public static void UnMinimizeAll()
        {
            // The values are copied first because each action removes its own dictionary entry,
            // which would break enumeration of the live collection.
            foreach (Action action in new List<Action>(dicoMinizer.Values))
            {
                action();
            }
        }

        /// <summary>
        /// Enables mouse drag and move.
        /// Fix bug : forz Right button to permit clicking on sytem menu without moving window when selecting it
        /// WM_NCRBUTTONDOWN for right button down Window
        /// WM_NCHITTEST for right button up (so include drag and move)
        /// </summary>
        /// <param name="wnd">this Window</param>
        public static void EnableMoving(this Window wnd)
        {
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(wnd).Handle);
            // Captured by the hook, this flag persists across messages and records whether the
            // right button was down at the last hit test.
            bool RButtonIsPressed = false;
            source.AddHook(delegate(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
            {
                int x, y;

                // Exception durant l'utilisation troisieme ecran car convert en Int16 impossible
                try
                {
                    // Bon valeur en communstructur pour les position x et y
                    x = (short)(lParam.ToInt32() & 0xFFFF);
                    // The low 16 bits give x and the high 16 bits give y, both signed, so lParam
                    // 0x00C80064 gives x 100 and y 200.
                    y = (short)((lParam.ToInt32() >> 16) & 0xFFFF);
                }
                catch
                {
                    // ToInt32 throws when the pointer value does not fit in 32 bits; such a
                    // message is left to default handling.
                    return IntPtr.Zero;
                }

                // Controle que la zone du drag and move ne soit pas la conernes (5 pixels de chaque cotés)
                if (x > wnd.Left + 5 && x < wnd.Left + wnd.Width - 5 && y > wnd.Top + 5 && y < wnd.Top + wnd.Height - 5)
                {
                    // Only points more than 5 units inside every edge get here, so the edges keep
                    // their default handling; with Left 0 and Width 300, x must lie strictly
                    // between 5 and 295.
                    switch ((WindowMessages)msg)
                    {
                        // For Right Up (so a right click ?)
                        case WindowMessages.WM_NCHITTEST:
                            // The returned 2 takes effect only when the right button was not held
                            // at the previous hit test; otherwise default handling wins, so a
                            // right click can reach the system menu without moving the window.
                            handled = !RButtonIsPressed;
                            RButtonIsPressed = (Mouse.RightButton == MouseButtonState.Pressed);
                            return new IntPtr(2);

                        // For Right Down
                        case WindowMessages.WM_NCRBUTTONDOWN:
                            // Marks a right press in the non-client area, so the next hit test
                            // falls back to default handling.
                            RButtonIsPressed = true;
                            break;

                        default:
                            // Any other message inside the region clears the flag.
                            RButtonIsPressed = false;
                            break;
                    }
                }
                return IntPtr.Zero;
            });
        }
    }
}
