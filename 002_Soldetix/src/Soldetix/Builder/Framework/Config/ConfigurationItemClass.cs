using CyroRo.Apps;
using System;

namespace Soldetix.Builder.Framework.Config
{
    /// <summary>
    /// A reference-type setting, compared by value and cloned on save, so changes made inside the
    /// same instance are still detected.
    /// </summary>
    public sealed class ConfigurationItemClass<T> : ConfigurationItemBase where T : class, ICloneable, IEquatable<T>, new()
    {
        T original;
        T present;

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
                if (value == null)
                    throw ExceptionFactory.ConfigItem_NullValue(this.Name);

                this.present = value;
            }
        }

        internal override object ObjValue {get {return present;} set { present =(T) value; }}

        internal override Type ObjValueType { get { return typeof(T); } }

        internal override void MarkSaved()
        {
            // Clones the value so later in-place changes to present do not also change the saved
            // copy.
            original = (T) present.Clone();
            base.MarkSaved();
        }

        internal override bool NeedsSaving { get { return base.NeedsSaving || !original.Equals(present); } }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationItemClass{T}" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The configuration item name.</param>
        public ConfigurationItemClass(ConfigurationNodeBase node, string name)
            : base(node, name)
        {
            // Both copies start as fresh defaults, so neither is null and comparing them never
            // fails.
            this.present = new T();
            this.original = new T();
        }
    }
}
