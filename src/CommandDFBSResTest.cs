/*
 * Switches the application to the spectral width test and sets its search resolution. The
 * application mode and the resolution from item 0 are checked before either is set. SetUpID is
 * restored after the setters, and HardwareSetting applies the settings with the spectral width
 * test event.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandDFBSResTest : OsaBaseCommand
    {
        enum DFBArgList
        {
            SearchRes,
        }

        public CommandDFBSResTest( long paramID )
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

                // There is no count test, so an empty list throws here and gives ACTION_ERROR
                // before anything is changed.
                CheckParam( ParamDef.SPAWDT_RESOLUTION, ( long )argList[ ( int )DFBArgList.SearchRes ] );

                long oldstup = OSADoc.SetUpID;

                SetApplicationType( AppTypeList.SPEC_WDTH_TEST );
                SetParamNum( ParamDef.SPAWDT_RESOLUTION, ( long )argList[ ( int )DFBArgList.SearchRes ] );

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
