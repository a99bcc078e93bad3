/*
 * Sets the WDM noise type and, when the message has exactly four entries, also the noise point,
 * its position on/off flag and its position. Unlike the noise area commands, WDD_WDM_NOISE_SELECT
 * comes from the message here. Checks run first and writes follow under the WDM application. Then
 * SetUpID is restored and HardwareSetting gives the status.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     noise point move
    /// </summary>
    public class CommandWDMNoisePointTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            NoiseType = 0,
            NoisePoint,
            NoisePositionOnOff,
            NoisePosition,
        }

        #endregion

        #region [public]

        public CommandWDMNoisePointTest(long paramID) : base(paramID)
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
                CheckParam(ParamDef.WDD_WDM_NOISE_SELECT, (long)arrayList[(int)WDMArgList.NoiseType]);

                // Only a count of exactly 4 adds the three point settings. Lists of two or three
                // entries set only the noise type and ignore the rest.
                if (arrayList.Count == 4)
                {
                    CheckParam(ParamDef.WDD_NOISE_POINT, (long)arrayList[(int)WDMArgList.NoisePoint]);
                    CheckParam(ParamDef.WDD_NOISE_POINT_POSITION_ON, (long)arrayList[(int)WDMArgList.NoisePositionOnOff]);
                    CheckParam(ParamDef.WDD_NOISE_POINT_POSITION, (long)arrayList[(int)WDMArgList.NoisePosition]);
                }

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.WDM);
                SetParamList(ParamDef.WDD_WDM_NOISE_SELECT, (long)arrayList[(int)WDMArgList.NoiseType]);

                if (arrayList.Count == 4)
                {
                    SetParamList(ParamDef.WDD_NOISE_POINT, (long)arrayList[(int)WDMArgList.NoisePoint]);
                    SetParamList(ParamDef.WDD_NOISE_POINT_POSITION_ON, (long)arrayList[(int)WDMArgList.NoisePositionOnOff]);

                    // The position is written with SetParamNum, while the point and the on/off
                    // flag use SetParamList.
                    SetParamNum(ParamDef.WDD_NOISE_POINT_POSITION, (long)arrayList[(int)WDMArgList.NoisePosition]);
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
