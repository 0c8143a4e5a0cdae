using System;
using System.Xml;

using Soldetix.Builder.Serialization;

namespace Soldetix.Builder.Framework.Config
{
  /// <summary>
  /// Base class for a configuration file
  /// </summary>
  public abstract class ConfigurationNodeFile : ConfigurationNodeBase
  {
    /// <summary>
    /// Get abstract file name
    /// </summary>
    /// <returns>File name string</returns>
    protected abstract string GetFile();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="serializer">The serializer</param>
    protected ConfigurationNodeFile(IQsSerializer serializer)
      : base(serializer)
    {
    }

    /// <summary>
    /// Load configuration file
    /// </summary>
    /// <returns>Returns an exception if any. Otherwise null.</returns>
    public Exception Load()
    {
      // Load never throws: any failure from opening or parsing the file is caught and returned, so
      // callers must check the result for null.
      Exception error = null;

      try
      {
        xmlReaderSettings.CloseInput = true;
        // The file is disposed when the block exits, even when LoadSettings throws.
        using (XmlReader xmlReader = XmlReader.Create(this.GetFile(), xmlReaderSettings))
        {
          error = LoadSettings(xmlReader);
        }
      }
      catch (Exception ex)
      {
        error = ex;
      }

      return error;
    }

    /// <summary>
    /// Save configuration file
    /// </summary>
    /// <returns>Returns an exception when saving finds problems. Otherwise null.</returns>
    public Exception Save()
    {
      Exception error = null;
      // Nothing is written unless NeedsSaving reports a change, so an unchanged configuration
      // never touches the file and returns null.
      if (this.NeedsSaving())
      {
        try
        {
          // This sets the reader settings, not the writer settings used on the next line.
          xmlReaderSettings.CloseInput = true;
          using (XmlWriter xmlWriter = XmlWriter.Create(this.GetFile(), xmlWriterSettings))
          {
            error = StreamSettings(xmlWriter);
          }
        }
        catch (Exception ex)
        {
          error = ex;
        }
      }
      return error;
    }
  }
}
