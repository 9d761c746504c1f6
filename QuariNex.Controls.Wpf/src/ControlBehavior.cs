/*
 * Base of the visual-state behaviours: attached to a control of TargetType, it listens to the
 * properties a subclass names and moves the control to the matching visual state. VisualStateBehavior
 * registers and removes the property change listeners.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public abstract class ControlBehavior
    {
        protected ControlBehavior()
        {
            UpdateStateHandler = (sender, e) => UpdateState((Control)sender, true);
        }

        protected internal abstract Type TargetType { get; }

        protected EventHandler UpdateStateHandler { get; private set; }

        public void Attach(Control control)
        {
            OnAttach(control);
            UpdateState(control, false);
        }

        public void Detach(Control control)
        {
            OnDetach(control);
        }

        protected virtual void OnAttach(Control control)
        {
            if (!TargetType.IsInstanceOfType(control))
                throw new ArgumentException("The behaviour applies to " + TargetType.Name + " only.", "control");
        }

        protected virtual void OnDetach(Control control)
        {
        }

        protected virtual void UpdateState(Control control, bool useTransitions)
        {
        }
    }

    public static class VisualStateBehavior
    {
        public static void AddValueChanged(DependencyProperty property, Type ownerType, object target, EventHandler handler)
        {
            DependencyPropertyDescriptor.FromProperty(property, ownerType).AddValueChanged(target, handler);
        }

        public static void RemoveValueChanged(DependencyProperty property, Type ownerType, object target, EventHandler handler)
        {
            DependencyPropertyDescriptor.FromProperty(property, ownerType).RemoveValueChanged(target, handler);
        }
    }
}
