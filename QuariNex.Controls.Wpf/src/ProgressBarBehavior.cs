/*
 * Maps a ProgressBar's IsIndeterminate flag onto its Determinate or Indeterminate visual state.
 * Attaching registers UpdateStateHandler for changes of that property, and detaching removes the
 * same registration, so each attach must be paired with a detach on the same control. UpdateState
 * then picks the state from the current value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    /// <include file='CodeDoc\ProgressBarBehavior.xml' path='//CodeDoc/class[@name="ProgressBarBehavior"]/*' />
    public class ProgressBarBehavior : ControlBehavior
    {
        /// <summary>
        /// Gets target type for behavior.
        /// </summary>
        protected override internal Type TargetType
        {
            get
            {
                // The casts to ProgressBar in the methods below rely on the control being of this
                // type.
                return typeof(ProgressBar);
            }
        }

        #region ControlBehavior members

        /// <summary>
        /// Called when the behavior is attached to a control, so we can listen to state property changes.
        /// </summary>
        protected override void OnAttach(Control control)
        {
            base.OnAttach(control);
            ProgressBar progressBar = (ProgressBar)control;
            Type dpOwner = typeof(ProgressBar);
            VisualStateBehavior.AddValueChanged(ProgressBar.IsIndeterminateProperty, dpOwner, progressBar, UpdateStateHandler);
        }

        /// <summary>
        /// Called when we're detaching, so we can clean up any attached properties...
        /// </summary>
        protected override void OnDetach(Control control)
        {
            base.OnDetach(control);
            ProgressBar progressBar = (ProgressBar)control;
            Type dpOwner = typeof(ProgressBar);
            // Passes the same property, owner, control and handler as OnAttach, so the
            // registration added there is the one that is removed.
            VisualStateBehavior.RemoveValueChanged(ProgressBar.IsIndeterminateProperty, dpOwner, progressBar, UpdateStateHandler);
        }

        /// <summary>
        /// Update control visual states, based on state properties.
        /// </summary>
        protected override void UpdateState(Control control, bool useTransitions)
        {
            ProgressBar progressBar = (ProgressBar)control;
            // IsIndeterminate false, the ProgressBar default, selects Determinate, and true
            // selects Indeterminate. useTransitions is passed through to decide whether the change
            // is animated.
            if (!progressBar.IsIndeterminate)
            {
                VisualStateManager.GoToState(progressBar, "Determinate", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(progressBar, "Indeterminate", useTransitions);
            }
            base.UpdateState(control, useTransitions);
        }

        #endregion
    }
}
