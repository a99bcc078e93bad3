// Stand-in for the host platform's small namespaces: AppMainClassLibrary (measurement phase of the
// host), and AppMgrRemote / MainFrameCs, which the files only import (`using`), so each holds one
// internal marker type to exist as a namespace.
// MeasurementPhase is compared with the document's measurement phase (ParamDef.OSA_MDL_MEASUREMENT_PHASE,
// 2 = measuring). Two files name it without alias or using of AppMainClassLibrary, so AppMainPlatform
// declares it too, with the same members and values.
namespace AppMainClassLibrary
{
    /// <summary>
    /// Measurement phase of the host
    /// </summary>
    public enum MeasurementPhase : long
    {
        MSMT_SWEEP = 2,
        MEASURE = 2,
        CP_SINGLE_REFERENCE = 100,
    }
}

namespace AppMainPlatform
{
    /// <summary>
    /// Measurement phase of the host (same values as AppMainClassLibrary.MeasurementPhase)
    /// </summary>
    public enum MeasurementPhase : long
    {
        MSMT_SWEEP = 2,
        MEASURE = 2,
        CP_SINGLE_REFERENCE = 100,
    }
}

namespace AppMgrRemote
{
    internal static class NamespaceMarker
    {
    }
}

namespace MainFrameCs
{
    internal static class NamespaceMarker
    {
    }
}
