/*
 * Exposes the inherited NestingLevel members through IDialogNesting by forwarding the level, its
 * change event and the Execute wrapper straight to the base class.
 */
using System;
using Soldetix.Auriga.Bs.Tools;

namespace Soldetix.Auriga.App.WinForms.Implementations {
  internal sealed class DialogNesting : NestingLevel, IDialogNesting {
    int IDialogNesting.Level => Level;

    event Action<bool, int> IDialogNesting.LevelChanged { add => LevelChanged += value; remove => LevelChanged -= value; }
    T IDialogNesting.Execute<T>(Func<T> function) => Execute(function);
  } // DialogNesting
}
