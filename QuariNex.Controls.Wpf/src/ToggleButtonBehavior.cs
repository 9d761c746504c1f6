/*
 * Extends the button state handling to ToggleButton by also reacting to IsChecked. OnAttach and
 * OnDetach first run the base versions for the three button properties and then add or remove
 * IsChecked alone, so a toggle button ends up with four registrations.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    public class ToggleButtonBehavior : ButtonBaseBehavior
    {
        protected internal override Type TargetType
        {
            get
            {
                return typeof(ToggleButton);
            }
        }

        protected override void OnAttach(Control control)
        {
            base.OnAttach(control);

            ToggleButton targetToggleButton = (ToggleButton)control;

            Type type = typeof(ToggleButton);
            VisualStateBehavior.AddValueChanged(ToggleButton.IsCheckedProperty, type, targetToggleButton, UpdateStateHandler);
        }

        protected override void OnDetach(Control control)
        {
            base.OnDetach(control);

            ToggleButton targetToggleButton = (ToggleButton)control;

            Type type = typeof(ToggleButton);
            VisualStateBehavior.RemoveValueChanged(ToggleButton.IsCheckedProperty, type, targetToggleButton, UpdateStateHandler);
        }

        protected override void UpdateState(Control control, bool useTransitions)
        {
            ToggleButton toggleButton = (ToggleButton)control;
            // A null IsChecked is the third state and maps to Indeterminate; true gives Checked
            // and false gives Unchecked.
            if (!toggleButton.IsChecked.HasValue)
            {
                VisualStateManager.GoToState(toggleButton, "Indeterminate", useTransitions);
            }
            else if (toggleButton.IsChecked.Value)
            {
                VisualStateManager.GoToState(toggleButton, "Checked", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(toggleButton, "Unchecked", useTransitions);
            }

            // After the check state, the base sets Disabled, Pressed, MouseOver or Normal, so each
            // update applies two states; a checked, hovered button gets Checked and MouseOver.
            base.UpdateState(control, useTransitions);
        }
    }
}
