// Stand-in for the shared OSA class library (OsaClassLibrary): value lists used by files that import
// no namespace that could hold them (MeasureModeParamMgr, OAMPMLTAppliParamMgr import AppMainPlatform
// only). They are declared in the global namespace so that those files see them.

/// <summary>Kinds of view messages of the measure mode</summary>
public enum ViewMsgKind
{
    MESSAGE_LIST = 0,
    VERTICAL_EDGELINE = 1,
}

/// <summary>Graphic objects of the view</summary>
public enum ViewGraphicMessage
{
    EDGE_VERTICAL_LINE = 0,
}

/// <summary>Switch values of the multi-mode parameter</summary>
public enum OFF_ON
{
    SW_OFF = 0,
}

/// <summary>Sweep loop values</summary>
public enum LOOP_STATUS
{
    LOOP_OFF = 0,
}

/// <summary>Application kinds of the analysis application parameter (same numbers as AppTypeList)</summary>
public enum AnalysisAppKind
{
    OAM_AMP_MLT_APP = OsaClassLibrary.AppTypeList.MULTI_OPTICAL_AMPLIFIER,
}

/// <summary>Measurement phases of the optical amplifier (multi) application</summary>
public enum ApplicationMeasPhase
{
    AA_MEAS = 0,
    POUT_MEAS = 1,
}
