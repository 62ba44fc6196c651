using System;

/// <summary>
/// Each overload can be called on a null delegate and then does nothing.
/// </summary>
public static class SafetyAction
{
    public static void SafeInvoke(this Action action)
    {
        var actionFull = action;
        if (actionFull != null)
            actionFull();
    }

    public static void SafeInvoke<T>(this Action<T> action, T arg1)
    {
        var actionFull = action;
        if (actionFull != null)
            actionFull(arg1);
    }

    public static void SafeInvoke<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
    {
        var actionFull = action;
        if (actionFull != null)
            actionFull(arg1, arg2);
    }
}
