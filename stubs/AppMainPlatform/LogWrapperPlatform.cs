// Stand-in for the host platform (AppMainPlatform.LogWrapperPlatform): event log types.
// The files write both `using AppMainPlatform.LogWrapperPlatform;` (a namespace) and
// `LogWrapperPlatform.EventType.X` with only `using AppMainPlatform;` (a type). C# cannot have both
// under AppMainPlatform, so the namespace holds a class of that name and the type that every file
// binds to sits in the global namespace (global names are found before using-imports).
namespace AppMainPlatform.LogWrapperPlatform
{
    /// <summary>
    /// Log wrapper of the platform; its event types are global::LogWrapperPlatform.EventType
    /// </summary>
    public static class LogWrapperPlatform
    {
    }
}

/// <summary>
/// Log wrapper of the platform: kinds of event log entries (Platform.OutputEventLog)
/// </summary>
public static class LogWrapperPlatform
{
    public enum EventType
    {
        DEBUGNAVI = 0,
        OTHERS,
        OPERATION,
        UserEvent,
    }
}
