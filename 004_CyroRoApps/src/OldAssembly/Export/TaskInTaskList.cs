/*
 * Pairs a task id with a display name indented by nesting level, which ToString returns.
 */
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Apps.OldAssembly.Export {
    public sealed class TaskInTaskList {
        private DbIntWn taskId;
        private string taskName;
        
        public TaskInTaskList(DbIntWn taskId, string taskName, int level) {
            this.taskId = taskId;
            // Level 2 gives six leading spaces; zero or negative levels leave the name as is.
            this.taskName = (level <= 0) 
                ? taskName 
                : new string(' ', 3 * level) + taskName;
        }
        
        public DbIntWn TaskId {
            get { return taskId; }
        }
        
        public override string ToString() {
            return taskName;
        }
    }
}
