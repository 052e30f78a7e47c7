/*
 * Records which Java action and function interface arities the converted code needs, then renders
 * a Java source for each one. Callers register parameter counts through AddAction and AddFunc, and
 * the two static sets keep each count once until Reset clears them. GetActionName and GetFuncName
 * produce the interface names that InterfaceSources also uses, so references and generated
 * declarations agree.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Tracks and generates the required Java functional interfaces.
/// </summary>
internal static class FunctionalInterfaces
{
    /// <summary>
    /// These sets are static and shared by every caller. InterfaceSources walks them in set
    /// enumeration order, which HashSet does not define.
    /// </summary>
    private static readonly HashSet<int> _actionParamCounts = new HashSet<int>();
    private static readonly HashSet<int> _funcParamCounts = new HashSet<int>();

    public static void AddAction(int paramCount)
    {
        if (!_actionParamCounts.Contains(paramCount))
            _actionParamCounts.Add(paramCount);
    }
    public static void AddFunc(int paramCount)
    {
        if (!_funcParamCounts.Contains(paramCount))
            _funcParamCounts.Add(paramCount);
    }

    /// <summary>
    /// Empties both sets, so a later InterfaceSources read lists only counts added after this call.
    /// </summary>
    public static void Reset()
    {
        _actionParamCounts.Clear();
        _funcParamCounts.Clear();
    }

    public static string GetActionName(int paramCount)
    {
        return "Action" + paramCount.ToString() + "Param";
    }
    /// <summary>
    /// The count includes the result type, so the number in the name is one less: 3 gives
    /// Func2Param, 1 gives Func0Param, and 0 gives plain Func.
    /// </summary>
    public static string GetFuncName(int paramCount)
    {
        if (paramCount > 0)
            return "Func" + (paramCount - 1).ToString() + "Param";
        else
            return "Func";
    }

    public static IReadOnlyList<string> InterfaceSources
    {
        get 
        {
            string packageStatement = "package " + AppCore.HelperClassPackageName + ";\r\n";
            List<string> functionalInterfaces = new List<string>();

            foreach (int action_param_count in _actionParamCounts)
            {
                string actionInterface = packageStatement;
                if (Options.SharedConversionOptions.FunctionalInterfaceAnnotation)
                    actionInterface += "\r\n@FunctionalInterface";
                actionInterface += "\r\npublic interface " + GetActionName(action_param_count);
                // Zero parameters yields a non-generic interface with invoke(). One parameter uses
                // the single name T, and more use T1 to Tn, e.g. 3 gives <T1, T2, T3> and
                // invoke(T1 t1, T2 t2, T3 t3).
                if (action_param_count > 0)
                {
                    actionInterface += "<";
                    if (action_param_count == 1)
                        actionInterface += "T";
                    else
                    {
                        for (int index = 1; index <= action_param_count; index++)
                        {
                            if (index > 1)
                                actionInterface += ", ";
                            actionInterface += "T" + index.ToString();
                        }
                    }
                    actionInterface += ">";
                }
                actionInterface += "\r\n{";
                actionInterface += "\r\n\tvoid invoke(";
                if (action_param_count == 1)
                    actionInterface += "T t";
                else
                {
                    for (int index = 1; index <= action_param_count; index++)
                    {
                        if (index > 1)
                            actionInterface += ", ";
                        actionInterface += "T" + index.ToString() + " t" + index.ToString();
                    }
                }
                actionInterface += ");";
                actionInterface += "\r\n}";
                functionalInterfaces.Add(actionInterface);
            }
            foreach (int func_param_count in _funcParamCounts)
            {
                string funcInterface = packageStatement;
                if (Options.SharedConversionOptions.FunctionalInterfaceAnnotation)
                    funcInterface += "\r\n@FunctionalInterface";
                // The last type parameter is TResult and the earlier ones are inputs: 1 gives
                // <TResult>, 2 gives <T, TResult>, 3 gives <T1, T2, TResult>.
                funcInterface += "\r\npublic interface " + GetFuncName(func_param_count) + "<";
                if (func_param_count == 1)
                    funcInterface += "TResult";
                else if (func_param_count == 2)
                    funcInterface += "T, TResult";
                else
                {
                    for (int index = 1; index <= func_param_count; index++)
                    {
                        if (index > 1)
                            funcInterface += ", ";
                        if (index < func_param_count)
                            funcInterface += "T" + index.ToString();
                        else
                            funcInterface += "TResult";
                    }
                }
                funcInterface += ">";
                funcInterface += "\r\n{";
                funcInterface += "\r\n\tTResult invoke(";
                // The method takes one argument fewer than the type count, so count 1 produces
                // invoke() and count 3 produces invoke(T1 t1, T2 t2).
                if (func_param_count == 2)
                    funcInterface += "T t";
                else if (func_param_count > 2)
                {
                    for (int index = 1; index < func_param_count; index++)
                    {
                        if (index > 1)
                            funcInterface += ", ";
                        funcInterface += "T" + index.ToString() + " t" + index.ToString();
                    }
                }
                funcInterface += ");";
                funcInterface += "\r\n}";
                functionalInterfaces.Add(funcInterface);
            }

            return functionalInterfaces;
        }
    }
}
