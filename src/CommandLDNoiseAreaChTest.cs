/*
 * Configures the noise-area check of the laser device test. Item 0, the area type, is required.
 * The fitting span and mask span in items 1 and 2 are used only when the count is not one. Every
 * supplied value is checked before any setter runs, the setters turn the noise check on, and
 * SetUpID is restored before HardwareSetting.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandLDNoiseAreaChTest : OsaBaseCommand
    {
        enum LDArgList
        {
            AreaType,
            FittingSpan,
            MaskSpan,
        }

        public CommandLDNoiseAreaChTest( long paramID )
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
                CheckParam( ParamDef.LSRDVT_TEST_NOISECHK, ( long )argList[ ( int )LDArgList.AreaType ] );
                // Any count other than one reads both spans. A two-item list throws on index 2,
                // which gives ACTION_ERROR before any setter runs.
                if( argList.Count != 1 )
                {
                    CheckParam( ParamDef.LSRDVT_TEST_FIT, ( long )argList[ ( int )LDArgList.FittingSpan ] );
                    CheckParam( ParamDef.LSRDVT_TEST_MASK, ( long )argList[ ( int )LDArgList.MaskSpan ] );
                }

                long oldstup = OSADoc.SetUpID;

                SetApplicationType( AppTypeList.LASER_DEV_TEST );
                // The measurement noise check is set to 1 on every successful call. It is not
                // range-checked and does not come from the arguments.
                SetParamList( ParamDef.LSRDVT_MEAS_NOISECHK, 1 );

                SetParamList( ParamDef.LSRDVT_TEST_NOISECHK, ( long )argList[ ( int )LDArgList.AreaType ] );
                if( argList.Count != 1 )
                {
                    SetParamNum( ParamDef.LSRDVT_TEST_FIT, ( long )argList[ ( int )LDArgList.FittingSpan ] );
                    SetParamNum( ParamDef.LSRDVT_TEST_MASK, ( long )argList[ ( int )LDArgList.MaskSpan ] );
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
