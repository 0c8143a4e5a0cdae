/*
 * Shows the current quick tasks of ClientCtx.VQuickTasks on eight form buttons with caption labels
 * and on a block of eight menu items, and starts a task when one of them is clicked. The button
 * Attach overload must run before Connect or InitializeView, and the menu overload before
 * UpdateQMenu, because both fill the arrays the rest of the class reads. While connected, each
 * QtChanged notification from the view reaches updateButtonsImpl, which refills the buttons and
 * raises RequestResize. The menu is not refilled there: updateButtonsImpl only sets qTasksChanged,
 * and UpdateQMenu rebuilds the items the next time it is called.
 */
using Soldetix.Auriga.Bs.Tools;
using CyroRo.Apps.Views;
using System;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Core;

namespace CyroRo.Apps.Adapters
{
	public sealed class AdapterQTasks : DisposableOfManaged
	{
		public event EventHandler RequestResize;

		private Button[] buttons;
		private Label[]	buttonLabels;
		private ToolTip tooltipProvider;

		private ToolStripMenuItem[] tQuickMenus;
		private ToolStripItem[]		tQuickMenusAux;

		/// <summary>
		/// True while this adapter is subscribed to QtChanged; both click handlers ignore clicks
		/// while it is false.
		/// </summary>
		private bool				isConnected;

		/// <summary>
		/// qTasksChanged marks the menu as stale until UpdateQMenu rebuilds it; qTasksVisible and
		/// qTasksLocked hold the menu state last applied, so an identical request can be skipped.
		/// </summary>
		private bool				qTasksChanged;
		private bool				qTasksVisible;
		private bool				qTasksLocked;

		public void	Attach(ToolTip	tooltipProvider,
						Button		btnQuick1,
						Button		btnQuick2,
						Button		btnQuick3,
						Button		btnQuick4,
						Button		btnQuick5,
						Button		btnQuick6,
						Button		btnQuick7,
						Button		btnQuick8,
						Label		info1,
						Label		info2,
						Label		info3,
						Label		info4,
						Label		info5,
						Label		info6,
						Label		info7,
						Label		info8)
		{
			if (tooltipProvider == null)		throw CheckPoint.ParameterIsNull("tooltipProvider");
			if (btnQuick1 == null)		throw CheckPoint.ParameterIsNull("btnQuick1");
			if (btnQuick2 == null)		throw CheckPoint.ParameterIsNull("btnQuick2");
			if (btnQuick3 == null)		throw CheckPoint.ParameterIsNull("btnQuick3");
			if (btnQuick4 == null)		throw CheckPoint.ParameterIsNull("btnQuick4");
			if (btnQuick5 == null)		throw CheckPoint.ParameterIsNull("btnQuick5");

			this.tooltipProvider = tooltipProvider;

			// Eight slots are assigned below and later loops visit MaxFavButtons slots, so the two
			// counts must match.
			this.buttons		= new Button[ViewQuickTasks.MaxFavButtons];
			this.buttonLabels	= new Label[ViewQuickTasks.MaxFavButtons];

			this.buttons[0]		= btnQuick1;
			this.buttons[1]		= btnQuick2;
			this.buttons[2]		= btnQuick3;
			this.buttons[3]		= btnQuick4;
			this.buttons[4]		= btnQuick5;
			this.buttons[5]		= btnQuick6;
			this.buttons[6]		= btnQuick7;
			this.buttons[7]		= btnQuick8;

			this.buttonLabels[0] = info1;
			this.buttonLabels[1] = info2;
			this.buttonLabels[2] = info3;
			this.buttonLabels[3] = info4;
			this.buttonLabels[4] = info5;
			this.buttonLabels[5] = info6;
			this.buttonLabels[6] = info7;
			this.buttonLabels[7] = info8;

			for (int ii = 0; ii < ViewQuickTasks.MaxFavButtons; ii++)
			{
				// The first Tag is the slot number; updateButtonsImpl later replaces it with the
				// favourite index, or with null for an empty slot, and the click handler passes
				// that value on.
				this.buttons[ii].Tag	= ii;
				this.buttons[ii].Click	+= AdapterQTasks_Click;
			}
		}

		public void	Attach(ToolStripSeparator	miQuickSep,
						ToolStripMenuItem		miQuickName,
						ToolStripMenuItem		miQuick1,
						ToolStripMenuItem		miQuick2,
						ToolStripMenuItem		miQuick3,
						ToolStripMenuItem		miQuick4,
						ToolStripMenuItem		miQuick5,
						ToolStripMenuItem		miQuick6,
						ToolStripMenuItem		miQuick7,
						ToolStripMenuItem		miQuick8)
		{
			// The separator and the name item form a header that UpdateQMenu shows or hides as one
			// group.
			this.tQuickMenusAux = new ToolStripItem[] { miQuickSep, miQuickName };
			this.tQuickMenus = new ToolStripMenuItem[] { miQuick1, miQuick2, miQuick3, miQuick4, miQuick5, miQuick6, miQuick7, miQuick8 };

			// Everything starts hidden, and UpdateQMenu decides what becomes visible.
			miQuickName.Visible	= false;
			miQuickSep.Visible	= false;

			for (int ii = 0; ii < ViewQuickTasks.MaxFavMenus; ii++)
			{
				tQuickMenus[ii].Visible	= false;
				// A menu item's Tag stays equal to its position, which is also its favourite
				// index, because UpdateQMenu fills the menu items in list order without
				// reordering.
				tQuickMenus[ii].Tag		= ii;
				tQuickMenus[ii].Click	+= AdapterQTasks_MClick;
			}
		}

		private void AdapterQTasks_Click(object sender, EventArgs e)
		{
			if (!this.isConnected)
				return;

			object tag = ((Button)sender).Tag;
			// A null tag marks a slot that updateButtonsImpl has emptied.
			if (tag == null)
				return;

			// The favourite index goes to StartTask; the second argument is false for buttons and
			// true for menu items.
			ClientCtx.VQuickTasks.StartTask((int)tag, false);
		}
		private void AdapterQTasks_MClick(object sender, EventArgs e)
		{
			if (!this.isConnected)
				return;

			ClientCtx.VQuickTasks.StartTask((int)((ToolStripMenuItem)sender).Tag, true);
		}

		protected override void DisposeManaged()
		{
			// detachEvents also drops every RequestResize subscriber.
			this.detachEvents();
			base.DisposeManaged();
		}

		public void	InitializeView()
		{
			// Has the same effect as Connect, so calling it while already connected does nothing.
			this.connectImpl(true);
		}
		public void	Connect()
		{
			this.connectImpl(true);
		}
		public void	Disconnect()
		{
			this.connectImpl(false);
		}
		private void	connectImpl(bool fConnect)
		{
			// Returning when the state is unchanged keeps QtChanged from being subscribed twice.
			if (this.isConnected == fConnect)
				return;
			this.isConnected = fConnect;

			this.connectToView(fConnect);
			
			// Refreshing from index 0 marks the menu as stale and redraws every button: on connect
			// from the current list, and on disconnect with no list, which hides all buttons.
			this.updateButtonsImpl(0);
		}
		private void connectToView(bool fConnect)
		{
            if (fConnect)
            {
				ClientCtx.VQuickTasks.QtChanged		+= VQuickTasks_QtChanged;
            }
            else
            {
				ClientCtx.VQuickTasks.QtChanged		-= VQuickTasks_QtChanged;
            }
        }

		private void detachEvents()
		{
			this.connectToView(false);
			// Setting the event field to null drops all RequestResize subscribers at once.
			this.RequestResize = null;

			if (this.buttons != null)
			{
				for (int ii = 0; ii < ViewQuickTasks.MaxFavButtons; ii++)
				{
					this.buttons[ii].Click -= AdapterQTasks_Click;
				}
			}
		}

		private void OnRequestResize()
		{
			if (this.RequestResize != null)
				this.RequestResize(this, EventArgs.Empty);
		}
		private void VQuickTasks_QtChanged(int minIndex)
		{
			this.UpdateButtons(minIndex);
		}
	
		public void UpdateButtons(int minIndex)
		{
			// This throws if the buttons are attached but the adapter is disconnected; before the
			// button Attach, buttons is null and the call only flags the menu.
			if (this.buttons != null && !this.isConnected)
				throw CheckPoint.InvalidAppState("buttons != null && !isConnected");

			this.updateButtonsImpl(minIndex);
		}

		private void updateButtonsImpl(int minIndex)
		{
			// minIndex is treated as the lowest changed position: the menu is flagged if it falls
			// in the menu range, and the buttons are redrawn only if it falls in the button range.
			if(minIndex < ViewQuickTasks.MaxFavMenus)
				this.qTasksChanged = true;
			if (this.buttons == null || minIndex >= ViewQuickTasks.MaxFavButtons)
				return;

			// While disconnected qt is null, so every slot goes to the hidden branch.
			var qt = this.isConnected ? new System.Collections.Generic.List<ViewQuickTasks.FavProject>(ClientCtx.VQuickTasks.GetAll(ViewQuickTasks.MaxFavButtons)) : null;
			
			for (int i = 0; i < ViewQuickTasks.MaxFavButtons; i++)
			{
				if ((qt != null) && (i < qt.Count))
				{
					// Favourite i is drawn in slot k while Tag keeps i, so a click starts the
					// right task. TranslateIndex maps 0..count-1 onto those same slot numbers, so
					// the else branch, which clears slot i for i >= count, only reaches slots that
					// no favourite took.
					int k = TranslateIndex(i, qt.Count);
						this.buttons[k].Visible	= true;
						this.buttons[k].Enabled	= true;
						this.buttons[k].Tag		= i;
						this.buttonLabels[k].Text = qt[i].NameInMenu;
						this.tooltipProvider.SetToolTip(this.buttons[k], qt[i].ButtonTooltip);
				}
				else
				{
						this.buttons[i].Visible	= false;
						this.buttons[i].Enabled	= false;
						this.buttons[i].Tag		= null;
						this.buttonLabels[i].Text = string.Empty;
						this.tooltipProvider.SetToolTip(this.buttons[i], string.Empty);
				}
			}
	
			// Raised after every redraw, since the number of visible buttons may have changed.
			this.OnRequestResize();
		}

		/// <summary>
		/// Puts the first half of the favourites on even slots and the rest on odd slots. With
		/// total 5, limit is 2: inputs 0, 1, 2 go to slots 0, 2, 4, and inputs 3, 4 go to 2*1-1 = 1
		/// and 2*2-1 = 3. With total 8, limit is 3, which gives 0, 2, 4, 6, 1, 3, 5, 7.
		/// </summary>
		private static int TranslateIndex(int input, int total)
		{
			int			limit = (total-1) / 2;

			if (input > limit)
			{
				return 2 * (input-limit) - 1;
			}
			return 2 * input;
		}

		public void UpdateQMenu(bool rqVisible, bool rqLocked)
		{
			// Nothing to do when the menu is hidden and is to stay hidden.
			if (!this.qTasksVisible && !rqVisible)
				return;
			// Also skipped when the menu is already shown with the same lock state and no change
			// has been flagged since the last rebuild.
			if (this.qTasksVisible && rqVisible && this.qTasksLocked == rqLocked && !this.qTasksChanged)
				return;

			var qt = this.isConnected ? new System.Collections.Generic.List<ViewQuickTasks.FavProject>(ClientCtx.VQuickTasks.GetAll(ViewQuickTasks.MaxFavMenus)) : null;

			
		
				// A request to show is turned into a hide when disconnected or when no favourite
				// has a non-null ID, so if rqVisible is true, qt is not null.
				rqVisible = rqVisible && (qt != null && qt.Exists((t) => t.ID.IsNotNull));
			
			// Returning here leaves qTasksChanged set, so a later request to show the menu still
			// rebuilds it.
			if (!this.qTasksVisible && !rqVisible)
				return;

			if (this.qTasksVisible != rqVisible)
			{
				// The header items change only when visibility flips.
				Array.ForEach(this.tQuickMenusAux, mi => mi.Visible = rqVisible);
			}
			for (int ii = 0; ii < ViewQuickTasks.MaxFavMenus; ii++)
			{
				// Because && short-circuits, qt.Count is read only when rqVisible is true, and
				// then qt is non-null.
				bool visible2 = (rqVisible) && (ii < qt.Count);
				tQuickMenus[ii].Visible = visible2;
				if (visible2)
				{
					// Hidden items keep their previous text and enabled state; a locked menu shows
					// the tasks but disables them.
					tQuickMenus[ii].Enabled = !rqLocked;
					tQuickMenus[ii].Text	= qt[ii].NameInMenu;
				}
			}

			// Recording the applied state lets the checks at the top skip identical requests.
			this.qTasksVisible = rqVisible;
			this.qTasksLocked = rqLocked;
			this.qTasksChanged = false;
		}
	}
}
