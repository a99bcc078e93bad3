/*
 * Sets the MLT ASE area fitting parameters, with args[0] choosing between a Mean set and a Line
 * set. The same branch runs twice, first to check values and then to store them, so the checks and
 * the stores always cover the same parameters. The detection type in args[1] is stored under
 * PARAM_CHANGE_MODE without being checked here.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandOptAmpMltAseAreaTest : OsaBaseCommand
    {
        public CommandOptAmpMltAseAreaTest(long paramID)
            : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.MEASURECONDITION_EVENT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            ReturnStatus rsl = ReturnStatus.NOERROR;

            try
            {
                ArrayList args = (ArrayList)msg.Obj;

                long intsetmode = (long)args[(int)OptAmpMltArgList.SetMode];
                // A SetMode of 0 selects the Mean path, which uses only index 2. Any other value,
                // not just 1, selects the Line path, which uses indices 3, 4 and 5. For example,
                // args = [1, 0, 0, 2, 0, 7] checks and stores FittingMode 2 and MadkedSpan 7, but
                // skips the span because it is 0.
                if (intsetmode == 0)
                {
                    //ASE Mean
                    CheckParam(ParamDef.PARAM_NIR2MUKAN, (long)args[(int)OptAmpMltArgList.FittingCurve]);
                }
                else
                {
                    //ASE Line
                    CheckParam(ParamDef.PARAM_NIR2RINSETU, (long)args[(int)OptAmpMltArgList.FittingMode]);
                    // A fitting span of zero or less means the width parameter is neither checked
                    // nor changed, so it keeps its previous value.
                    if ((long)args[(int)OptAmpMltArgList.FittingSpan] > 0)
                    {
                        CheckParam(ParamDef.PARAM_NIR2SEN_WIDTH, (long)args[(int)OptAmpMltArgList.FittingSpan]);
                    }
                    CheckParam(ParamDef.PARAM_NIR2KOUGO, (long)args[(int)OptAmpMltArgList.MadkedSpan]);
                }

                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamList(ParamDef.PARAM_CHANGE_MODE, (long)args[(int)OptAmpMltArgList.DetectType]);

                if (intsetmode == 0)
                {
                    //ASE Mean
                    SetParamList(ParamDef.PARAM_NIR2MUKAN, (long)args[(int)OptAmpMltArgList.FittingCurve]);
                }
                else
                {
                    //ASE Line
                    SetParamList(ParamDef.PARAM_NIR2RINSETU, (long)args[(int)OptAmpMltArgList.FittingMode]);
                    if ((long)args[(int)OptAmpMltArgList.FittingSpan] > 0)
                    {
                        SetParamNum(ParamDef.PARAM_NIR2SEN_WIDTH, (long)args[(int)OptAmpMltArgList.FittingSpan]);
                    }
                    SetParamNum(ParamDef.PARAM_NIR2KOUGO, (long)args[(int)OptAmpMltArgList.MadkedSpan]);
                }

                OSADoc.SetUpID = iSetUpID;

                rsl = HardwareSetting();
            }
            catch
            {
                rsl = ReturnStatus.ERROR;
                goto cmd_return;
            }
        cmd_return:

            return rsl;
        }

        /// <summary>
        /// These are positions in msg.Obj. Index 1 is read on both paths, so the Mean path needs at
        /// least three entries and the Line path needs six.
        /// </summary>
        private enum OptAmpMltArgList : int
        {
            SetMode = 0,
            DetectType,
            FittingCurve,
            FittingMode,
            FittingSpan,
            MadkedSpan
        }
    }
}
