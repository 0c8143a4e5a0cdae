/*
 * Keeps a WinForms ListView of work-time records in step with a ViewWorkItems data view. It
 * applies date, hidden, invoiced and text filters and sorts by path or by start time. A full query
 * reloads the view, rebuilds the sorted list of matching records and repopulates every row, while
 * view events patch the sorted list and the rows one at a time, so row i always shows
 * sortedList[i]. Sums for all listed records and for the selected rows are cached in WiData values
 * and announced through UpdateStatusBar and UpdatePanel. A 100 ms timer debounces text filtering
 * and recomputes selection totals, and SetupFilterControls must run before InitializeView because
 * every query reads the filter controls.
 */
using Belsavo.Apps.Defs.UI;
using CyroRo.Apps.Config;
using CyroRo.Apps.Config.Specific;
using CyroRo.Apps.Extensions;
using CyroRo.Apps.Views;
using CyroRo.Server;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.App.WinForms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Collections;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Collections;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework;
using Soldetix.Builder.Framework.DvExpress;
using DvNamedWorkItem = CyroRo.Apps.Views.ViewWorkItems.DvNamedWorkItem;
using DvNamedWorkItemAdjacency = CyroRo.Apps.Views.ViewWorkItems.DvNamedWorkItemAdjacency;

namespace CyroRo.Apps.Adapters
{
	/// <summary>
	/// Adapter naleway data source pro seznam zaznamu pracovni doby. 
	/// </summary>
	public sealed class AdapterWorkItemsList : DisposableOfManaged, IAdapterWorkItemsList, ICopyToClipboardCommand, IWorkItemSelectionProvider
	{
		/// <summary>
		/// Formats Started and Finished in clipboard export; SetupDateTimeFormatter replaces it and
		/// passes the new provider to the column manager too.
		/// </summary>
		IFormatProvider dateFormatProvider;

		readonly ListView workItemsListView;
		ViewWorkItems viewWorkItems;
		Timer timerAutoFilter;

		/// <summary>
		/// Filtered records in the current sort order. Handlers use a sortedList index directly as
		/// a ListView row index, so every change to this list must be mirrored on the rows at the
		/// same position.
		/// </summary>
		Soldetix.Auriga.Bs.Tools.Collections.SortedList<DvNamedWorkItem> sortedList;
		/// <summary>
		/// Running sum over every listed record, shown in the status bar; cachedWiDataTotals below
		/// holds the sum over the selected rows only, shown in the panel.
		/// </summary>
		WiData cachedWiData;
		WiData cachedWiDataTotals;
		readonly ColumnManager columnManager;
		/// <summary>
		/// Set by selection events and cleared on the next timer tick, so a burst of
		/// ItemSelectionChanged events causes one recalculation instead of one per row.
		/// </summary>
		bool requestUpdateSelectedItems;

		#region options
		/// <summary>
		/// These properties read the controls live, so they work only after SetupFilterControls has
		/// stored them; the enum casts assume each combo's item order matches its enum's values.
		/// </summary>
		bool OptionSortByPath
		{
			get { return optionSortByPath.Checked; }
		}
		FilterByHidden FilterByHidden
		{
			get { return (FilterByHidden)filterByHidden.SelectedIndex; }
		}
		FilterByInvoiced FilterByInvoiced
		{
			get { return (FilterByInvoiced)filterByInvoiced.SelectedIndex; }
		}
		public PolicyAnalysisPeriod AnalysisPeriod
		{
			get { return (PolicyAnalysisPeriod)lockPeriod.SelectedIndex; }
		}
		string FilterPath
		{
			get { return filterTaskPath.Text; }
		}
		string FilterEvidence
		{
			get { return filterEvidence.Text; }
		}
		string FilterComment
		{
			get { return filterComment.Text; }
		}
		DateTime? FilterDateFromChecked
		{
			// Only the date part is used; an unchecked picker yields null, meaning no bound on
			// that side.
			get { return filterDateFrom.Checked ? filterDateFrom.Value.Date : (DateTime?)null; }
		}
		DateTime? FilterDateToChecked
		{
			get { return filterDateTo.Checked ? filterDateTo.Value.Date : (DateTime?)null; }
		}
		#endregion




		/// <summary>
		/// The timer is created disabled and is switched on only by InitializeView, after the first
		/// query has filled sortedList.
		/// </summary>
		public AdapterWorkItemsList(ListView workItemsListView)
		{
			columnManager = new ColumnManager(workItemsListView);
			viewWorkItems = new ViewWorkItems();
			dateFormatProvider = FormattingCenter.Date.GetFormatProvider();

			this.workItemsListView = workItemsListView;
			// The adjacency threshold is kept in seconds, so a setting of 5 minutes gives 300.
			adjecentGapSeconds = 60 * ConfigProxy.Window.Gui.TaskControlAdjacentMinutes;
			// Each tick drives both the auto-search countdown and the selection-total refresh, so
			// AutoSearchInterval is counted in 100 ms steps.
			timerAutoFilter = new Timer() { Enabled = false, Interval = 100 };
			workItemsListView.MultiSelect = true;
			// Owner drawing is needed for the adjacency squares; DrawSubItem and DrawColumnHeader
			// hand every other cell and header back to default drawing.
			workItemsListView.OwnerDraw = true;
			AttachRegularEvents();
		}
		/// <summary>
		/// Event handlers are unhooked before the view and timer are disposed, so no late tick or
		/// view event reaches a half-disposed adapter.
		/// </summary>
		protected override void DisposeManaged()
		{
			DetachRegularEvents();
			DetachPublishedEvents();
			DetachSubscribedEvents();
			Disposer.Dispose(ref viewWorkItems);
			Disposer.Dispose(ref timerAutoFilter);
			base.DisposeManaged();
		}
		void AttachRegularEvents()
		{
			workItemsListView.ItemSelectionChanged += workItemsListView_SelectedIndexChanged;
			workItemsListView.DrawColumnHeader += WorkItemsListView_DrawColumnHeader;
			workItemsListView.DrawSubItem += WorkItemsListView_DrawSubItem;
		}
		void DetachRegularEvents()
		{
			workItemsListView.ItemSelectionChanged -= workItemsListView_SelectedIndexChanged;
			workItemsListView.DrawColumnHeader -= WorkItemsListView_DrawColumnHeader;
			workItemsListView.DrawSubItem -= WorkItemsListView_DrawSubItem;
		}

		/// <summary>
		/// Paints the AdjacentGap column as a centred coloured square: 8x8 red for Overlapped,
		/// orange for Gap, and a smaller 4x4 square, grey for NotDetermined or sea green for
		/// Correct.
		/// </summary>
		void WorkItemsListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			// The header Tag holds the WiColumnId stored by ColumnManager.SetupColumns; the
			// nullable cast lets a header without a tag compare as unequal and fall through to
			// default drawing.
			if ((WiColumnId?)e.Header.Tag != WiColumnId.AdjacentGap)
			{
				e.DrawDefault = true;
				return;
			}

			const int normalWidth = 8;
			const int normalHeight = 8;
			int width = normalWidth;
			int height = normalHeight;
			Brush brush = Brushes.LightGray;
			switch (((DvNamedWorkItem)e.Item.Tag).Adjacency)
			{
				case DvNamedWorkItemAdjacency.NotDetermined:
					width = normalWidth / 2;
					height = normalHeight / 2;
					break;
				case DvNamedWorkItemAdjacency.Correct:
					width = normalWidth / 2;
					height = normalHeight / 2;
					brush = Brushes.LightSeaGreen;
					break;
				case DvNamedWorkItemAdjacency.Overlapped:
					brush = Brushes.Red;
					break;
				case DvNamedWorkItemAdjacency.Gap:
					brush = Brushes.Orange;
					break;
			}
			// Centring example: a 40x17 cell with an 8x8 square gives xr 32 and yr 9, so the
			// square is offset by 16 and 4 pixels from the cell corner.
			var rc = e.Bounds;
			int xr = rc.Width - width;
			int yr = rc.Height - height;
			rc.Size = new Size(width, height);
			rc.Offset(xr / 2, yr / 2);
			e.Graphics.FillRectangle(brush, rc);
		}

		void WorkItemsListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		/// <summary>
		/// Only raises the flag; the real work happens in TimerHandleTotalPanel.
		/// </summary>
		void workItemsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RequestUpdateSelectedItems();
		}

		void RequestUpdateSelectedItems()
		{
			requestUpdateSelectedItems = true;

		}

		/// <summary>
		/// The finally block clears the request even when the recalculation throws, so one failure
		/// is not retried on every following tick.
		/// </summary>
		void TimerHandleTotalPanel()
		{
			if (!requestUpdateSelectedItems)
			{
				return;
			}

			try
			{
				RecalcSelectedItemsTotal();
			}
			finally
			{
				requestUpdateSelectedItems = false;
			}
		}


		/// <summary>
		/// Rebuilds the selection sum from scratch with the current effective dates and then raises
		/// UpdatePanel.
		/// </summary>
		void RecalcSelectedItemsTotal()
		{
			cachedWiDataTotals = default(WiData);
			foreach (ListViewItem lv in workItemsListView.SelectedItems)
			{
				DvNamedWorkItem nwi = (DvNamedWorkItem)lv.Tag;
				WiData wiData;
				if (!GetWorkItemDurationAcc(nwi, out wiData))
				{
					// A selected row whose duration inside the effective period is not positive
					// raises an exception, because every listed row is expected to have passed
					// that same test when it was added.
					throw ExceptionFactory.AdapterWorkItems_RecalcSelectedItemsTotal();
				}
				cachedWiDataTotals.Add(wiData);
			}
			OnUpdatePanel();
		}

		/// <summary>
		/// Orders by task path and breaks ties by start time; CompareByDate below uses the reverse
		/// priority, so rows with equal keys still get a stable order.
		/// </summary>
		int CompareByPath(DvNamedWorkItem item1, DvNamedWorkItem item2)
		{
			int ret = item1.TaskPath.CompareTo(item2.TaskPath);

			if (ret != 0)
			{
				return ret;
			}

			return item1.Task.Started.ValueNative.CompareTo(item2.Task.Started.ValueNative);
		}
		int CompareByDate(DvNamedWorkItem item1, DvNamedWorkItem item2)
		{
			int ret = item1.Task.Started.ValueNative.CompareTo(item2.Task.Started.ValueNative);
			if (ret != 0)
			{
				return ret;
			}

			return item1.TaskPath.CompareTo(item2.TaskPath);
		}


		#region publish events
		public event Action UpdateStatusBar;
		public event Action UpdatePanel;

		void OnUpdateStatusBar()
		{
			if (UpdateStatusBar != null)
			{
				UpdateStatusBar();
			}
		}

		void OnUpdatePanel()
		{
			if (UpdatePanel != null)
			{
				UpdatePanel();
			}
		}

		/// <summary>
		/// Setting the events to null drops every subscriber at dispose time without needing their
		/// delegates.
		/// </summary>
		void DetachPublishedEvents()
		{
			UpdateStatusBar = null;
			UpdatePanel = null;
		}
		#endregion
		#region subscribe events
		/// <summary>
		/// These flags make DetachSubscribedEvents unhook only what SetupFilterControls and
		/// InitializeView actually hooked, so disposing before either call is harmless.
		/// </summary>
		bool subscribedControlEventsAttached;
		bool subscribedViewEventsAttached;
		void DetachSubscribedEvents()
		{
			if (subscribedControlEventsAttached)
			{
				lockPeriod.SelectedIndexChanged -= lockPeriod_SelectedIndexChanged;
				btnToday.Click -= btnToday_Click;
				btnPrev.Click -= btnPrev_Click;
				btnNext.Click -= btnNext_Click;
				filterByHidden.SelectedIndexChanged -= optionFilterByHiddenOrInvoicedChanged;
				filterByInvoiced.SelectedIndexChanged -= optionFilterByHiddenOrInvoicedChanged;
				optionSortByPath.CheckedChanged -= optionSortByPath_CheckedChanged;
				filterDateFrom.ValueChanged -= filterDateFrom_ValueChanged;
				filterDateTo.ValueChanged -= filterDateTo_ValueChanged;
				filterComment.TextChanged -= filterComment_TextChanged;
				filterTaskPath.TextChanged -= filterTaskPath_TextChanged;
				filterEvidence.TextChanged -= filterEvidence_TextChanged;
				timerAutoFilter.Tick -= TimerTick;
			}

			if (subscribedViewEventsAttached)
			{
				viewWorkItems.ItemAdded -= viewWorkItems_ItemAdded;
				viewWorkItems.ItemDeleted -= viewWorkItems_ItemDeleted;
				viewWorkItems.ItemsDeleted -= viewWorkItems_ItemsDeleted;
				viewWorkItems.ItemUpdated -= viewWorkItems_ItemUpdated;
				viewWorkItems.ItemsRefreshed -= viewWorkItems_ItemsRefreshed;
				viewWorkItems.TaskFamilyDeleted -= viewWorkItems_TaskFamilyDeleted;
				viewWorkItems.TaskPathChanged -= viewWorkItems_TaskPathChanged;
				viewWorkItems.TaskPathChangedEnd -= viewWorkItems_TaskPathChangedEnd;
				viewWorkItems.TaskNicknameChanged -= viewWorkItems_TaskNicknameChanged;
			}
		}
		#endregion

		/// <summary>
		/// Stores and null-checks all filter controls, then subscribes to their events; it must be
		/// called before InitializeView, since queries read these controls.
		/// </summary>
		public void SetupFilterControls(
			ComboBoxWrapper lockPeriod,
			ButtonWrapper btnToday,
			ButtonWrapper btnPrev,
			ButtonWrapper btnNext,
			DateTimePicker filterDateFrom,
			DateTimePicker filterDateTo,
			CheckBoxWrapper optionSortByPath,
			ComboBoxWrapper filterByHidden,
			ComboBoxWrapper filterByInvoiced,
			TextBoxWrapper filterComment,
			TextBoxWrapper filterTaskPath,
			TextBoxWrapper filterEvidence)
		{
			if (lockPeriod == null)
			{
				throw CheckPoint.ParameterIsNull("lockPeriod");
			}
			if (btnToday == null)
			{
				throw CheckPoint.ParameterIsNull("btnToday");
			}
			if (btnPrev == null)
			{
				throw CheckPoint.ParameterIsNull("btnPrev");
			}
			if (btnNext == null)
			{
				throw CheckPoint.ParameterIsNull("btnNext");
			}
			if (filterDateFrom == null)
			{
				throw CheckPoint.ParameterIsNull("filterDateFrom");
			}
			if (filterDateTo == null)
			{
				throw CheckPoint.ParameterIsNull("filterDateTo");
			}
			if (optionSortByPath == null)
			{
				throw CheckPoint.ParameterIsNull("optionSortByPath");
			}
			if (filterByHidden == null)
			{
				throw CheckPoint.ParameterIsNull("filterByHidden");
			}
			if (filterByInvoiced == null)
			{
				throw CheckPoint.ParameterIsNull("filterByInvoiced");
			}
			if (filterComment == null)
			{
				throw CheckPoint.ParameterIsNull("filterComment");
			}
			if (filterTaskPath == null)
			{
				throw CheckPoint.ParameterIsNull("filterTaskPath");
			}
			if (filterEvidence == null)
			{
				throw CheckPoint.ParameterIsNull("filterEvidence");
			}

			this.lockPeriod = lockPeriod;
			this.btnToday = btnToday;
			this.btnPrev = btnPrev;
			this.btnNext = btnNext;
			this.filterDateFrom = filterDateFrom;
			this.filterDateTo = filterDateTo;
			// The period is aligned and the shift buttons set before the handlers are attached, so
			// this initial adjustment triggers no handler and Check mode runs no query.
			this.updatePeriod(UpdatePeriodMode.Check);
			this.updateShiftButtons();
			this.optionSortByPath = optionSortByPath;
			this.filterByHidden = filterByHidden;
			this.filterByInvoiced = filterByInvoiced;
			this.filterComment = filterComment;
			this.filterTaskPath = filterTaskPath;
			this.filterEvidence = filterEvidence;

			lockPeriod.SelectedIndexChanged += lockPeriod_SelectedIndexChanged;
			btnToday.Click += btnToday_Click;
			btnPrev.Click += btnPrev_Click;
			btnNext.Click += btnNext_Click;
			optionSortByPath.CheckedChanged += optionSortByPath_CheckedChanged;
			filterByHidden.SelectedIndexChanged += optionFilterByHiddenOrInvoicedChanged;
			filterByInvoiced.SelectedIndexChanged += optionFilterByHiddenOrInvoicedChanged;
			filterDateFrom.ValueChanged += filterDateFrom_ValueChanged;
			filterDateTo.ValueChanged += filterDateTo_ValueChanged;
			filterComment.TextChanged += filterComment_TextChanged;
			filterTaskPath.TextChanged += filterTaskPath_TextChanged;
			filterEvidence.TextChanged += filterEvidence_TextChanged;
			timerAutoFilter.Tick += TimerTick;
			subscribedControlEventsAttached = true;
			// Records the current filter texts as the baseline against which later TextChanged
			// events decide whether a new search is due.
			lastSearchByTaskPath = SrchStringTaskPath;
			lastSearchByComment = SrchStringComment;
			lastSearchByEvidence = SrchStringEvidence;
		}

		/// <summary>
		/// Adjacency colouring makes sense only when rows are in date order and no hidden, invoiced
		/// or text filter removes rows, so that neighbouring rows are consecutive records in time;
		/// otherwise every row is NotDetermined.
		/// </summary>
		bool IsPossibleHighlightNotAdjacentItems()
		{
			return !optionSortByPath.Checked
				&& filterByHidden.SelectedIndex == (int)FilterByHidden.NoFiltering
				&& filterByInvoiced.SelectedIndex == (int)FilterByInvoiced.NoFiltering
				&& string.IsNullOrEmpty(filterComment.Text)
				&& string.IsNullOrEmpty(filterTaskPath.Text)
				&& string.IsNullOrEmpty(filterEvidence.Text);
		}

		/// <summary>
		/// Switching the period policy updates the shift buttons and re-aligns the dates anchored
		/// on the from date, because Locker mode counts as a from-side change in the inner
		/// updatePeriod.
		/// </summary>
		void lockPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			updateShiftButtons();
			updatePeriod(UpdatePeriodMode.Locker);
		}


		#region columns
		/// <summary>
		/// Set by ResetFilter while it rewrites the controls, so their change handlers skip work
		/// and only one full query runs at the end.
		/// </summary>
		bool inLockFilter;
		int adjecentGapSeconds;

		public void SetupColumns()
		{
			columnManager.SetupColumns(false);
		}
		#endregion

		#region filter by date
		ComboBoxWrapper lockPeriod;
		ButtonWrapper btnToday;
		ButtonWrapper btnPrev;
		ButtonWrapper btnNext;
		DateTimePicker filterDateFrom;
		DateTimePicker filterDateTo;
		TextBoxWrapper filterTaskPath;
		TextBoxWrapper filterEvidence;
		TextBoxWrapper filterComment;
		CheckBoxWrapper optionSortByPath;
		ComboBoxWrapper filterByHidden;
		ComboBoxWrapper filterByInvoiced;

		/// <summary>
		/// Next and previous are disabled under the Independent policy, where the outer
		/// updatePeriod also ignores those modes.
		/// </summary>
		void updateShiftButtons()
		{
			btnNext.Enabled = btnPrev.Enabled = AnalysisPeriod != PolicyAnalysisPeriod.Independent;
		}
		void btnNext_Click(object sender, EventArgs e)
		{
			updatePeriod(UpdatePeriodMode.Next);
		}
		void btnPrev_Click(object sender, EventArgs e)
		{
			updatePeriod(UpdatePeriodMode.Previous);
		}
		void btnToday_Click(object sender, EventArgs e)
		{
			updatePeriod(UpdatePeriodMode.GoToday);
		}
		public void GotoToday()
		{
			updatePeriod(UpdatePeriodMode.GoToday);
		}
		public void GotoPrevPeriod()
		{
			updatePeriod(UpdatePeriodMode.Previous);
		}
		public void GotoNextPeriod()
		{
			updatePeriod(UpdatePeriodMode.Next);
		}
		#endregion

		/// <summary>
		/// Hooks the view events, runs the first full query and only then starts the timer, so no
		/// tick sees an unset sortedList.
		/// </summary>
		public void InitializeView()
		{
			viewWorkItems.ItemAdded += viewWorkItems_ItemAdded;
			viewWorkItems.ItemDeleted += viewWorkItems_ItemDeleted;
			viewWorkItems.ItemsDeleted += viewWorkItems_ItemsDeleted;
			viewWorkItems.ItemUpdated += viewWorkItems_ItemUpdated;
			viewWorkItems.ItemsRefreshed += viewWorkItems_ItemsRefreshed;
			viewWorkItems.TaskFamilyDeleted += viewWorkItems_TaskFamilyDeleted;
			viewWorkItems.TaskPathChanged += viewWorkItems_TaskPathChanged;
			viewWorkItems.TaskPathChangedEnd += viewWorkItems_TaskPathChangedEnd;
			viewWorkItems.TaskNicknameChanged += viewWorkItems_TaskNicknameChanged;
			subscribedViewEventsAttached = true;

			PerformFullQuery();
			timerAutoFilter.Enabled = true;
		}

		/// <summary>
		/// The order matters: the view must be reloaded before the sorted list is rebuilt from it,
		/// and the rows are filled only from the rebuilt list.
		/// </summary>
		void PerformFullQuery()
		{
			QueryView();
			InitializeWorkItems();
			PopulateWorkItemList();
		}

		Comparison<DvNamedWorkItem> GetComparison(bool sortByPath)
		{
			return sortByPath ? new Comparison<DvNamedWorkItem>(CompareByPath) : new Comparison<DvNamedWorkItem>(CompareByDate);
		}

		/// <summary>
		/// Rebuilds sortedList and cachedWiData from the view's records with the current sort and
		/// filters, then recalculates adjacency.
		/// </summary>
		void InitializeWorkItems()
		{
			sortedList = new Soldetix.Auriga.Bs.Tools.Collections.SortedList<DvNamedWorkItem>(GetComparison(OptionSortByPath));
			cachedWiData = default(WiData);

			// The filter strings are lowercased once here instead of once per record, as
			// MatchesFilter expects lowercase input.
			string fPath = FilterPath.ToLower();
			string fComment = FilterComment.ToLower();
			string fEvidence = FilterEvidence.ToLower();

			// Effective dates must be set before any GetWorkItemDurationAcc call, since the
			// durations are measured against them.
			CalculateEffectiveDates();

			foreach (DvNamedWorkItem nwi in viewWorkItems.WorkItems)
			{
				WiData wiData;
				// A record is listed only when it has a positive duration inside the effective
				// period and it matches every non-empty text filter.
				if (GetWorkItemDurationAcc(nwi, out wiData) && MatchesFilter(nwi, fPath, fComment, fEvidence))
				{
					sortedList.Add(nwi);
					cachedWiData.Add(wiData);
				}
			}
			UpdateHighlights();
		}

		/// <summary>
		/// Compares each row with the one before it: the first row is Correct, and later rows take
		/// the gap between their own start and the previous row's finish.
		/// </summary>
		void UpdateHighlights()
		{
			bool highlightAdjacency = IsPossibleHighlightNotAdjacentItems();
			for (int i = 0; i < sortedList.Count; i++)
			{
				var adjacency = DvNamedWorkItemAdjacency.NotDetermined;
				if (highlightAdjacency)
				{
					if (i == 0)
					{
						adjacency = DvNamedWorkItemAdjacency.Correct;
					}
					else
					{
						var gap = (sortedList[i].Task.Started - sortedList[i - 1].Task.Finished).TotalSeconds;
						if (gap < 0)
						{
							adjacency = DvNamedWorkItemAdjacency.Overlapped;
						}
						else if (gap == 0.0 || gap >= adjecentGapSeconds)
						{
							adjacency = DvNamedWorkItemAdjacency.Correct;
						}
						else
						{
							adjacency = DvNamedWorkItemAdjacency.Gap;
						}
					}
				}
				sortedList[i].Adjacency = adjacency;
			}
		}

		/// <summary>
		/// Returns 0 before the first query has created the list.
		/// </summary>
		public int TotalCount
		{
			get { return sortedList == null ? 0 : sortedList.Count; }
		}

		/// <summary>
		/// Fills five slots from the selection sums: exact and quantised duration, exact and
		/// quantised value, and the selected row count, so the array must hold at least five
		/// entries.
		/// </summary>
		public void TotalDurationAndValueFmtPanel(string[] formattedStrings)
		{
			formattedStrings[0] = FormattingCenter.Duration.FormatForWorkItemsPanel(cachedWiDataTotals.tsExact);
			formattedStrings[1] = FormattingCenter.Duration.FormatForWorkItemsPanel(cachedWiDataTotals.tsQnt);
			formattedStrings[2] = FormattingCenter.Currency.ToString(cachedWiDataTotals.labourExact);
			formattedStrings[3] = FormattingCenter.Currency.ToString(cachedWiDataTotals.labourQnt);
			formattedStrings[4] = cachedWiDataTotals.selectedItems.ToString();
		}

		/// <summary>
		/// Same layout as the panel version but from the all-rows sums and without the count, so
		/// four slots are needed.
		/// </summary>
		public void TotalDurationAndValueFmtStatus(string[] formattedStrings)
		{
			formattedStrings[0] = FormattingCenter.Duration.FormatForWorkItemsStatusBar(cachedWiData.tsExact);
			formattedStrings[1] = FormattingCenter.Duration.FormatForWorkItemsStatusBar(cachedWiData.tsQnt);
			formattedStrings[2] = FormattingCenter.Currency.ToString(cachedWiData.labourExact);
			formattedStrings[3] = FormattingCenter.Currency.ToString(cachedWiData.labourQnt);
		}

		/// <summary>
		/// Fills only the two duration slots from the all-rows sums, using the panel or status-bar
		/// duration format as requested.
		/// </summary>
		public void TotalDuration(string[] formattedStrings, bool forPanel)
		{
			if (forPanel)
			{
				formattedStrings[0] = FormattingCenter.Duration.FormatForWorkItemsPanel(cachedWiData.tsExact);
				formattedStrings[1] = FormattingCenter.Duration.FormatForWorkItemsPanel(cachedWiData.tsQnt);
			}
			else
			{
				formattedStrings[0] = FormattingCenter.Duration.FormatForWorkItemsStatusBar(cachedWiData.tsExact);
				formattedStrings[1] = FormattingCenter.Duration.FormatForWorkItemsStatusBar(cachedWiData.tsQnt);
			}
		}

		/// <summary>
		/// The to date is moved to the start of the next day, so a filter ending on day N gives a
		/// bound at midnight after day N and the whole last day lies before it; a null picker value
		/// stays null.
		/// </summary>
		void CalculateEffectiveDates()
		{
			_effectiveDateFrom = (DbDateWn)FilterDateFromChecked;
			_effectiveDateTo = (DbDateWn)(FilterDateToChecked == null ? (DateTime?)null : FilterDateToChecked.Value.AddDays(1));
		}

		DbDateWn _effectiveDateFrom;
		DbDateWn _effectiveDateTo;

		/// <summary>
		/// Returns the record's duration and value measured between the effective dates, with
		/// selectedItems set to 1; the result is true only when the exact duration is above zero.
		/// </summary>
		bool GetWorkItemDurationAcc(DvNamedWorkItem namedWorkItem, out WiData wiData)
		{
			wiData.selectedItems = 1;
			wiData.tsExact = namedWorkItem.Task.Duration(_effectiveDateFrom, _effectiveDateTo);
			wiData.tsQnt = namedWorkItem.Task.DurationQuant(_effectiveDateFrom, _effectiveDateTo);
			wiData.labourExact = DbDecimalWn.Null;
			wiData.labourQnt = DbDecimalWn.Null;
			GetLabourValueEx(namedWorkItem, ref wiData);
			return wiData.tsExact > TimeSpan.Zero;
		}

		/// <summary>
		/// Unlike the Acc version, measures the whole record with no date bounds; the list columns
		/// use this, while the totals and the clipboard use the bounded figures.
		/// </summary>
		static void GetWorkItemDurationDisplay(DvNamedWorkItem namedWorkItem, out WiData wiData)
		{
			wiData.tsExact = namedWorkItem.Task.Duration();
			wiData.tsQnt = namedWorkItem.Task.DurationQuant();
			wiData.labourExact = DbDecimalWn.Null;
			wiData.labourQnt = DbDecimalWn.Null;
			wiData.selectedItems = 1;
			GetLabourValueEx(namedWorkItem, ref wiData);
		}

		/// <summary>
		/// Both values multiply a duration by the same task rate through DurationValue, one for the
		/// exact and one for the quantised duration.
		/// </summary>
		static void GetLabourValueEx(DvNamedWorkItem namedWorkItem, ref WiData wiData)
		{

			wiData.labourExact = DurationValue.CalculateValue(wiData.tsExact, namedWorkItem.Task.Rate);
			wiData.labourQnt = DurationValue.CalculateValue(wiData.tsQnt, namedWorkItem.Task.Rate);
		}

		/// <summary>
		/// Each non-empty filter must appear as a substring of its lowercased field; the path
		/// filter is satisfied by either the task path or the task nickname, and empty filters
		/// accept everything.
		/// </summary>
		bool MatchesFilter(DvNamedWorkItem namedWorkItem, string fPath, string fComment, string fEvidence)
		{
			if (!string.IsNullOrEmpty(fComment))
			{
				string description = namedWorkItem.Task.Description.ValueNative.ToLower();
				if (!description.Contains(fComment))
				{
					return false;
				}
			}

			if (!string.IsNullOrEmpty(fPath))
			{
				if (!namedWorkItem.TaskPath.ToLower().Contains(fPath)
					&& !namedWorkItem.TaskNickname.ToLower().Contains(fPath))
				{
					return false;
				}
			}

			if (!string.IsNullOrEmpty(fEvidence))
			{
				string evidence = namedWorkItem.Task.Evidence.ValueNative.ToLower();
				if (!evidence.Contains(fEvidence))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Lowercases the current filter texts on every call, so it suits single records coming
		/// from view events.
		/// </summary>
		bool MatchesFilter(DvNamedWorkItem namedWorkItem)
		{
			return MatchesFilter(namedWorkItem, FilterPath.ToLower(), FilterComment.ToLower(), FilterEvidence.ToLower());
		}

		/// <summary>
		/// The view receives the picker dates as they are, without the one-day extension that
		/// CalculateEffectiveDates applies for duration measuring.
		/// </summary>
		void QueryView()
		{
			viewWorkItems.Initialize((DbDateWn)FilterDateFromChecked, (DbDateWn)FilterDateToChecked, FilterByHidden,
									 FilterByInvoiced);
		}

		/// <summary>
		/// Clears and refills every row from sortedList and keeps the previous selection by task
		/// id; when none of it survives, the first row is selected instead.
		/// </summary>
		void PopulateWorkItemList(bool recreateColumns = false)
		{
			List<DbIntWn> selection = new List<DbIntWn>();

			foreach (ListViewItem lvi in workItemsListView.SelectedItems)
			{
				selection.Add(((DvNamedWorkItem)lvi.Tag).Task.Id);
			}

			// Shows a wait cursor and wraps the rebuild in UpdateLock for the list view.
			using (ServiceHub.Ptr.Get<IFormManager>(false).GetWaitCursor())
			using (UpdateLock.Begin(workItemsListView))
			{
				workItemsListView.Items.Clear();
				if (recreateColumns)
				{
					columnManager.SetupColumns(true);
				}
				
				ListViewItem firstSelected = null;
				foreach (DvNamedWorkItem namedWorkItem in sortedList)
				{
					ListViewItem lvi = AddWorkItemToList(namedWorkItem, -1);
					if (selection.Contains(((DvNamedWorkItem)lvi.Tag).Task.Id))
					{
						if (firstSelected == null)
						{
							firstSelected = lvi;
						}
						lvi.Selected = true;
					}
				}
				// Focuses and scrolls to the first surviving selected row, and only when nothing
				// was kept does it fall back to row 0.
				if (firstSelected != null)
				{
					firstSelected.Focused = true;
					workItemsListView.EnsureVisible(firstSelected.Index);
				}
				else if (workItemsListView.Items.Count > 0)
				{
					workItemsListView.Items[0].Selected = true;
					workItemsListView.Items[0].Focused = true;
					workItemsListView.EnsureVisible(0);
				}
			}

			// Rows cleared and re-added change the selection, so the panel totals are recomputed
			// on the next tick and the status bar is refreshed now.
			RequestUpdateSelectedItems();
			OnUpdateStatusBar();
		}

		/// <summary>
		/// An index of -1 appends the row silently; any other index inserts the row there and
		/// selects, focuses and scrolls to it, as incremental adds and moves expect.
		/// </summary>
		ListViewItem AddWorkItemToList(DvNamedWorkItem namedWorkItem, int index)
		{
			ListViewItem lvi = new ListViewItem();
			lvi.Tag = namedWorkItem;
			this.columnManager.SetupListViewItem(lvi, ColumnFlags.AllColumns);
			if (index == -1)
			{
				workItemsListView.Items.Add(lvi);
			}
			else
			{
				workItemsListView.Items.Insert(index, lvi);
				lvi.Selected = true;
				lvi.Focused = true;
				lvi.EnsureVisible();
			}
			return lvi;
		}

		/// <summary>
		/// Replaces the row's record and rewrites every column at the same position.
		/// </summary>
		void UpdateWorkItem(int index, DvNamedWorkItem namedWorkItem)
		{
			ListViewItem lvi = workItemsListView.Items[index];
			lvi.Tag = namedWorkItem;
			this.columnManager.SetupListViewItem(lvi, ColumnFlags.AllColumns);
		}

		/// <summary>
		/// Builds tab-separated text from the flags in ctc, with one line per record and an
		/// optional header line, and puts it on the clipboard as Unicode text.
		/// </summary>
		void ICopyToClipboardCommand.CopyWorkItemsToClipboardCls(WorkItemCopyToClipboard ctc)
		{
			// Durations in the copy are bounded by the current date filter, so the effective dates
			// are refreshed first.
			CalculateEffectiveDates();

			CopyToClipboardContext ctx = new CopyToClipboardContext(ctc);

			if ((ctc & WorkItemCopyToClipboard.IncludeHeader) != 0)
			{
				ctx.Append(WorkItemCopyToClipboard.ColumnTaskPath, AdapterWorkItemsListResx.ExportHeaderTaskPath);
				ctx.Append(WorkItemCopyToClipboard.ColumnTaskNickname, AdapterWorkItemsListResx.ExportHeaderTaskNickname);
				ctx.Append(WorkItemCopyToClipboard.ColumnStarted, AdapterWorkItemsListResx.ExportHeaderStarted);
				ctx.Append(WorkItemCopyToClipboard.ColumnFinished, AdapterWorkItemsListResx.ExportHeaderFinished);
				ctx.Append(WorkItemCopyToClipboard.ColumnDurationExact, AdapterWorkItemsListResx.ExportHeaderDurationExact);
				ctx.Append(WorkItemCopyToClipboard.ColumnDurationQnt, AdapterWorkItemsListResx.ExportHeaderDurationQnt);
				ctx.Append(WorkItemCopyToClipboard.ColumnRate, AdapterWorkItemsListResx.ExportHeaderRate);
				ctx.Append(WorkItemCopyToClipboard.ColumnValueExact, AdapterWorkItemsListResx.ExportHeaderValueExact);
				ctx.Append(WorkItemCopyToClipboard.ColumnValueQnt, AdapterWorkItemsListResx.ExportHeaderValueQnt);
				ctx.Append(WorkItemCopyToClipboard.ColumnInvoiced, AdapterWorkItemsListResx.ExportHeaderInvoiced);
				ctx.Append(WorkItemCopyToClipboard.ColumnEvidence, AdapterWorkItemsListResx.ExportHeaderEvicence);
				ctx.Append(WorkItemCopyToClipboard.ColumnDescription, AdapterWorkItemsListResx.ExportHeaderDescription);
				ctx.AppendLine();
			}

			// Without SelectedOnly every filtered row is copied in sorted order. Otherwise only the
			// selected rows are copied, in view order.
			IEnumerable<DvNamedWorkItem> itemsToCopy = (ctc & WorkItemCopyToClipboard.SelectedOnly) == 0 ?
				sortedList :
				workItemsListView.SelectedItems.Cast<ListViewItem>().Select(lv => (DvNamedWorkItem)lv.Tag);
			foreach (DvNamedWorkItem namedWorkItem in itemsToCopy)
			{
				WiData wiData;
				// The boolean result is ignored, so every listed or selected row is written even
				// if its bounded duration is zero.
				GetWorkItemDurationAcc(namedWorkItem, out wiData);
				ctx.Append(WorkItemCopyToClipboard.ColumnTaskPath, namedWorkItem.TaskPath);
				ctx.Append(WorkItemCopyToClipboard.ColumnTaskNickname, namedWorkItem.TaskNickname);
				ctx.Append(WorkItemCopyToClipboard.ColumnStarted, namedWorkItem.Task.Started.ValueNative.ToString(dateFormatProvider));
				ctx.Append(WorkItemCopyToClipboard.ColumnFinished, namedWorkItem.Task.Finished.ValueNative.ToString(dateFormatProvider));
				ctx.Append(WorkItemCopyToClipboard.ColumnDurationExact, FormattingCenter.Duration.FormatForWorkItems(wiData.tsExact));
				ctx.Append(WorkItemCopyToClipboard.ColumnDurationQnt, FormattingCenter.Duration.FormatForWorkItems(wiData.tsQnt));
				ctx.Append(WorkItemCopyToClipboard.ColumnRate, FormattingCenter.Currency.ToString(namedWorkItem.Task.Rate));
				ctx.Append(WorkItemCopyToClipboard.ColumnValueExact, FormattingCenter.Currency.ToString(wiData.labourExact));
				ctx.Append(WorkItemCopyToClipboard.ColumnValueQnt, FormattingCenter.Currency.ToString(wiData.labourQnt));
				ctx.Append(WorkItemCopyToClipboard.ColumnInvoiced, namedWorkItem.Task.Invoiced.IsNull ? AdapterWorkItemsListResx.InvoicedNull : namedWorkItem.Task.Invoiced.ValueNative ? AdapterWorkItemsListResx.InvoicedYes : AdapterWorkItemsListResx.InvoicedNo);
				ctx.Append(WorkItemCopyToClipboard.ColumnEvidence, namedWorkItem.Task.Evidence.ValueNative);
				ctx.Append(WorkItemCopyToClipboard.ColumnDescription, namedWorkItem.Task.Description.ValueNative);

				ctx.AppendLine();
			}

			Clipboard.SetText(ctx.ToString(), TextDataFormat.UnicodeText);
		}

		/// <summary>
		/// Collects the text for one copy; follower records whether the current line already has a
		/// cell, so tabs appear only between cells.
		/// </summary>
		sealed class CopyToClipboardContext
		{
			private WorkItemCopyToClipboard ctc;
			private StringBuilder sb = new StringBuilder(2000);
			bool follower;

			internal CopyToClipboardContext(WorkItemCopyToClipboard ctc)
			{
				this.ctc = ctc;
				this.follower = false;
			}

			/// <summary>
			/// Writes the value only when its column bit is set in ctc, which lets the caller emit
			/// every column unconditionally and have the flags pick the output.
			/// </summary>
			internal void Append(WorkItemCopyToClipboard mask, string value)
			{
				if ((mask & ctc) == 0)
				{
					return;
				}

				if (follower)
				{
					sb.Append("\t");
				}
				sb.Append(value);
				follower = true;
			}

			internal void AppendTxt(string value)
			{
				if (follower)
				{
					sb.Append("\t");
				}
				sb.Append(value);
				follower = true;
			}

			/// <summary>
			/// Ending a line resets follower, so the next line starts without a leading tab.
			/// </summary>
			internal void AppendLine()
			{
				sb.AppendLine();
				follower = false;
			}

			public override string ToString()
			{
				return sb.ToString();
			}
		}

		#region workItemsListView filters
		/// <summary>
		/// A sort change needs no new query: the existing list is just re-ordered.
		/// </summary>
		void optionSortByPath_CheckedChanged(object sender, EventArgs e)
		{
			if (inLockFilter)
			{
				return;
			}
			ResortWorkItems();
		}

		/// <summary>
		/// Hidden and invoiced options are passed to viewWorkItems.Initialize, so a change needs a
		/// full query rather than a local re-filter.
		/// </summary>
		void optionFilterByHiddenOrInvoicedChanged(object sender, EventArgs e)
		{
			if (inLockFilter)
			{
				return;
			}
			PerformFullQuery();
		}

		/// <summary>
		/// Switches the comparison of the existing sorted list, then recalculates adjacency, since
		/// highlighting depends on the sort option, and rebuilds the rows.
		/// </summary>
		void ResortWorkItems()
		{
			sortedList.SetComparison(GetComparison(OptionSortByPath));
			UpdateHighlights();
			PopulateWorkItemList();
		}
		#endregion
		#region datetime check events
		/// <summary>
		/// Set while updatePeriod writes the date pickers itself, so their ValueChanged handlers do
		/// not start a second update.
		/// </summary>
		bool fLockDataChanges;

		private void filterDateFrom_ValueChanged(object sender, EventArgs e)
		{
			if (fLockDataChanges || inLockFilter)
			{
				return;
			}

			updatePeriod(UpdatePeriodMode.DateFrom);
		}

		void filterDateTo_ValueChanged(object sender, EventArgs e)
		{
			if (fLockDataChanges || inLockFilter)
			{
				return;
			}

			updatePeriod(UpdatePeriodMode.DateTo);
		}

		/// <summary>
		/// Applies one period change to the pickers and queries again, except in Check mode; next
		/// and previous are ignored under the Independent policy.
		/// </summary>
		void updatePeriod(UpdatePeriodMode updatePeriodMode)
		{
			if (AnalysisPeriod == PolicyAnalysisPeriod.Independent
				&& (updatePeriodMode == UpdatePeriodMode.Next
				|| updatePeriodMode == UpdatePeriodMode.Previous))
			{
				return;
			}

			bool dateFromChecked = filterDateFrom.Checked;
			bool dateToChecked = filterDateTo.Checked;
			var dFrom = filterDateFrom.Value;
			var dTo = filterDateTo.Value;
			// The new range is computed on copies of the picker values, and the pickers are
			// written only afterwards.
			updatePeriod(updatePeriodMode, ref dFrom, ref dTo);
			try
			{
				// The checked states read before the change are written back after the values, so
				// a period shift does not switch either bound on or off.
				fLockDataChanges = true;
				filterDateFrom.Value = dFrom.Date;
				filterDateFrom.Checked = dateFromChecked;
				filterDateTo.Value = dTo.Date;
				filterDateTo.Checked = dateToChecked;
			}
			finally
			{
				fLockDataChanges = false;
			}

			if (updatePeriodMode != UpdatePeriodMode.Check)
			{
				PerformFullQuery();
			}
		}

		/// <summary>
		/// First moves the range for next, previous or today, then aligns the range to the selected
		/// policy, anchored on either the from side or the to side.
		/// </summary>
		void updatePeriod(UpdatePeriodMode updatePeriodMode, ref DateTime dFrom, ref DateTime dTo)
		{
			if (updatePeriodMode == UpdatePeriodMode.Next)
			{
				// Next starts the day after the current end and Previous ends the day before the
				// current start; the policy switch below then derives the other end.
				dFrom = dTo.AddDays(1);
			}
			else if (updatePeriodMode == UpdatePeriodMode.Previous)
			{
				dTo = dFrom.AddDays(-1);
			}
			else if (updatePeriodMode == UpdatePeriodMode.GoToday)
			{
				dTo = dFrom = DateTime.Now.Date;
			}

			// DateTo edits and Previous anchor on the to date; every other mode, including Check,
			// Locker, Next and GoToday, anchors on the from date.
			bool bTo = updatePeriodMode == UpdatePeriodMode.DateTo || updatePeriodMode == UpdatePeriodMode.Previous;
			bool bFrom = !bTo;

			switch (AnalysisPeriod)
			{
				// Independent only keeps the range ordered: the unchanged side is pulled onto the
				// changed date when the two would cross.
				case PolicyAnalysisPeriod.Independent:
					{
						if (bFrom && dTo < dFrom)
						{
							dTo = dFrom;
						}
						if (bTo && dFrom > dTo)
						{
							dFrom = dTo;
						}
						break;
					}
				case PolicyAnalysisPeriod.Day:
					{
						if (bFrom)
						{
							dTo = dFrom;
						}
						if (bTo)
						{
							dFrom = dTo;
						}
						break;
					}
				// The three week policies give a seven-day range counted from the anchor; Week
				// allows any start day, while the other two shift the whole range to a fixed
				// weekday.
				case PolicyAnalysisPeriod.Week:
				case PolicyAnalysisPeriod.WeekFromSun:
				case PolicyAnalysisPeriod.WeekFromMon:
					{
						if (bFrom)
						{
							dTo = dFrom.AddDays(6);
						}
						if (bTo)
						{
							dFrom = dTo.AddDays(-6);
						}
						if (AnalysisPeriod != PolicyAnalysisPeriod.Week)
						{
							//weekday correction
							var dow = 0;
							if (bFrom)
							{
								// From-side shift backwards to the week start: for WeekFromMon a
								// Wednesday gives 1 - 3 = -2 and a Sunday gives 1 - 0 = 1, which
								// becomes -6; for WeekFromSun the value is never positive.
								dow = (AnalysisPeriod == PolicyAnalysisPeriod.WeekFromMon ? 1 : 0) - (int)dFrom.DayOfWeek;
								if (dow > 0)
								{
									dow -= 7;
								}
							}
							else
							{
								// To-side shift forwards to the week end: for WeekFromMon a
								// Wednesday end gives 0 - 3 = -3, which becomes 4, landing on
								// Sunday; for WeekFromSun the target is Saturday, 6.
								dow = (AnalysisPeriod == PolicyAnalysisPeriod.WeekFromMon ? 0 : 6) - (int)dTo.DayOfWeek;
								if (dow < 0)
								{
									dow += 7;
								}
							}

							if (dow != 0)
							{
								dTo = dTo.AddDays(dow);
								dFrom = dFrom.AddDays(dow);
							}
						}
						break;
					}
				// Aligned policies ignore the anchor's day and snap to the whole calendar month
				// that contains it.
				case PolicyAnalysisPeriod.MonthAligned:
					{
						var o = bFrom ? dFrom : dTo;
						dFrom = new DateTime(o.Year, o.Month, 1);
						dTo = dFrom.AddMonths(1).AddDays(-1);
						break;
					}
				case PolicyAnalysisPeriod.Month:
					{
						if (bFrom)
						{
							// A start on the 15th ends on the 14th of the next month; a start on
							// the 1st ends on the last day of the same month.
							dTo = dFrom.Day != 1 ? dFrom.AddDays(-1).AddMonths(1) : dFrom.AddMonths(1).AddDays(-1);
						}
						else
						{
							// An end on the 14th starts on the 15th of the previous month; an end
							// on a month's last day, by FormattingCenter.Calendar's day count,
							// starts on the 1st of that month.
							dFrom = FormattingCenter.Calendar.GetDaysInMonth(dTo.Year, dTo.Month) != dTo.Day ? dTo.AddMonths(-1).AddDays(1) : new DateTime(dTo.Year, dTo.Month, 1);
						}
						break;
					}
				case PolicyAnalysisPeriod.QuarterAligned:
					{
						var o = bFrom ? dFrom : dTo;
						// Snaps to the first month of the calendar quarter: month 5 gives 5 - (4 %
						// 3) = 4, so the range is the 1st of month 4 through the last day of month
						// 6.
						dFrom = new DateTime(o.Year, o.Month - (o.Month - 1) % 3, 1);
						dTo = dFrom.AddMonths(3).AddDays(-1);
						break;
					}
				case PolicyAnalysisPeriod.Quarter:
					{
						if (bFrom)
						{
							// Same rule as Month but over three months: a start on the 1st of a
							// month ends on the last day two months later.
							dTo = dFrom.Day != 1 ? dFrom.AddDays(-1).AddMonths(3) : dFrom.AddMonths(3).AddDays(-1);
						}
						else
						{
							// An end on a month's last day starts on the 1st of the month two
							// months earlier, covering three whole months.
							dFrom = FormattingCenter.Calendar.GetDaysInMonth(dTo.Year, dTo.Month) != dTo.Day ? dTo.AddMonths(-3).AddDays(1) : new DateTime(dTo.Year, dTo.Month, 1).AddMonths(-2);
						}
						break;
					}
				case PolicyAnalysisPeriod.YearAligned:
					{
						var o = bFrom ? dFrom : dTo;
						dFrom = new DateTime(o.Year, 1, 1);
						dTo = new DateTime(o.Year, 12, 31);

						break;
					}
				case PolicyAnalysisPeriod.Year:
					{
						if (bFrom)
						{
							// A rolling year: the end is one year after the start minus one day,
							// and the start is one year before the end plus one day.
							dTo = dFrom.AddYears(1).AddDays(-1);
						}
						else
						{
							dFrom = dTo.AddYears(-1).AddDays(1);
						}
						break;
					}
				default:
					// Any policy value not handled above raises an exception instead of leaving
					// the dates unaligned.
					throw CheckPoint.SwitchCaseMissing(AnalysisPeriod);
			}
		}
		#endregion

		/// <summary>
		/// Returns a sortedList index, which is also the row index, or -1 when the record is not
		/// listed.
		/// </summary>
		int FindWorkItemById(DbIntWn workItemId)
		{
			return sortedList.FindIndex(nwi => nwi.Task.Id == workItemId);
		}

		/// <summary>
		/// Applies the same two tests that InitializeWorkItems uses, so incrementally added records
		/// follow the same rules as a full query.
		/// </summary>
		bool ShouldAddWorkItem(DvNamedWorkItem namedWorkItem, out WiData wiData)
		{
			if (!GetWorkItemDurationAcc(namedWorkItem, out wiData))
			{
				return false;
			}

			return MatchesFilter(namedWorkItem);
		}

		#region data view events
		/// <summary>
		/// Task paths are renamed one by one through TaskPathChanged without re-sorting; when
		/// sorting by path, the list is re-sorted and rebuilt once at the end.
		/// </summary>
		void viewWorkItems_TaskPathChangedEnd()
		{
			if (OptionSortByPath)
			{
				sortedList.Sort();
				PopulateWorkItemList();
			}
		}

		/// <summary>
		/// Updates the path on matching records; rows are refreshed in place only for date sorting,
		/// since under path sorting the rebuild in TaskPathChangedEnd redraws them anyway.
		/// </summary>
		void viewWorkItems_TaskPathChanged(DbIntWn taskId, string taskPath)
		{
			for (int i = 0; i < sortedList.Count; i++)
			{
				if (sortedList[i].Task.ProjectId == taskId)
				{
					sortedList[i].TaskPath = taskPath;
					if (!OptionSortByPath)//modify flat
					{
						columnManager.SetupListViewItem(workItemsListView.Items[i], ColumnFlags.Task);
					}
				}
			}
		}


		/// <summary>
		/// Nicknames do not affect sort order, so matching rows are refreshed in place regardless
		/// of the sort option.
		/// </summary>
		void viewWorkItems_TaskNicknameChanged(DbIntWn taskId, string taskNickname)
		{
			for (int i = 0; i < sortedList.Count; i++)
			{
				if (sortedList[i].Task.ProjectId == taskId)
				{
					sortedList[i].TaskNickname = taskNickname;
					columnManager.SetupListViewItem(workItemsListView.Items[i], ColumnFlags.TaskNickname);
				}
			}
		}

		/// <summary>
		/// Removes all listed records whose task belongs to the deleted family; ItemsDeleted below
		/// removes by record id.
		/// </summary>
		void viewWorkItems_TaskFamilyDeleted(IFrozenCollection<DbIntWn> taskFamily)
		{
			groupRemoveFromList(wi => taskFamily.Contains(wi.ProjectId));
		}
		void viewWorkItems_ItemsDeleted(IFrozenCollection<DbIntWn> removedIds)
		{
			groupRemoveFromList(wi => removedIds.Contains(wi.Id));
		}

		/// <summary>
		/// After RemoveAt the next record moves into slot i, so i advances only when nothing was
		/// removed; rows are rebuilt and totals recomputed once, and only when something was
		/// removed.
		/// </summary>
		void groupRemoveFromList(
		Func<IDtoTask, bool> removePredicate)
		{
			int i = 0;
			bool anyDeleted = false;
			while (i < sortedList.Count)
			{
				if (removePredicate(sortedList[i].Task))
				{
					sortedList.RemoveAt(i);
					anyDeleted = true;
				}
				else
				{
					i++;
				}
			}

			if (anyDeleted)
			{
				UpdateHighlights();
				PopulateWorkItemList();
				EvUpdateTotalDuration();
			}
		}

		/// <summary>
		/// An updated record may now enter, leave, change or move within the list, depending on
		/// whether it was listed and whether it still passes the filters.
		/// </summary>
		void viewWorkItems_ItemUpdated(DvNamedWorkItem namedWorkItem)
		{
			WiData wiData;
			int index = FindWorkItemById(namedWorkItem.Task.Id);
			bool shouldAdd = ShouldAddWorkItem(namedWorkItem, out wiData);
			if (index == -1)
			{
				if (shouldAdd)
				{
					EvAddToList(namedWorkItem, wiData);
				}
			}
			else
			{
				if (shouldAdd)
				{
					// UpdateItem returns the record's new position; when it moved, the row is
					// removed and reinserted there, which also selects it, so the rows keep
					// mirroring sortedList.
					var i2 = sortedList.UpdateItem(index, namedWorkItem);
					UpdateHighlights();
					if (index != i2)
					{
						workItemsListView.Items.RemoveAt(index);
						AddWorkItemToList(namedWorkItem, i2);
					}
					else
					{
						UpdateWorkItem(index, namedWorkItem);
					}
					EvUpdateTotalDuration();
				}
				else
				{
					EvDeleteFromList(index);
				}
			}
		}


		/// <summary>
		/// A wholesale refresh of the view is handled as a full query.
		/// </summary>
		void viewWorkItems_ItemsRefreshed()
		{
			PerformFullQuery();
		}

		/// <summary>
		/// Recomputes the all-rows sum from scratch, used after changes where adding or subtracting
		/// single records is not enough.
		/// </summary>
		void EvUpdateTotalDuration()
		{
			CalculateEffectiveDates();
			cachedWiData = new WiData();
			foreach (DvNamedWorkItem namedWorkItem in sortedList)
			{
				WiData wiData;
				GetWorkItemDurationAcc(namedWorkItem, out wiData);
				cachedWiData.Add(wiData);
			}
			OnUpdateStatusBar();
		}

		/// <summary>
		/// Deletions of records that are not listed are ignored.
		/// </summary>
		void viewWorkItems_ItemDeleted(DbIntWn workItemId)
		{
			int select = FindWorkItemById(workItemId);
			if (select >= 0)
			{
				EvDeleteFromList(select);
			}
		}

		void viewWorkItems_ItemAdded(DvNamedWorkItem namedWorkItem)
		{
			WiData wiData;
			if (ShouldAddWorkItem(namedWorkItem, out wiData))
			{
				EvAddToList(namedWorkItem, wiData);
			}
		}

		/// <summary>
		/// Inserts into sortedList first, so its returned position is where the row goes, and
		/// updates the running sum with the figures already computed by ShouldAddWorkItem.
		/// </summary>
		private void EvAddToList(DvNamedWorkItem namedWorkItem, WiData wiData)
		{
			int index = sortedList.Add(namedWorkItem);
			UpdateHighlights();
			AddWorkItemToList(namedWorkItem, index);
			cachedWiData.Add(wiData);
			OnUpdateStatusBar();

		}
		/// <summary>
		/// The record is read before removal so that its figures can be recomputed afterwards and
		/// subtracted from the running sum.
		/// </summary>
		private void EvDeleteFromList(int index)
		{
			DvNamedWorkItem namedWorkItem = sortedList[index];
			sortedList.RemoveAt(index);
			UpdateHighlights();
			workItemsListView.Items.RemoveAt(index);
			// Windows deselects a removed row with ItemSelectionChanged, Mono does not.
			RequestUpdateSelectedItems();
			CalculateEffectiveDates();
			WiData wiData;
			GetWorkItemDurationAcc(namedWorkItem, out wiData);
			cachedWiData.Delete(wiData);
			OnUpdateStatusBar();
		}
		#endregion
		#region view filter events
		/// <summary>
		/// Auto-search runs before the panel refresh, so a search that rebuilds the rows has its
		/// selection request served on the same tick.
		/// </summary>
		void TimerTick(object sender, EventArgs e)
		{
			TimerHandleAutoSearch();
			TimerHandleTotalPanel();
		}
		/// <summary>
		/// Unlike the FilterPath family, these are trimmed, so changes in leading or trailing
		/// spaces alone do not trigger a search.
		/// </summary>
		string SrchStringTaskPath
		{
			get { return filterTaskPath.Text.Trim().ToLower(); }
		}
		string SrchStringEvidence
		{
			get { return filterEvidence.Text.Trim().ToLower(); }
		}
		string SrchStringComment
		{
			get { return filterComment.Text.Trim().ToLower(); }
		}
		/// <summary>
		/// Each real change pushes the search deadline four ticks past the current tick, so typing
		/// continuously keeps postponing the query.
		/// </summary>
		private void filterTaskPath_TextChanged(object sender, EventArgs e)
		{
			if (inLockFilter)
			{
				return;
			}
			if (SrchStringTaskPath != lastSearchByTaskPath)
			{
				performAutoSearchAt = unchecked(autoTimer + AutoSearchInterval);
			}
		}
		private void filterEvidence_TextChanged(object sender, EventArgs e)
		{
			if (inLockFilter)
			{
				return;
			}
			if (SrchStringEvidence != lastSearchByEvidence)
			{
				performAutoSearchAt = unchecked(autoTimer + AutoSearchInterval);
			}
		}
		private void filterComment_TextChanged(object sender, EventArgs e)
		{
			if (inLockFilter)
			{
				return;
			}
			if (SrchStringComment != lastSearchByComment)
			{
				performAutoSearchAt = unchecked(autoTimer + AutoSearchInterval);
			}
		}

		string lastSearchByTaskPath = string.Empty;
		string lastSearchByComment = string.Empty;
		string lastSearchByEvidence = string.Empty;
		/// <summary>
		/// Counted in timer ticks: four ticks at the 100 ms interval, so the query runs about 0.4
		/// seconds after the last change.
		/// </summary>
		const long AutoSearchInterval = 4;

		long autoTimer;
		long? performAutoSearchAt;

		/// <summary>
		/// Debounce example: a change at tick 10 sets the deadline to 14; ticks 11 to 13 return
		/// early and tick 14 stores the new baselines, clears the deadline and runs a full query.
		/// </summary>
		void TimerHandleAutoSearch()
		{
			unchecked
			{
				autoTimer++;
			}

			if (!performAutoSearchAt.HasValue || autoTimer < performAutoSearchAt.Value)
			{
				return;
			}

			lastSearchByTaskPath = SrchStringTaskPath;
			lastSearchByComment = SrchStringComment;
			lastSearchByEvidence = SrchStringEvidence;
			performAutoSearchAt = null;
			PerformFullQuery();
		}
		#endregion

		/// <summary>
		/// Only the Started and Finished columns depend on the date format, so only those are
		/// rewritten.
		/// </summary>
		public void SetupDateTimeFormatter(IFormatProvider dateFormatProvider)
		{
			this.dateFormatProvider = dateFormatProvider;
			columnManager.UpdateDateFormatProvider(this.dateFormatProvider);
			columnManager.UpdateColumns(ColumnFlags.Started | ColumnFlags.Finished);
		}

		/// <summary>
		/// Re-reads the threshold from configuration, re-marks adjacency and repaints the gap
		/// column.
		/// </summary>
		public void SetupAdjacentTaskMinutes()
		{
			adjecentGapSeconds = 60 * ConfigProxy.Window.Gui.TaskControlAdjacentMinutes;
			UpdateHighlights();
			columnManager.UpdateColumns(ColumnFlags.AdjacentGap);
		}

		/// <summary>
		/// Rewrites the columns that display currency with the formatter's current settings.
		/// </summary>
		public void SetupCurrencyFormatter(IFormatProvider currencyProvider)
		{
			columnManager.UpdateColumns(ColumnFlags.Rate | ColumnFlags.ValueExact | ColumnFlags.ValueQnt);
		}

		/// <summary>
		/// Rebuilds the rows and the column set, so changes to visible columns in configuration
		/// take effect.
		/// </summary>
		public void RecreateColumns()
		{
			PopulateWorkItemList(true);
		}

		/// <summary>
		/// Rewrites the duration and value columns; when asked, it also rebuilds the all-rows sum
		/// from the rows, counting only rows with a positive bounded duration.
		/// </summary>
		public void UpdateDurationsAndLabour(bool fRecalcSummaries)
		{
			columnManager.UpdateColumns(ColumnFlags.DurationExact | ColumnFlags.DurationQnt | ColumnFlags.ValueExact | ColumnFlags.ValueQnt);
			if (fRecalcSummaries)
			{
				cachedWiData = new WiData();
				foreach (ListViewItem li in workItemsListView.Items)
				{
					WiData wiData;
					if (GetWorkItemDurationAcc((DvNamedWorkItem)li.Tag, out wiData))
					{
						cachedWiData.Add(wiData);
					}
				}

				OnUpdateStatusBar();
			}
		}

		public IEnumerable<Tuple<WiColumnId, UInt16>> GetColumnWidths()
		{
			return columnManager.GetColumnWidths();
		}

		#region workitemsListView
		/// <summary>
		/// Accumulator for counts, durations and labour values; the same type holds one record's
		/// figures (count 1) and sums over many.
		/// </summary>
		public struct WiData
		{
			public int selectedItems;

			public TimeSpan tsExact;
			public TimeSpan tsQnt;

			public DbDecimalWn labourExact;
			public DbDecimalWn labourQnt;

			/// <summary>
			/// The count increases by one per call whatever op.selectedItems holds, so it counts
			/// the records added.
			/// </summary>
			public void Add(WiData op)
			{
				selectedItems++;
				tsExact += op.tsExact;
				tsQnt += op.tsQnt;
				labourExact = DbDecimalWn.AddEx(labourExact, op.labourExact);
				labourQnt = DbDecimalWn.AddEx(labourQnt, op.labourQnt);
			}

			/// <summary>
			/// Reverses Add for one record; the figures must match those that were added, or the
			/// sums drift.
			/// </summary>
			public void Delete(WiData op)
			{
				selectedItems--;
				tsExact -= op.tsExact;
				tsQnt -= op.tsQnt;
				labourExact = DbDecimalWn.SubEx(labourExact, op.labourExact);
				labourQnt = DbDecimalWn.SubEx(labourQnt, op.labourQnt);
			}
		}
		#endregion

		#region ColumnManager

		class ColumnInfoStatic
		{
			internal WiColumnId id;
			internal ColumnFlags flag;
			internal string name;
			internal UInt16 defWidth;
			internal HorizontalAlignment alignment;
		}

		/// <summary>
		/// One bit per column so callers can request several columns at once, for example Started |
		/// Finished = 6.
		/// </summary>
		[Flags]
		enum ColumnFlags
		{
			Task = 1 << 0,
			Started = 1 << 1,
			Finished = 1 << 2,

			DurationExact = 1 << 3,
			DurationQnt = 1 << 4,

			Rate = 1 << 5,

			ValueExact = 1 << 6,
			ValueQnt = 1 << 7,
			Invoiced = 1 << 8,

			Evidence = 1 << 9,
			Description = 1 << 10,
			TaskNickname = 1 << 11,
			AdjacentGap = 1 << 12,

			None = 0,
			/// <summary>
			/// Bits 0 to 12 set, 8191, covering each of the thirteen column flags.
			/// </summary>
			AllColumns = (1 << 13) - 1
		}

		/// <summary>
		/// Lookups index this array and dynamicColumns by (int)WiColumnId, so the entry order must
		/// match the enum values.
		/// </summary>
		static ColumnInfoStatic[] staticColumns = new ColumnInfoStatic[]
		{
			new ColumnInfoStatic {id = WiColumnId.Project, flag = ColumnFlags.Task, name = WiColumnNameResx.ClmNameProject, defWidth=120, alignment = HorizontalAlignment.Left},
			new ColumnInfoStatic {id = WiColumnId.Started, flag = ColumnFlags.Started, name = WiColumnNameResx.ClmNameStarted, defWidth=120, alignment = HorizontalAlignment.Left},
			new ColumnInfoStatic {id = WiColumnId.Finished, flag = ColumnFlags.Finished, name = WiColumnNameResx.ClmNameFinished, defWidth=120, alignment = HorizontalAlignment.Left},

			new ColumnInfoStatic {id = WiColumnId.DurationExact, flag = ColumnFlags.DurationExact, name = WiColumnNameResx.ClmNameDurationExact, defWidth=120, alignment = HorizontalAlignment.Right},
			new ColumnInfoStatic {id = WiColumnId.DurationQnt, flag = ColumnFlags.DurationQnt, name = WiColumnNameResx.ClmNameDurationQnt, defWidth=120, alignment = HorizontalAlignment.Right},

			new ColumnInfoStatic {id = WiColumnId.Rate, flag = ColumnFlags.Rate, name = WiColumnNameResx.ClmNameRate, defWidth=120, alignment = HorizontalAlignment.Right},

			new ColumnInfoStatic {id = WiColumnId.ValueExact, flag = ColumnFlags.ValueExact, name = WiColumnNameResx.ClmNameValueExact, defWidth=120, alignment = HorizontalAlignment.Right},
			new ColumnInfoStatic {id = WiColumnId.ValueQnt, flag = ColumnFlags.ValueQnt, name = WiColumnNameResx.ClmNameValueQnt, defWidth = 120, alignment = HorizontalAlignment.Right},
			new ColumnInfoStatic {id = WiColumnId.Invoiced, flag = ColumnFlags.Invoiced, name = WiColumnNameResx.ClmNameInvoiced, defWidth =  60, alignment = HorizontalAlignment.Center},
			
			new ColumnInfoStatic {id = WiColumnId.Evidence, flag = ColumnFlags.Evidence, name = WiColumnNameResx.ClmNameEvidence, defWidth =  120, alignment = HorizontalAlignment.Left},
			new ColumnInfoStatic {id = WiColumnId.Description, flag = ColumnFlags.Description, name = WiColumnNameResx.ClmNameDescription, defWidth =  120, alignment = HorizontalAlignment.Left},
			new ColumnInfoStatic {id = WiColumnId.ProjectNickname, flag = ColumnFlags.TaskNickname, name = WiColumnNameResx.ClmNameProjectNickname, defWidth =  100, alignment = HorizontalAlignment.Left},
			new ColumnInfoStatic {id = WiColumnId.AdjacentGap, flag = ColumnFlags.AdjacentGap, name = WiColumnNameResx.ClmNameAdjacentGap,					defWidth =  40,	alignment = HorizontalAlignment.Center}
		};

		/// <summary>
		/// Maps the configured visible columns to ListView positions, keeps their widths and fills
		/// row cells for requested columns.
		/// </summary>
		sealed class ColumnManager
		{
			/// <summary>
			/// position is -1 for a hidden column, else its index among the visible columns; width
			/// UInt16.MaxValue means it has not been loaded yet.
			/// </summary>
			[DebuggerDisplay("{position}/{staticInfo.id}")]
			class ColumnInfoDynamic
			{
				internal int position;
				internal UInt16 width;

				internal ColumnInfoStatic staticInfo;
			}

			ListView lvControlled;
			IFormatProvider dateFormatProvider;
			ColumnInfoDynamic[] dynamicColumns;

			/// <summary>
			/// Flags and count of the visible columns, used to skip hidden columns and to size each
			/// row's sub-items.
			/// </summary>
			ColumnFlags presentColumnsFlags;
			int presentColumnsCount;

			/// <summary>
			/// Cached array of empty strings reused while the needed padding count stays the same.
			/// </summary>
			string[] lastEmptyItems;

			/// <summary>
			/// All widths start at the not-loaded sentinel, so SetupColumnPositions takes them from
			/// configuration or from the defaults.
			/// </summary>
			internal ColumnManager(ListView lvControlled)
			{
				this.lvControlled = lvControlled;
				this.lastEmptyItems = null;
				this.dateFormatProvider = FormattingCenter.Date.GetFormatProvider();
				this.dynamicColumns = new ColumnInfoDynamic[staticColumns.Length];
				for (int i = 0; i < staticColumns.Length; i++)
				{
					this.dynamicColumns[i] = new ColumnInfoDynamic();
					this.dynamicColumns[i].staticInfo = staticColumns[i];
					this.dynamicColumns[i].width = UInt16.MaxValue;
				}

				SetupColumnPositions();
			}

			/// <summary>
			/// Resets every position to -1, then numbers the visible columns in configuration
			/// order, loading a width on first use and clamping it to 5 to 500.
			/// </summary>
			void SetupColumnPositions()
			{
				presentColumnsCount = 0;
				presentColumnsFlags = ColumnFlags.None;
				foreach (ColumnInfoDynamic ski in dynamicColumns)
				{
					ski.position = -1;
				}

				int position = 0;
				foreach (var wi in EnumerateVisibleColumns())
				{
					var ski = dynamicColumns[(int)wi.Id];
					ski.position = position++;
					if (ski.width == UInt16.MaxValue)
					{
						UInt16 width = ConfigProxy.Window.WorkItemsClmWidth.GetWidth(wi.Id);
						ski.width = width != UInt16.MaxValue ? width : ski.staticInfo.defWidth;
					}

					ski.width = ski.width.FixRange(5,500);

					presentColumnsCount++;
					presentColumnsFlags |= ski.staticInfo.flag;
				}
			}

			IEnumerable<WiColumnInfoVis> EnumerateVisibleColumns()
			{
				return ConfigProxy.Window.WorkItemsClmVisCls.EnumerateVisibleColumns();
			}


			internal void UpdateDateFormatProvider(IFormatProvider dateFormatProvider)
			{
				this.dateFormatProvider = dateFormatProvider;
			}


			/// <summary>
			/// With fRecreate the widths the user set on the current columns are saved before the
			/// columns are cleared and renumbered, so they survive the rebuild.
			/// </summary>
			internal void SetupColumns(bool fRecreate)
			{
				if (fRecreate)
				{
					UpdateColumnWidths();
					lvControlled.Columns.Clear();
					SetupColumnPositions();
				}

				// Columns are added in position order, and each header's Tag gets the column id
				// that DrawSubItem reads.
				foreach (ColumnInfoDynamic iwi in dynamicColumns.Where(dyn => dyn.position != -1).OrderBy(dyn => dyn.position))
				{
					lvControlled.Columns.Add(iwi.staticInfo.name, iwi.width, iwi.staticInfo.alignment).Tag = iwi.staticInfo.id;
				}
			}

			/// <summary>
			/// Pads the row with empty sub-items up to the visible count, then fills only requested
			/// columns that are visible.
			/// </summary>
			internal void SetupListViewItem(ListViewItem lvItem, ColumnFlags requestedColumns)
			{
				if (lvItem.SubItems.Count < this.presentColumnsCount)
				{
					lvItem.SubItems.AddRange(GetEmptyItems(this.presentColumnsCount - lvItem.SubItems.Count));
				}
				SetupColumn(lvItem, requestedColumns, WiColumnId.Project, nwi => nwi.TaskPath);
				SetupColumn(lvItem, requestedColumns, WiColumnId.ProjectNickname, nwi => nwi.TaskNickname);

				SetupColumn(lvItem, requestedColumns, WiColumnId.AdjacentGap, nwi => nwi.Adjacency.ToString());



				SetupColumn(lvItem, requestedColumns, WiColumnId.Started, nwi => nwi.Task.Started.ValueNative.ToString(dateFormatProvider));
				SetupColumn(lvItem, requestedColumns, WiColumnId.Finished, nwi => nwi.Task.Finished.ValueNative.ToString(dateFormatProvider));

				SetupColumn(lvItem, requestedColumns, WiColumnId.Rate, nwi => FormattingCenter.Currency.ToString(nwi.Task.Rate));

				SetupColumn(lvItem, requestedColumns, WiColumnId.Invoiced, nwi => nwi.Task.Invoiced.IsNull ? AdapterWorkItemsListResx.InvoicedNull : nwi.Task.Invoiced.ValueNative ? AdapterWorkItemsListResx.InvoicedYes : AdapterWorkItemsListResx.InvoicedNo);
				SetupColumn(lvItem, requestedColumns, WiColumnId.Evidence, nwi => nwi.Task.Evidence.ValueNative);
				SetupColumn(lvItem, requestedColumns, WiColumnId.Description, nwi => nwi.Task.Description.ValueNative.ToSingleLine());

				// The duration and value cells share one unbounded calculation, done only when at
				// least one of those four columns is requested.
				if ((requestedColumns & (ColumnFlags.DurationExact | ColumnFlags.DurationQnt | ColumnFlags.ValueExact | ColumnFlags.ValueQnt)) != 0)
				{
					WiData wiData;
					GetWorkItemDurationDisplay((DvNamedWorkItem)lvItem.Tag, out wiData);
					SetupColumn(lvItem, requestedColumns, WiColumnId.DurationExact, nwi => FormattingCenter.Duration.FormatForWorkItems(wiData.tsExact));
					SetupColumn(lvItem, requestedColumns, WiColumnId.DurationQnt, nwi => FormattingCenter.Duration.FormatForWorkItems(wiData.tsQnt));

					SetupColumn(lvItem, requestedColumns, WiColumnId.ValueExact, nwi => FormattingCenter.Currency.ToString(wiData.labourExact));
					SetupColumn(lvItem, requestedColumns, WiColumnId.ValueQnt, nwi => FormattingCenter.Currency.ToString(wiData.labourQnt));
				}
			}

			/// <summary>
			/// Returns an empty array for a count of zero or less, otherwise a cached array of
			/// count empty strings.
			/// </summary>
			private string[] GetEmptyItems(int count)
			{
				if (count <= 0) return new string[0];
				else if (this.lastEmptyItems == null || this.lastEmptyItems.Length != count)
				{
					this.lastEmptyItems = new string[count];
					for (int i = 0; i < count; i++)
					{
						this.lastEmptyItems[i] = string.Empty;
					}
				}
				return this.lastEmptyItems;
			}

			/// <summary>
			/// Writes one cell when its column is both requested and visible; a visible column
			/// without a position, or beyond the row's sub-items, raises an exception.
			/// </summary>
			void SetupColumn(ListViewItem lvi, ColumnFlags requestedColumns, WiColumnId columnId, Func<DvNamedWorkItem, string> subItemCalculator)
			{
				ColumnInfoDynamic ski = dynamicColumns[(int)columnId];

				if ((requestedColumns & ski.staticInfo.flag) == 0)
				{
					return;
				}

				if ((presentColumnsFlags & ski.staticInfo.flag) == 0)
				{
					return;
				}

				string subItem = subItemCalculator((DvNamedWorkItem)lvi.Tag);

				int index = ski.position;
				if (index < 0)
				{
					throw ExceptionFactory.AdapterWorkItems_ColumnIndexNotExisting(columnId);
				}

				if (index >= lvi.SubItems.Count)
				{
					throw ExceptionFactory.AdapterWorkItems_ColumnIndexOutOfRange(index);
				}

				// Position 0 is the item's own text, and later positions are sub-items.
				if (index == 0)
				{
					lvi.Text = subItem;
				}
				else
				{
					lvi.SubItems[index].Text = subItem;
				}
			}

			/// <summary>
			/// Returns at once when none of the requested columns is visible, else rewrites those
			/// cells on every row.
			/// </summary>
			internal void UpdateColumns(ColumnFlags requestedColumns)
			{
				if ((requestedColumns & presentColumnsFlags) == 0)
				{
					return; //no any requested columns is present
				}

				foreach (ListViewItem lvi in this.lvControlled.Items)
				{
					SetupListViewItem(lvi, requestedColumns);
				}
			}

			/// <summary>
			/// Refreshes widths from the live columns, then yields an id and width pair for every
			/// column, hidden ones with their last known width.
			/// </summary>
			internal IEnumerable<Tuple<WiColumnId, UInt16>> GetColumnWidths()
			{
				UpdateColumnWidths();
				foreach (var ski in this.dynamicColumns)
				{
					Debug.Assert(ski.width >= 1 && ski.width <= 1000);
					yield return Tuple.Create(ski.staticInfo.id, ski.width);
				}
			}

			/// <summary>
			/// Copies the live width of each visible column, clamped to 0 to 1000.
			/// </summary>
			private void UpdateColumnWidths()
			{
				foreach (ColumnInfoDynamic ski in this.dynamicColumns)
				{
					if (ski.position != -1)
					{
						ski.width = (UInt16)(lvControlled.Columns[ski.position].Width.FixRange(0, 1000));
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Resets every filter under inLockFilter, puts the dates on the period containing today,
		/// checks the pickers unless showAllDates is set, and then runs one full query.
		/// </summary>
		public void ResetFilter(bool showAllDates)
		{
			try
			{
				inLockFilter = true;
				optionSortByPath.Checked = false;
				filterByInvoiced.SelectedIndex = (int)FilterByInvoiced.NoFiltering;
				filterByHidden.SelectedIndex = (int)FilterByHidden.NoFiltering;
				filterTaskPath.Text = string.Empty;
				filterComment.Text = string.Empty;
				filterEvidence.Text = string.Empty;
				lastSearchByTaskPath = string.Empty;
				lastSearchByComment = string.Empty;
				lastSearchByEvidence = string.Empty;
				performAutoSearchAt = null;
				var dFrom = filterDateFrom.Value;
				var dTo = filterDateTo.Value;
				updatePeriod(UpdatePeriodMode.GoToday, ref dFrom, ref dTo);
				filterDateFrom.Value = dFrom.Date;
				filterDateTo.Value = dTo.Date;
				filterDateFrom.Checked = !showAllDates;
				filterDateTo.Checked = !showAllDates;
			}
			finally
			{
				inLockFilter = false;
			}
			PerformFullQuery();
		}

		/// <summary>
		/// Names the kind of change passed to updatePeriod; Check aligns without querying, and
		/// DateTo and Previous anchor on the to date.
		/// </summary>
		enum UpdatePeriodMode
		{
			Check,
			Locker,
			DateFrom,
			DateTo,
			Next,
			Previous,
			GoToday,
		}

		#region ICopyToClipboardCommand, IWorkItemSelectionProvider

		public int GetSelectedItemsCount()
		{
			return this.workItemsListView.SelectedItems.Count;
		}

		public bool IsMultiSelection
		{
			get
			{
				return GetSelectedItemsCount() > 1;
			}
		}

		public int GetItemsCount()
		{
			return this.workItemsListView.Items.Count;
		}

		public IDtoTask SingleSelection
		{
			get
			{
				var nwi = SelectedWiSingle;
				return nwi == null ? null : nwi.Task;
			}
		}

		PolicyAnalysisPeriod IWorkItemSelectionProvider.GetAnalysisPeriod()
		{

			return this.AnalysisPeriod;
		}

		/// <summary>
		/// Zero selected rows give an empty collection, one gives the single task, and more give
		/// the tasks in selection order.
		/// </summary>
		IFrozenCollection<IDtoTask> IWorkItemSelectionProvider.GetMultiSelection()
		{
			int c = GetSelectedItemsCount();

			switch (c)
			{
				case 0:
					return FrozenCollection.MakeInstance<IDtoTask>();
				case 1:
					return FrozenCollection.MakeInstance<IDtoTask>(new IDtoTask[] { this.SelectedWiSingle.Task });
				default:
					var list = new List<IDtoTask>();
					foreach (ListViewItem lvi in this.workItemsListView.SelectedItems)
					{
						list.Add(((DvNamedWorkItem)lvi.Tag).Task);
					}
					return FrozenCollection.MakeInstance<IDtoTask>(list);
			}
		}

		/// <summary>
		/// Null unless exactly one row is selected, so SingleSelection is also null for multiple
		/// selections.
		/// </summary>
		private ListViewItem SelectedLviSingle
		{
			get
			{
				if (GetSelectedItemsCount() != 1)
				{
					return null;
				}
				return this.workItemsListView.SelectedItems[0];
			}
		}

		private DvNamedWorkItem SelectedWiSingle
		{
			get
			{
				var lvi = SelectedLviSingle;
				return lvi == null ? null : (DvNamedWorkItem)lvi.Tag;
			}
		}
		#endregion
	}
}
