using System.ComponentModel;

namespace Soldetix.Builder.Framework.Components
{
  /// <summary>
  /// Base of the non-visual components whose texts the designer code fills from the resources of
  /// the form or control that holds them.
  /// </summary>
  public class LocalizableComponent : Component
  {
  }
}
