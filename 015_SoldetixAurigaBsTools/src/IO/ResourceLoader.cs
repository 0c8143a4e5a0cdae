using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using System;
using System.IO;
using System.Reflection;

namespace Soldetix.Auriga.Bs.Tools.IO
  {
  /// <summary>
  /// Reads embedded manifest resources as text; a missing resource throws rather than returning
  /// null.
  /// </summary>
  public static class ResourceLoader
    {
    /// <summary>
    /// Loads an embedded asset (e.g. hlsl text file) from an <see cref="Assembly"/>.
    /// </summary>
    /// <param name="resourceAssembly">Assembly where is embedded the resource</param>
    /// <param name="resourceId">The resource id name in the assembly</param>
    /// <returns>The resource content</returns>
    public static string LoadString(Assembly resourceAssembly, string resourceId)
      {
      if (resourceAssembly is null)
        throw CheckPoint.ParameterIsNull(nameof(resourceAssembly));

      if (resourceId.IsEmpty())
        throw CheckPoint.ParameterStrIsNullOrEmpty(nameof(resourceId));

      using Stream resourceStream = resourceAssembly.GetManifestResourceStream(resourceId) ?? throw Exceptions.ResourceDoesNotExistsByAssembly(resourceId, resourceAssembly);
      using StreamReader sr = new StreamReader(resourceStream);

      // StreamReader uses its default encoding: UTF-8 unless a byte order mark says otherwise.
      return sr.ReadToEnd();
      }

    /// <summary>
    /// Loads an embedded asset (e.g. hlsl text file) from an <see cref="Type"/> assembly.
    /// </summary>
    /// <param name="referenceType">Type where is embedded the resource</param>
    /// <param name="resourceId">The resource id name in the assembly</param>
    /// <returns>The resource content</returns>
    public static string LoadString(Type referenceType, string resourceId)
      {
      // The name is scoped by the type's namespace: type Ns.Shader with id Blur.hlsl looks up
      // Ns.Blur.hlsl.
      if (referenceType is null)
        throw CheckPoint.ParameterIsNull(nameof(referenceType));

      if (resourceId.IsEmpty())
        throw CheckPoint.ParameterStrIsNullOrEmpty(nameof(resourceId));

      using Stream resourceStream = referenceType.Assembly.GetManifestResourceStream(referenceType, resourceId) ?? throw Exceptions.ResourceDoesNotExistsByType(resourceId, referenceType);
      using StreamReader sr = new StreamReader(resourceStream);

      // The Enum overload lands here with the value name as the id. For example, Red with
      // extension txt gives Red.txt beside the enum type.
      return sr.ReadToEnd();
      }

    /// <summary>
    /// Loads an embedded asset (e.g. hlsl text file) from an <see cref="Enum"/> type assembly.
    /// </summary>
    /// <param name="en">enum value</param>
    /// <param name="extension">The resource extension</param>
    /// <returns>The resource content</returns>
    public static string LoadString(Enum en, string extension) => LoadString(en.GetType(), $"{en}.{extension}");
    }
  }
