/*
 * Application name and parameters, set through Init, which returns an IAppInfo.
 */
namespace Soldetix.Auriga.Bs.Core
{

  public interface IAppInfo
  {
    string        Name { get; }
    string[]      Parameters  { get; }

    IAppInfo Init (string name, string[] parameters);

  } // class

} // namespace
