/*
 * Builds a short "[Type][member]" label for a method further up the call stack, used to tag
 * exception messages. GetCaller reads frame 2 and GetGrandCaller frame 3. Both are NoInlining so
 * their own frame and the frame of the helper calling them stay on the stack. CallerMethodName
 * turns special names into readable ones for constructors, conversion and other operators,
 * property accessors and dotted interface names.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Soldetix.Auriga.Bs.Core
{

  public static class CallerInfo
  {

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetCaller()
    {
      // Frame 0 is this method and frame 1 the helper that called it, such as a CheckPoint
      // factory, so frame 2 is the code that asked for the exception.
      MethodBase methodBase = new StackFrame(2).GetMethod();

      return CallerIdentification(methodBase);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetGrandCaller()
    {
      MethodBase methodBase = new StackFrame(3).GetMethod();

      return CallerIdentification(methodBase);
    }

    private static string CallerIdentification(MethodBase methodBase)
    {
      return
        "[" + methodBase.DeclaringType?.Name + "]" +
        "[" + CallerMethodName(methodBase) + "]";
    }

    private static string CallerMethodName(MethodBase methodBase)
    {
      if (methodBase.IsConstructor)
      {
        return "constr";
      }

      if (methodBase.Name == "op_Implicit" || methodBase.Name == "op_Explicit")
      {
        return CallerCastName(methodBase);
      }

      if (methodBase.Name.StartsWith("op_"))
      {
        // For example, op_Addition becomes "operator.Addition".
        return "operator." + methodBase.Name.Substring(3);
      }

      if (methodBase.Name.StartsWith("get_"))
      {
        // For example, get_Count becomes "Count.get", and set_Count likewise becomes "Count.set".
        return methodBase.Name.Substring(4) + ".get";
      }

      if (methodBase.Name.StartsWith("set_"))
      {
        return methodBase.Name.Substring(4) + ".set";
      }

      return SplitInterfaceName(methodBase.Name);
    }

    private static string SplitInterfaceName(string name)
    {
      if (name.IndexOf('.') == -1)
      {
        return name;
      }

      var names = name.Split('.');

      // Keeps only the last two dotted parts, so "System.IDisposable.Dispose" becomes
      // "IDisposable.Dispose".
      return names[names.Length - 2] + "." + names[names.Length - 1];
    }

    [ExcludeFromCodeCoverage]
    private static string CallerCastName(MethodBase methodBase)
    {
      if (methodBase is MethodInfo methodInfo)
      {
        var parInfos = methodInfo.GetParameters();

        if (parInfos.Length == 1)
        {
          // A conversion returning the declaring type converts into it, so it is labelled by its
          // source type; one taking the declaring type is labelled by its target.
          if (methodInfo.ReturnType == methodInfo.DeclaringType)
          {
            return "cast-from." + parInfos[0].ParameterType.Name;
          }

          if (parInfos[0].ParameterType == methodInfo.DeclaringType)
          {
            return "cast-to." + methodInfo.ReturnType.Name;
          }
        }
      }

      return "cast";
    }

  } // class

} // namespace
