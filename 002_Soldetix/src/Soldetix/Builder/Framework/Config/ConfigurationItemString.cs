using System;

namespace Soldetix.Builder.Framework.Config
{
    /// <summary>
    /// A string setting; null is allowed and String.Compare treats it as less than any string.
    /// </summary>
    public sealed class ConfigurationItemString : ConfigurationItemBase
    {
        string original;
        string present;

        /// <summary>
        /// Gets or sets the change handler. This method is invoked
        /// when property <see cref="Value" /> is actually changed.
        /// </summary>
        public Action Changer { private get; set; }

        /// <summary>
        /// Gets or sets the configuration item value.
        /// </summary>
        public string Value
        {
            get
            {
                return this.present;
            }
            set
            {
                // Check whether the value was changed.
                if (this.Changer != null && String.Compare(this.present, value) != 0)
                    // It was changed - run the change hook.
                    this.Changer();

                this.present = value;
            }
        }

        internal override object ObjValue { get { return present; } set { present = (string)value; } }

        internal override Type ObjValueType { get { return typeof(string); } }

        /// <summary>
        /// Marks the treated object "saved" - i.e. makes it no longer
        /// to be saved.
        /// </summary>
        internal override void MarkSaved()
        {
            // Strings are immutable, so keeping the reference is enough to snapshot the value.
            original = present;
            base.MarkSaved();
        }

        /// <summary>
        /// Gets a value indicating whether this configuration item
        /// needs to be saved.
        /// </summary>
        internal override bool NeedsSaving { get { return base.NeedsSaving || String.Compare(original, present) != 0; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationItemString" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The configuration item name.</param>
        /// <param name="defaultvalue">The default configuration item value.</param>
        public ConfigurationItemString(ConfigurationNodeBase node, string name, string defaultvalue)
            : base(node, name)
        {
            // Original is left null here; the base flag still forces the first save.
            present = defaultvalue;
        }
    }
}
