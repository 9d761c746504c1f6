/*
 * Creates view models by reflection from an assembly and type name and keeps reference-counted
 * shared instances for named requests. Named requests and registrations live in one static
 * dictionary keyed by type and instance name, guarded by a lock on that dictionary. Each further
 * request for a key raises its count, and ReleaseViewModel lowers it and drops the entry at zero.
 * Unnamed requests create a new, untracked instance on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
   internal static class ViewModelLifetimeHelper
   {
      #region fields
      /// <summary>
      /// Keys have the form typeName[instanceName]; every access to this dictionary happens under a
      /// lock on it.
      /// </summary>
      private static readonly Dictionary<String, ItemData> _namedInstances = new Dictionary<String, ItemData>();
      #endregion fields

      #region Inner classes
      class ItemData
      {
         public Int32 Counter
         {
            set;
            get;
         }
         public String Key
         {
            set;
            get;
         }
         public IViewModel ViewModel
         {
            set;
            get;
         }

      }
      #endregion Inner classes

      #region methods

      private static IViewModel CreateViewModel(String typeName, String assemblyName)
      {
         var result = default(IViewModel);

         // If the type is missing, GetType returns null and CreateInstance throws; a type not
         // implementing IViewModel yields null through the as cast.
         Assembly a = Assembly.Load(assemblyName);

         var instType = a.GetType(typeName);
         result = Activator.CreateInstance(instType) as IViewModel;
         return result;
      }

      /// <summary>
      /// Запрос ViewModel
      /// </summary>
      /// <param name="instanceName">Имя экземпляра</param>
      /// <param name="moduleName">Имя модуля</param>
      /// <param name="typeName">Полное ИМЯ ViewModel типа (включая namespace)</param>
      /// <param name="assemblyName">Имя сборки, в которой находится ViewModel</param>
      /// <returns>ViewModel</returns>
      public static IViewModel RequestViewModel(String instanceName, String moduleName, String typeName, String assemblyName)
      {
         try
         {
            // A module name overrides the given assembly name and prefixes the type name: module
            // Sales with type OrdersViewModel gives assembly QuariNex.Sales.Client.ViewModels and
            // type QuariNex.Sales.Client.ViewModels.OrdersViewModel. The module load is waited on
            // before lookup.
            if (!String.IsNullOrEmpty(moduleName))
            {
               assemblyName = String.Format("QuariNex.{0}.Client.ViewModels", moduleName);
               typeName = String.Format("{0}.{1}", assemblyName, typeName);
               ModuleLoader.Instance.LoadModule(moduleName, null).Wait();
            }
            if (!String.IsNullOrEmpty(instanceName))
            {
               // Type A.B with instance main gives the key A.B[main].
               String key = String.Format("{0}[{1}]", typeName, instanceName);
               ItemData item;
               lock (_namedInstances)
               {
                  // The first request creates the instance inside the lock with count 1; later
                  // requests share it and add 1.
                  if (!_namedInstances.TryGetValue(key, out item))
                  {
                     _namedInstances.Add(key, item = new ItemData { ViewModel = CreateViewModel(typeName, assemblyName), Key = key, Counter = 1 });
                  }
                  else
                  {
                     item.Counter += 1;
                  }
               }
               return item.ViewModel;
            }

            return CreateViewModel(typeName, assemblyName);
         }
         catch
         {
            // проблемы загрузки логического слоя не относятся к виду бизнес-исключений при которых показывается окно с сообщением об исключении и закрывается программа - поэтому здесь лучше "наружу" вызывающего метода отдать null, а проблемы по работе с представлением обработаны и отображены внутри пользовательского кода
         }
         // Any failure in module loading, type lookup or creation ends here as null instead of an
         // exception.
         return null; 
      }

      public static bool ReleaseViewModel(IViewModel instance)
      {
         if (instance != null)
         {
            lock (_namedInstances)
            {
               // The dictionary is keyed by name, so the instance is matched by reference in a
               // linear scan.
               ItemData item = _namedInstances.Values.FirstOrDefault(s => s.ViewModel == instance);
               if (item != null)
               {
                  // An instance requested twice has count 2; the first release leaves 1 and
                  // returns false, the second reaches 0, removes the entry and returns true.
                  if ((item.Counter -= 1) == 0)
                  {
                     _namedInstances.Remove(item.Key);
                  }
                  return item.Counter == 0;
               }
            }
         }
         // Null or untracked instances report true, the same as a final release.
         return true;
      }

      public static void RegisterViewModel(String instanceName, IViewModel instance) 
      {
         if (!String.IsNullOrEmpty(instanceName))
         {
            // The key uses the runtime type's full name, so RequestViewModel finds this instance
            // only when its typeName is that same full name.
            String key = String.Format("{0}[{1}]", instance.GetType().FullName, instanceName);
            ItemData item;

            lock (_namedInstances)
            {
               if (!_namedInstances.TryGetValue(key, out item))
               {
                  _namedInstances.Add(key, item = new ItemData { ViewModel = instance, Key = key, Counter = 1 });
               }
               else
               {
                  // A duplicate key throws instead of replacing and leaves the existing count as
                  // it was; a registered instance starts at 1, so one release removes it.
                  throw new NotSupportedException("Replacing an existing instance is not supported");
               }
            }
         }
         else
         {
            throw new ArgumentException("Name of instance must not be null or empty");
         }
      }
      #endregion
   }
}
