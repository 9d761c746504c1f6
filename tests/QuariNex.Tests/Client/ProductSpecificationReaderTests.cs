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
        // the product specification that ships with the program (038 WpfApp)
        private static string ShippedSpecification()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string file = Path.Combine(dir.FullName, "038_QuariNexPlatformClientWpfApp", "src", "ProductSpecification.xml");
                if (File.Exists(file))
                {
                    return file;
                }
            }
            throw new FileNotFoundException("ProductSpecification.xml of 038");
        }

        [Fact]
        public void ReadsModulesFramesViewsAndWidgetsOfTheShippedSpecification()
        {
            Assert.True(ProductSpecificationReader.ReadProductSpecification(ShippedSpecification()));

            IProductSpecification product = ClientEnvironment.Instance.ProductSpecification;
            IModuleSpecification module = product.GetPrimaryModule();
            Assert.Equal("Platform", module.Name);
            Assert.Equal(EditionTypes.Enterprise, ClientEnvironment.Instance.Edition);
            Assert.Equal("Platform.Ribbon.xml", module.RibbonXmlDefinition);

            IFrameSpecification frame = module.GetFrameSpecification("MainFrame");
            Assert.Equal("DesktopDefaultContainer", frame.Layout);
            IFrameControlReferences reference = frame.FrameControlReferences.Single();
            Assert.Equal("desktopView", reference.Placeholder);
            Assert.True(reference.Visible && reference.ShowHeader && !reference.IsTabbed);

            IViewSpecification view = module.GetViewSpecification(reference.ViewName);
            Assert.Equal("QuariNex.Services.Platform.Client.Wpf.dll", view.Assembly);
            Assert.Equal("QuariNex.Services.Platform.Client.Wpf.ProfileManagerMainView", view.ClassName);
            Assert.Equal(800, view.Width);
            Assert.False(view.IsWidget);

            IWidgetSpecification widget = product.WidgetSpecifications.Single();
            Assert.Equal("QuariNex.Sdk.Client.Core.WidgetBase", widget.Type);
            Assert.Equal("Splash.png", ProductSpecificationReader.GetSplashPathImage(ShippedSpecification()));
        }

        [Fact]
        public void MissingSpecificationIsNotRead()
        {
            Assert.False(ProductSpecificationReader.ReadProductSpecification(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")));
        }
    }
}
