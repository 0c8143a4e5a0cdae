/*
 * Deletes the named file if it exists, silently ignoring any exception from the check or the
 * delete.
 */
using System;

namespace Soldetix.Auriga.Bs.Tools.Extenders
{
  public static class FileExtender
  {
    public static void DeleteWithoutException(this string filename)
    {
      try
      {
        if (System.IO.File.Exists(filename))
        {
          System.IO.File.Delete(filename);
        }
      }
      catch (Exception)
      { }
    } // DeleteWithoutException
  } // FileExtender
} // Soldetix.Auriga.Bs.Tools.Extenders
