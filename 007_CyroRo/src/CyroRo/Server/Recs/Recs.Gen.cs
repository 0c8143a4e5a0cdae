/*
 * Holds one row each of database information, running jobs, settings, projects and tasks as typed
 * properties, which RecordFactory fills column by column from a data reader. Every string property
 * except ST_VALUE has a private backing field whose setter compares the incoming length with a
 * fixed column maximum and, when it is larger, reports the class, property, actual length and
 * maximum to SqlLayer before storing the value. All other properties are plain auto-properties
 * with no checks.
 */
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server.Recs {

    /// <summary>
    /// RecordFactory.MakeInstanceOfDatabase fills this from the DB_SID, DB_GUID and DB_VERSION
    /// columns; the version column lands in the property named DB_VER.
    /// </summary>
    public sealed class RecordDatabase {
        DbString db_sid;
        public DbString DB_SID {
            get { return db_sid; }
            set {
                // The limit is inclusive: an 8-character SID is stored without the call, while a
                // 9-character one triggers it with length 9 and maximum 8.
                if (value.Length > 8) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordDatabase", "DB_SID", value.Length, 8);
                }
                // The assignment follows the check in every case, so whether an over-long value is
                // kept depends only on whether the SqlLayer call throws.
                db_sid = value;
            }
        }

        DbString db_guid;
        public DbString DB_GUID {
            get { return db_guid; }
            set {
                // GUID text is capped at 32 characters, the same limit as ST_IDENT.
                if (value.Length > 32) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordDatabase", "DB_GUID", value.Length, 32);
                }
                db_guid = value;
            }
        }

        DbString db_ver;
        public DbString DB_VER {
            get { return db_ver; }
            set {
                if (value.Length > 24) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordDatabase", "DB_VER", value.Length, 24);
                }
                db_ver = value;
            }
        }
    }

    /// <summary>
    /// RecordFactory.MakeInstanceOfJob fills this; RecordCex treats a non-null RUN_STARTED as
    /// meaning the job is running and returns a null project id otherwise.
    /// </summary>
    public sealed class RecordRunning {
        /// <summary>
        /// The factory reads this from the RUN_TSK_ID column.
        /// </summary>
        public DbIntWn RUN_PRJ_ID { get; set; }

        public DbTimeWn RUN_STARTED { get; set; }

        DbString run_description;
        public DbString RUN_DESCRIPTION {
            get { return run_description; }
            set {
                if (value.Length > 255) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordJob", "RUN_DESCRIPTION", value.Length, 255);
                }
                run_description = value;
            }
        }

        DbString run_evidence;
        public DbString RUN_EVIDENCE {
            get { return run_evidence; }
            set {
                // Up to 40 characters, the same limit as ACT_EVIDENCE on RecordTask.
                if (value.Length > 40) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordRunning", "RUN_EVIDENCE", value.Length, 40);
                }
                run_evidence = value;
            }
        }

        public DbDecimalWn RUN_RATE { get; set; }

        public DbBoolWn RUN_INVOICED { get; set; }
    }

    /// <summary>
    /// A key/value pair where only the key is length-checked (32 characters), so ST_VALUE accepts a
    /// string of any length.
    /// </summary>
    public sealed class RecordSetting {
        DbString st_ident;
        public DbString ST_IDENT {
            get { return st_ident; }
            set {
                if (value.Length > 32) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordSetting", "ST_IDENT", value.Length, 32);
                }
                st_ident = value;
            }
        }

        DbString st_value;
        public DbString ST_VALUE {
            get { return st_value; }
            set {
                st_value = value;
            }
        }
    }

    /// <summary>
    /// RecordFactory.MakeInstanceOfTask fills this, taking each property from the TSK_ column of
    /// the same name.
    /// </summary>
    public sealed class RecordProject {
        public DbIntWn TSK_ID { get; set; }

        public DbIntWn TSK_PARENT_ID { get; set; }

        public DbIntWn TSK_ORDER { get; set; }

        DbString tsk_name;
        public DbString TSK_NAME {
            get { return tsk_name; }
            set {
                // Name allows 64 characters and nickname 40, so a 65-character name is reported
                // with length 65 and maximum 64.
                if (value.Length > 64) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordProject", "TSK_NAME", value.Length, 64);
                }
                tsk_name = value;
            }
        }

        DbString tsk_nickname;
        public DbString TSK_NICKNAME {
            get { return tsk_nickname; }
            set {
                if (value.Length > 40) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordProject", "TSK_NICKNAME", value.Length, 40);
                }
                tsk_nickname = value;
            }
        }

        DbString tsk_description;
        public DbString TSK_DESCRIPTION {
            get { return tsk_description; }
            set {
                if (value.Length > 255) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordProject", "TSK_DESCRIPTION", value.Length, 255);
                }
                tsk_description = value;
            }
        }

        public DbTimeWn TSK_CREATED { get; set; }

        /// <summary>
        /// Unlike the id and order fields, favourite, hidden and container use DbInt and DbBool
        /// instead of the Wn variants.
        /// </summary>
        public DbInt TSK_FAVOURITE { get; set; }

        /// <summary>
        /// Whether the work item is hidden.
        /// </summary>
        public DbBool TSK_HIDDEN { get; set; }

        /// <summary>
        /// Whether the work item is a container for other work items.
        /// </summary>
        public DbBool TSK_CONTAINER { get; set; }

        /// <summary>
        /// Gets the hourly rate for the project.
        /// </summary>
        public DbDecimalWn TSK_RATE { get; set; }

        /// <summary>
        /// Whether the task's intial time record has been invoiced.
        /// </summary>
        public DbBoolWn TSK_INIT_INVOICED { get; set; }
    }

    /// <summary>
    /// RecordFactory.MakeInstanceOfWorkItem fills this, reading ACT_PRJ_ID from the ACT_TSK_ID
    /// column.
    /// </summary>
    public sealed class RecordTask {
        public DbIntWn ACT_ID { get; set; }

        public DbIntWn ACT_PRJ_ID { get; set; }

        public DbTimeWn ACT_STARTED { get; set; }

        public DbTimeWn ACT_FINISHED { get; set; }

        DbString act_evidence;
        public DbString ACT_EVIDENCE {
            get { return act_evidence; }
            set {
                if (value.Length > 40) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordTask", "ACT_EVIDENCE", value.Length, 40);
                }
                act_evidence = value;
            }
        }

        DbString act_description;
        public DbString ACT_DESCRIPTION {
            get { return act_description; }
            set {
                // Descriptions here, on RecordRunning and on RecordProject all share the
                // 255-character limit.
                if (value.Length > 255) {
                    SqlLayer.RaiseExceptionOnStringInitExceedsMaxChars("RecordTask", "ACT_DESCRIPTION", value.Length, 255);
                }
                act_description = value;
            }
        }

        /// <summary>
        /// No range check is made on the rate; any DbDecimalWn value is stored as given.
        /// </summary>
        public DbDecimalWn ACT_RATE { get; set; }

        /// <summary>
        /// Whether the current time record has been invoiced.
        /// </summary>
        public DbBoolWn ACT_INVOICED { get; set; }
    }
}
