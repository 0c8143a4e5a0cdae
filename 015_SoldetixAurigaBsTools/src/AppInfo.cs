/*
 * Gives the program one shared IAppInfo through Ptr, held by a SingletonAuto whose factory creates
 * an AppInfoClass. The Name and Parameters of that instance throw until Init has been called on
 * it.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools.Implementations;
using System.Diagnostics.CodeAnalysis;



namespace Soldetix.Auriga.Bs.Tools
  {
  [ExcludeFromCodeCoverage] // Simples getters and setters
  public static class AppInfo
    {
    #region Public & Internal area ================================================================================

    public static IAppInfo Ptr => _ptr.Instance;

    #endregion



    #region Private area ==========================================================================================

    private static readonly SingletonAuto<IAppInfo> _ptr = new SingletonAuto<IAppInfo>(() => new AppInfoClass());

    #endregion
    }
  }
