/*
 * Bit flags, one per work-item field, for UpdateMany; None is zero.
 */
namespace CyroRo.Server {
	using System;

	[Flags]
	public enum ModifyWorkItemsFlags {
		None			= 0,

		Task			= 1 << 0,
		Description		= 1 << 1,
		Invoiced		= 1 << 2,
		RateDefault		= 1 << 3,
		RateSpecific	= 1 << 4,
		Evidence		= 1 << 5,
	}
}
