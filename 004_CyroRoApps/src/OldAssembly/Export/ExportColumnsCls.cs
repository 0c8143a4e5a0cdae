/*
 * Lists the columns that can be exported as bit flags, so a set of columns combines with bitwise
 * OR.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System;

namespace CyroRo.Apps.OldAssembly.Export
{
	/// <summary>
	/// No member is zero, so an empty selection prints as 0.
	/// </summary>
	[Flags]
	public enum ExportColumnsCls
	{
		TaskName = 1,
		SessionCount = 2,
		ActivityStart = 4,
		ActivityEnd = 8,
		ActivityDuration = 16,
		ActivityDurationQnt = 32,
		ActivityRate = 64,
		ActivityValue = 128,
		ActivityValueQnt = 256,
		ActivityInvoiced = 512,
		ActivityEvidence = 1024,
		ActivityDescription = 2048,
		ProjectNickname = 4096,
	}
}
