/*
 * Time-entry box built on MaskedDateTimeTextBox that lets the Up and Down keys step the time part
 * under the caret, with the mask work done by _maskedStringAnalyzer. The other public members pass
 * text to the same analyzer to complete the mask or handle AM/PM text.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
	public class MaskedTimeTextBox : MaskedDateTimeTextBox
	{
		#region 构造方法

		#endregion

		#region 重写方法

		/// <summary>
		/// 重写预览键按下事件,<see cref="OnPreviewKeyDown"/>
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);
			// Base handling runs first; Up and Down are then marked handled so the text box does
			// not also move the caret.
			if (e.Key == Key.Up)
			{
                ChangTimePartValue(this.CaretIndex, CaretOrientation.Up);
				e.Handled = true;
			}
			else if (e.Key == Key.Down)
			{
                ChangTimePartValue(this.CaretIndex, CaretOrientation.Down);
				e.Handled = true;
			}
		}

		#endregion

		#region 方法

		#region 公有方法

		/// <summary>
		/// 改变日期时间段值
		/// </summary>
		public void ChangTimePartValue(int currentIndex, CaretOrientation orientation)
		{
			// The part is found from the given position before the text is replaced, and its start
			// and length are reused afterwards to reselect the same part.
			DateTimeFormatPartDescriptor lPart = _maskedStringAnalyzer.GetCurrentDateTimeDescriptor(currentIndex);

			if (string.IsNullOrEmpty(this.Text) || lPart == null)
				return;
			// An AM or PM part toggles whatever the direction, after the text is completed to the
			// full mask.
			if (lPart.StringType == EDateTimeStringType.AM || lPart.StringType == EDateTimeStringType.PM)
			{
				string lTxt = _maskedStringAnalyzer.AutoCompleteAll(this.Text);
				lTxt = _maskedStringAnalyzer.SwitchAMPMPartValue(lTxt);
				this.Text = lTxt;
			}
			else
			{
				if (orientation == CaretOrientation.Up)
					this.Text = _maskedStringAnalyzer.IncreaseDateTimePartValue(this.Text, currentIndex);
				else
					this.Text = _maskedStringAnalyzer.DecreaseDateTimePartValue(this.Text, currentIndex);
			}
			_isIgnoreSeletionChange = true;
			this.Select(lPart.StartPosition, lPart.Length);
			_isIgnoreSeletionChange = false;
		}


		/// <summary>
		/// 结束编辑
		/// </summary>
		public void EndEdit()
		{
			this.Text = _maskedStringAnalyzer.AutoCompleteAll(this.Text);
		}

		/// <summary>
		/// 获取日期时间Am/Ppm表达式
		/// </summary>
		/// <param name="txt"></param>
		/// <returns></returns>
		public string GetDateTimeAMPMExpression(string txt)
		{
			return _maskedStringAnalyzer.GetDateTimeAMPMExpression(txt);
		}

		/// <summary>
		/// 删除日期时间文本中的Am/Pm值
		/// </summary>
		/// <param name="txt"></param>
		/// <returns></returns>
		public string RemoveAMPMFromDateTimeText(string txt)
		{
			return _maskedStringAnalyzer.RemoveAMPMFromDateTimeText(txt);
		}
		#endregion
		#endregion
	}
}
