/*
 * Repository item for AdvancedTextEdit that adds the editor to DevExpress's default editor
 * registry, tying the editor, view info and painter types together under one name.
 */
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using System.Drawing;

namespace Soldetix.Builder.Framework.DvExpress
{
    /// <summary>
    /// Defines the repository editor item that corresponds to the <see cref="AdvancedTextEdit"/>. 
    /// https://www.devexpress.com/Support/Center/Question/Details/Q202542
    /// </summary>
    [UserRepositoryItem("RegisterCustomEdit")]
    public class RepositoryItemAdvancedTextEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// Runs once before the type is first used, so touching the class or creating any instance
        /// registers the editor.
        /// </summary>
        static RepositoryItemAdvancedTextEdit()
        {
            RegisterCustomEdit();
        }
        /// <summary>
        /// Gets the name of the editor.
        /// </summary>
        public override string EditorTypeName
        {
            // Returns the same name that RegisterCustomEdit passes to EditorClassInfo, keeping the
            // item and its registration paired.
            get { return RepoName; }
        }
        public const string RepoName = "AdvancedTextEdit";

        public static void RegisterCustomEdit()
        {
            var info = new EditorClassInfo(
                RepoName,
                typeof(AdvancedTextEdit),
                typeof(RepositoryItemAdvancedTextEdit),
                typeof(AdvancedTextEditViewInfo),
                (BaseEditPainter)new AdvancedTextEditPainter(),
                true,
                (Image)null);
            EditorRegistrationInfo.Default.Editors.Add(info);
        }

        public override void Assign(RepositoryItem item)
        {
            // BeginUpdate and EndUpdate bracket the copy so property changes from base.Assign are
            // batched; the finally block keeps EndUpdate running if Assign throws.
            BeginUpdate();
            try
            {
                base.Assign(item);
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
