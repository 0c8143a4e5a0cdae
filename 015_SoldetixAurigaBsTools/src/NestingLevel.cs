using Soldetix.Auriga.Bs.Core;
using System;

namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// Counts how deeply Execute calls are currently nested and reports each change; Level starts at
  /// 0.
  /// </summary>
  public class NestingLevel : DisposableOfManaged
    {

    #region Public & Internal area ================================================================================

    public int Level { get; private set; }

    public event Action<bool, int>? LevelChanged;

    /// <summary>
    /// Execute a piece of code one nesting level deeper, restoring the level afterwards
    /// </summary>
    public void Execute(Action fnAction)
      {
      if (fnAction is null)
        throw CheckPoint.ParameterIsNull(nameof(fnAction));

      // EnterLevel is inside the try, so ExitLevel runs even if a LevelChanged handler throws on
      // entry, keeping Level balanced.
      try
        {
        EnterLevel();
        fnAction();
        }
      finally
        {
        ExitLevel();
        }
      }


    /// <summary>
    /// Execute a piece of code one nesting level deeper, restoring the level afterwards
    /// </summary>
    /// <typeparam name="T">Return type</typeparam>
    public T Execute<T>(Func<T> fnAction)
      {
      if (fnAction is null)
        throw CheckPoint.ParameterIsNull(nameof(fnAction));

      try
        {
        EnterLevel();
        return fnAction();
        }
      finally
        {
        ExitLevel();
        }
      }
    #endregion


    #region Private area ==========================================================================================

    private void EnterLevel()
      {
      Level++;
      // Handlers get the direction and the new level: entering from 0 reports (true, 1), leaving
      // reports (false, 0).
      LevelChanged?.Invoke(true, Level);
      }

    private void ExitLevel()
      {
      Level--;
      LevelChanged?.Invoke(false, Level);
      }

    protected override void DisposeManaged() => LevelChanged = null;

    #endregion
    }
  }
