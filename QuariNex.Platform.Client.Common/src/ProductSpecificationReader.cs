/*
 * Parses the product XML file into the client environment's product specification.
 * ReadProductSpecification loads the file and descends through modules, components, controls,
 * containers and control references. Each reader handles only the direct children with the
 * expected element name and ignores all others. Modules, views and frames are added to name-keyed
 * dictionaries as they are met, and desktop widgets to a list. The edition element also sets
 * ClientEnvironment's edition and may change the gateway type, so reading has effects beyond the
 * specification.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common {
   /// <summary>
   /// read Product Specification
   /// </summary>
   public static class ProductSpecificationReader {

      /// <summary>
      /// Returns false only when the file does not exist. An existing file whose root element has a
      /// different name is left unread yet still yields true, and malformed XML throws from Load.
      /// </summary>
      public static bool ReadProductSpecification(string xmlName) {
         var doc = new XmlDocument();
         // A null resolver keeps Load from resolving external resources, such as DTDs, that the
         // document references.
         doc.XmlResolver = null;
         if (File.Exists(xmlName)) {
            doc.Load(xmlName);
            XmlNode node = doc.DocumentElement;
            if (node.Name == "calbetoProductSpecification") {
               ReadCalbetoProductSpecification(node);
            }
            return true;
         }
         return false;
      }

      /// <summary>
      /// Loads the file again and reads the name attribute of the splash screen element under the
      /// root. A missing file, element or attribute each give an empty string.
      /// </summary>
      public static string GetSplashPathImage(string xmlName) {
         var doc = new XmlDocument();
         doc.XmlResolver = null;
         if (File.Exists(xmlName)) {
            doc.Load(xmlName);
            XmlNode node = doc.SelectSingleNode("/calbetoProductSpecification/calbetoSplashScreen");
            if (node == null || node.Attributes["name"] == null) {
               return string.Empty;
            }
            return node.Attributes["name"].Value;
         }
         return string.Empty;
      }

      /// <summary>
      /// Builds one view from a control element, taking the assembly from the enclosing component.
      /// The title falls back to the name when the title attribute is missing or empty. A second
      /// control with a name already in the module makes Dictionary.Add throw ArgumentException,
      /// which ends the whole read.
      /// </summary>
      private static bool ReadCalbetoControl(IModuleSpecification moduleSpecification, string assembly, XmlNode xNode) {
         IViewSpecification viewSpecification = new ViewSpecification();
         viewSpecification.Name = GetNamedItemString(xNode.Attributes, "name");
         viewSpecification.Assembly = assembly;
         viewSpecification.ClassName = GetNamedItemString(xNode.Attributes, "class");
         viewSpecification.IsWidget = GetNamedItemBool(xNode.Attributes, "isWidget");
         viewSpecification.IsTaskControl = GetNamedItemBool(xNode.Attributes, "isTaskControl");
         // Width is parsed with the invariant culture, so "12.5" reads as 12.5 whatever the
         // machine's locale; an absent or unparseable value gives 0.
         viewSpecification.Width = GetNamedItemDouble(xNode.Attributes, "width");
         if (GetNamedItemString(xNode.Attributes, "title") != string.Empty) {
            viewSpecification.Title = GetNamedItemString(xNode.Attributes, "title");
         } else {
            viewSpecification.Title = GetNamedItemString(xNode.Attributes, "name");
         }
         moduleSpecification.ViewSpecifications.Add(viewSpecification.Name, viewSpecification);
         return true;
      }

      private static bool ReadSolviTro(IModuleSpecification moduleSpecification, string assembly, XmlNode xNode) {
         //---- read calbetoControl nodes
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "calbetoControl") {
               ReadCalbetoControl(moduleSpecification, assembly, node);
            }
         }
         return true;
      }

      private static bool ReadWidgetSpecifications(IProductSpecification productSpecification, XmlNode xNode) {
         XmlNodeList xNodeList = xNode.ChildNodes;
         IWidgetSpecification widgetSpecification;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "widget") {
               widgetSpecification = new WidgetSpecification();
               widgetSpecification.Assembly = GetNamedItemString(node.Attributes, "assembly");
               widgetSpecification.Type = GetNamedItemString(node.Attributes, "type");
               productSpecification.WidgetSpecifications.Add(widgetSpecification);
            }
         }
         return true;
      }

      /// <summary>
      /// The component's assembly attribute is handed down to every control under its solviTro
      /// children.
      /// </summary>
      private static bool ReadCalbetoComponent(IModuleSpecification moduleSpecification, XmlNode xNode) {
         string assembly = GetNamedItemString(xNode.Attributes, "assembly");
         //---- read solviTro node
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "solviTro") {
               ReadSolviTro(moduleSpecification, assembly, node);
            }
         }
         return true;
      }

      private static bool ReadCalbetoComponents(IModuleSpecification moduleSpecification, XmlNode xNode) {
         //---- read calbetoComponent node
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "calbetoComponent") {
               ReadCalbetoComponent(moduleSpecification, node);
            }
         }
         return true;
      }

      /// <summary>
      /// The reference is added to the list before its fields are set; because the list holds the
      /// same object, it sees the filled values. Visible and ShowHeader default to true when
      /// absent, and IsTabbed defaults to false.
      /// </summary>
      private static bool ReadCalbetoControlReference(IFrameSpecification frameSpecification, XmlNode xNode) {
         IFrameControlReferences frameControlReference = new FrameControlReferences();
         frameSpecification.FrameControlReferences.Add(frameControlReference);
         frameControlReference.Placeholder = GetNamedItemString(xNode.Attributes, "name");
         frameControlReference.ViewName = GetNamedItemString(xNode.Attributes, "control");
         frameControlReference.Visible = GetNamedItemBool(xNode.Attributes, "visible", true);
         frameControlReference.IsTabbed = GetNamedItemBool(xNode.Attributes, "isTabbed");
         frameControlReference.Header = GetNamedItemString(xNode.Attributes, "header");
         frameControlReference.ShowHeader = GetNamedItemBool(xNode.Attributes, "showHeader", true);
         return true;
      }

      private static bool ReadCalbetoControlReferences(IFrameSpecification frameSpecification, XmlNode xNode) {
         //---- read calbetoControlReference node
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "calbetoControlReference") {
               ReadCalbetoControlReference(frameSpecification, node);
            }
         }
         return true;
      }

      /// <summary>
      /// The layout comes from the type attribute, and an empty title is replaced by the name. The
      /// frame is registered before its references are read, so a duplicate container name throws
      /// before any of its children are parsed.
      /// </summary>
      private static bool ReadCalbetoContainer(IModuleSpecification moduleSpecification, XmlNode xNode) {
         IFrameSpecification frameSpecification = new FrameSpecification();
         frameSpecification.Name = GetNamedItemString(xNode.Attributes, "name");
         frameSpecification.Layout = GetNamedItemString(xNode.Attributes, "type");
         frameSpecification.Title = GetNamedItemString(xNode.Attributes, "title");
         if (frameSpecification.Title == "") {
            frameSpecification.Title = frameSpecification.Name;
         }
         moduleSpecification.FrameSpecifications.Add(frameSpecification.Name, frameSpecification);

         //---- read calbetoControlReferences nodes
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "calbetoControlReferences") {
               ReadCalbetoControlReferences(frameSpecification, node);
            }
         }
         return true;
      }

      private static bool ReadCalbetoContainers(IModuleSpecification moduleSpecification, XmlNode xNode) {
         //---- read calbetoContainer node;
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "calbetoContainer") {
               ReadCalbetoContainer(moduleSpecification, node);
            }
         }
         return true;
      }

      /// <summary>
      /// The module is added to the product specification before its type and children are read, so
      /// a repeated module name throws at once. Any type other than exactly "General" or "Primary",
      /// including a missing one, gives Sub; the match is case-sensitive.
      /// </summary>
      private static bool ReadCalbetoModule(XmlNode xNode) {
         IModuleSpecification moduleSpecification = new ModuleSpecification();
         moduleSpecification.Name = GetNamedItemString(xNode.Attributes, "name");
         ClientEnvironment.Instance.ProductSpecification.ModuleSpecifications.Add(
         moduleSpecification.Name,
         moduleSpecification);
         string type = GetNamedItemString(xNode.Attributes, "type");
         switch (type) {
            case "General":
               moduleSpecification.ModuleType = ModuleTypes.General;
               break;
            case "Primary":
               moduleSpecification.ModuleType = ModuleTypes.Primary;
               break;
            default:
               moduleSpecification.ModuleType = ModuleTypes.Sub;
               break;
         }
         //---- read calbetoComponents nodes
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "calbetoComponents") {
               ReadCalbetoComponents(moduleSpecification, node);
            } else if (node.Name == "calbetoContainers") {
               ReadCalbetoContainers(moduleSpecification, node);
            } else if (node.Name == "calbetoRibbonDefinition") {
               // Only the ribbon definition's file name is stored here. If there are several such
               // elements, the last one wins.
               moduleSpecification.RibbonXmlDefinition = GetNamedItemString(node.Attributes, "file");
            }
         }
         return true;
      }

      private static bool ReadCalbetoModules(XmlNode xNode) {
         //---- read calbetoModule node
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            if (node.Name == "calbetoModule") {
               ReadCalbetoModule(node);
            }
         }
         return true;
      }

      /// <summary>
      /// Handles the root's children in document order; element names not listed here are skipped
      /// without notice.
      /// </summary>
      private static bool ReadCalbetoProductSpecification(XmlNode xNode) {
         //---- read calbetoProductSpecification node
         XmlNodeList xNodeList = xNode.ChildNodes;
         foreach (XmlNode node in xNodeList) {
            switch (node.Name) {
               case "calbetoModules":
                  ReadCalbetoModules(node);
                  break;
               case "calbetoServiceGatewayFactory":
                  // Shows a blocking message box and then carries on reading the remaining
                  // elements; the element is otherwise ignored.
                  System.Windows.Forms.MessageBox.Show(
   "The node <calbetoServiceGateFactory> isn't supported anymore in product.xml!\n" +
   "Please remove the entry from your product.xml and restart the application!\n\n" +
   "The gateway type of Basic edition defaults to \"Local\", the type of Enterprise editon the gateway to \"Wcf\" to ensure that WCF communication is used in production environment.\n\n" +
   "If you want to use another type like \"Inproc\" or \"Local\", you must specify the type as command line parameter: -gatewayType=[gatewayType]\n" +
   "(e.g. QuariNex.Platform.Client.WpfApp.exe -config=2Act -gatewayType=\"Inproc\")",
   "<calbetoServiceGatewayFactory> not supported in product.xml");
                  break;
               case "desktopWidgets":
                  ReadWidgetSpecifications(ClientEnvironment.Instance.ProductSpecification, node);
                  break;
               case "calbetoEdition":
                  XmlAttribute attr = node.Attributes["name"];
                  if (attr != null) {
                     // The edition name is matched ignoring case, so "basic" selects Basic; a name
                     // not in EditionTypes makes Enum.Parse throw.
                     ClientEnvironment.Instance.Edition = (EditionTypes)System.Enum.Parse(typeof(EditionTypes), attr.Value, true);
                     // set gateway type to local in basic edition
                     if (ClientEnvironment.Instance.Edition == EditionTypes.Basic) {
                        // The Basic edition forces the Local gateway type on the environment's
                        // gateway factory, whatever type the factory held before.
                        ClientEnvironment.Instance.ServiceGatewayFactory.GatewayType = "Local";
                     }
                  }
                  break;
            }
         }
         return true;
      }

      /// <summary>
      /// Returns an empty string, never null, for a missing attribute, which lets callers compare
      /// against string.Empty.
      /// </summary>
      private static string GetNamedItemString(XmlAttributeCollection collection, string item) {
         XmlNode node = collection.GetNamedItem(item);
         if (node != null) {
            return node.Value;
         }
         return "";
      }

      /// <summary>
      /// Any parse failure is caught and mapped to 0, so a bad value cannot be told apart from a
      /// missing one.
      /// </summary>
      private static double GetNamedItemDouble(XmlAttributeCollection collection, string item) {
         try {
            XmlNode node = collection.GetNamedItem(item);
            return node != null ? double.Parse(node.Value, CultureInfo.InvariantCulture) : 0;
         } catch (Exception) {
            return 0;
         }
      }

      /// <summary>
      /// Convert.ToBoolean accepts only "true" or "false", ignoring case and surrounding white
      /// space. Other text such as "1" or "yes" throws FormatException, which is not caught here.
      /// </summary>
      private static bool GetNamedItemBool(XmlAttributeCollection collection, string item, bool defaultValue) {
         XmlNode node = collection.GetNamedItem(item);
         return node == null ? defaultValue : Convert.ToBoolean(node.Value);
      }

      private static bool GetNamedItemBool(XmlAttributeCollection collection, string item) {
         return GetNamedItemBool(collection, item, false);
      }
   }

}
