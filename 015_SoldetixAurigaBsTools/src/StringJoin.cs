using System;
using System.Collections;

namespace Soldetix.Auriga.Bs.Tools
  {
  public sealed class StringJoin
    {
    #region Public & Internal area ================================================================================

    public string Separator = ", ";

    public string NullStr = string.Empty;

    public bool SkipNulls;

    /// <summary>
    /// Only string items are checked; whitespace-only strings count as empty, but the strings that
    /// are kept are written untrimmed.
    /// </summary>
    public bool SkipEmpties;

    public Func<object, object?>? Transformer;


    /// <summary>
    /// Empty until the first item is appended, so joining nothing yields an empty string.
    /// </summary>
    public override string ToString() => _sb == null ? string.Empty : _sb.ToString();


    public StringJoin Join(params object?[] objs)
      {
      // Process array of objects
      if (objs != null)
        foreach (object? obj in objs)
          AddObj(obj);

      return this;
      }


    public StringJoin Join(IEnumerable objs)
      {
      // Process array of objects
      if (objs != null)
        foreach (object? obj in objs)
          AddObj(obj);

      return this;
      }
    #endregion


    #region Private area ==========================================================================================

    // Append one object converting to string according to switches in effect
    private void AddObj(object? obj)
      {
      // Transform the object if necessary
      if (Transformer != null)
        obj = Transformer(obj!);

      // Skip nulls if user specified 
      if (SkipNulls && obj == null)
        return;

      // Trim the string and check for skip 
      if (SkipEmpties)
        if (obj is string str)
          if (str.Trim() == string.Empty)
            return;

      // Convert the object to string
      string? strObj = obj?.ToString() ?? NullStr ?? string.Empty;

      // Append the separator
      _sb?.Append(Separator);

      // Append the object string representation
      _sb ??= new System.Text.StringBuilder();

      // The separator was written only when a builder already existed, so it falls between items,
      // as in "a, b, c", with none leading.
      _sb.Append(strObj);
      }


    // Fields
    System.Text.StringBuilder? _sb;
    #endregion
    }
  }
