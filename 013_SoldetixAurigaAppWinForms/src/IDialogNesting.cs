using System;

namespace Soldetix.Auriga.App.WinForms
{
    /// <summary>
    /// Instead of using the MessageBox directly you should do using with this interface.
    /// <example>
    /// IDialogNesting nesting = ...;
    /// nesting.Execute(() => MessageBox.Show(...));
    /// 
    /// Purpose: nesting level in form manager cannot be incremented while the message box is shown and other dialogs are prevented.
    /// </example>
    /// </summary>
    public interface IDialogNesting
    {
        /// <summary>
        /// The current nesting level of dialog. 
        /// </summary>
        Int32 Level { get; }

        /// <summary>
        /// Runs the function as a nested dialog, so the nesting level is raised for its duration
        /// and other dialogs are held off.
        /// </summary>
        T Execute<T>(Func<T> function);


        /// <summary>
        /// (1) The boolean shows whether the nesting level is changing up or down
        /// (2) The integer shows then current nesting level
        /// </summary>
        event Action<Boolean, Int32> LevelChanged;
    }
}
