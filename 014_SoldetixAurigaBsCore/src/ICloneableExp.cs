/*
 * Typed clone contract for reference types, covariant in the returned type.
 */
namespace Soldetix.Auriga.Bs.Core
{

  public interface ICloneableExp<out T> where T : class
  {

    T Clone();

  } // class

} // namespace
