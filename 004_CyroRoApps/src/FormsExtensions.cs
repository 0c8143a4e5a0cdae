/*
 * Converts between WinForms CheckState and DbBoolWn: Unchecked to False, Checked to True, and
 * Indeterminate to Null.
 */
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps {
	internal static class FormsExtensions {
		
		#region CheckState and DbBoolTri

		internal static DbBoolWn ToNoxaBoolTri(this CheckState checkState) {
			switch (checkState) {
				case CheckState.Unchecked:
					return DbBoolWn.False;
				case CheckState.Checked:
					return DbBoolWn.True;
				case CheckState.Indeterminate:
					return DbBoolWn.Null;
				default:
					// Any other value, such as an out-of-range cast integer, throws through
					// CheckPoint.
					throw CheckPoint.SwitchCaseMissing(checkState);
			}
		}

		internal static CheckState ToCheckState(this DbBoolWn value) {
			// IsNull is checked first, so ValueNative is read only for a non-null value.
			return value.IsNull ? CheckState.Indeterminate
				: value.ValueNative ? CheckState.Checked : CheckState.Unchecked;
		}

		#endregion
	}
}
