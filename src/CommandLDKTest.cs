/*
 * Switches the application to the laser device test and sets its k-sigma value from the first
 * argument. The application mode and the value are both checked before SetApplicationType and
 * SetParamNum run. OSADoc.SetUpID is restored after the setters, and HardwareSetting applies the
 * settings with the laser device test event.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandLDKTest : OsaBaseCommand
    {
        enum LDArgList
        {
            KSigma,
        }

        public CommandLDKTest( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.LASERDEV_SIMPTEST;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                //アプリケーションモード
                CheckParam( ParamDef.HZPAR_APP_MODE, ( long )AppTypeList.LASER_DEV_TEST );

                //設定値チェック
                CheckParam( ParamDef.LSRDVT_TEST_KSIGMA, ( long )argList[ ( int )LDArgList.KSigma ] );

                long oldstup = OSADoc.SetUpID;

                SetApplicationType( AppTypeList.LASER_DEV_TEST );
                SetParamNum( ParamDef.LSRDVT_TEST_KSIGMA, ( long )argList[ ( int )LDArgList.KSigma ] );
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
