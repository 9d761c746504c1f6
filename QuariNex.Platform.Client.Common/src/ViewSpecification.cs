/*
 * A plain, settable description of one view: where its class lives, how it is titled and sized,
 * and whether it is a widget or a task control. The product reader fills every property except
 * Param.
 */
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common {

   public class ViewSpecification : IViewSpecification {

      #region IViewSpecification Members

      /// <summary>
      /// Gets or sets the name.
      /// </summary>
      ///<value></value>
      public string Name {
         get;
         set;
      }

      public string Title {
         get;
         set;
      }

      public string Assembly {
         get;
         set;
      }

      public string ClassName {
         get;
         set;
      }

      public bool IsWidget {
         get;
         set;
      }

      public bool IsTaskControl {
         get;
         set;
      }

      public string Param {
         get;
         set;
      }

      public double Width { get; set; }

      #endregion
   }
}
