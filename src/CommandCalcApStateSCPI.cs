/*
 * Sets the application type from SCPI, in one of two forms. The first form is [auto mode, app
 * type], which must pass SCPISyncMgr.CheckAppType and also sets the auto mode. The second form is
 * [app type] alone. All checks run before the setters. The event flags are chosen to match what
 * was written, SetUpID is restored, and HardwareSetting is called.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandCalcApStateSCPI : OsaBaseCommand
    {
        public CommandCalcApStateSCPI( long paramID )
            : base( paramID )
        {
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                // Any count other than two is treated as the single-item form and reads only item
                // 0.
                if( argList.Count == 2 )
                {
                    //設定値チェック
                    CheckParam( ParamDef.HZPAR_AUTO_ARI_MODE, ( long )argList[ 0 ] );
                    CheckParam( ParamDef.HZPAR_APP_MODE, ( long )argList[ 1 ] );

                    //アプリが合致しなければエラー
                    if( OSADoc.SCPISyncMgr.CheckAppType( ( long )argList[ 1 ], ( long )argList[ 0 ] ) == false )
                    {
                        // A pair that does not match throws before anything is set, and the catch
                        // turns it into ACTION_ERROR.
                        throw NewException();
                    }
                }
                else
                {
                    CheckParam( ParamDef.HZPAR_APP_MODE, ( long )argList[ 0 ] );
                }

                long oldstup = OSADoc.SetUpID;

                if( argList.Count == 2 )
                {
                    SetParamList( ParamDef.HZPAR_AUTO_ARI_MODE, ( long )argList[ 0 ] );
                    SetApplicationType( ( AppTypeList )( int )( long )argList[ 1 ] );
                    // Both flags are OR-ed, because both the auto mode and the application mode
                    // were written.
                    SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.HZPAR_AUTO_ARI_MODE | OSA_DOC_SET_PARAMS_EVENT.HZPAR_APP_MODE;
                }
                else
                {
                    SetApplicationType( ( AppTypeList )( int )( long )argList[ 0 ] );
                    SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.HZPAR_APP_MODE;
                }

                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
