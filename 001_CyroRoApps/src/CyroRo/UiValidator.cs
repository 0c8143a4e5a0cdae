/*
 * Validators for WinForms and DevExpress edit controls. Each check reads the control's text, often
 * writes a normalized form back into the control, shows or clears a message on an ErrorProvider,
 * and returns whether the value is acceptable. The message goes on the control itself or, where
 * one is given, on a label next to it. Numeric settings share the CheckNumericValue and
 * CheckMaxNumericValue helpers. Rates share CoreRate, and database passwords read their length
 * limit from DbaMetrics.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CyroRo.Apps.FormattingCenter;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.DvExpress;

namespace CyroRo
{

    public static class UiValidator
    {

        /// <summary>
        /// Trims both ends and writes the result back only when trimming changed it, so calling a
        /// validator also cleans the box.
        /// </summary>
        static string GetTrimmedText(TextBoxWrapper textBox)
        {

            string norm = textBox.Text.Trim();
            if (norm != textBox.Text)
            {
                textBox.Text = norm;
            }
            return norm;

        }


        /// <summary>
        /// Trims only the end, so leading spaces survive.
        /// </summary>
        static string GetTrimmedTextEnd(TextBoxWrapper textBox)
        {

            string norm = textBox.Text.TrimEnd();
            if (norm != textBox.Text)
            {
                textBox.Text = norm;
            }
            return norm;

        }


        /// <summary>
        /// An empty name, or text that was only spaces, is rejected first. Then any name over 64
        /// characters is rejected. The length is measured after trimming, so "  abc  " becomes
        /// "abc" and passes.
        /// </summary>
        public static bool TaskName(ErrorProvider errProvider, TextBoxWrapper textBox)
        {

            const int MaxLength = 64;
            string s = GetTrimmedText(textBox);

            if (s == string.Empty)
            {
                errProvider.SetError(textBox, Apps.UiValidatorResx.ValEmptyTaskName);
                return false;
            }

            if (s.Length > MaxLength)
            {
                errProvider.SetError(textBox, string.Format(Apps.UiValidatorResx.ValLongTaskName, MaxLength));
                return false;
            }

            errProvider.SetError(textBox, string.Empty);
            return true;

        }


        /// <summary>
        /// Unlike TaskName, an empty nickname is allowed; only the 40-character limit applies.
        /// </summary>
        public static bool TaskNickame(ErrorProvider errProvider, TextBoxWrapper textBox)
        {

            const int MaxLength = 40;
            string s = GetTrimmedText(textBox);

            if (s.Length > MaxLength)
            {
                errProvider.SetError(textBox, string.Format(Apps.UiValidatorResx.ValLongTaskNickname, MaxLength));
                return false;
            }

            errProvider.SetError(textBox, string.Empty);
            return true;

        }


        public static bool ActivityDescription(ErrorProvider errProvider, TextBoxWrapper textBox)
        {

            const int MaxLength = 255;
            string s = GetTrimmedText(textBox);

            if (s.Length > MaxLength)
            {
                errProvider.SetError(textBox, string.Format(Apps.UiValidatorResx.ValLongActivityDescription, MaxLength));
                return false;
            }

            errProvider.SetError(textBox, string.Empty);
            return true;

        }


        public static bool ActivityEvidence(ErrorProvider errProvider, TextBoxWrapper textBox)
        {

            const int MaxLength = 40;
            string s = GetTrimmedText(textBox);

            if (s.Length > MaxLength)
            {
                errProvider.SetError(textBox, string.Format(Apps.UiValidatorResx.ValLongActivityEvidence, MaxLength));
                return false;
            }

            errProvider.SetError(textBox, string.Empty);
            return true;

        }


        public static bool TaskDescription(ErrorProvider errProvider, TextBoxWrapper textBox)
        {

            const int MaxLength = 255;
            string s = GetTrimmedText(textBox);

            if (s.Length > MaxLength)
            {
                errProvider.SetError(textBox, string.Format(Apps.UiValidatorResx.ValLongTaskDescription, MaxLength));
                return false;
            }

            errProvider.SetError(textBox, string.Empty);
            return true;

        }


        /// <summary>
        /// Same rule as SettingShortestAct, but for a combo box: a whole number of 0 or more.
        /// </summary>
        public static bool SettingRunningTask(ErrorProvider errProvider, ComboBoxWrapper cmbBox, LabelControl controlLabel)
        {

            return CheckNumericValue(errProvider, cmbBox, 0, controlLabel, Apps.UiValidatorResx.ValRunningTask);

        }

        /// <summary>
        /// num starts at -1, so text that int.Parse rejects fails any minimum of 0 or more. A
        /// disabled control always passes. After a pass, a negative value is replaced by "0".
        /// Example: disabled box "abc" gives -1, so the text becomes "0" and the result is true.
        /// Enabled box "3" with minimum 5 shows the message and returns false.
        /// </summary>
        static bool CheckNumericValue(ErrorProvider errProvider, ComboBoxWrapper cmbBox, int minValue, LabelControl controlLabel, string appStringMsg)
        {

            long num = -1;
            Control ctrl = controlLabel != null ? (Control)controlLabel : cmbBox;

            try
            {
                num = int.Parse(cmbBox.Text);
            }
            catch
            {
            }

            if (num >= minValue || !cmbBox.Enabled)
            {
                errProvider.SetError(ctrl, string.Empty);
                if (num < 0)
                {
                    cmbBox.Text = "0";
                }
                return true;
            }

            errProvider.SetError(ctrl, appStringMsg);
            return false;

        }

        /// <summary>
        /// Text-box version of the combo-box check above, with the same rules.
        /// </summary>
        static bool CheckNumericValue(ErrorProvider errProvider, TextBoxWrapper txtBox, int minValue, LabelControl controlLabel, string appStringMsg)
        {

            long num = -1;
            Control ctrl = controlLabel != null ? (Control)controlLabel : txtBox;

            try
            {
                num = int.Parse(txtBox.Text);
            }
            catch
            {
            }

            if (num >= minValue || !txtBox.Enabled)
            {
                errProvider.SetError(ctrl, string.Empty);
                if (num < 0)
                {
                    txtBox.Text = "0";
                }
                return true;
            }

            errProvider.SetError(ctrl, appStringMsg);
            return false;

        }

        /// <summary>
        /// num starts at long.MaxValue, so text that cannot be parsed fails the maximum when the
        /// box is enabled. A parsed negative value passes the maximum and is then rewritten as "0".
        /// Example: "-3" with maximum 300 becomes "0" and returns true.
        /// </summary>
        static bool CheckMaxNumericValue(ErrorProvider errProvider, TextBoxWrapper txtBox, int maxValue, LabelControl controlLabel, string appStringMsg)
        {

            long num = long.MaxValue;
            Control ctrl = controlLabel != null ? (Control)controlLabel : txtBox;

            try
            {
                num = int.Parse(txtBox.Text);
            }
            catch
            {
            }

            if (num <= maxValue || !txtBox.Enabled)
            {
                errProvider.SetError(ctrl, string.Empty);
                if (num < 0)
                {
                    txtBox.Text = "0";
                }
                return true;
            }

            errProvider.SetError(ctrl, appStringMsg);
            return false;

        }


        /// <summary>
        /// Accepts a whole number from 1 to 9. When the box is enabled, a valid value is rewritten
        /// in canonical form ("07" becomes "7"). When it is disabled, the result is always true and
        /// an invalid value is replaced by 4.
        /// </summary>
        public static bool SettingMaxRecentDatabases(ErrorProvider errProvider, TextBoxWrapper tbControl, LabelControl lblControl)
        {

            bool ok = false;
            int n = 0;

            try
            {
                n = int.Parse(tbControl.Text);
                ok = n >= 1 && n <= 9;
            }
            catch
            {
            }

            if (tbControl.Enabled)
            {

                if (ok)
                {
                    tbControl.Text = n.ToString();
                    errProvider.SetError(lblControl, string.Empty);
                    return true;
                }
                else
                {
                    errProvider.SetError(lblControl, string.Format(Apps.UiValidatorResx.ValMaxRecentDatabases, 9));
                    return false;
                }

            }
            else
            {

                tbControl.Text = ok ? n.ToString() : 4.ToString();
                errProvider.SetError(lblControl, string.Empty);
                return true;

            }

        }


        /// <summary>
        /// Minimum 0, which is also the number placed in the message.
        /// </summary>
        public static bool SettingShortestAct(ErrorProvider errProvider, TextBoxWrapper textBox, LabelControl controlLabel)
        {

            return CheckNumericValue(errProvider, textBox, 0, controlLabel, string.Format(Apps.UiValidatorResx.ValShortestAct, 0));

        }


        /// <summary>
        /// Reminder interval must be at least 5 while the box is enabled.
        /// </summary>
        public static bool SettingReminderEveryMins(ErrorProvider errProvider, TextBoxWrapper textBox, LabelControl controlLabel)
        {

            return CheckNumericValue(errProvider, textBox, 5, controlLabel, string.Format(Apps.UiValidatorResx.ValReminderEveryMins, 5));

        }


        /// <summary>
        /// Same minimum of 5 as the reminder interval, with its own message.
        /// </summary>
        public static bool SettingReminderTooLong(ErrorProvider errProvider, TextBoxWrapper textBox, LabelControl controlLabel)
        {

            return CheckNumericValue(errProvider, textBox, 5, controlLabel, string.Format(Apps.UiValidatorResx.ValReminderTooLong, 5));

        }


        public static bool SettingStartTaskCont(ErrorProvider errorProvider, TextBoxWrapper tbMinutes, LabelControl lblMinutes, bool chkEnabled)
        {

            return ValidateSettingStartTaskContOrRestartWorkitem(errorProvider, tbMinutes, lblMinutes, chkEnabled, Apps.UiValidatorResx.ValStartTaskCont);

        }


        public static bool SettingRestartWorkitem(ErrorProvider errorProvider, TextBoxWrapper tbMinutes, LabelControl lblMinutes, bool chkEnabled)
        {

            return ValidateSettingStartTaskContOrRestartWorkitem(errorProvider, tbMinutes, lblMinutes, chkEnabled, Apps.UiValidatorResx.ValRestartWorkitem);

        }


        /// <summary>
        /// minutes stays 0 unless IsRegular returns true. In that case text that is not a ushort
        /// becomes the sentinel 65535, which always fails, so a typed 65535 is rejected too.
        /// Otherwise the value must be positive, but only while enabled. Example: "0" fails when
        /// enabled and passes when disabled. The message always goes on the label.
        /// </summary>
        static bool ValidateSettingStartTaskContOrRestartWorkitem(ErrorProvider errorProvider, TextBoxWrapper tbMinutes, LabelControl lblMinutes, bool enabled, string message)
        {

            string norm = GetTrimmedText(tbMinutes);

            ushort minutes = 0;

            if (norm.IsRegular())
            {
                if (!ushort.TryParse(norm, out minutes))
                {
                    minutes = 65535;
                }
            }

            bool ok = minutes != 65535 && (minutes > 0 || !enabled);
            errorProvider.SetError(lblMinutes, ok ? string.Empty : message);
            return ok;

        }


        /// <summary>
        /// Normalizes the text and shows any error, but drops the validity result.
        /// </summary>
        public static void TaskRateFormatter(ErrorProvider errorProvider, TextBoxWrapper tbRate, LabelControl optionalFollowingLabel)
        {

            CoreRateFormatter(errorProvider, tbRate, optionalFollowingLabel, Apps.UiValidatorResx.ValTaskRate);

        }


        public static bool WorkItemRateFormatter(ErrorProvider errorProvider, TextBoxWrapper tbRate, LabelControl optionalFollowingLabel)
        {

            return CoreRateFormatter(errorProvider, tbRate, optionalFollowingLabel, Apps.UiValidatorResx.ValWiRate);

        }


        public static bool TaskRate(ErrorProvider errorProvider, TextBoxWrapper tbRate, LabelControl optionalFollowingLabel, out DbDecimalWn rate)
        {

            return CoreRate(errorProvider, tbRate, optionalFollowingLabel, out rate, Apps.UiValidatorResx.ValTaskRate);

        }


        public static bool WorkItemRate(ErrorProvider errorProvider, TextBoxWrapper tbRate, LabelControl optionalFollowingLabel, out DbDecimalWn rate)
        {

            return CoreRate(errorProvider, tbRate, optionalFollowingLabel, out rate, Apps.UiValidatorResx.ValWiRate);

        }


        /// <summary>
        /// Runs CoreRate only for its formatting and message; the parsed rate is thrown away.
        /// </summary>
        static bool CoreRateFormatter(ErrorProvider errorProvider, TextBoxWrapper tbRate, LabelControl optionalFollowingLabel, string message)
        {

            DbDecimalWn rate;
            return CoreRate(errorProvider, tbRate, optionalFollowingLabel, out rate, message);

        }


        /// <summary>
        /// On a successful parse the rate is rounded to 2 decimals and the box is rewritten with
        /// Currency's formatting. It is then checked against 0 to 9999.99. A rate with IsNotNull
        /// false skips the range check and passes. Example: "12000" parses, is shown in its
        /// formatted form and fails the range. On a failed parse the trimmed text stays. With a
        /// null errorProvider only the box is normalized.
        /// </summary>
        static internal bool CoreRate(ErrorProvider errorProvider, TextBoxWrapper tbRate, LabelControl optionalFollowingLabel, out DbDecimalWn rate, string message)
        {

            string norm = GetTrimmedText(tbRate);
            string ret;

            bool ok = Currency.Parse(norm, out rate);
            if (ok)
            {

                rate = rate.Round(2);
                ret = Currency.ToString(rate);

                if (rate.IsNotNull && (rate < 0.0M || rate > 9999.99M))
                {

                    ok = false;

                }

            }
            else
            {

                ret = norm;

            }

            if (tbRate.Text != ret)
            {
                tbRate.Text = ret;
            }

            if (errorProvider != null)
            {
                // The message is formatted with 0 and 9999.99 as its arguments.
                errorProvider.SetError(optionalFollowingLabel ?? (Control)tbRate, ok ? string.Empty : string.Format(message, 0, 9999.99M));
            }
            return ok;

        }


        /// <summary>
        /// The length limit is read from DbaMetrics for DbaEngine.MsSqlCompact each time it is needed.
        /// </summary>
        static int MaxPasswordLength()
        {

            return DbaMetrics.Instance[DbaEngine.MsSqlCompact].MaxPasswordLength;

        }


        /// <summary>
        /// The password is checked as typed, without trimming. The empty and too-long errors go on
        /// the first box, and a mismatch error goes on the retype box. Both errors are set on every
        /// call, so stale messages are cleared. The result is true only when neither error is
        /// present.
        /// </summary>
        public static bool ValidateDbPassword(TextBoxWrapper tbDbPassword, TextBoxWrapper tbDbPasswordRp, ErrorProvider errorProvider)
        {

            string passwordError = string.Empty;
            string retypeError = string.Empty;

            if (tbDbPassword.Text == string.Empty)
            {
                passwordError = Apps.UiValidatorResx.ValPasswordEmpty;
            }
            else
            {
                if (tbDbPassword.Text.Length > MaxPasswordLength())
                {
                    passwordError = string.Format(Apps.UiValidatorResx.ValPasswordTooLong, MaxPasswordLength());
                }
            }

            if (tbDbPassword.Text != tbDbPasswordRp.Text)
            {
                retypeError = Apps.UiValidatorResx.ValPasswordRetype;
            }

            errorProvider.SetError(tbDbPassword, passwordError);
            errorProvider.SetError(tbDbPasswordRp, retypeError);

            return string.IsNullOrEmpty(passwordError) && string.IsNullOrEmpty(retypeError);

        }


        /// <summary>
        /// Rewrites the box with Norm's result and clears its error; it rejects nothing.
        /// </summary>
        public static void ValidateDbPassword(TextBoxWrapper textBox, ErrorProvider errorProvider)
        {

            string txt = textBox.Text.Norm();

            if (txt != textBox.Text)
            {
                textBox.Text = txt;
            }

            errorProvider.SetError(textBox, string.Empty);

        }


        /// <summary>
        /// The length check runs after the empty check, but both cannot be true at once. With
        /// acceptPhase false the message is not shown, yet the return value still reports whether
        /// the value is valid.
        /// </summary>
        public static bool ValidateDbIdent(TextBoxWrapper textBox, ErrorProvider errorProvider, bool acceptPhase)
        {

            const int MaxLength = 8;
            string s = textBox.Text.Norm();

            if (s != textBox.Text)
            {
                textBox.Text = s;
            }

            string msg = string.Empty;

            if (s == string.Empty)
            {
                msg = Apps.UiValidatorResx.ValDbIdentEmpty;
            }

            if (s.Length > MaxLength)
            {
                msg = string.Format(Apps.UiValidatorResx.ValDbIdentLength, MaxLength);
            }

            errorProvider.SetError(textBox, acceptPhase ? msg : string.Empty);
            return msg == string.Empty;

        }


        /// <summary>
        /// Old and new passwords may be empty. Each is only checked against the length limit, and
        /// the retype must equal the new password exactly.
        /// </summary>
        public static bool ValidateDbPassword(TextBoxWrapper tbPasswordOld, TextBoxWrapper tbPasswordNew, TextBoxWrapper tbPasswordNew2, ErrorProvider errorProvider)
        {

            string oldPasswordError = string.Empty;
            string newPasswordError = string.Empty;
            string retypeError = string.Empty;

            if (tbPasswordOld.Text.Length > MaxPasswordLength())
            {
                oldPasswordError = string.Format(Apps.UiValidatorResx.ValPasswordTooLong, MaxPasswordLength());
            }

            if (tbPasswordNew.Text.Length > MaxPasswordLength())
            {
                newPasswordError = string.Format(Apps.UiValidatorResx.ValPasswordTooLong, MaxPasswordLength());
            }

            if (tbPasswordNew.Text != tbPasswordNew2.Text)
            {
                retypeError = Apps.UiValidatorResx.ValPasswordRetype;
            }

            errorProvider.SetError(tbPasswordOld, oldPasswordError);
            errorProvider.SetError(tbPasswordNew, newPasswordError);
            errorProvider.SetError(tbPasswordNew2, retypeError);

            return string.IsNullOrEmpty(oldPasswordError) && string.IsNullOrEmpty(newPasswordError) && string.IsNullOrEmpty(retypeError);

        }


        /// <summary>
        /// Same rules as TaskName, but only when active. When inactive the text is still trimmed,
        /// the error is cleared and the result is true.
        /// </summary>
        public static bool PasteStructTaskName(ErrorProvider errProvider, TextBoxWrapper textBox, bool active)
        {

            const int MaxLength = 64;
            string s = GetTrimmedText(textBox);

            if (active && s == string.Empty)
            {
                errProvider.SetError(textBox, Apps.UiValidatorResx.ValEmptyTaskName);
                return false;
            }

            if (active && s.Length > MaxLength)
            {
                errProvider.SetError(textBox, string.Format(Apps.UiValidatorResx.ValLongTaskName, MaxLength));
                return false;
            }

            errProvider.SetError(textBox, string.Empty);
            return true;

        }


        /// <summary>
        /// An inactive suffix always passes. An active one fails only when nothing remains after
        /// trimming trailing spaces.
        /// </summary>
        public static bool PasteStructSuffix(ErrorProvider errProvider, TextBoxWrapper textBox, bool active)
        {

            string s = GetTrimmedTextEnd(textBox);

            if (active && s == string.Empty)
            {
                errProvider.SetError(textBox, Apps.UiValidatorResx.PasteStructSuffixEmpty);
                return false;
            }

            return true;

        }


        /// <summary>
        /// Empty or all-space titles are rejected; the trimmed text is written back.
        /// </summary>
        public static bool FeedbackTitle(ErrorProvider feedbackErrorProvider, TextBoxWrapper tbTitle)
        {

            if (GetTrimmedText(tbTitle) == string.Empty)
            {
                feedbackErrorProvider.SetError(tbTitle, Apps.UiValidatorResx.ValEmptyFeedbackTitle);
                return false;
            }

            feedbackErrorProvider.SetError(tbTitle, string.Empty);
            return true;

        }


        /// <summary>
        /// Same rule as FeedbackTitle, applied to the message body.
        /// </summary>
        public static bool FeedbackMessage(ErrorProvider feedbackErrorProvider, TextBoxWrapper tbMessage)
        {

            if (GetTrimmedText(tbMessage) == string.Empty)
            {
                feedbackErrorProvider.SetError(tbMessage, Apps.UiValidatorResx.ValEmptyFeedbackMessage);
                return false;
            }

            feedbackErrorProvider.SetError(tbMessage, string.Empty);
            return true;

        }

        /// <summary>
        /// Accepts 0 to 300. The &amp;&amp; runs the maximum check only after the minimum passes,
        /// and both write to the same control, so a later failure replaces the cleared message.
        /// Example: "301" passes the minimum, then fails at 300. A disabled box with "abc" passes
        /// the minimum as -1 and is reset to "0". That "0" then passes the maximum.
        /// </summary>
        public static bool SettingGapAdjacentTask(ErrorProvider errProvider, TextBoxWrapper textBox, LabelControl controlLabel)
        {

            return CheckNumericValue(errProvider, textBox, 0, controlLabel, string.Format(Apps.UiValidatorResx.ValGapAdjacentTaskMin, 0)) && CheckMaxNumericValue(errProvider, textBox, 300, controlLabel, string.Format(Apps.UiValidatorResx.ValGapAdjacentTaskMax, 300));

        }

    }

}
