/*
 * Contract for objects with a single StartUp entry point.
 */
namespace Soldetix.Auriga.Bs.Core
{

  public interface IStartup
  {

    void StartUp();

  } // class

} // namespace
