using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Collections;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools.Collections;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Soldetix.Auriga.Db.Core {
    /// <summary>
    /// Utility class to split list of SQL queries.
    /// </summary>
    public static class DbaCommandSplitter {
        /// <summary>
        /// Separator of queries in string parameters.
        /// </summary>
        private const char BatchCommandSeparator = '\\';

        /// <summary>
        /// Split list of SQL queries.
        /// </summary>
        /// <param name="batchCommand">
        /// List of SQL queries separator by character <see cref="BatchCommandSeparator"/>.
        /// </param>
        /// <returns>
        /// A list of SQL queries.
        /// </returns>
        public static IFrozenCollection<string> Split(string batchCommand) {
            // Only null is rejected, despite the exception name. An empty string yields an empty
            // list.
            if (batchCommand == null) {
                throw CheckPoint.ParameterStrIsNullOrEmpty("batchCommand");
            }

            // Every backslash splits the text, including one inside a string literal. Each piece
            // is trimmed, so "a \ b" gives "a" and "b".
            var commandsWithTrim = from command in batchCommand.Split(new[] { BatchCommandSeparator }) select command.Trim();
            // Pieces that IsRegular rejects, such as the empty text between two adjacent
            // separators, are dropped.
            var commands         = commandsWithTrim.Where(commandTrimmed => commandTrimmed.IsRegular ());

            // The result is frozen, so callers can enumerate it but cannot change it.
            return FrozenList.Make(commands.ToList());
        }
    }
}
