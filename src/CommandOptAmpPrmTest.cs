/*
 * Validates and applies an optical-amplifier parameter set that arrives as an ArrayList of boxed
 * longs, one per OptAmpArgList slot. The Method argument picks a row of bSetEnabletbl, and only
 * the slots that row enables are checked and then written. If the method differs from the stored
 * one during a sweep, the measurement is stopped first. The command then switches to the OPTAMP
 * application, restores SetUpID and returns HardwareSetting's status, or NG on any exception.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     OPT-AMP Param test
    /// </summary>
    public class CommandOptAmpPrmTest : OsaBaseCommand
    {
        /// <summary>
        /// Index i is message slot i and column i of each enable row, so this order must match
        /// OptAmpArgList.
        /// </summary>
        private readonly ParamDef[] paramdef =
        {
            ParamDef.OPTAMP_NF_METHOD, // 0
            ParamDef.OPTAMP_METHOD, // 1
            ParamDef.OPTAMP_ASE_FITTING_ALGORITHM, // 2
            ParamDef.OPTAMP_FITTING_SPAN, // 3
            ParamDef.OPTAMP_MASK_SPAN, // 4
            ParamDef.OPTAMP_PIN_LOSS, // 5
            ParamDef.OPTAMP_POUT_LOSS, // 6
            ParamDef.OPTAMP_NF_CALIBRATION, // 7
            ParamDef.OPTAMP_BPF_LEVEL_CALIBRATION, // 8
            ParamDef.OPTAMP_BPF_BAND_WIDTH, // 9
            ParamDef.OPTAMP_POL_LOSS, // 10
        };

        /// <summary>
        /// Rows are indexed by the Method value, and the constructor adds rows 0 to 4 in that
        /// order. Any other method value throws when indexed and ends as NG.
        /// </summary>
        private readonly ArrayList bSetEnabletbl = new ArrayList();
        private readonly bool[] bSetEnabletbl0 = new bool[] { true, true, true, true, true, true, true, true, true, true, false };
        private readonly bool[] bSetEnabletbl1 = new bool[] { true, true, true, true, true, true, true, true, true, true, false };
        private readonly bool[] bSetEnabletbl2 = new bool[] { true, true, true, true, true, true, true, true, true, true, true };
        /// <summary>
        /// Rows 3 and 4 leave out ASE fitting, fitting span, mask span and pol loss. Row 2 alone
        /// enables all eleven slots, and rows 0 and 1 omit only pol loss.
        /// </summary>
        private readonly bool[] bSetEnabletbl3 = new bool[] { true, true, false, false, false, true, true, true, true, true, false };
        private readonly bool[] bSetEnabletbl4 = new bool[] { true, true, false, false, false, true, true, true, true, true, false };

        private enum OptAmpArgList
        {
            NFSelect = 0,
            Method,
            ASEFitting,
            FittingSpan,
            MaskedSpan,
            PinLoss,
            PoutLoss,
            NFCal,
            BPFLevelCal,
            BPFBandWidth,
            PolLoss,

            MAX,
        }

        public CommandOptAmpPrmTest(long paramID) : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.GENERAL;

            bSetEnabletbl.Add(bSetEnabletbl0);
            bSetEnabletbl.Add(bSetEnabletbl1);
            bSetEnabletbl.Add(bSetEnabletbl2);
            bSetEnabletbl.Add(bSetEnabletbl3);
            bSetEnabletbl.Add(bSetEnabletbl4);
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                CheckParam(ParamDef.MEAS_SCALE, 5);

                // The value is read as long and narrowed to int because it also serves as the row
                // index, and a non-long element fails the cast.
                var type = (int)(long)arrayList[(int)OptAmpArgList.Method];

                CheckParam(paramdef[(int)OptAmpArgList.Method], (long)arrayList[(int)OptAmpArgList.Method]);

                var paramLib = DocParamLib.GetInstance();
                var oldMethod = paramLib.GetParamValue(paramdef[(int)OptAmpArgList.Method]);

                // Only a change of method stops a running sweep, and the stop happens before the
                // remaining arguments are checked.
                if ((type != oldMethod) && (paramLib.IsSweeping()))
                {
                    OSADocument.Instance().SweepStatCtrl.StopMeasurement();
                }

                // Every enabled slot is checked in this pass before any is written in the next
                // one. For example, method 3 touches slots 0, 1 and 5 to 9, so the list must reach
                // index 9 while slot 10 is never read.
                for (var i = 0; i < (int)OptAmpArgList.MAX; ++i)
                {
                    if (((bool[])bSetEnabletbl[type])[i])
                    {
                        CheckParam(paramdef[i], (long)arrayList[i]);
                    }
                }

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.OPTAMP);

                for (var i = 0L; i < (int)OptAmpArgList.MAX; ++i)
                {
                    if (((bool[])bSetEnabletbl[type])[(int)i])
                    {
                        SetParamNumorList(paramdef[(int)i], (long)arrayList[(int)i]);
                    }
                }

                OSADoc.SetUpID = id;

                // execute command
                ret = HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.NG;
            }

            return ret;
        }
    }
}
