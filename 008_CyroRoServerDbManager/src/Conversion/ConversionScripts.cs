/*
 * Defines the database schema upgrade path as a list of accepted source versions and an ordered
 * list of conversion levels, each pairing a version with SQL scripts and code actions. GetSteps
 * checks the source against the accepted list and the target against the last level. It then turns
 * every level newer than the source into a named step for the caller to run. The code actions
 * Upgrade4100 and Upgrade5200 read one query and run a reused parameterised update for each row.
 * GetCandidates gives Upgrade5200 numbered nickname variants when a name repeats.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;
using CyroRo.Server.DbManager.Conversion.Scripts;

namespace CyroRo.Server.DbManager.Conversion
{
    internal static class ConversionScripts
    {
        /// <summary>
        /// One unit of work returned by GetSteps, carrying the same action array as the level it
        /// came from.
        /// </summary>
        internal class ScriptStep
        {
            /// <summary>
            /// Built from a resource template and the level version, so it names the version the
            /// database reaches.
            /// </summary>
            internal string OpName;

            internal ScriptActionBase[] Actions;            
        }

        /// <summary>
        /// Has no members; code running a step tells the actions apart by their concrete type.
        /// </summary>
        internal abstract class ScriptActionBase
        {
        }

        internal sealed class ScriptActionSql : ScriptActionBase
        {
            internal ScriptName Script;
        }

        internal sealed class ScriptActionCode : ScriptActionBase
        {
            /// <summary>
            /// Receives the database being converted and works on it directly.
            /// </summary>
            internal Action<IDbaDatabase> Code;
        }

        internal sealed class ConversionLevel
        {
            /// <summary>
            /// The version the database reaches once all Actions have run; GetSteps compares it
            /// with the source version.
            /// </summary>
            internal Version Version;

            internal ScriptActionBase[] Actions;
        }

        private readonly static Version[] AllowedVersions;

        /// <summary>
        /// Must stay in ascending version order, because Last() defines the only valid target and
        /// GetSteps keeps this order.
        /// </summary>
        private readonly static ConversionLevel[] Levels;

        static ConversionScripts()
        {
            AllowedVersions = new Version[] {
                new Version(1, 5, 0, 0),
                new Version(1, 5, 1, 0),
                new Version(1, 5, 2, 0),
                new Version(1, 6, 0, 0),
                new Version(1, 7, 0, 0),
                new Version(2, 0, 0, 0),
                new Version(3, 0, 0, 0),
                new Version(4, 0, 1, 0),
                new Version(4, 0, 2, 0),
                new Version(4, 0, 3, 0),
                new Version(4, 1, 1, 0),
                new Version(4, 1, 2, 0),
                new Version(4, 1, 3, 0),
                new Version(4, 2, 1, 0),
                new Version(4, 2, 2, 0),
                new Version(4, 2, 3, 0),
                new Version(5, 0, 0, 0),
                new Version(5, 1, 0, 0),
                new Version(5, 2, 0, 0),
            };

            Levels = new ConversionLevel[] {
                new ConversionLevel {
                    Version = new Version(1, 5, 2, 0),
                    Actions = new ScriptActionBase[] {
                        new ScriptActionSql { Script = ScriptName.Convert1520 },
                    },
                },

                new ConversionLevel {
                    Version = new Version(1, 6, 0, 0),
                    Actions = new ScriptActionBase[] {
                        new ScriptActionSql { Script = ScriptName.Convert1600 },
                    },
                },

                new ConversionLevel {
                    Version = new Version(1, 7, 0, 0),
                    Actions = new ScriptActionBase[] {
                        new ScriptActionSql { Script = ScriptName.Convert1700 },
                    },
                },

                new ConversionLevel {
                    Version = new Version(4, 1, 0, 0),
                    Actions = new ScriptActionBase[] {
                        new ScriptActionSql { Script = ScriptName.Convert4100 },
                        new ScriptActionCode { Code = Upgrade4100 },
                    },
                },

                new ConversionLevel {
                    Version = new Version(4, 2, 0, 0),
                    Actions = new ScriptActionBase[] {
                        new ScriptActionSql { Script = ScriptName.Convert4200 },
                    },
                },

                new ConversionLevel {
                    Version = new Version(5, 0, 0, 0),
                    Actions = new ScriptActionBase[] {
                        new ScriptActionSql { Script = ScriptName.Convert5000 },
                    },
                },

                new ConversionLevel {
                    Version = new Version(5, 1, 0, 0),
                    Actions = new ScriptActionBase[] {
                        new ScriptActionSql { Script = ScriptName.Convert5100 },
                    },
                },

                new ConversionLevel {
                    Version = new Version(5, 2, 0, 0),
                    Actions = new ScriptActionBase[] {
                        new ScriptActionSql { Script = ScriptName.Convert5200 },
                        new ScriptActionCode { Code = Upgrade5200 },
                        new ScriptActionSql { Script = ScriptName.Convert5200A },
                    },
                },
            };
        }
        
        /// <summary>
        /// Copies each task's rate onto all of that task's activities; tasks without a rate are
        /// skipped by the query, and tasks without activities update zero rows.
        /// </summary>
        internal static void Upgrade4100(IDbaDatabase database)
        {
            using (var cmdSelTask = database.CreateCommand("SELECT TSK_ID , TSK_RATE FROM TASK WHERE TSK_RATE IS NOT NULL"))
            using (var cmdUpdAct = database.CreateCommand("UPDATE ACTIVITY SET ACT_RATE = @Rate WHERE ACT_TSK_ID = @TskId"))
            {
                // Both parameters are created once with null values and reused, with only Value
                // changing for each row.
                var pRate   = cmdUpdAct.AddParam("@Rate",   DbDecimalWn.Null);
                var pTskId  = cmdUpdAct.AddParam("@TskId",  DbIntWn.Null);
                using (var rdr = cmdSelTask.Select(false))
                {
                    while (rdr.Read())
                    {
                        pTskId.Value = rdr["TSK_ID"];
                        pRate.Value = rdr["TSK_RATE"];
                        // Runs one UPDATE per task row, while the reader over the task query is
                        // still open.
                        cmdUpdAct.RunQuery();
                    }
                }
            }
        }

        /// <summary>
        /// For each quick task linked to a task, stores its name as that task's nickname, clears
        /// TSK_NICKNAME_UQ and sets TSK_FAVOURITE to 2.
        /// </summary>
        internal static void Upgrade5200(IDbaDatabase database)
        {
            // Holds every nickname assigned during this run; existing TSK_NICKNAME values in the
            // database are not loaded into it.
            var nicknames = new List<string>();
            Func<string /* nick */, string /* modif. */ > cookNick = nick =>
            {
                // Takes the first unused candidate, so the quick task names "Mail" and "Mail"
                // become "Mail" and "Mail (1)"; if all 100 candidates are taken, the original
                // uncut nick is used and recorded again.
                var res = GetCandidates(nick).FirstOrDefault(nx => !nicknames.Contains(nx)) ?? nick;
                nicknames.Add(res);
                return res;
            };

            using (var cmdFav = database.CreateCommand("SELECT QTSK_TSK_ID , QTSK_NAME FROM QTASK WHERE QTSK_TSK_ID IS NOT NULL"))
            using (var cmdTask = database.CreateCommand("UPDATE TASK SET TSK_NICKNAME = @Nickname, TSK_NICKNAME_UQ = NULL, TSK_FAVOURITE = 2 WHERE TSK_ID = @TskId"))
            {
                var pNickname = cmdTask.AddParam<DbString>("@Nickname", DbString.Null);
                var pTskId = cmdTask.AddParam("@TskId", DbIntWn.Null);
                using (var rdr = cmdFav.Select(false))
                {
                    while (rdr.Read())
                    {
                        pTskId.Value = rdr["QTSK_TSK_ID"];
                        pNickname.Value = cookNick((string)rdr["QTSK_NAME"]);
                        // If two quick task rows point at the same task, the later update wins,
                        // but both names stay in the list as used.
                        cmdTask.RunQuery();
                    }
                }
            }
        }

        internal static bool IsConversionPossibleFrom(Version version)
        {
            return AllowedVersions.Contains(version);
        }

        internal static bool IsConversionPossibleTo(Version version)
        {
            // Only the newest level is accepted as a target, so a conversion can never stop at an
            // intermediate version.
            return Levels.Last().Version == version;
        }

        /// <summary>
        /// Validates both versions before building anything, then returns a filled list of the
        /// levels strictly above the source, in listed order; the target plays no further part.
        /// </summary>
        internal static IList<ScriptStep> GetSteps(Version verSource, Version verTarget)
        {
            if (!IsConversionPossibleFrom(verSource))
                throw ExceptionFactory.NoSourceStep(verSource);
            if (!IsConversionPossibleTo(verTarget))
                throw ExceptionFactory.NoTargetStep(verTarget);
            return new List<ScriptStep>(
                Levels.Where(lev => verSource < lev.Version)
                .Select(lx => new ScriptStep
                {
                    OpName = string.Format(DbWizardResx.StepStructUpgrade, lx.Version.ToStringAuto()),
                    Actions = lx.Actions
                }));
        }

        /// <summary>
        /// A lazy iterator: a null nick fails only when enumeration starts, not at the call.
        /// </summary>
        internal static IEnumerable<string> GetCandidates(string nick)
        {
            if (nick.Length > 40)
                nick = nick.Substring(0, 40);
            // Yields the name cut to 40 characters first, so a unique name is kept unchanged.
            yield return nick;
            if (nick.Length > 35)
                nick = nick.Substring(0, 35);
            // Numbered forms use the name cut to 35 characters, so the longest form, base plus "
            // (99)", is 40 characters.
            for (var ix = 1; ix <= 99; ++ix)
                yield return string.Format("{0} ({1})", nick, ix);
        }
    }
}
