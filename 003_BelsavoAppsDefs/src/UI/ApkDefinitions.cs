namespace Belsavo.Apps.Defs.UI {

	/// <summary>
	/// Filtering by 'Hidden' state.
	/// * <c>NoFiltering</c> Default selection. No filtering by hidden state.
	/// * <c>Visible</c> Display only visible (not hidden) entries.
	/// * <c>Hidden</c> Display only hidden entries.
	/// </summary>
	public enum FilterByHidden
	{
		/// <summary>
		/// NoFiltering is zero, so a default value shows all entries.
		/// </summary>
		NoFiltering = 0,
		Visible,
		Hidden
	}


	/// <summary>
	/// Filtering by 'Chargeability'. Default value is NoFiltering.
	/// </summary>
	public enum FilterByInvoiced
	{
		/// <summary>
		/// Default selection. No filtering by chargeability.
		/// </summary>
		NoFiltering = 0,
		/// <summary>
		/// Filters chargeable entries.
		/// </summary>
		Invoiceable,
		/// <summary>
		/// Hide chargeable entries.
		/// </summary>
		NonInvoicable,
		/// <summary>
		/// Only display invoiced entries.
		/// </summary>
		Invoiced,
		/// <summary>
		/// Hide invoiced entries.
		/// </summary>
		NotInvoiced
	}


	/// <summary>
	/// This tells how a copied tree is inserted when it is pasted onto a target.
	/// </summary>
	public enum PolicyPasteStructure {
		Root,      //< The copied structure will be added as root element to its target location.
		SubRename, //< Copy only subelements. Rename them on collisions.
		/// <summary>
		/// Unlike SubRename, subelements whose names collide are skipped with their subtrees.
		/// </summary>
		SubSkip,   //< Copy only subelements, don't care on name collisions.
	}
}
