/*
 * Delegate comparing two values of T for equality, contravariant in T.
 */
namespace Soldetix.Auriga.Bs.Core
{

  public delegate bool ProcEquality<in T>(T op1, T op2);

} // namespace
