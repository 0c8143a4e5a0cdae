/*
 * Holds the application name and parameters set by IAppInfo.Init. Reading either one before Init
 * throws AppInfoNotInitialized, and a later Init overwrites both.
 */
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.Bs.Tools.Implementations
  {
  internal sealed class AppInfoClass : IAppInfo
    {
    #region IAppInfo ==============================================================================================

    IAppInfo IAppInfo.Init(string name, string[]? parameters)
      {
      if (string.IsNullOrWhiteSpace(name))
        throw CheckPoint.ParameterStrIsNullOrEmpty(nameof(name));

      Name = name;
      // A null list becomes an empty array, so _parameters is non-null after any successful Init
      // and serves as the initialised flag for both properties.
      Parameters = parameters ?? new string[0];

      return this;
      }

    #endregion


    #region Public  & Internal area ===============================================================================

    public string Name
      {
      // Name tests _parameters rather than _name; both are set together in Init, after name has
      // been checked to be non-blank.
      get => _parameters == null ? throw Exceptions.AppInfoNotInitialized() : _name!;
      private set => _name = value;
      }

    public string[] Parameters
      {
      get => _parameters == null ? throw Exceptions.AppInfoNotInitialized() : _parameters;
      private set => _parameters = value;
      }
    #endregion


    #region Private area ==========================================================================================

    private string? _name;

    private string[]? _parameters;

    #endregion
    }
  }
