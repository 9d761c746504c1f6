using System;

namespace QuariNex.Platform.Client.Logic
{
    /// <summary>
    /// Model of a dock container: the view class of a module shown in it.
    /// </summary>
    public class ContainerConfigModel : ModelBase
    {
        public ContainerConfigModel(Guid id, string title, string moduleName, string viewClassName, bool initImmediately)
        {
            ID = id;
            Title = title;
            ModuleName = moduleName;
            ViewClassName = viewClassName;
            InitImmediately = initImmediately;
        }

        public Guid ID { get; set; }
        public string Title { get; set; }
        public string ModuleName { get; set; }
        public string ViewClassName { get; set; }
        public bool InitImmediately { get; set; }
    }
}
