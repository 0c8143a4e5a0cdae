/*
 * Contract between a database conversion wizard and the form that shows it: step methods advance
 * the screens, OpenStep and CloseStep bracket a step with a success flag, LockInterface toggles
 * user input, and the Post methods take each stage's outcome.
 */
namespace CyroRo.Server.DbManager.Conversion {
  using System;

  public interface IDbConversionWizardForm {
    void OpenStep(string stepName);
    void CloseStep(bool successful);
    void LockInterface(bool fLock);
    void AddPrerequisiteCheck(DbConversionWizard.CheckResult resultIcon, string checkName, string result);
    void StepWelcome();
    void StepPrerequisites();
    void StepConversion();
    void StepSummarySuccess();
    /// <summary>
    /// On failure the form receives both the exception and the name of a backup copy.
    /// </summary>
    void StepSummaryFailure(Exception conversionException, string backupCopyName);
    void StepPostPrerequisites(bool conversionPossible);
    void StepPostConversion(bool conversionSuccessful);
  }
}
