using System.ComponentModel;

namespace Soldetix.Builder.Framework.Components
{
  /// <summary>
  /// Holds one translatable text of a form or control; the designer code fills it from the
  /// resources (resources.ApplyResources).
  /// </summary>
  public class TextTranslator : LocalizableComponent
  {
    public TextTranslator()
    {
    }

    public TextTranslator(IContainer container)
    {
      container.Add(this);
    }

    [Browsable(true)]
    [Localizable(true)]
    [Description("Translated text")]
    public string ResText { get; set; } = string.Empty;
  }
}
