namespace CyroRo.Apps.OldAssembly {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Captions of the five summary rows of the task window's statistics list.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FrmTasksResx {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal FrmTasksResx() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CyroRo.Apps.OldAssembly.FrmTasksResx", typeof(FrmTasksResx).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sessions.
        /// </summary>
        internal static string Row1 {
            get {
                return ResourceManager.GetString("Row1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        internal static string Row2 {
            get {
                return ResourceManager.GetString("Row2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration (quantized).
        /// </summary>
        internal static string Row3 {
            get {
                return ResourceManager.GetString("Row3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string Row4 {
            get {
                return ResourceManager.GetString("Row4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value (quantized).
        /// </summary>
        internal static string Row5 {
            get {
                return ResourceManager.GetString("Row5", resourceCulture);
            }
        }
    }
}
