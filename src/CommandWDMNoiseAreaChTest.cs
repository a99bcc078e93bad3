/*
 * Sets the WDM noise area for channel mode. The area type always comes from slot 0, and the
 * fitting span and mask span come from slots 1 and 2 unless the list holds exactly one entry.
 * Values are checked first and then written with WDD_WDM_NOISE_SELECT forced to 1. SetUpID is
 * restored and HardwareSetting gives the status.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     noise area test (CH)
    /// </summary>
    public class CommandWDMNoiseAreaChTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            AreaType = 0,   // area type  0:auto,1:nonn,2:user
            FittingSpan,
            MaskSpan,
        }

        #endregion

        #region [public]

        public CommandWDMNoiseAreaChTest(long paramID) : base(paramID)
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
                CheckParam(ParamDef.WDD_NOISE_AREA_SELECT, (long)arrayList[(int)WDMArgList.AreaType]);

                // Any count other than 1 reads indices 1 and 2. A two-entry list therefore throws
                // and yields NG, and entries past index 2 are ignored.
                if (arrayList.Count != 1)
                {
                    CheckParam(ParamDef.WDD_NOISE_FITTING_SPAN, (long)arrayList[(int)WDMArgList.FittingSpan]);
                    CheckParam(ParamDef.WDD_NOISE_SEARCH_SPAN, (long)arrayList[(int)WDMArgList.MaskSpan]);
                }
                var id = OSADoc.SetUpID;

                //Set Measure Params to Param Lib
                SetApplicationType(AppTypeList.WDM);
                // Noise select is written as 1 without a CheckParam call.
                SetParamList(ParamDef.WDD_WDM_NOISE_SELECT, 1);
                SetParamList(ParamDef.WDD_NOISE_AREA_SELECT, (long)arrayList[(int)WDMArgList.AreaType]);

                if (arrayList.Count != 1)
                {
                    SetParamNum(ParamDef.WDD_NOISE_FITTING_SPAN, (long)arrayList[(int)WDMArgList.FittingSpan]);
                    // The MaskSpan argument is stored as WDD_NOISE_SEARCH_SPAN.
                    SetParamNum(ParamDef.WDD_NOISE_SEARCH_SPAN, (long)arrayList[(int)WDMArgList.MaskSpan]);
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
