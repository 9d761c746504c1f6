using System;
using System.Windows;
using System.Windows.Data;

namespace QuariNex.Platform.Client.Views
{
 /// <summary>
 /// Содержит extension методы для упрощения процесса создания биндингов.
 /// </summary>
 public static class BindingHelper
 {
  #region extensions - SetBinding
  /// <summary>
  /// Создает и устанавливает биндинг объекта.
  /// </summary>
  /// <param name="target">Объект для которого создается и устанавливается биндинг.</param>
  public static void SetBinding
  (
   this FrameworkContentElement target,
   DependencyProperty targetProperty,
   object source,
   string path,
   BindingMode mode
  )
  {
   var binding = new Binding(path) { Mode = mode, Source = source };
   target.SetBinding(targetProperty, binding);
  }

  /// <summary>
  /// Создает и устанавливает биндинг объекта.
  /// </summary>
  /// <param name="target">Объект для которого создается и устанавливается биндинг.</param>
  public static void SetBinding
  (
   this FrameworkElement target,
   DependencyProperty targetProperty,
   object source,
   string path
  )
  {
   var binding = new Binding(path) { Source = source };
   target.SetBinding(targetProperty, binding);
  }

  /// <summary>
  /// Создает и устанавливает биндинг объекта.
  /// </summary>
  /// <param name="target">Объект для которого создается и устанавливается биндинг.</param>
  public static void SetBinding
  (
   this FrameworkElement target,
   DependencyProperty targetProperty,
   object source,
   string path,
   BindingMode mode
  )
  {
   var binding = new Binding(path) { Mode = mode, Source = source };
   target.SetBinding(targetProperty, binding);
  }

  /// <summary>
  /// Создает и устанавливает биндинг объекта.
  /// </summary>
  /// <param name="target">Объект для которого создается и устанавливается биндинг.</param>
  public static void SetBinding
  (
   this FrameworkElement target,
   DependencyProperty targetProperty,
   object source,
   string path,
   IValueConverter converter
  )
  {
   var binding = new Binding(path) { Source = source, Converter = converter };
   target.SetBinding(targetProperty, binding);
  }

  public static void SetBinding
  (
   this FrameworkElement target,
   DependencyProperty targetProperty,
   object source,
   string path,
   UpdateSourceTrigger updateSourceTrigger,
   IValueConverter converter
  )
  {
   var binding = new Binding(path) { Source = source, UpdateSourceTrigger = updateSourceTrigger, Converter = converter };
   target.SetBinding(targetProperty, binding);
  }
  #endregion
 }
}
