namespace QuariNex.Platform.Security
{
    /// <summary>
    /// IActiveRight interface
    /// </summary>
	public interface IAccessLevel
	{
        /// <summary>
        /// Gets or sets the Access Right level
        /// </summary>
		int AccessRightLevel
		{
			get;
			set;
		}

	}
}
