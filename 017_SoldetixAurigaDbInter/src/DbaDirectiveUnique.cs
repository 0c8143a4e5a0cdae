/*
 * Wraps a unique-constraint name as a directive, and ForConstraint is the only way to build one,
 * since the constructor is private.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace Soldetix.Auriga.Db.Inter {
  public sealed class DbaDirectiveUnique : IDbaDirective {

    public string ConstraintName { get; }

    private DbaDirectiveUnique(string constraintName) { ConstraintName = constraintName; }

    public static IDbaDirective ForConstraint(string constraintName) {
      // The check runs before construction, so an empty name throws here and never reaches an
      // instance.
      if (constraintName.IsEmpty()) { throw CheckPoint.ParameterStrIsNullOrEmpty("constraintName"); }
      return new DbaDirectiveUnique(constraintName);
    }

  }

}
