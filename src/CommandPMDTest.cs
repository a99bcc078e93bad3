/*
 * Applies PMD test settings from an ArrayList holding the mode coupling factor, the auto/normal
 * selection and, optionally, the execute peak count. Each present entry is checked against the
 * matching paramdef slot. The command then switches to SMPD, writes the values, restores SetUpID,
 * broadcasts RESET_NOTIFY and returns HardwareSetting's status.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     PMD Test command
    /// </summary>
    public class CommandPMDTest : OsaBaseCommand
    {
        /// <summary>
        /// This order matches MDTArgList, so the check loop pairs entry i with slot i. A list
        /// longer than three entries overruns this array and ends as NG.
        /// </summary>
        private readonly ParamDef[] paramdef =
        {
            ParamDef.PMD_MODE_CPL_FACTOR,
            ParamDef.PMD_AUTO_OR_NORMAL,
            ParamDef.PMD_EXECUTE_FREQ_COUNT,
        };

        public CommandPMDTest(long paramID) : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.PMD;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;
                var param_num = arrayList.Count;

                CheckParam(ParamDef.MEAS_SCALE, 4);

                // An empty list skips all checks and writes, but it still switches to SMPD,
                // broadcasts and runs HardwareSetting.
                if (arrayList.Count != 0)
                {
                    for (var i = 0; i < param_num; i++)
                    {
                        CheckParam(paramdef[i], (long)arrayList[i]);
                    }
                }

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.SMPD);

                if (arrayList.Count != 0)
                {
                    // A non-empty list needs at least two entries because index 1 is read here
                    // unconditionally. A one-entry list throws, and the command returns NG.
                    SetParamNum(ParamDef.PMD_MODE_CPL_FACTOR, (long)arrayList[(int)MDTArgList.ModeCplFactor]);
                    SetParamList(ParamDef.PMD_AUTO_OR_NORMAL, (long)arrayList[(int)MDTArgList.AutoNormal]);
                    if (param_num > 2)
                    {
                        SetParamNum(ParamDef.PMD_EXECUTE_FREQ_COUNT, (long)arrayList[(int)MDTArgList.PeakCount]);
                    }
                }

                OSADoc.SetUpID = id;

                DocMsg msg1 = new DocMsg();

                // The broadcast carries Obj 0L and Sync false, and it goes out after the
                // parameters are stored and before HardwareSetting.
                msg1.SaDocMsgKind = DocMsgKind.BROAD;
                msg1.Type = DocMsgType.RESET_NOTIFY;
                msg1.Obj = 0L;
                msg1.Sync = false;
                OSADoc.SaPlatform.SendToDocument(msg1);

                ret = HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.NG;
            }

            return ret;
        }

        #region [private]

        private enum MDTArgList
        {
            ModeCplFactor = 0,      // mode coupling factor
            AutoNormal,             // Auto or Normal
            PeakCount,              // execute peak count
            MAX,
        }

        #endregion

    }
}
