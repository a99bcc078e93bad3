/*
 * Moves WDM marker B to the channel in slot 0. It uses FRQD_WDM_MARKER_CH_B when IsMarkerFreq is
 * true and WDD_WDM_MARKER_CH_B otherwise. SetUpID switches to that parameter for the check and
 * writes and is restored afterwards. A RESET_NOTIFY broadcast with Obj 1L follows, and no hardware
 * setting is applied.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     wave marker command
    /// </summary>
    public class CommandWaveMarkerB : OsaBaseCommand
    {
        #region [private]

        private enum MarkerArgList
        {
            MarkerValue = 0,    // WvlWdmMarkerB
        }

        #endregion

        #region [public]

        public CommandWaveMarkerB(long paramID) : base(paramID)
        {
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                ParamDef ch_Paramdef = DocParamLib.GetInstance().IsMarkerFreq()
                                             ? ParamDef.FRQD_WDM_MARKER_CH_B
                                             : ParamDef.WDD_WDM_MARKER_CH_B;
                var id = OSADoc.SetUpID;
                // SetUpID takes the chosen parameter's numeric value until it is restored after
                // the writes.
                OSADoc.SetUpID = (int)ch_Paramdef;
                CheckParam(ch_Paramdef, (long)arrayList[(int)MarkerArgList.MarkerValue]);

                // Search select 0 is written before the marker value, in the same order as for
                // marker A.
                SetParamList(ParamDef.WDM_MARKER_SEARCH_SELECT, 0);
                SetParamNum(ch_Paramdef, (long)arrayList[(int)MarkerArgList.MarkerValue]);

                OSADoc.SetUpID = id;

                {
                    DocMsg msg1 = new DocMsg();

                    msg1.SaDocMsgKind = DocMsgKind.BROAD;
                    msg1.Type = DocMsgType.RESET_NOTIFY;
                    msg1.Obj = 1L;
                    msg1.Sync = false;
                    // The broadcast is sent with Sync false after SetUpID is restored. An
                    // exception earlier in the method skips it and returns NG.
                    OSADoc.SaPlatform.SendToDocument(msg1);
                }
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
