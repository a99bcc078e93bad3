/*
 * Converts a level scale parameter between its displayed value and the scaled integer used on the
 * worker side. In SCPI mode, PreProcess rewrites the first scanned argument according to the
 * command text. It then re-targets any non-null message as a worker message with ID 137.
 * GetQueryString reads whichever level parameter matches the current scale kind and formats it to
 * one decimal; PreProcess reuses it for the power and linear-scale commands.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>LOG目盛りのパラメータ</summary>
    class ParseParamLogScale : ParseBaseParam
    {
        /// <summary>コンストラクタ</summary>
        /// <param name="id">ID</param>
        public ParseParamLogScale(long id) : base(id)
        { 
        }

        /// <summary>前処理</summary>
        /// <param name="msg">メッセージ</param>
        /// <returns>復帰値</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ArrayList scanData = (ArrayList)msg.Obj;

            if (this.getLanguageMode() == RemoteLanguage.Mode.LangSCPI)
            {
                string cMsg = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;

                // Branch order matters: a command containing POW is handled here even if it also
                // contains SPAC or the linear scale keywords.
                if (cMsg.IndexOf("POW") >= 0)
                {
                    double value;
                    // The value comes from the current parameter, not from the scanned argument.
                    // It is multiplied by 10 and truncated to long, so "5.0" becomes 50, and a
                    // failed parse yields 0.
                    double.TryParse(GetQueryString(ref msg),
                        System.Globalization.NumberStyles.Any,
                        null,
                        out value);
                    scanData[0] = (long)(value * 10);

                    msg.Obj = scanData;
                }
                else if (cMsg.IndexOf("SPAC") >= 0)
                {
                    // Spacing commands store 10 regardless of the scanned value.
                    scanData[0] = ((long)10);
                    msg.Obj = scanData;
                }
                else if (cMsg.IndexOf("TRACE") != -1 && cMsg.IndexOf(":Y") != -1
                    && cMsg.IndexOf(":SCALE") != -1 && cMsg.IndexOf(":LINEAR") != -1
                    || cMsg.IndexOf("TRAC") != -1 && cMsg.IndexOf(":Y") != -1
                    && cMsg.IndexOf(":SCAL") != -1 && cMsg.IndexOf(":LIN") != -1)
                {
                    double logScale;
                    double.TryParse(GetQueryString(ref msg),
                        System.Globalization.NumberStyles.Any,
                        null,
                        out logScale);
                    scanData[0] = ((long)(logScale * 10));
                    msg.Obj = scanData;
                }
            }

            if (msg == null)
            {
                this.OutputError(ErrorCode.EcNullReference);
                return ReturnStatus.RsNG;
            }

            // Any non-null message in any language mode is redirected to the worker with ID 137.
            msg.SaDocMsgKind = DocMsgKind.KindWorkerMsg;
            msg.ID = 137;

            return ReturnStatus.RsOK;
        }

        /// <summary>クエリー文字列生成処理</summary>
        /// <param name="msg">メッセージ情報</param>
        /// <returns>クエリー文字列</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            string strret = "***";

            DocParamLib docParamLib;
            docParamLib = DocParamLib.GetInstance();

            LevelScaleKind fLevelScaleKind = docParamLib.GetLevelScaleKind(TraceIndex.TraceNone);   //いずれか、指定しないのでTraceNoneで固定
            ParamDef fParamID;
            // Log, Lin and LinPerUp each read a different display parameter. Any other scale kind
            // logs an error and throws, so callers, including PreProcess, receive the exception.
            switch(fLevelScaleKind)
            {
                case LevelScaleKind.Log:                //DISP:TRAC:Y:SPAC:BOT を返す
                    fParamID = ParamDef.DISP_TRAC_Y_SPAC_BOT;
                    break;

                case LevelScaleKind.Lin:                //DISP:TRAC:Y:VAL を返す
                    fParamID = ParamDef.DISP_TRAC_Y_VAL;
                    break;

                case LevelScaleKind.LinPerUp:           //DISP:TRAC:Y:LIN を返す
                    fParamID = ParamDef.DISP_TRAC_Y_LIN;
                    break;

                default:
                    this.OutputError(ErrorCode.EcNullReference);
                    throw new Exception();
            }

            double levelvalue = docParamLib.GetParamDouble(fParamID);
            // The value is rounded to one decimal before ConvertDB; for example, -12.34 becomes
            // "-12.3".
            strret = ConvertDB(((levelvalue)).ToString("0.0"));

            return strret;
        }

    }
}
