using System;
using System.Collections.Generic;

namespace QuariNex.Platform.Client.Core
{
  public interface IBusinessProxy
  {
    Guid IdGuid { get; set; }

    int Id { get; set; }

    int Version { get; set; }

    bool IsDirty { get; set; }

    /// <summary>
    /// Валидация данных, используется в случаях, когда данные извне попадают во внутренний трек прокси:
    ///   Метод загрузки представления
    ///   Метод создания журнала
    ///   Метод сохранения журнала
    /// </summary>
    /// <returns></returns>
    bool Validate();

    /// <summary>
    /// Gets the tool tip text.
    /// </summary>
    /// <value>The tool tip text.</value>
    string ToolTipText { get; }

    /// <summary>
    /// Gets the text for displaying in comboboxes, etc.
    /// </summary>
    /// <value>The display text.</value>
    string DisplayText { get; }

    /// <summary>
    /// Gets the error messages.
    /// </summary>
    /// <value>The error messages.</value>
    Dictionary<string, string> ErrorMessages { get; }

    /// <summary>
    /// переопределение Copy
    /// </summary>
    /// <param name="objectToCopy"></param>
    /// <returns></returns>
    IBusinessProxy Copy(IBusinessProxy objectToCopy);

    /// <summary>
    /// Клонирование записи
    /// </summary>
    /// <returns></returns>
    IBusinessProxy Clone();
  }
}
