/*
 * Holds one container's layout as read from the product XML: its name, title, layout type and the
 * ordered list of control references placed in it. The reference list starts out empty so a reader
 * can append to it straight away, and the setter can replace it.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common {
   public class FrameSpecification : IFrameSpecification {
      public string Name {
         get {
            return _name;
         }
         set {
            _name = value;
         }
      }

      public string Title {
         get {
            return _title;
         }
         set {
            _title = value;
         }
      }

      public string Layout {
         get {
            return _layout;
         }
         set {
            _layout = value;
         }
      }

      public List<IFrameControlReferences> FrameControlReferences {
         get {
            return _frameControlReferences;
         }
         set {
            _frameControlReferences = value;
         }
      }

      private string _name;
      private string _title;
      private string _layout;
      private List<IFrameControlReferences> _frameControlReferences = new List<IFrameControlReferences>();
   }
}
