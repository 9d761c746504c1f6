/*
 * View-model item base built on a dynamic model; the constructor casts it with as, so a model
 * lacking IModel reaches the base as null, and GetDynamicModel returns the stored object untyped.
 */
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels
{
   public class DynamicViewModelItemBase: ViewModelItemBase
   {
      /// <summary>
      /// Конструктор
      /// </summary>
      internal DynamicViewModelItemBase(IDynamicModel modelObject)
         : base(modelObject as IModel)
      {
      }

      /// <summary>
      /// Возвращает модель объекта
      /// </summary>
      /// <returns></returns>
      protected internal object GetDynamicModel()
      {
         return base.ModelObject;
      }
   }
}
