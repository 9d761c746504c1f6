/*
 * Holds the string settings a ribbon XML definition gives one command item and turns them into a
 * bar item's name and caption. Both Init overloads copy the command's CommandId into the control's
 * BarItemName and set its Content from GetText. GetText chooses between the command's short label,
 * its full label and AltLabelTitle according to the item's flags. The flags are strings, not
 * booleans: GetText parses them with Convert.ToBoolean, so a non-empty value other than a
 * case-insensitive "True" or "False" throws a FormatException when the text is built.
 */
using QuariNex.Platform.Client.Core;
using System.Windows;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;

namespace QuariNex.Platform.Client.Controls
{
	/// <summary>
	/// 封装Ribbon XML控件项的公共属性
	/// </summary>
	public class RibbonXMLControlItem
	{
        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>The name of the command.</value>
        public string CommandName
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the X key.
        /// </summary>
        /// <value>The X key.</value>
        public string XKey
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the size of the image.
        /// </summary>
        /// <value>The size of the image.</value>
        public string ImageSize
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is label visible.
        /// </summary>
        /// <value><c>true</c> if this instance is label visible; otherwise, <c>false</c>.</value>
        public string IsLabelVisible
        {
            // Null or empty counts as visible in GetText; "False" makes GetText return an empty
            // string whatever the other settings hold.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is label desc visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is label desc visible; otherwise, <c>false</c>.
        /// </value>
        public string IsLabelDescVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is image visible.
        /// </summary>
        /// <value><c>true</c> if this instance is image visible; otherwise, <c>false</c>.</value>
        public string IsImageVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is single line.
        /// </summary>
        /// <value><c>true</c> if this instance is single line; otherwise, <c>false</c>.</value>
        public string IsSingleLine
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the alternative label title.
        /// </summary>
        /// <value>The alternative label title.</value>
        public string AltLabelTitle
        {
            // When non-empty, GetText prefers this over the command's LabelTitle. With short
            // labels on, it fills in for a missing ShortLabelTitle.
            get;
            set;
        }

		/// <summary>
		/// Gets or sets a value indicating whether the short label title of the command is used.
		/// </summary>
		/// <value><c>true</c> if the short label title is used; otherwise, <c>false</c>.</value>
		public string UseShortLabelTitle
		{
			// Null or empty counts as false in GetText, so short labels are used only when this
			// parses to true.
			get;
			set;
		}

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public string Width
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets a value indicating whether [color-button].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [color-button]; otherwise, <c>false</c>.
		/// </value>
		public string ColorButton
		{
			get;
			set;
		}

        /// <summary>
        /// Inits the specified command.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="command">The command.</param>
        public virtual void Init(FrameworkContentElement control,IRibbonCmdCommand command)
        {           
            //绑定
            if (command != null && control != null)
            {
                // CommandName is recorded before the type test, so it is set even when the control
                // is not a BarItem and the control itself is left unchanged.
                CommandName = command.CommandId;
                BarItem barItem = control as BarItem;
				if (barItem != null)
				{
					barItem.BarItemName = command.CommandId;
					barItem.Content = GetText(command);
				}
            }
        }

        /// <summary>
        /// Inits the specified command.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="command">The command.</param>
        public virtual void Init(RibbonMenuItem control, IRibbonCmdCommand command)
        {
            //绑定
            if (command != null && control != null)
            {
                // Unlike the FrameworkContentElement overload, this one leaves CommandName
                // unchanged.
                control.BarItemName = command.CommandId;
                control.Content = this.GetText(command);
            }
        }


        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>System.String.</returns>
        public string GetText(IRibbonCmdCommand command)
        {

            // Worked cases: IsLabelVisible "False" gives an empty string. UseShortLabelTitle
            // "True" with an empty ShortLabelTitle and AltLabelTitle "Open" gives "Open". Both
            // flags empty, an empty AltLabelTitle and LabelTitle "Save" gives "Save". The command
            // is read only when labels are visible and must be non-null then; both Init overloads
            // check this before calling.
            string text = string.Empty;
            if (string.IsNullOrEmpty(this.IsLabelVisible) || System.Convert.ToBoolean(this.IsLabelVisible))
            {
                if (!string.IsNullOrEmpty(this.UseShortLabelTitle) && System.Convert.ToBoolean(this.UseShortLabelTitle))
                {
                    if (!string.IsNullOrEmpty(command.ShortLabelTitle))
                    {
                        text = command.ShortLabelTitle;
                    }
                    else if (!string.IsNullOrEmpty(this.AltLabelTitle))
                    {
                        text = this.AltLabelTitle;
                    }
                    else
                    {
                        // Taken without an emptiness test, so a null LabelTitle makes GetText
                        // return null on this path, while the last branch below leaves the empty
                        // string instead.
                        text = command.LabelTitle;
                    }
                }
                else if (!string.IsNullOrEmpty(this.AltLabelTitle))
                {
                    text = this.AltLabelTitle;
                }
                else if (!string.IsNullOrEmpty(command.LabelTitle))
                {
                    text = command.LabelTitle;
                }
            }
            else
            {
                text = string.Empty;
            }

            return text;

        }
	}
}
