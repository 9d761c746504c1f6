/*
 * Defines the container used for each row of the element strip; it remembers the width from its
 * first measure pass and stretches its content vertically.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using QuariNex.Services.Navigator.Wpf.Common;

namespace QuariNex.Services.Navigator.Wpf
{
    [DefaultEvent("Selected")]
    public class ElementItem : ListBoxItem
    {
        /// <summary>
        /// True only until the first measure pass, so OriginalWidth keeps that first width and
        /// later re-measures, for example after a resize, leave it unchanged.
        /// </summary>
        private bool isGotWidth = true;

        public double OriginalWidth { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ContentPresenter cp = Utils.FindVisualChild<ContentPresenter>(this);
            if (cp != null)
            {
                cp.SetValue(ContentPresenter.VerticalAlignmentProperty, VerticalAlignment.Stretch);
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size size = base.MeasureOverride(constraint);

            if (this.isGotWidth)
            {
                this.OriginalWidth=size.Width;
                this.isGotWidth = false;
            }
           
            return size;
        }

    }
}
