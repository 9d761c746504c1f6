/*
 * Control with up and down repeat buttons in its template that re-raises their clicks as its own
 * bubbling ClickUpButton and ClickDownButton routed events, so containers can handle them without
 * reaching into the template. The static constructor registers both events and the default style
 * key. OnApplyTemplate then finds the parts named UpButton and DownButton and wires their Click
 * events to handlers that raise the matching routed event from this control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOUpDownButton : UserControl
    {
        /// <summary>
        /// Kept private, so outside code subscribes through the CLR events below, which add and
        /// remove handlers on this element's routed handler store.
        /// </summary>
        private static readonly RoutedEvent ClickUpButtonEvent;
        private static readonly RoutedEvent ClickDownButtonEvent;

        public event RoutedEventHandler ClickUpButton
        {
            add { AddHandler(CALBETOUpDownButton.ClickUpButtonEvent, value); }
            remove { RemoveHandler(CALBETOUpDownButton.ClickUpButtonEvent, value); }
        }
        public event RoutedEventHandler ClickDownButton
        {
            add { AddHandler(CALBETOUpDownButton.ClickDownButtonEvent, value); }
            remove { RemoveHandler(CALBETOUpDownButton.ClickDownButtonEvent, value); }
        }
        static CALBETOUpDownButton()
        {
            CALBETOUpDownButton.ClickUpButtonEvent = EventManager.RegisterRoutedEvent("ClickUpButton",
                                                                                  RoutingStrategy.Bubble,
                                                                                  typeof(RoutedEventHandler),
                                                                                  typeof(CALBETOUpDownButton));
            CALBETOUpDownButton.ClickDownButtonEvent = EventManager.RegisterRoutedEvent("ClickDownButton",
                                                                                  RoutingStrategy.Bubble,
                                                                                  typeof(RoutedEventHandler),
                                                                                  typeof(CALBETOUpDownButton));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOUpDownButton),
                                                     new FrameworkPropertyMetadata(typeof(CALBETOUpDownButton)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one that isn't a RepeatButton, is skipped, which leaves that
            // direction silent. Because a RepeatButton keeps firing Click while it is held, one
            // press can raise many routed events.
            RepeatButton Up = this.GetTemplateChild("UpButton") as RepeatButton;
            if (Up != null)
            {
                Up.Click += new RoutedEventHandler(UpButton_Click);
            }

            RepeatButton Down = this.GetTemplateChild("DownButton") as RepeatButton;
            if (Down != null)
            {
                Down.Click += new RoutedEventHandler(DownButton_Click);
            }

        }

        private void DownButton_Click(object sender, System.EventArgs e)
        {
            // The event is raised from this control, so handlers see the up/down control as its
            // source rather than the inner button.
            RoutedEventArgs ClickDownEventArgs = new RoutedEventArgs(CALBETOUpDownButton.ClickDownButtonEvent);
            RaiseEvent(ClickDownEventArgs);
        }

        private void UpButton_Click(object sender, System.EventArgs e)
        {
            RoutedEventArgs ClickUpEventArgs = new RoutedEventArgs(CALBETOUpDownButton.ClickUpButtonEvent);
            RaiseEvent(ClickUpEventArgs);
        }


    }
}
