/*
 * Builds ApplicationException objects whose messages come from ExceptionFactoryResx, for callers
 * to throw.
 */
using System;
using System.Resources;

namespace CyroRo.Apps {

	internal static partial class ExceptionFactory {

		#region BackStage exceptions

		internal static Exception BackStageContentsNoSingleControl() {
			return new ApplicationException(ExceptionFactoryResx.BackStage_ContentsNoSingleControl);
		}

		/// <summary>
		/// String.Format puts typeName into the resource message pattern.
		/// </summary>
		internal static Exception BackStageContentsNotContentsBase(String typeName) {
			return new ApplicationException(
				String.Format(ExceptionFactoryResx.BackStage_ContentsNotContentsBase, typeName)
			);
		}
		#endregion


		#region Other exceptions

		/// <summary>
		/// String.Format puts version into the message through its ToString.
		/// </summary>
		internal static Exception DbConversionNotRequired(Version version) {
			return new ApplicationException(String.Format(ExceptionFactoryResx.DbConversionNotRequired, version));
		}

		#endregion
	}
}
