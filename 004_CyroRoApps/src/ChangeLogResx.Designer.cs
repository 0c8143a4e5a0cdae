namespace CyroRo.Apps
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ChangeLogResx
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ChangeLogResx()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CyroRo.Apps.ChangeLogResx", typeof(ChangeLogResx).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ItemTypeBugFix
        {
            get
            {
                return ResourceManager.GetString("ItemTypeBugFix", resourceCulture);
            }
        }

        internal static string ItemTypeChange
        {
            get
            {
                return ResourceManager.GetString("ItemTypeChange", resourceCulture);
            }
        }

        internal static string ItemTypeImprovement
        {
            get
            {
                return ResourceManager.GetString("ItemTypeImprovement", resourceCulture);
            }
        }

        internal static string ItemTypeInfo
        {
            get
            {
                return ResourceManager.GetString("ItemTypeInfo", resourceCulture);
            }
        }

        internal static string ItemTypeNewFeature
        {
            get
            {
                return ResourceManager.GetString("ItemTypeNewFeature", resourceCulture);
            }
        }

        internal static string ItemTypeTechnical
        {
            get
            {
                return ResourceManager.GetString("ItemTypeTechnical", resourceCulture);
            }
        }
    }
}
