/*
 * Switches the application to the spectral width test and can also set the side mode, slice level
 * and k-sigma values. All three arguments are checked through the paramdef table before any setter
 * runs. The side mode is written with SetParamList and the two numbers with SetParamNum. SetUpID
 * is saved and restored around the setters, and HardwareSetting is called last.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandDFBTest : OsaBaseCommand
    {
        enum DFBArgList
        {
            SideMode,
            SliceLevel,
            KSigma,
            MAX
        }

        //DFBパラメータメーカー用
        private ParamDef[] paramdef = new ParamDef[] { ParamDef.SPAWDT_SIDE_MODE,
                                                      ParamDef.SPAWDT_TEST_SLICELEVEL, ParamDef.SPAWDT_TEST_KSIGMA};

        public CommandDFBTest( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.SPAWDT_TEST;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                CheckParam( ParamDef.HZPAR_APP_MODE, ( long )AppTypeList.SPEC_WDTH_TEST );

                // A non-empty list must hold all three values. One or two items make argList[i]
                // throw in the loop, which gives ACTION_ERROR before any setting changes.
                if( argList.Count != 0 )
                {
                    //設定値チェック
                    for( int i = 0; i < ( int )DFBArgList.MAX; i++ )
                    {
                        CheckParam( paramdef[ i ], ( long )argList[ i ] );
                    }
                }

                long oldstup = OSADoc.SetUpID;

                SetApplicationType( AppTypeList.SPEC_WDTH_TEST );
                if( argList.Count != 0 )
                {
                    SetParamList( ParamDef.SPAWDT_SIDE_MODE, ( long )argList[ ( int )DFBArgList.SideMode ] );
                    SetParamNum( ParamDef.SPAWDT_TEST_SLICELEVEL, ( long )argList[ ( int )DFBArgList.SliceLevel ] );
                    SetParamNum( ParamDef.SPAWDT_TEST_KSIGMA, ( long )argList[ ( int )DFBArgList.KSigma ] );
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
