/*
 * Drives the standard button visual states from a ButtonBase's IsEnabled, IsPressed and
 * IsMouseOver values. After the base attach, OnAttach hands each of the three properties with
 * UpdateStateHandler to VisualStateBehavior.AddValueChanged. OnDetach passes the same three to
 * RemoveValueChanged, so the two lists must be kept identical. UpdateState picks one state and
 * then calls the base class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    public class ButtonBaseBehavior : ControlBehavior
    {
        protected internal override Type TargetType
        {
            get
            {
                return typeof(ButtonBase);
            }
        }

        protected override void OnAttach(Control control)
        {
            base.OnAttach(control);

            // The cast throws for any control that is not a ButtonBase.
            ButtonBase targetButtonBase = (ButtonBase)control;

            Type type = typeof(ButtonBase);
            VisualStateBehavior.AddValueChanged(ButtonBase.IsMouseOverProperty, type, targetButtonBase, UpdateStateHandler);
            VisualStateBehavior.AddValueChanged(ButtonBase.IsEnabledProperty, type, targetButtonBase, UpdateStateHandler);
            VisualStateBehavior.AddValueChanged(ButtonBase.IsPressedProperty, type, targetButtonBase, UpdateStateHandler);
        }

        protected override void OnDetach(Control control)
        {
            base.OnDetach(control);

            ButtonBase targetButtonBase = (ButtonBase)control;

            Type type = typeof(ButtonBase);
            VisualStateBehavior.RemoveValueChanged(ButtonBase.IsMouseOverProperty, type, targetButtonBase, UpdateStateHandler);
            VisualStateBehavior.RemoveValueChanged(ButtonBase.IsEnabledProperty, type, targetButtonBase, UpdateStateHandler);
            VisualStateBehavior.RemoveValueChanged(ButtonBase.IsPressedProperty, type, targetButtonBase, UpdateStateHandler);
        }

        protected override void UpdateState(Control control, bool useTransitions)
        {
            ButtonBase button = (ButtonBase)control;
            // Checks run in priority order. A disabled button shows Disabled even when hovered or
            // pressed, and a pressed, hovered button shows Pressed rather than MouseOver.
            if (!button.IsEnabled)
            {
                VisualStateManager.GoToState(button, "Disabled", useTransitions);
            }
            else if (button.IsPressed)
            {
                VisualStateManager.GoToState(button, "Pressed", useTransitions);
            }
            else if (button.IsMouseOver)
            {
                VisualStateManager.GoToState(button, "MouseOver", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(button, "Normal", useTransitions);
            }
            base.UpdateState(control, useTransitions);
        }
    }
}
