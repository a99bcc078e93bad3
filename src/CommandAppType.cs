/*
 * Sets the application type and the event that HardwareSetting reports, both taken from the
 * message. Item 0 is the application type and item 1 is the event value. The type is checked, then
 * set with SetUpID saved and restored, and then the hardware is updated.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandAppType : OsaBaseCommand
    {
        enum ArgList
        {
            AppType,
            ParamEvent
        }

        public CommandAppType( long paramID )
            : base( paramID )
        {
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                // The event is assigned before the check. It therefore stays changed even when the
                // check or a later step fails.
                SetDocParamEvent = ( OSA_DOC_SET_PARAMS_EVENT )( argList[ ( int )ArgList.ParamEvent ] );

                //設定値チェック
                CheckParam( ParamDef.HZPAR_APP_MODE, ( long )argList[ ( int )ArgList.AppType ] );

                long oldstup = OSADoc.SetUpID;

                long wType = ( long )argList[ ( int )ArgList.AppType ];
                // The boxed long is narrowed to int before the enum cast, because AppTypeList is
                // converted from int here.
                SetApplicationType( ( AppTypeList )( int )wType );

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
