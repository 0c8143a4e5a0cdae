using Soldetix.Auriga.Bs.Core;
using System;

namespace Soldetix.Builder.Framework.Config
{
    /// <summary>
    /// One named setting owned by a node; subclasses hold the current and last saved values and
    /// decide if a save is due.
    /// </summary>
    public abstract class ConfigurationItemBase
    {
        readonly ConfigurationNodeBase node;
        private bool needsSaving;

        /// <summary>
        /// Gets the internal object.
        /// </summary>
        internal abstract object ObjValue { get; set; }

        /// <summary>
        /// Gets the internal object value type.
        /// </summary>
        internal abstract Type ObjValueType { get; }

        /// <summary>
        /// Gets the name of the tuned parameter.
        /// </summary>
        internal string Name { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this configuration item
        /// needs to be saved.
        /// </summary>
        internal virtual bool NeedsSaving { get { return needsSaving; } }

        /// <summary>
        /// Marks the object as saved - i.e. makes it no longer
        /// need to be saved.
        /// </summary>
        internal virtual void MarkSaved()
        {
            needsSaving = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationItemBase" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="name">The tuned parameter name.</param>
        protected ConfigurationItemBase(ConfigurationNodeBase node, string name)
        {
            if (node == null)
                throw CheckPoint.ParameterIsNull(nameof(node));
            if (String.IsNullOrEmpty(name))
                throw CheckPoint.ParameterStrIsNullOrEmpty(nameof(name));

            this.node = node;
            this.Name = name;
            // A new item always counts as unsaved until the first save or load.
            needsSaving = true;
            // Registration happens at the end of construction, so a duplicate name throws only
            // after the item is fully built.
            node.RegisterItem(this);
        }
    }
}
