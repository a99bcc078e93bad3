/*
 * Moves the primary trace marker to a value given in wavelength or frequency units. Argument 1
 * picks the unit and, with it, the marker parameter. The matching OSADoc BeforeChange call may
 * rewrite msg2 by ref, and then the marker is turned on, search select is set to 0 and the value
 * is stored. No HardwareSetting is run.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     trace marker command
    /// </summary>
    public class CommandTraceMarker : OsaBaseCommand
    {
        #region [private]

        private enum TraceMarkerArgList
        {
            MarkerValue = 0,    // CntWlmkrMarkervalue
            MarkerUnit = 1,     // markerType
        }

        #endregion

        #region [public]

        public CommandTraceMarker(long paramID) : base(paramID)
        {
        }

        // Interface Method

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var param = DocParamLib.GetInstance();
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                long msg_id = (long)arrayList[(int)TraceMarkerArgList.MarkerValue];
                long msg_type = (long)arrayList[(int)TraceMarkerArgList.MarkerUnit];

                // msg2 carries the target parameter in ID and the value in Obj. The final
                // SetParamNum reads both back after the BeforeChange call, so whatever that call
                // leaves in msg2 is what gets stored.
                var msg2 = new DocMsg { Obj = msg_id };

                // When the active trace is off, an error code is posted and NG is returned before
                // anything is checked or written.
                if (param.IsActTraceOff())
                {
                    OSADoc.SetError(OSA_ErrorCode.r_err_ap_not_active);
                    return ReturnStatus.NG;
                }

                if (msg_type == 0) //wave
                {
                    msg2.ID = (long)ParamDef.PRIMARY_MARKER;
                    CheckParam((ParamDef)((int)msg2.ID), (long)msg2.Obj);
                    OSADoc.BeforeChangeTDMarker(ref msg2);
                }
                else if (msg_type == 1) //freq
                {
                    msg2.ID = (long)ParamDef.PRIMARY_MARKER_F;
                    CheckParam((ParamDef)((int)msg2.ID), (long)msg2.Obj);
                    OSADoc.BeforeChangeMarkerFreq(ref msg2);
                }
                else
                {
                    // A unit other than 0 or 1 returns NG without posting an error.
                    return ReturnStatus.NG;
                }

                var id = OSADoc.SetUpID;

                SetParamList(ParamDef.TRC_MARKER_ON, 1);
                SetParamList(ParamDef.PRIMARY_MARKER_SEARCH_SELECT, 0);
                SetParamNum((ParamDef)((int)msg2.ID), (long)msg2.Obj);

                OSADoc.SetUpID = id;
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
