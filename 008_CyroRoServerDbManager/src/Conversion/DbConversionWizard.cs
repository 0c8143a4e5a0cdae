/*
 * Runs a modal wizard that converts a database file from a source version to a target version.
 * PerformConversion shows the dialog, and the internal methods carry out the stages: prerequisite
 * checks, conversion and summary. Results pass between stages through private fields such as
 * _conversionSuccessful, _conversionException and _backupCopyName. Conversion copies the file to
 * an unused backup name, opens the database, confirms its stored version equals the source
 * version, then runs every script step while a transaction is open, stores the target version and
 * commits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Belsavo.Apps.Defs;
using CyroRo.Server.Recs;
using Soldetix.Auriga.Bs.Tools.IO;
using Soldetix.Auriga.Db.Core;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server.DbManager.Conversion {
  public class DbConversionWizard {

    private readonly string _databaseLocation;
    private readonly string _databasePassword;
    private readonly System.Version _verTarget;
    private readonly System.Version _verSource;
    private readonly Form _form;

    /// <summary>
    /// Assigned only in PerformConversion, so the internal stage methods dereference it and need
    /// that dialog to be showing.
    /// </summary>
    private IDbConversionWizardForm _wizardForm;

    private bool _conversionPossible;
    private bool _conversionWithUpgrade;
    private bool _conversionSuccessful;
    private string _backupCopyName;

    private Exception _conversionException;

    public bool ReOpenDatabase { get; internal set; }

    public DbConversionWizard(string databaseLocation, string databasePassword, Version verTarget, Version verSource, Form form) {
      _databaseLocation = databaseLocation;
      _databasePassword = databasePassword;
      _verTarget = verTarget;
      _verSource = verSource;
      _form = form;
    }

    public void PerformConversion() {
      using (DbConversionWizardForm wForm = new DbConversionWizardForm(this)) {
        _wizardForm = wForm;
        _wizardForm.StepWelcome();
        wForm.ShowDialog(_form);
      }
    }

    internal void CheckPrerequisites() {
      // The interface is locked during the checks, and the finally block unlocks it even when a
      // check throws.
      _wizardForm.StepPrerequisites();
      _wizardForm.LockInterface(true);
      try {
        _conversionPossible = CheckPrerequisitesImpl();
        _wizardForm.StepPostPrerequisites(_conversionPossible);
      } finally {
        _wizardForm.LockInterface(false);
      }
    }

    #region Prerequisite Checks

    /// <summary>
    /// Checks run in order and stop at the first failure, so a bad source version means the target
    /// and mode checks are never reported.
    /// </summary>
    private bool CheckPrerequisitesImpl() {
      if (!CheckPrerequisitesSourceVersion()) {
        return false;
      }
      if (!CheckPrerequisitesTargetVersion()) {
        return false;
      }
      if (!CheckPrerequisitesExecutionMode()) {
        return false;
      }
      return true;
    }

    private bool CheckPrerequisitesSourceVersion() {
      // A source newer than the base version is rejected before asking whether any conversion
      // script starts from it.
      if (ApkDbVersion.IsNewerThanBase(_verSource)) {
        _wizardForm.AddPrerequisiteCheck(CheckResult.Error, string.Format(DbWizardResx.PreCheckSourceVersion, _verSource),
          string.Format(DbWizardResx.PreCheckSourceNewer, _verSource));
        return false;
      }
      if (!ConversionScripts.IsConversionPossibleFrom(_verSource)) {
        _wizardForm.AddPrerequisiteCheck(CheckResult.Error, string.Format(DbWizardResx.PreCheckSourceVersion, _verSource),
          string.Format(DbWizardResx.PreCheckSourceErr, _verSource));
        return false;
      }
      _wizardForm.AddPrerequisiteCheck(CheckResult.Info, string.Format(DbWizardResx.PreCheckSourceVersion, _verSource),
        string.Format(DbWizardResx.PreCheckSourceOk, _verSource));
      return true;
    }

    private bool CheckPrerequisitesTargetVersion() {
      if (!ConversionScripts.IsConversionPossibleTo(_verTarget)) {
        _wizardForm.AddPrerequisiteCheck(CheckResult.Error, string.Format(DbWizardResx.PreCheckTargetVersion, _verTarget),
          string.Format(DbWizardResx.PreCheckTargetErr, _verTarget));
        return false;
      }
      _wizardForm.AddPrerequisiteCheck(CheckResult.Info, string.Format(DbWizardResx.PreCheckTargetVersion, _verTarget),
        string.Format(DbWizardResx.PreCheckTargetOk, _verTarget));
      return true;
    }

    private bool CheckPrerequisitesExecutionMode() {
      // Never fails: a source older than the base only adds a warning that the conversion includes
      // an upgrade.
      _conversionWithUpgrade = ApkDbVersion.IsOlderThanBase(_verSource);
      if (_conversionWithUpgrade) {
        _wizardForm.AddPrerequisiteCheck(CheckResult.Warning, DbWizardResx.PreCheckConvWarning,
          DbWizardResx.PreCheckConvUpgrade);
      }
      return true;
    }

    #endregion

    #region Database Conversion

    /// <summary>
    /// Every exception from the core is caught and kept for the summary, so a failed conversion
    /// still reaches StepPostConversion after the interface is unlocked.
    /// </summary>
    internal void ConvertDatabase() {
      _wizardForm.StepConversion();
      _wizardForm.LockInterface(true);
      try {
        ConvertDatabaseCore();
        _wizardForm.CloseStep(true);
        _conversionSuccessful = true;
        _conversionException = null;
      } catch (Exception x) {
        _wizardForm.CloseStep(false);
        _conversionSuccessful = false;
        _conversionException = x;
      } finally {
        _wizardForm.LockInterface(false);
      }
      _wizardForm.StepPostConversion(_conversionSuccessful);
    }

    private void ConvertDatabaseCore() {
      _wizardForm.OpenStep(DbWizardResx.StepDatabaseCopy);
      // The copy is made before the database is opened, so the backup holds the file as it was
      // before any step ran. If copying throws, _backupCopyName keeps its earlier value.
      makeDatabaseCopy();
      _wizardForm.OpenStep(DbWizardResx.StepDetermineProcedures);
      IList<ConversionScripts.ScriptStep> steps = ConversionScripts.GetSteps(_verSource, _verTarget);
      using (IDbaDatabase database = DbaDrivers.Ptr.GetDriver(DbaEngine.MsSqlCompact).GetDatabase()) {
        _wizardForm.OpenStep(DbWizardResx.StepPrepareDatabase);
        database.Open(new DbaSpecification(_databaseLocation, DbaOpenMode.ReadWrite, _databasePassword));
        SqlLayer layer = SqlLayer.MakeInstance(database);
        RecordDatabase recDatabase = layer.DatabaseQuery();
        // If the stored text does not parse, dbVer stays null, differs from _verSource and
        // triggers the version-changed exception.
        System.Version.TryParse(recDatabase.DB_VER.ValueNative, out System.Version dbVer);
        if (dbVer != _verSource) {
          throw ExceptionFactory.DatabaseVerChanged(dbVer, _verSource);
        }
        // Commit is reached only after all steps and the version update succeed, and an exception
        // on the way skips it.
        using (IDbaTransaction tr = database.OpenTransaction()) {
          ExecuteConversionSteps(database, steps);
          _wizardForm.OpenStep(DbWizardResx.StepFinishingUpdate);
          recDatabase.DB_VER = _verTarget.ToString();
          layer.DatabaseUpdate(recDatabase);
          tr.Commit();
        }
      }
    }

    private void ExecuteConversionSteps(IDbaDatabase database, IEnumerable<ConversionScripts.ScriptStep> steps) {
      foreach (ConversionScripts.ScriptStep step in steps) {
        _wizardForm.OpenStep(step.OpName);
        foreach (ConversionScripts.ScriptActionBase action in step.Actions) {
          // SQL actions load their script text as an "sql" resource and run it as a batch. Code
          // actions receive the open database, and any other action type is ignored.
          if (action is ConversionScripts.ScriptActionSql actionSql) {
            using (IDbaCommand cmd = database.CreateCommand(ResourceLoader.LoadString(actionSql.Script, "sql"))) {
              cmd.RunBatchQuery();
            }
            continue;
          }

          if (action is ConversionScripts.ScriptActionCode actionCode) {
            actionCode.Code(database);
          }
        }
      }
    }

    private void makeDatabaseCopy() {
      // Find a backup file name that does not exist yet.
      string fileName;
      int counter = 0;
      while (true) {
        // With location "data.sdf", the names tried are "data.sdf.bak", then "data.sdf.bak1",
        // "data.sdf.bak2" and so on, until one is free.
        fileName = _databaseLocation + ".bak" + (counter > 0 ? counter.ToString() : string.Empty);
        if (!File.Exists(fileName)) {
          break;
        }
        counter++;
      }
      File.Copy(_databaseLocation, fileName);
      // Only the bare file name is kept, for display in the failure summary.
      _backupCopyName = Path.GetFileName(fileName);
    }

    #endregion

    internal void GotoSummary() {
      if (_conversionSuccessful) {
        _wizardForm.StepSummarySuccess();
      } else {
        // The failure summary gets the caught exception and the backup name, so the user can
        // locate the untouched copy.
        _wizardForm.StepSummaryFailure(_conversionException, _backupCopyName);
      }
    }

    #region CheckResult Enum

    /// <summary>
    /// Severity of one prerequisite line as passed to AddPrerequisiteCheck; only Error accompanies
    /// a failed check.
    /// </summary>
    public enum CheckResult {
      Info = 0,
      Warning = 1,
      Error = 2,
    }

    #endregion

  }
}
