// Stand-in for the Android runtime permissions plugin: every permission is granted.
using System;

public static class AndroidRuntimePermissions
{
    public enum Permission
    {
        Granted = 1
    }

    public static Permission[] RequestPermissions(params string[] permissions)
    {
        Console.WriteLine("[Permissions] granted " + string.Join(", ", permissions));
        return Array.ConvertAll(permissions, p => Permission.Granted);
    }

    public static void OpenSettings()
    {
        Console.WriteLine("[Permissions] settings opened");
    }
}
