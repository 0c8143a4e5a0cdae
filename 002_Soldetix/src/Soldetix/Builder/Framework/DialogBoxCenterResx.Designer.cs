namespace Soldetix.Builder.Framework {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DialogBoxCenterResx {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Soldetix.Builder.Framework.DialogBoxCenterResx", typeof(DialogBoxCenterResx).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The operation could not be completed because of an error..
        /// </summary>
        internal static string ErrorOperation {
            get {
                return ResourceManager.GetString("ErrorOperation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred from which the program cannot recover. The program will quit..
        /// </summary>
        internal static string ErrorQuit {
            get {
                return ResourceManager.GetString("ErrorQuit");
            }
        }
    }
}
