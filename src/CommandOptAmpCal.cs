/*
 * Handles the optical amplifier calibration command. It switches the document to the nOptAmp
 * application, forwards an asynchronous CALIBRATION command message whose ID is taken from
 * args[0], restores the setup ID and then applies the hardware settings.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandOptAmpCalTest : OsaBaseCommand
    {
        public CommandOptAmpCalTest(long paramID)
            : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.APP_SPAN_EVENT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            ReturnStatus rsl = ReturnStatus.NOERROR;
            try
            {
                ArrayList args = (ArrayList)msg.Obj;

                CheckParam(ParamDef.PARAM_APPLI, (long)AppTypeList.nOptAmp);

                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nOptAmp);

                DocMsg calMsg = new DocMsg();
                calMsg.SaDocMsgKind = DocMsgKind.COMMAND;
                calMsg.Type = DocMsgType.CALIBRATION;
                // args[0] must be a boxed long. A missing entry or a different boxed type throws,
                // and the catch below turns that into ReturnStatus.ERROR before anything is sent.
                calMsg.ID = (long)args[0];
                calMsg.Sync = false;
                ((BaseSAObj)OSADoc).SaPlatform.SendToDocument(calMsg);

                // Writes back the SetUpID held on entry, so HardwareSetting sees that value rather
                // than whatever SetApplicationType or the send left behind.
                OSADoc.SetUpID = iSetUpID;

                rsl = HardwareSetting();
            }
            catch
            {
                rsl = ReturnStatus.ERROR;
            }
            return rsl;
        }
    }
}
