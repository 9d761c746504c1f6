/*
 * Supplies one shared, lazily created messenger built on the MvvmLight messenger and exposes it as
 * IMessenger through Default.
 */
using System;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common {

   public class Messenger : GalaSoft.MvvmLight.Messaging.Messenger, IMessenger {
      public static IMessenger Default {
         get {
            // Double-checked creation: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both saw null from each creating an instance.
            if (_defaultInstance == null) {
               lock (CreationLock) {
                  if (_defaultInstance == null) {
                     _defaultInstance = new Messenger();
                  }
               }
            }
            return _defaultInstance;
         }
      }
      private static IMessenger _defaultInstance;
      private static readonly Object CreationLock = new Object();

      /// <summary>
      /// Initializes a new instance of the <see cref="Messenger"/> class.
      /// </summary>
      public Messenger() {
      }
   }
}
