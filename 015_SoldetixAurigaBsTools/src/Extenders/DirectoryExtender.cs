using Soldetix.Auriga.Bs.Core;
using System;
using System.IO;

namespace Soldetix.Auriga.Bs.Tools.Extenders
  {
  public static class DirectoryExtender
    {
    public static string[] EnumerateFiles(string directory, string searchPattern)
      {
      if (string.IsNullOrEmpty(directory))
        throw CheckPoint.ParameterStrIsNullOrEmpty(nameof(directory));

      if (string.IsNullOrEmpty(searchPattern))
        throw CheckPoint.ParameterStrIsNullOrEmpty(nameof(searchPattern));

      // A missing folder yields an empty array instead of an exception; subfolders are not
      // searched.
      return !Directory.Exists(directory)
               ? new string[0]
               : Directory.GetFiles(directory, searchPattern);
      }


    /// <summary>
    /// Deletes a directory and its content without throwing exception if the operation fails.
    /// </summary>
    /// <param name="directory">Directory path</param>
    /// <remarks>Intended just for temporary files deletion.</remarks>
    public static void DeleteWithoutException(string directory)
      {
      // Every failure, such as a locked file, is swallowed and may leave the folder partly
      // deleted.
      try
        {
        if (Directory.Exists(directory))
          Directory.Delete(directory, recursive: true);
        }
      catch (Exception) { }
      }
    }
  }
