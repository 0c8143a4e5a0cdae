/*
 * Lists identifiers for error conditions, such as a disposed object or a missing resource.
 */
namespace Soldetix.Auriga.Bs.Tools
{
  public enum ExceptionsTools
  {
    AppInfoNotInitialized,
    MultipleAttributesOnAssembly,
    MultipleAttributesOnMember,
    ObjectDisposed,
    ResourceDoesNotExistsByAssembly,
    ResourceDoesNotExistsByType,
  } // ExceptionsTools
} // Soldetix.Auriga.Bs.Tools
