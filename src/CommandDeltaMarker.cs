/*
 * Moves the delta marker to a value given either as a wavelength or as a frequency. It also sets
 * the trace to overwrite and the sweep to single. Item 0 is the value and item 1 the unit, 0 or 1.
 * The value is checked against the parameter for that unit and passed by ref to the matching
 * OSADoc hook. The message's ID and Obj, as they are after that call, are what SetParamNum writes.
 * HardwareSetting is not called, and success returns ACTION_NONE.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandDeltaMarker : OsaBaseCommand
    {
        enum DeltaMarkerArgList
        {
            MarkerValue,
            MarkerUnit,
        }

        public CommandDeltaMarker( long paramID )
            : base( paramID )
        {
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            DocParamLib objDocParamLib = DocParamLib.GetInstance();
            ReturnStatus ret = ReturnStatus.ACTION_NONE;

            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );
                long param1 = ( long )argList[ ( int )DeltaMarkerArgList.MarkerValue ];
                long param2 = ( long )argList[ ( int )DeltaMarkerArgList.MarkerUnit ];

                // newmsg carries the parameter ID and value through the unit branch and into the
                // final SetParamNum.
                DocMsg newmsg = new DocMsg();
                newmsg.Obj = param1;


                // マーカトレースOFFなので実行しない
                if( objDocParamLib.IsActTraceOff() == true )
                {
                    OSADoc.SetError( OSA_ErrorCode.ERR_MARKER_OFF );
                    return ReturnStatus.ACTION_ERROR;
                }

                switch( param2 )
                {
                    //--   ΔMarker-波長
                    case 0:
                        newmsg.ID = ( long )ParamDef.TRCPAR_TPSWP_INT;
                        CheckParam( ( ParamDef )newmsg.ID, ( long )newmsg.Obj );
                        // newmsg is passed by ref, so any change this call makes to its ID or Obj
                        // is carried into the SetParamNum below.
                        OSADoc.BeforeChangeTDMarker( ref newmsg );
                        break;

                    //--   ΔMarker-周波数
                    case 1:
                        newmsg.ID = ( long )ParamDef.MDL_DFM_TPSWP_INT;
                        CheckParam( ( ParamDef )newmsg.ID, ( long )newmsg.Obj );
                        OSADoc.BeforeChangeMarkerFreq( ref newmsg );
                        break;

                    // A unit other than 0 or 1 returns an error without recording an error code or
                    // changing any setting.
                    default:
                        return ReturnStatus.ACTION_ERROR;
                }

                // 上書きにしてスイープモードを単発に設定する
                long oldstup = OSADoc.SetUpID;
                SetParamList( ParamDef.TRCPAR_TPCLR_ID, ( long )TRCPAR_TPCLR_ID.TRCATT_OVR );
                SetParamList( ParamDef.TRCPAR_SWEEPMODE, ( long )TRCPAR_SWEEPMODE_VALUE.SINGLE );

                // Uses the ID chosen by the unit branch, so the same line writes either the
                // wavelength parameter or the frequency parameter.
                SetParamNum( ( ParamDef )newmsg.ID, ( long )newmsg.Obj );
                OSADoc.SetUpID = oldstup;

            }
            catch
            {
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
