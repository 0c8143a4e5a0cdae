/*
 * Bit flags naming the IDtoProject fields a change touched, carried by OpeTaskChanged.
 * AllowedTaskFieldChanges joins eight of the twelve bits, leaving out DateCreated, Id, Order and
 * ParentId.
 */
namespace CyroRo.Server {
	using System;

	[Flags]
	public enum TaskChangedFields {
		None			= 0,

		DateCreated		= 1 << 0,
		Description		= 1 << 1,
		Id				= 1 << 2,
		IsContainer		= 1 << 3,
		Favourite		= 1 << 4,
		Order			= 1 << 5,
		ParentId		= 1 << 6,
		Name			= 1 << 7,
		Nickname		= 1 << 8,
		IsHidden		= 1 << 9,
		Rate			= 1 << 10,
		InitInvoiced	= 1 << 11,
	}

	public static class TaskChangedFieldsInfo {
		/// <summary>
		/// Value 2+8+16+128+256+512+1024+2048 = 3994; a mask ANDed with it keeps only these bits.
		/// </summary>
		public const TaskChangedFields AllowedTaskFieldChanges =
			  TaskChangedFields.Description
			| TaskChangedFields.IsContainer
			| TaskChangedFields.Favourite
			| TaskChangedFields.Name
			| TaskChangedFields.Nickname
			| TaskChangedFields.IsHidden
			| TaskChangedFields.Rate
			| TaskChangedFields.InitInvoiced;
	}
}
