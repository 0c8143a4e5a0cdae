using System;

namespace Soldetix.Builder.Framework
{
	/// <summary>
	/// Marks a member that code completion is not to offer, such as the implicit conversions of the
	/// control wrappers.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, Inherited = false)]
	public sealed class NoIntellisenseAttribute : Attribute
	{
	}
}
