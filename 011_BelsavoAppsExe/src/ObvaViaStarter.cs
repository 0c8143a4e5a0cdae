using System;
using Belsavo.Apps.Logic;
using Soldetix.Auriga.Bs.Tools;

namespace Belsavo.Apps.Exe
{
  /// <summary>
  /// Запускает <see cref="ObvaViaApk"/>.
  /// </summary>
  internal static class ObvaViaStarter
  {
    #region Methods

    /// <summary>
    /// Точка входа в приложение.
    /// </summary>
    /// <param name="cmdLineParams"> Параметры командной строки.</param>
    [STAThread]
    private static void Main(String[] cmdLineParams)
    {
      // The using block disposes the application core once Run returns, that is after the
      // application closes, even if Run throws.
      using (var apk = new ObvaViaApk(AppInfo.Ptr))
      {
        apk.Run("ObvaVia", cmdLineParams);
      }
    }

    #endregion
  }
}
