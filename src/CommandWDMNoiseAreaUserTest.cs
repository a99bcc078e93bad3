/*
 * Sets a user-defined WDM noise area from four arguments: left position, left band width, right
 * position and right band width. All four are checked after MEAS_SCALE and then written under WDM,
 * with noise select and area select both fixed. SetUpID is restored and HardwareSetting gives the
 * status.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     noise area test(User)
    /// </summary>
    public class CommandWDMNoiseAreaUserTest : OsaBaseCommand
    {
        #region [private]

        /// <summary>
        /// All four slots are read unconditionally, so a list with fewer than four entries throws
        /// and yields NG.
        /// </summary>
        private enum WDMArgList
        {
            LeftNoisePos = 0,   // Left Noise Pos
            LeftBandWidth,      // Left Band Width
            RightNoisePos,      // Right Noise Pos
            RightBandWidth      // Right Band Width
        }

        #endregion

        #region [public]

        public CommandWDMNoiseAreaUserTest(long paramID) : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.WDD_NOISE_UNIT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                //Check Measure Params
                CheckParam(ParamDef.MEAS_SCALE, 6);
                // All four checks finish before SetApplicationType or any write runs.
                CheckParam(ParamDef.WDD_NOISE_LEFT_AREA_POSITION, (long)arrayList[(int)WDMArgList.LeftNoisePos]);
                CheckParam(ParamDef.WDD_NOISE_LEFT_AREA_BAND_WIDTH, (long)arrayList[(int)WDMArgList.LeftBandWidth]);
                CheckParam(ParamDef.WDD_NOISE_RIGHT_AREA_POSITION, (long)arrayList[(int)WDMArgList.RightNoisePos]);
                CheckParam(ParamDef.WDD_NOISE_RIGHT_AREA_BAND_WIDTH, (long)arrayList[(int)WDMArgList.RightBandWidth]);
                var id = OSADoc.SetUpID;

                //Set Measure Params to Param Lib
                SetApplicationType(AppTypeList.WDM);
                SetParamList(ParamDef.WDD_WDM_NOISE_SELECT, 1); // always 1
                SetParamList(ParamDef.WDD_NOISE_AREA_SELECT, 1); // always 1
                // The four area values go through SetParamNum, while the two fixed selectors use
                // SetParamList.
                SetParamNum(ParamDef.WDD_NOISE_LEFT_AREA_POSITION, (long)arrayList[(int)WDMArgList.LeftNoisePos]);
                SetParamNum(ParamDef.WDD_NOISE_LEFT_AREA_BAND_WIDTH, (long)arrayList[(int)WDMArgList.LeftBandWidth]);
                SetParamNum(ParamDef.WDD_NOISE_RIGHT_AREA_POSITION, (long)arrayList[(int)WDMArgList.RightNoisePos]);
                SetParamNum(ParamDef.WDD_NOISE_RIGHT_AREA_BAND_WIDTH, (long)arrayList[(int)WDMArgList.RightBandWidth]);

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
