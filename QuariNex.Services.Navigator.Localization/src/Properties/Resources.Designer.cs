namespace QuariNex.Services.Navigator.Localization.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("QuariNex.Services.Navigator.Localization.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client options.
        /// </summary>
        public static string AdminDialog_TXT_ClientTitle {
            get {
                return ResourceManager.GetString("AdminDialog_TXT_ClientTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server options.
        /// </summary>
        public static string AdminDialog_TXT_ServerTitle {
            get {
                return ResourceManager.GetString("AdminDialog_TXT_ServerTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string AdminMenu_TXT_Configuration {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_Configuration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string AdminMenu_TXT_Help {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_Help", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Documentation.
        /// </summary>
        public static string HelpMenu_TXT_DocumentationMain {
            get {
                return ResourceManager.GetString("HelpMenu_TXT_DocumentationMain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Opened elements.
        /// </summary>
        public static string Client_TXT_OpenedElements {
            get {
                return ResourceManager.GetString("Client_TXT_OpenedElements", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The document {0} cannot be opened..
        /// </summary>
        public static string Client_PopUp_DocCannotBeOpened {
            get {
                return ResourceManager.GetString("Client_PopUp_DocCannotBeOpened", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Document.
        /// </summary>
        public static string Client_MSG_DocCannotBeOpenedCaption {
            get {
                return ResourceManager.GetString("Client_MSG_DocCannotBeOpenedCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Administration.
        /// </summary>
        public static string AdminMenu_TXT_Administration {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_Administration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string AdminMenu_TXT_Options {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_Options", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Desktop options.
        /// </summary>
        public static string AdminMenu_TXT_DesktopOptions {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_DesktopOptions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings of the desktop and the navigator.
        /// </summary>
        public static string AdminMenu_TXT_DesktopOptionsDescription {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_DesktopOptionsDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server options.
        /// </summary>
        public static string AdminMenu_TXT_ServerOptions {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_ServerOptions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings kept on the server.
        /// </summary>
        public static string AdminMenu_TXT_ServerOptionsDescription {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_ServerOptionsDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User profile.
        /// </summary>
        public static string AdminMenu_TXT_UpdateUserProfileDialog {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_UpdateUserProfileDialog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Changes your user profile.
        /// </summary>
        public static string AdminMenu_TXT_UpdateUserProfileDialogDescription {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_UpdateUserProfileDialogDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edition.
        /// </summary>
        public static string AdminMenu_TXT_Edition {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_Edition", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Versions.
        /// </summary>
        public static string AdminMenu_TXT_Versions {
            get {
                return ResourceManager.GetString("AdminMenu_TXT_Versions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Help contents.
        /// </summary>
        public static string HelpMenu_TXT_Contents {
            get {
                return ResourceManager.GetString("HelpMenu_TXT_Contents", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Opens the help.
        /// </summary>
        public static string HelpMenu_TXT_ContentsDescription {
            get {
                return ResourceManager.GetString("HelpMenu_TXT_ContentsDescription", resourceCulture);
            }
        }
    }
}
