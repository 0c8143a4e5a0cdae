/*
 * Declares the three possible outcomes of adding or modifying a project.
 */
using CyroRo.Server.Recs;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server {
    public enum ProjectAddModifyResult {
        Ok,
        DuplicateName,
        DuplicateNickname,
    }
}
