/*
 * Settings for text editors: MaxLength defaults to int.MaxValue, so there is no practical cap, and
 * Size and UseTemplateEngine start at their type defaults. PasswordSettings reuses these settings
 * unchanged as a distinct type.
 */
namespace Cysaren.ServerSentinel.Metadata
{
  public class PasswordSettings : TextSettings { }
  public class TextSettings : IAdditionalPropertyMetadataSettings
  {
    private int _MaxLength = int.MaxValue;
    private TextSize _Size;
    private bool _UseTemplateEngine;

    public int MaxLength { get { return _MaxLength; } set { _MaxLength = value; } }
    public TextSize Size { get { return _Size; } set { _Size = value; } }
    public bool UseTemplateEngine { get { return _UseTemplateEngine; } set { _UseTemplateEngine = value; } }
  }
}
