using QuariNex.Platform.Client.Core;
using System;

namespace QuariNex.Services.Platform.Client.Core
{
	/// <summary>
	/// Attribute applied in setting
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class SettingEditionAttribute : System.Attribute
	{
		private EditionTypes _edition;

		/// <summary>
		/// edition
		/// </summary>
		public EditionTypes Edition
		{
			get
			{
				return _edition;
			}
			set
			{
				_edition = value;
			}
		}
		/// <summary>
		/// Constructor for this type
		/// </summary>
		public SettingEditionAttribute(EditionTypes edition)
		{
			_edition = edition;
		}
	}
	/// <summary>
	/// This delegate is used to apply a profile model
	/// </summary>
	/// <param name="profileModel">user setting model for current module</param>
	public delegate void ApplyEvent(IModel profileModel);
}
