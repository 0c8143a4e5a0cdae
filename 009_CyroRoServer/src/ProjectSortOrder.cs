/*
 * Sort key in bits 0-2 (MaskBy, 7), container placement in bits 3-4, recursion in bit 5. ByTime is
 * 3, the same as ByName|ByNameRev, so compare (order & MaskBy) with a key.
 */
namespace CyroRo.Server {
	using System;

	[Flags]
	public enum ProjectSortOrder {
		ByName				= 1 << 0,
		ByNameRev			= 1 << 1,
		ByTime				= 1 << 0 | 1 << 1,
		ByTimeRev			= 1 << 2,

		ContainersNone		= 0,
		ContainersFirst		= 1 << 3,
		ContainersLast		= 1 << 4,

		RecursiveNone		= 0,
		RecursiveYes		= 1 << 5,

		MaskNone			= 0,
		MaskBy				= (1 << 0 | 1 << 1) | 1 << 2,
		MaskContainer		= 1 << 3 | 1 << 4,
		MaskRecursive		= 1 << 5,
		MaskAll				= (1 << 0 | 1 << 1) | 1 << 2 | 1 << 3 | 1 << 4 | 1 << 5,
	}
}
