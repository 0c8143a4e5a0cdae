using System;

namespace Belsavo.Apps.Defs {
	/// <summary>
	/// Change log item type.
	/// </summary>
	public enum ChangeLogItemType
	{
		/// <summary>
		/// Common information, no label.
		/// </summary>
		Info,
		/// <summary>
		/// New feature.
		/// </summary>
		NewFeature,
		/// <summary>
		/// Changed behavior.
		/// </summary>
		Change,
		/// <summary>
		/// Improvement of existing feature.
		/// </summary>
		Improvement,
		/// <summary>
		/// Bug fix.
		/// </summary>
		Fixed,
		/// <summary>
		/// Anything technical.
		/// </summary>
		Technical,
	}

	/// <summary>
	/// Log item with required fields.
	/// </summary>
	public class ChangeLogItem
	{
		/// <summary>
		/// The constructor stores its arguments as given, with no null or length check, and the
		/// item cannot be changed afterwards.
		/// </summary>
		public ChangeLogItem(
			ChangeLogItemType type,
			string title,
			string description)
		{
			Type = type;
			Title = title;
			Description = description;
		}

		public ChangeLogItemType Type { get; }
		public string Title { get; }
		public string Description { get; }
	}

	/// <summary>
	/// Provides a change log for the application.
	/// </summary>
	public interface IChangeLogProvider
	{
		/// <summary>
		/// Each tuple pairs one version with all items of that version, so a version with several
		/// entries yields one tuple.
		/// </summary>
		System.Collections.Generic.IEnumerable<(Version, ChangeLogItem[])> GetItems();
	}


	/// <summary>
	/// Adds change log feature to the apk object..
	/// </summary>
	public interface IApkChangeLog
	{
		/// <summary>
		/// Valid indexes for GetItem run from zero to GetCount minus one.
		/// </summary>
		int GetCount();
		(Version, ChangeLogItem[]) GetItem(int index);
	}
}
