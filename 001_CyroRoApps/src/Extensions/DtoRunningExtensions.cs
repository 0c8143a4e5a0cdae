/*
 * Null-tolerant accessors for a running-job DTO: each returns the null value of its DB type when
 * the job is null, so callers can read a possibly absent job without checking it first.
 */
using System.Diagnostics.CodeAnalysis;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Types;
using CyroRo.Server;

namespace CyroRo.Apps.Extensions
{
    public static class DtoRunningExtensions
    {
        public static DbIntWn CxTaskId(this IDtoRunning job)
        {
            return ( job==null ? DbIntWn.Null : job.ProjectId );
        }

        public static DbTimeWn CxStarted(this IDtoRunning job)
        {
            return (job==null ? DbTimeWn.Null : job.Started);
        }

        public static DbString CxDescription(this IDtoRunning job)
        {
            return (job == null ? DbString.Null : job.Description);
        }

        public static bool IsRunning(this IDtoRunning job)
        {
            return (job != null) && (job.Started).IsNotNull;
        }

        /// <summary>
        /// Unlike CxTaskId, this also yields null when the job exists but Started is null, so only
        /// a started job gives its ProjectId.
        /// </summary>
        public static DbIntWn TaskIdRunning(this IDtoRunning job)
        {
            return ( ((job==null) || job.Started.IsNull) ?
                DbIntWn.Null : job.ProjectId );
        }
    }
}
