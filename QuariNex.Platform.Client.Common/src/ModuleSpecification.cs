/*
 * Describes one module: its name, its type, the frames and views it declares keyed by name, and
 * the file name of its ribbon definition. The product reader fills the two dictionaries while
 * parsing, and callers look entries up with the two Get methods.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common {

   public class ModuleSpecification : IModuleSpecification {
      #region IModuleSpecification Members

      public string Name { get; set; }

      /// <summary>
      /// Gets or sets the type of the general.
      /// </summary>
      ///<value></value>
      public ModuleTypes ModuleType {
         get { return _moduleType; }
         set { _moduleType = value; }
      }

      public Dictionary<string, IFrameSpecification> FrameSpecifications {
         get { return _frameSpecifications; }
         set { _frameSpecifications = value; }
      }

      public Dictionary<string, IViewSpecification> ViewSpecifications {
         get { return _viewSpecifications; }
         set { _viewSpecifications = value; }
      }

      /// <summary>
      /// Returns null instead of throwing when the name is absent. Keys match case-sensitively
      /// under the dictionary's default comparer, and a null name throws ArgumentNullException from
      /// ContainsKey.
      /// </summary>
      public IFrameSpecification GetFrameSpecification(string frameName) {
         if (_frameSpecifications.ContainsKey(frameName)) {
            return _frameSpecifications[frameName];
         } else {
            return null;
         }
      }

      public IViewSpecification GetViewSpecification(string viewName) {
         if (_viewSpecifications.ContainsKey(viewName)) {
            return _viewSpecifications[viewName];
         } else {
            return null;
         }
      }

      public string RibbonXmlDefinition { get; set; }
      #endregion

      /// <summary>
      /// Sub is the module type until a different one is assigned.
      /// </summary>
      private ModuleTypes _moduleType = ModuleTypes.Sub;
      private Dictionary<string, IFrameSpecification> _frameSpecifications = new Dictionary<string, IFrameSpecification>();
      private Dictionary<string, IViewSpecification> _viewSpecifications = new Dictionary<string, IViewSpecification>();
   }
}
