/*
 * Build-configuration flags held as fixed values: IsRelease is true and IsDebug is false.
 */
using System;
using System.Diagnostics.CodeAnalysis;


namespace Soldetix.Auriga.Bs.Core
{
  [ExcludeFromCodeCoverage]
  public static class CompilationInfo
  {

    public static readonly Boolean IsDebug = false;

    public static readonly Boolean IsRelease = true;

  } // class

} // namespace
