/*
 * Wraps an AvalonDock DockManager as a frame container. SaveLayout turns the dock arrangement into
 * an XML string, and SetLayout restores one; both catch and trace any exception.
 * SetDockableWindowDisplay shows or hides the dockable panes and keeps their arrangement across
 * the toggle through a layout.xml file: it writes the file before hiding and reads it back after
 * showing. SetDockableWindowFixable switches pinning on or off. Panes in Document state are
 * skipped by both toggles.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

using AvalonDock;

using QuariNex.Platform.Client.Core;
using System.Windows;

namespace QuariNex.Platform.Client.Wpf.Containers
{
    public partial class DockContainer : FrameContainerBase
    {
        public DockContainer()
            : base()
        {
            InitializeComponent();
        }

        #region IFrameContainer

        public override string SaveLayout()
        {
            try
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter writer = new XmlTextWriter(sw);
                this.DockManager.SaveLayout(writer);
                writer.Flush();
                writer.Close();

                sw.Flush();
                return sw.ToString();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ERROR in DockTripleContainer.xaml.cs - SaveLayout(): " + ex.Message);
            }

            // Reached only after an exception, so callers get an empty string rather than a
            // partial layout.
            return string.Empty;
        }

        public override void SetLayout(string layout)
        {
            try
            {
                // A null layout makes the StringReader constructor throw, which lands in the catch
                // and is only traced.
                StringReader sr = new StringReader(layout);
                this.DockManager.RestoreLayout(sr);
            }
            catch (Exception e)
            {
                Trace.WriteLine("ERROR in DockTripleContainer.xaml.cs - SetLayout(): " + e.Message);
            }
        }

        public void SetDockableWindowDisplay(bool isShown, IEnumerable<FrameworkElement> dockableWindows)
        {
            if (!isShown)
            {
                // The path is relative, so the file goes to the process's current directory. It is
                // written before any pane is hidden, so it holds the visible arrangement.
                DockManager.SaveLayout("layout.xml");
            }

            foreach (FrameworkElement frameworkElement in dockableWindows)
            {
                DockableContent dockableContent = frameworkElement as DockableContent;
                if (dockableContent == null)
                    continue;
                if (dockableContent.State == DockableContentState.Document)
                    continue;

                if (isShown)
                {
                    dockableContent.Show();
                }
                else
                {
                    dockableContent.Hide();
                }
            }
            // Restoring runs after the panes are shown again. When no file exists yet, the panes
            // keep the placement Show gives them.
            if (isShown && File.Exists("layout.xml"))
                DockManager.RestoreLayout("layout.xml");
        }

        public void SetDockableWindowFixable(bool isFixed)
        {
            foreach (DockableContent dockableContent in DockManager.DockableContents)
            {
                if (dockableContent.State == DockableContentState.Document)
                    continue;

                // Fixing a pane turns pinning off, and unfixing turns it back on.
                dockableContent.IsPinable = !isFixed;
            }
        }
        #endregion
    }
}
