namespace QuariNex.Platform.Client.Core
{
  public interface IContentView: IViewMvp
  {
    #region Данные

    /// <summary>
    ///   An object used for storing and changing the underlying contents.
    /// </summary>
    /// <value>The context.</value>
    IBusinessProxy Context { get; set; }

    /// <summary>
    ///   Актуальная запись, находящаяся в Context..
    ///   Если в Context храниться List - заполнен.
    ///   Если в Context храниться BP - равен Context.
    /// </summary>
    /// <value>The current BP.</value>
    IBusinessProxy CurrentBP { get; }

    /// <summary>
    ///   Gets a value indicating whether this instance is dirty or new.
    /// </summary>
    /// <value><c>true</c> if this instance is dirty or new; otherwise, <c>false</c>.</value>
    bool IsDirty { get; }

    /// <summary>
    /// Gets or sets a value indicating whether is save needed.
    /// </summary>
    /// <value><c>true</c> if is save needed; otherwise, <c>false</c>.</value>
    bool IsSaveNeeded { get; set; }
    #endregion

    #region Методы

    void InitContentView();
    void InitContentView(IFrame frame);

    #region Отображение чанных

    #region Обработка сохранения

    bool Save();
    bool Save(out string errorMsg);

    /// <summary>
    /// Can the data be saved.
    /// </summary>
    /// <returns><c>true</c> if this instance can save; otherwise, <c>false</c>.</returns>
    bool CanSave();   

    /// <summary>
    /// Событие на отмену сохранения
    /// </summary>
    void Cancel();
    bool CanCancel();

    #endregion

    #region Обработка добавления новых записей

    void InsertRow();
    bool CanInsertRow();

    void AppendRow();
    bool CanAppendRow();
    #endregion

    #region Обработка добавления элементов
    
    bool CanAddParentElement();
    bool CanAddChildElement();

    void AddParentElement();
    void AddChildElement();


    #endregion

    bool IsNew { get;}

    #region Обработка удаления записей
    bool CanDeleteRows();
    void DeleteRows();
    void DeleteRows(out string errorMsg);
    #endregion

    bool Validate();
    #endregion
    #endregion
  }
}
