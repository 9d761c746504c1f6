using System.Windows;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Process bar configuration control of the client: shows the configuration grid of its template
    /// (part "PART_ConfigGrid") and tells when a process step is dropped on it.
    /// </summary>
    [TemplatePart(Name = "PART_ConfigGrid", Type = typeof(GridControl))]
    public class ProcessBarConfig : global::QuariNex.Controls.ProcessBarConfig
    {
        public event RoutedEventHandler OnProcessStepDropped;

        public ProcessBarConfig()
        {
            this.DefaultStyleKey = typeof(ProcessBarConfig);
            this.AllowDrop = true;
        }

        public GridControl ConfigGrid { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ConfigGrid = GetTemplateChild("PART_ConfigGrid") as GridControl;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            if (OnProcessStepDropped != null)
                OnProcessStepDropped(this, e);
        }
    }
}
