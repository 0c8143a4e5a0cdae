using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraEditors;

namespace Soldetix.Builder.Framework.DvExpress
{
    /// <summary>
    /// Represents the advanced textEdit control.
    /// </summary>
    public class AdvancedTextEdit : TextEdit
    {
        /// <summary>
        /// The custom repository item is registered once per type, before the first editor is
        /// created.
        /// </summary>
        static AdvancedTextEdit()
        {
            RepositoryItemAdvancedTextEdit.RegisterCustomEdit();
        }
        /// <summary>
        /// Gets the name of the type of editor.
        /// </summary>
        /// <returns>The type name of the editor.</returns>
        public override string EditorTypeName
        {
            get
            {
                // This name must match the one the repository item registers.
                return RepositoryItemAdvancedTextEdit.RepoName;
            }
        }
        /// <summary>
        /// Gets the repository item which can be shared across multiple editor instances.
        /// </summary>
        /// <returns>A <see cref="T:DevExpress.XtraEditors.Repository.RepositoryItem"/> object.</returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemAdvancedTextEdit Properties
        {
            get
            {
                // The cast relies on the registration above, which ties this editor to
                // RepositoryItemAdvancedTextEdit.
                return base.Properties as RepositoryItemAdvancedTextEdit;
            }
        }
    }
}
