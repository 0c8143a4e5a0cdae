using CyroRo.Apps;
using System;

namespace Soldetix.Builder.Framework.Config
{
    /// <summary>
    /// A value-type setting with an optional normalizer run on every assignment and a change hook.
    /// </summary>
    public sealed class ConfigurationItemStruct<T> : ConfigurationItemBase where T : struct
    {
        T original;
        T present;

        /// <summary>
        /// Gets or sets the normalization function applied on input <see cref="Value" /> property values.
        /// When the normalizator is <see langword="null" />, no normalization takes place.
        /// </summary>
        public Func<T, T> Normalizator { private get; set; }

        /// <summary>
        /// Gets or sets the configuration item change handler.
        /// This method, if set to a delegate object, gets invoked every time that the property <see cref="Value" /> gets changed.
        /// </summary>
        public Action Changer { private get; set; }

        /// <summary>
        /// Gets or sets the configuration item value.
        /// </summary>
        public T Value
        {
            get
            {
                return this.present;
            }
            set
            {
                // Normalizing first means the change test compares the value actually stored, so
                // clamping to the same value raises no hook.
                T val = this.Normalizator != null ? this.Normalizator(value) : value;

                bool changed = !this.present.Equals(val);
                // Stored before the hook runs, so the hook sees the new value, unlike
                // ConfigurationItemString.
                this.present = val;

                if (this.Changer != null && changed)
                    // it was changed - run the change hook.
                    this.Changer();
            }
        }

        /// <summary>
        /// Setting through ObjValue, as loading does, skips both the normalizer and the change
        /// hook.
        /// </summary>
        internal override object ObjValue { get { return present; } set { present = (T)value; } }

        internal override Type ObjValueType { get { return typeof(T); } }

        /// <summary>
        /// Marks the treated object "saved" - i.e. makes it no longer
        /// to be saved.
        /// </summary>
        internal override void MarkSaved()
        {
            // Value types are copied on assignment, so this is a full snapshot.
            this.original = present;
            base.MarkSaved();
        }

        /// <summary>
        /// Gets a value indicating whether this configuration item
        /// needs to be saved.
        /// </summary>
        internal override bool NeedsSaving { get { return base.NeedsSaving || !original.Equals(present); } }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationItemStruct{T}" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The configuration item name.</param>
        /// <param name="defaultvalue">The default configuration item value.</param>
        public ConfigurationItemStruct(ConfigurationNodeBase node, string name, T defaultvalue)
            : base(node, name)
        {
            this.present = defaultvalue;
            this.Normalizator = null;
            this.Changer = null;
        }
    }
}
