/*
 * Wraps a ContainerConfigModel built from the constructor arguments. It exposes the model's
 * identifier, title, module name, view class name and start-up flag as bindable properties. Every
 * getter reads straight from the model returned by GetModel. Every setter writes to that model and
 * raises a property-change notification only when the new value differs, so the model is the one
 * store for these values.
 */
using System;
using GalaSoft.MvvmLight;
using QuariNex.Platform.Client.Logic;

namespace QuariNex.Platform.Client.ViewModels
{
   public class ContainerConfigViewModelItem : ViewModelItemBase
   {
      /// <summary>
      /// Конструктор
      /// </summary>
      public ContainerConfigViewModelItem(Guid id, string title, string modulename, string viewclassname, bool initimmediately)
         : base(new ContainerConfigModel(id, title, modulename, viewclassname, initimmediately))
      {

      }

      /// <summary>
      /// Идентификатор контейнера
      /// </summary>
      public Guid ID
      {
         get
         {
            // Nothing is cached here; each read goes back to the model, so a change made on the
            // model directly shows up on the next read but raises no notification.
            return GetModel<ContainerConfigModel>().ID;
         }

         set
         {
            // The inequality check suppresses notifications for repeated assignments; for the
            // string properties it compares values, so assigning an equal string held in another
            // instance raises nothing.
            if (GetModel<ContainerConfigModel>().ID != value)
            {
               GetModel<ContainerConfigModel>().ID = value;
               RaisePropertyChanged(() => ID);
            }
         }
      }

      /// <summary>
      /// Наименование
      /// </summary>
      public string Title
      {
         get
         {
            return GetModel<ContainerConfigModel>().Title;
         }

         set
         {
            if (GetModel<ContainerConfigModel>().Title != value)
            {
               GetModel<ContainerConfigModel>().Title = value;
               RaisePropertyChanged(() => Title);
            }
         }
      }

      /// <summary>
      /// Модуль
      /// </summary>
      public string ModuleName
      {
         get
         {
            return GetModel<ContainerConfigModel>().ModuleName;
         }

         set
         {
            if (GetModel<ContainerConfigModel>().ModuleName != value)
            {
               GetModel<ContainerConfigModel>().ModuleName = value;
               RaisePropertyChanged(() => ModuleName);
            }
         }
      }

      /// <summary>
      /// Класс контейнера
      /// </summary>
      public string ViewClassName
      {
         get
         {
            return GetModel<ContainerConfigModel>().ViewClassName;
         }

         set
         {
            if (GetModel<ContainerConfigModel>().ViewClassName != value)
            {
               GetModel<ContainerConfigModel>().ViewClassName = value;
               RaisePropertyChanged(() => ViewClassName);
            }
         }
      }

      /// <summary>
      /// Инициализация при старте
      /// </summary>
      public bool InitImmediately
      {
         get
         {
            return GetModel<ContainerConfigModel>().InitImmediately;
         }

         set
         {
            if (GetModel<ContainerConfigModel>().InitImmediately != value)
            {
               GetModel<ContainerConfigModel>().InitImmediately = value;
               // The notification fires after the model has been updated, so a listener reading
               // Title in response already sees the new value.
               RaisePropertyChanged(() => InitImmediately);
            }
         }
      }
   }
}
