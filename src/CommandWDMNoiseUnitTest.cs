/*
 * Sets the WDM noise unit from slot 0 and, when present, the noise bandwidth from slot 1.
 * MEAS_SCALE is checked against 6 and the arguments are checked before the application becomes WDM
 * and the values are written. SetUpID is then restored and HardwareSetting's status is returned.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     noise unit
    /// </summary>
    public class CommandWDMNoiseUnitTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            NoiseUnit = 0,      // WDD_NOISE_UNIT
            NoiseBW,            // WDD_NOISE_BW
        }

        #endregion

        #region [public]

        public CommandWDMNoiseUnitTest(long paramID) : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.WDD_NOISE_UNIT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                // check params
                CheckParam(ParamDef.MEAS_SCALE, 6);
                CheckParam(ParamDef.WDD_NOISE_UNIT, (long)arrayList[(int)WDMArgList.NoiseUnit]);

                // NoiseBW is 1, so the bandwidth is handled only when the count is exactly 2. With
                // three or more entries it is skipped.
                if (arrayList.Count == (int)WDMArgList.NoiseBW + 1)
                {
                    CheckParam(ParamDef.WDD_NOISE_BANDWIDTH, (long)arrayList[(int)WDMArgList.NoiseBW]);
                }

                long id = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.WDM);
                SetParamList(ParamDef.WDD_NOISE_UNIT, (long)arrayList[(int)WDMArgList.NoiseUnit]);

                if (arrayList.Count == (int)WDMArgList.NoiseBW + 1)
                {
                    // The unit goes through SetParamList and the bandwidth through SetParamNum.
                    SetParamNum(ParamDef.WDD_NOISE_BANDWIDTH, (long)arrayList[(int)WDMArgList.NoiseBW]);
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
