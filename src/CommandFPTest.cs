/*
 * Switches the application to the FP test and can also set its cut level. The application mode and
 * the optional level are checked first. They are then set with OSADoc.SetUpID saved and restored
 * around the setters, and HardwareSetting is called with the FP test event.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandFPTest : OsaBaseCommand
    {
        enum FPArgList
        {
            CutLevel,
        }

        public CommandFPTest( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.FPTET_TEST;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                CheckParam( ParamDef.HZPAR_APP_MODE, ( long )AppTypeList.FP_TEST );

                //設定値チェック
                if( argList.Count == 1 )
                {
                    CheckParam( ParamDef.FPTST_TEST_CUTLEVEL, ( long )argList[ ( int )FPArgList.CutLevel ] );
                }

                long oldstup = OSADoc.SetUpID;

                SetApplicationType( AppTypeList.FP_TEST );
                if( argList.Count == 1 )
                {
                    SetParamNum( ParamDef.FPTST_TEST_CUTLEVEL, ( long )argList[ ( int )FPArgList.CutLevel ] );
                }

                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                // Any exception in the body becomes ACTION_ERROR.
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
