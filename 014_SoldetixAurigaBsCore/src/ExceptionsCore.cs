/*
 * Codes for AU-CORE exceptions; each member's zero-based position becomes the four-digit number in
 * messages.
 */
namespace Soldetix.Auriga.Bs.Core
{

  public enum ExceptionsCore
  {
    CastFromNull,
    CastInvalidType,
    IndexerKeyExists,
    IndexerKeyMissing,
    TypeFactoryNoConstructor,
    SingletonNoInstance,
    SingletonReinitialized,
  } // enum

} // namespace
