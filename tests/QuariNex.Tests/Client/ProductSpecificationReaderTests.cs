/*
 * Tests reading the product specification XML that ships with the WPF app. A helper walks up from
 * the test's base directory to find that file. ReadShippedSpecification clears the module list and
 * then reads the file into the process-wide ClientEnvironment, so each caller starts from the same
 * state. The main test checks the primary module, its main frame, that frame's single view
 * reference and the view it resolves to. A second test checks that a path to no file is reported
 * as not read.
 */
using System;
using System.IO;
using System.Linq;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using Xunit;

namespace QuariNex.Tests.Client
{
    public class ProductSpecificationReaderTests
    {
        // the product specification that ships with the program (QuariNex.Platform.Client.WpfApp)
        private static string ShippedSpecification()
        {
            // Checks each directory from the base directory up to the root for the WpfApp's src
            // folder, so the file is found from any build output folder; dir becomes null past the
            // root.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string file = Path.Combine(dir.FullName, "QuariNex.Platform.Client.WpfApp", "src", "ProductSpecification.xml");
                if (File.Exists(file))
                {
                    return file;
                }
            }
            // Reached only when no ancestor directory holds the file.
            throw new FileNotFoundException("ProductSpecification.xml of QuariNex.Platform.Client.WpfApp");
        }

        // reads the shipped specification as the program does at its start (once per process: the modules are added)
        internal static void ReadShippedSpecification()
        {
            ClientEnvironment.Instance.ProductSpecification.ModuleSpecifications.Clear();
            // The reader reports success as a bool; MissingSpecificationIsNotRead shows that a
            // missing file gives false.
            Assert.True(ProductSpecificationReader.ReadProductSpecification(ShippedSpecification()));
        }

        [Fact]
        public void ReadsModulesFramesAndViewsOfTheShippedSpecification()
        {
            ReadShippedSpecification();

            IProductSpecification product = ClientEnvironment.Instance.ProductSpecification;
            IModuleSpecification module = product.GetPrimaryModule();
            Assert.Equal("Platform", module.Name);
            Assert.Equal(EditionTypes.Platform, ClientEnvironment.Instance.Edition);
            Assert.Equal("Platform.Ribbon.xml", module.RibbonXmlDefinition);

            IFrameSpecification frame = module.GetFrameSpecification("MainFrame");
            Assert.Equal("DesktopDefaultContainer", frame.Layout);
            // Single throws unless the frame has exactly one control reference, so this line also
            // checks the count.
            IFrameControlReferences reference = frame.FrameControlReferences.Single();
            Assert.Equal("desktopView", reference.Placeholder);
            Assert.True(reference.Visible && reference.ShowHeader && !reference.IsTabbed);

            // The reference names its view, which is looked up in the same module.
            IViewSpecification view = module.GetViewSpecification(reference.ViewName);
            Assert.Equal("QuariNex.Platform.Client.WpfApp.exe", view.Assembly);
            Assert.Equal("QuariNex.Platform.Client.WpfApp.ModuleView", view.ClassName);
            Assert.Equal("Process steps", view.Title);
            Assert.False(view.IsWidget);
            // The shipped specification is expected to declare no widgets.
            Assert.Empty(product.WidgetSpecifications);
            Assert.Equal("Splash.png", ProductSpecificationReader.GetSplashPathImage(ShippedSpecification()));
        }

        [Fact]
        public void MissingSpecificationIsNotRead()
        {
            // A fresh GUID name in the temp folder gives a path that does not exist, so the reader
            // must report failure.
            Assert.False(ProductSpecificationReader.ReadProductSpecification(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")));
        }
    }
}
