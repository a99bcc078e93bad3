/*
 * Sets the WDM signal level type from slot 0 and, when there are exactly two entries, the signal
 * bandwidth from slot 1 as WDD_PIN_BANDWIDTH. Values are checked after MEAS_SCALE and then written
 * under the WDM application. SetUpID is restored and HardwareSetting gives the status.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     Signal level
    /// </summary>
    public class CommandWDMSignalLvTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            LevelType = 0,          // WDD_WDM_LEVEL_SELECT
            SignalBandWidth,        // WDD_PIN_BANDWIDTH
        }

        #endregion

        #region [public]

        public CommandWDMSignalLvTest(long paramID) : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.WDD_NOISE_UNIT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                CheckParam(ParamDef.MEAS_SCALE, 6);
                CheckParam(ParamDef.WDD_WDM_LEVEL_SELECT, (long)arrayList[(int)WDMArgList.LevelType]);

                // Only a count of exactly 2 includes the bandwidth. A one-entry list sets only the
                // level type, and longer lists skip the bandwidth.
                if (arrayList.Count == 2)
                {
                    CheckParam(ParamDef.WDD_PIN_BANDWIDTH, (long)arrayList[(int)WDMArgList.SignalBandWidth]);
                }

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.WDM);
                SetParamList(ParamDef.WDD_WDM_LEVEL_SELECT, (long)arrayList[(int)WDMArgList.LevelType]);

                if (arrayList.Count == 2)
                {
                    // The bandwidth uses SetParamNum while the level type uses SetParamList.
                    SetParamNum(ParamDef.WDD_PIN_BANDWIDTH, (long)arrayList[(int)WDMArgList.SignalBandWidth]);
                }

                OSADoc.SetUpID = id;

                ret = HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.NG;
            }
            return ret;
        }

        #endregion
    }
}
