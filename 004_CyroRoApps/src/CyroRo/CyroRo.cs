/*
 * Declares four file-dialog specifications. Each one sets its default extension, filter and title
 * in its own InitializeComponent, which its constructor calls. The sdf pair opens or creates
 * database files. The xmlbkp pair saves or opens backups, and its filter also offers all files.
 */
using Soldetix.Builder.Framework.Components;
using Soldetix.Builder.Framework.Forms;
using Soldetix.Builder.Framework;
using Soldetix.Auriga.Db.Types;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Core;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.App.WinForms;

namespace CyroRo
{
    class OpenSdfFile : OpenFileSpec
    {
        public OpenSdfFile()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DefaultExt = "sdf";
            this.Filter = "Database files (*.sdf)|*.sdf";
            this.Title = "Open database";
        }
    }

    class SaveSdfFile : SaveFileSpec
    {
        public SaveSdfFile()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DefaultExt = "sdf";
            this.Filter = "Database files (*.sdf)|*.sdf";
            this.Title = "Create database as";
        }
    }

    class SaveBackupFile : SaveFileSpec
    {
        public SaveBackupFile()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DefaultExt = "xmlbkp";
            this.Filter = "Backup files (*.xmlbkp)|*.xmlbkp|All files (*.*)|*.*";
            this.Title = "Save database backup as";
        }
    }

    class OpenBackupFile : OpenFileSpec
    {
        public OpenBackupFile()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DefaultExt = "xmlbkp";
            this.Filter = "Backup files (*.xmlbkp)|*.xmlbkp|All files (*.*)|*.*";
            this.Title = "Open backup file";
        }
    }
}
