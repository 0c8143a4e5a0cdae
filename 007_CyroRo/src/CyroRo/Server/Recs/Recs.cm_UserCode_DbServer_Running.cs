using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server.Recs {
    /// <summary>
    /// Extension methods accept a null job, so callers may pass the result of a lookup that found
    /// no running row.
    /// </summary>
    public static class RecordCex {

        // Retrieve the RUN_PRJ_ID field value as a database integer.

        public static DbIntWn ProjectId(this RecordRunning job) {
            // A missing job gives a null identity instead of throwing.
            if (job == null) { return DbIntWn.Null; }
            return job.RUN_PRJ_ID;
        }

        // Retrieve running TASK project identity as a database integer.

        public static DbIntWn RunningProjectId(this RecordRunning job) {
            // A job row with a project but no start time is not treated as running, so a null
            // identity is returned for it.
            if (job == null || !job.RUN_STARTED.IsNotNull) { return DbIntWn.Null; }
            return job.RUN_PRJ_ID;
        }

        // Returns a value indicating whether the current job is running.

        public static bool IsRunning(this RecordRunning job) {
            // Running is defined solely by a non-null start time; the project identity is not
            // checked.
            if (job == null) { return false; }
            return job.RUN_STARTED.IsNotNull;
        }

    }
}
