namespace System.Diagnostics.CodeAnalysis
{
  /// <summary>
  /// The nullability marker that net48 lacks: null is allowed as input even where the type does not
  /// admit it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
  internal sealed class AllowNullAttribute : Attribute
  {
  }
}
