/*
 * A trigger action that moves keyboard focus to its target control when invoked, and does nothing
 * when no target is set.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace QuariNex.Platform.Client.Controls
{
    public class SetFocusTrigger : TargetedTriggerAction<Control>
    {
        protected override void Invoke(object parameter)
        {
            if (Target == null)
                return;
            Target.Focus();
        }
    }
}
