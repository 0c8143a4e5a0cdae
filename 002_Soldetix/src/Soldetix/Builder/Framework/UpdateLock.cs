/*
 * Suspends redrawing of a list, tree or combo control for as long as a returned IDisposable lives,
 * for use in a using block. Each Begin overload picks a private lock class that calls BeginUpdate
 * when it is built and EndUpdate when it is disposed. A null control gives a lock that does
 * nothing.
 */
using DevExpress.XtraTreeList;
using System;
using System.Windows.Forms;

namespace Soldetix.Builder.Framework
{
	/// <summary>
	/// Sospende l'aggiornamento grafico dei controlli finche' l'oggetto restituito non viene rilasciato
	/// </summary>
	public abstract class UpdateLock
	{
		public static IDisposable Begin(ComboBox control)
		{
			return new UpdateLockComboBox(control);
		}

		public static IDisposable Begin(CheckedListBox control)
		{
			return new UpdateLockCheckedListBox(control);
		}

		public static IDisposable Begin(TreeView control)
		{
			return new UpdateLockTreeView(control);
		}

		public static IDisposable Begin(ListView control)
		{
			return new UpdateLockListView(control);
		}

		public static IDisposable Begin(TreeList treeList)
		{
			return new UpdateLockTreeList(treeList);
		}

		/// <summary>
		/// Holds the control until it is disposed; if it is never disposed, the control stays
		/// suspended.
		/// </summary>
		private sealed class UpdateLockComboBox : IDisposable
		{
			internal UpdateLockComboBox(ComboBox control)
			{
				// Se e' nullo non faccio nulla.
				if (control != null)
				{
					// BeginUpdate.
					control.BeginUpdate();
					// Stored only after BeginUpdate was called, so Dispose ends only an update
					// that was begun.
					this.control = control;
				}
			}

			public void Dispose()
			{
				if (this.control != null)
				{
					// EndUpdate.
					this.control.EndUpdate();

					// Clearing the field makes a second Dispose do nothing, so EndUpdate runs at
					// most once per lock.
					this.control = null;
				}
			}

			private ComboBox control;
		}

		/// <summary>
		/// Same pairing as the combo box lock, for a CheckedListBox.
		/// </summary>
		private sealed class UpdateLockCheckedListBox : IDisposable
		{
			internal UpdateLockCheckedListBox(CheckedListBox control)
			{
				// Se e' nullo non faccio nulla.
				if (control != null)
				{
					// BeginUpdate.
					control.BeginUpdate();
					this.control = control;
				}
			}

			public void Dispose()
			{
				if (this.control != null)
				{
					// EndUpdate.
					this.control.EndUpdate();
					this.control = null;
				}
			}

			private CheckedListBox control;
		}

		/// <summary>
		/// Same pairing, for a WinForms TreeView.
		/// </summary>
		private sealed class UpdateLockTreeView : IDisposable
		{
			internal UpdateLockTreeView(TreeView control)
			{
				// Se e' nullo non faccio nulla.
				if (control != null)
				{
					// BeginUpdate.
					control.BeginUpdate();
					this.control = control;
				}
			}

			public void Dispose()
			{
				if (this.control != null)
				{
					// EndUpdate.
					this.control.EndUpdate();
					this.control = null;
				}
			}

			private TreeView control;
		}

		/// <summary>
		/// Same pairing, for a ListView.
		/// </summary>
		private sealed class UpdateLockListView : IDisposable
		{
			internal UpdateLockListView(ListView control)
			{
				// Se e' nullo non faccio nulla.
				if (control != null)
				{
					// BeginUpdate.
					control.BeginUpdate();
					this.control = control;
				}
			}

			public void Dispose()
			{
				if (this.control != null)
				{
					// EndUpdate.
					this.control.EndUpdate();
					this.control = null;
				}
			}

			private ListView control;
		}

		/// <summary>
		/// Same pattern for the DevExpress TreeList, using its own BeginUpdate and EndUpdate
		/// methods.
		/// </summary>
		private sealed class UpdateLockTreeList : IDisposable
		{
			internal UpdateLockTreeList(TreeList control)
			{
				// Se e' nullo non faccio nulla.
				if (control != null)
				{
					// BeginUpdate.
					control.BeginUpdate();
					this.control = control;
				}
			}

			public void Dispose()
			{
				if (this.control != null)
				{
					// EndUpdate.
					this.control.EndUpdate();
					// Cleared after EndUpdate, so a repeated Dispose calls nothing.
					this.control = null;
				}
			}

			private TreeList control;
		}
	}
}
