/*
 * Converts tokenised AMP commands into document messages, and builds the AMP query strings.
 * PreProcess reads element 1 of msg.Obj as a subcommand and hands the message to one private
 * helper. That helper checks its arguments and, on success, replaces msg.Obj with a new ArrayList
 * of longs and sets msg.ID and DocMsgKind.OTHERPROT. Failures are reported through the shared
 * ParseParamApp's OutputError and return NG, leaving msg unchanged. GetQueryString goes the other
 * way: it joins an "AMP" prefix with the text ParseParamApp builds for a list of ParamDef IDs, and
 * it throws after reporting any error.
 */
using System;
using AppMainPlatform;
using System.Collections;
using OsaClassLibrary;
using DCntlLibraryCs;
using ClassLibrary;

namespace OsaDocument
{
    /// <summary>設定パラメータ生成クラス</summary>
    public class ParseParamAppAMP
    {
        /// <summary>設定パラメータ解析アプリの参照</summary>
        private ParseParamApp m_hParseParamApp;

        /// <summary>パラメータリストの配列</summary>
        private ParamBaseDoc[] m_ParamArray;

        /// <summary>コンストラクタ</summary>
        /// <param name="id"></param>
        /// <param name="app"></param>
        public ParseParamAppAMP(long id, ParseParamApp app)
        {
            // Every error report and query-text request in this class goes through this reference.
            this.m_hParseParamApp = app;
            // Keeps the array that app.ParamArray returns at construction; PreProcessPrm reads the
            // Resolution of its numeric entries from it.
            this.m_ParamArray = app.ParamArray;
        }

        /// <summary>
        /// パラメータチェック
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus retResult;

            // msg.Obj must hold an ArrayList of strings; element 0 is not read here, element 1
            // (when present) names the subcommand, and later elements are its arguments.
            ArrayList InArray = (ArrayList)msg.Obj;
            string InAmpRange;
            // A single element means a bare AMP command and routes to PreProcessNull; an empty
            // list is rejected with IllegalInputNum, and each helper then checks its own exact
            // count.
            if (InArray.Count == 1)
            {
                InAmpRange = null;
            }
            else if (InArray.Count >= 2)
            {
                InAmpRange = (string)InArray[1];
                // Upper-casing makes the keyword case-insensitive, so "msl" and "Msl" both select
                // PreProcessMsl.
                InAmpRange = InAmpRange.ToUpper();
            }
            else
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            // Each branch passes the whole message to one helper, which sets msg.ID,
            // msg.SaDocMsgKind and msg.Obj only on its success path.
            if (InAmpRange == null)
            {
                retResult = PreProcessNull(ref msg);
            }
            else if (InAmpRange == "MSL")
            {
                retResult = PreProcessMsl(ref msg);
            }
            else if (InAmpRange == "CAL")
            {
                retResult = PreProcessCal(ref msg);
            }
            else if (InAmpRange == "PRM")
            {
                retResult = PreProcessPrm(ref msg);
            }
            else if (InAmpRange == "PIN")
            {
                retResult = PreProcessPin(ref msg);
            }
            else if (InAmpRange == "POUT")
            {
                retResult = PreProcessPout(ref msg);
            }
            else if (InAmpRange == "PASE")
            {
                retResult = PreProcessPase(ref msg);
            }
            else
            {
                // Any other keyword is reported as IllegalInput rather than IllegalInputNum, so
                // the two error codes separate a wrong word from a wrong count.
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInput);
                retResult = ReturnStatus.NG;
            }

            return retResult;
        }

        /// <summary>
        /// ドキュメント処理クラス(AMP)のSetParamメソッドを呼びだします。
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus PreProcessNull(ref DocMsg msg)
        {
            ArrayList InArray = (ArrayList)msg.Obj;
            // PreProcess calls this only with one element, so the check passes there; it still
            // rejects any other count.
            if (InArray.Count != 1)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            msg.ID = 124;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;

            ArrayList OutArray = new ArrayList();
            // The output list holds the long 5 followed by the NEW_MSLOPTION event value,
            // replacing the input strings under message ID 124.
            OutArray.Add(5L);
            OutArray.Add(OSA_DOC_SET_PARAMS_EVENT.NEW_MSLOPTION);

            msg.Obj = OutArray;

            return ReturnStatus.OK;
        }

        /// <summary>
        /// 設定前処理(MSL)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus PreProcessMsl(ref DocMsg msg)
        {
            ArrayList OutArray;

            ArrayList InArray = (ArrayList)msg.Obj;
            // Expects exactly three elements: the command, "MSL" and a port keyword.
            if (InArray.Count != 3)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            //入力項目チェック
            string InMslPort = (string)InArray[2];
            // The port keyword is case-insensitive: PIN, POUT and PASE map to the IN, OUT and ASE
            // members of OSA_DOC_MATRIX_INPUT_PORT, stored as a long.
            InMslPort = InMslPort.ToUpper();
            long Setting;
            if (InMslPort == "PIN") Setting = (long)OSA_DOC_MATRIX_INPUT_PORT.OSA_DOC_MATRIX_INPUT_PORT_IN;
            else if (InMslPort == "POUT") Setting = (long)OSA_DOC_MATRIX_INPUT_PORT.OSA_DOC_MATRIX_INPUT_PORT_OUT;
            else if (InMslPort == "PASE") Setting = (long)OSA_DOC_MATRIX_INPUT_PORT.OSA_DOC_MATRIX_INPUT_PORT_ASE;
            else
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInput);
                return ReturnStatus.NG;
            }

            //ドキュメントメッセージのID
            msg.ID = 105;

            //メッセージ種類
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;

            // The payload is a one-element list holding that long, under message ID 105.
            OutArray = new ArrayList();
            OutArray.Add(Setting);
            msg.Obj = OutArray;
            return ReturnStatus.OK;
        }

        /// <summary>
        /// 設定前処理(CAL)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus PreProcessCal(ref DocMsg msg)
        {
            ArrayList OutArray;

            ArrayList InArray = (ArrayList)msg.Obj;
            if (InArray.Count != 3)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            //入力引数チェック
            string InCal = (string)InArray[2];
            long Setting;
            // The argument is compared exactly, with no trimming or upper-casing: "0" yields 27
            // and "1" yields 26; anything else, including " 1", is reported as OutOfRange.
            if (InCal == "0") Setting = 27;
            else if (InCal == "1") Setting = 26;
            else
            {
                this.m_hParseParamApp.OutputError(ErrorCode.OutOfRange);
                return ReturnStatus.NG;
            }

            // Here msg.Obj is replaced before ID and kind are set; the order has no effect because
            // all three are set only after the check passes.
            OutArray = new ArrayList();
            OutArray.Add(Setting);
            msg.Obj = OutArray;

            //ドキュメントメッセージのID
            msg.ID = 106;

            //メッセージ種類
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            return ReturnStatus.OK;
        }

        /// <summary>
        /// 設定前処理(PRM)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus PreProcessPrm(ref DocMsg msg)
        {
            ArrayList OutArray;

            ArrayList InArray = (ArrayList)msg.Obj;
            // Expects thirteen elements: the command, "PRM" and eleven values in positions 2 to
            // 12.
            if (InArray.Count != 13)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            //パラメータチェック
            long RefLevel,AmpSens,AmpOffMode, PanOffPwr,DivPwr,RefOver,AseNfOut,PrepareAseMeas,SwNfOrMsrMode,
                PrepareScanMeas,SScanSpd;
            // A parse failure, a null entry, a decimal-to-long overflow or a failed cast of a
            // parameter entry to DocParamNum all land in the catch and are reported as OutOfRange.
            try
            {

                // The first three values are whole numbers read with long.Parse, so "1.5" throws
                // and becomes OutOfRange; they are not scaled.
                RefLevel = long.Parse((string)InArray[2]);
                AmpSens = long.Parse((string)InArray[3]);
                AmpOffMode = long.Parse((string)InArray[4]);
                // The remaining eight are decimals multiplied by an entry's Resolution and cast to
                // long, which drops the fraction toward zero; with a Resolution of 100, "-3.456"
                // gives -345.6 and then -345.
                PanOffPwr = (long)(decimal.Parse((string)InArray[5]) * ((DocParamNum)this.m_ParamArray[341]).Resolution);
                DivPwr = (long)(decimal.Parse((string)InArray[6]) * ((DocParamNum)this.m_ParamArray[342]).Resolution);
                RefOver = (long)(decimal.Parse((string)InArray[7]) * ((DocParamNum)this.m_ParamArray[343]).Resolution);
                AseNfOut = (long)(decimal.Parse((string)InArray[8]) * ((DocParamNum)this.m_ParamArray[344]).Resolution);
                PrepareAseMeas = (long)(decimal.Parse((string)InArray[9]) * ((DocParamNum)this.m_ParamArray[346]).Resolution);
                SwNfOrMsrMode = (long)(decimal.Parse((string)InArray[10]) * ((DocParamNum)this.m_ParamArray[347]).Resolution);
                PrepareScanMeas = (long)(decimal.Parse((string)InArray[11]) * ((DocParamNum)this.m_ParamArray[348]).Resolution);
                // Position 12 is scaled by entry 345 while positions 9 to 11 use entries 346 to
                // 348, so the entry index does not follow the input position.
                SScanSpd = (long)(decimal.Parse((string)InArray[12]) * ((DocParamNum)this.m_ParamArray[345]).Resolution);
                // The comparison uses the scaled values; a first value below the second is
                // rejected with its own OSA error code instead of OutOfRange, and msg stays
                // unchanged.
                if (PanOffPwr < DivPwr)
                {
                    this.m_hParseParamApp.OutputError(OSA_ErrorCode.OSA_ErrorCode_AdjMslopMPwrExceeded);
                    return ReturnStatus.NG;
                }

            }
            catch
            {
                this.m_hParseParamApp.OutputError(ErrorCode.OutOfRange);
                return ReturnStatus.NG;
            }

            //保存
            msg.ID = 107;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            // The eleven longs are stored in the same order as the ParamDef list that
            // GetQueryString builds for PRM, from RefLevel to SScanSpd.
            OutArray = new ArrayList();
            OutArray.Add(RefLevel);
            OutArray.Add(AmpSens);
            OutArray.Add(AmpOffMode);
            OutArray.Add(PanOffPwr);
            OutArray.Add(DivPwr);
            OutArray.Add(RefOver);
            OutArray.Add(AseNfOut);
            OutArray.Add(PrepareAseMeas);
            OutArray.Add(SwNfOrMsrMode);
            OutArray.Add(PrepareScanMeas);
            OutArray.Add(SScanSpd);
            msg.Obj = OutArray;

            return ReturnStatus.OK;
        }

        /// <summary>
        /// 設定前処理(PIN)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus PreProcessPin(ref DocMsg msg)
        {
            ArrayList OutArray, InArray;

            //標準オートゲインメニューの値
            string[] StandardValue = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };

            InArray = (ArrayList)msg.Obj;
            if (InArray.Count != 3)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            //入力項目チェック
            string InPin = (string)InArray[2];
            InPin = InPin.ToUpper();

            // The letter's position in StandardValue becomes the stored value: "A" gives 0, "C"
            // gives 2, and "j" gives 9 after upper-casing; an empty or multi-letter string matches
            // nothing.
            for (long InPinParaLoop = 0; InPinParaLoop < StandardValue.Length; InPinParaLoop++)
            {
                if (InPin == StandardValue[InPinParaLoop])
                {

                    //ドキュメントメッセージ
                    msg.ID = 108;
                    msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
                    OutArray = new ArrayList();
                    // The loop counter is a long, so the payload holds a boxed long like the other
                    // helpers' payloads.
                    OutArray.Add(InPinParaLoop);
                    msg.Obj = OutArray;

                    return ReturnStatus.OK;
                }
            }

            // Reached only when no letter matched; msg is left as it was.
            this.m_hParseParamApp.OutputError(ErrorCode.IllegalInput);
            return ReturnStatus.NG;
        }

        /// <summary>
        /// 設定前処理(POUT)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus PreProcessPout(ref DocMsg msg)
        {
            ArrayList OutArray, InArray;

            //標準オートゲインメニューの値
            string[] StandardValue = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };

            InArray = (ArrayList)msg.Obj;
            if (InArray.Count != 3)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            //入力項目チェック
            string InPout = (string)InArray[2];
            InPout = InPout.ToUpper();

            // Same A-to-J mapping as PreProcessPin; only the message ID, 109, differs.
            for (long InPoutParaLoop = 0; InPoutParaLoop < StandardValue.Length; InPoutParaLoop++)
            {
                if (InPout == StandardValue[InPoutParaLoop])
                {
                    //ドキュメントメッセージ
                    msg.ID = 109;
                    msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
                    OutArray = new ArrayList();
                    OutArray.Add(InPoutParaLoop);
                    msg.Obj = OutArray;

                    return ReturnStatus.OK;
                }
            }

            this.m_hParseParamApp.OutputError(ErrorCode.IllegalInput);
            return ReturnStatus.NG;
        }

        /// <summary>
        /// 設定前処理(PASE)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus PreProcessPase(ref DocMsg msg)
        {
            ArrayList OutArray, InArray;

            //標準オートゲインメニューの値
            string[] StandardValue = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };

            InArray = (ArrayList)msg.Obj;
            if (InArray.Count != 3)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            //入力項目チェック
            string InPase = (string)InArray[2];
            InPase = InPase.ToUpper();

            // Same A-to-J mapping as PreProcessPin, sent under message ID 110.
            for (long InPaseParaLoop = 0; InPaseParaLoop < StandardValue.Length; InPaseParaLoop++)
            {
                if (InPase == StandardValue[InPaseParaLoop])
                {
                    //ドキュメントメッセージ
                    msg.ID = 110;
                    msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
                    OutArray = new ArrayList();
                    OutArray.Add(InPaseParaLoop);
                    msg.Obj = OutArray;

                    return ReturnStatus.OK;
                }
            }

            this.m_hParseParamApp.OutputError(ErrorCode.IllegalInput);
            return ReturnStatus.NG;
        }

        /// <summary>
        /// パラメータから送信文字列を生成(AMP)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public string GetQueryString(ref DocMsg msg)
        {
            //提示messageを取得
            string SendString = "***";

            // A null message or a null Obj is reported as IllegalStatus and then thrown, so
            // callers never receive a partial string.
            if (msg == null)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalStatus);
                throw new System.Exception();
            }
            ArrayList MsgArray = (ArrayList)msg.Obj;

            if (MsgArray == null)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalStatus);
                throw new System.Exception();
            }

            string AmpQuery;
            // Zero or one element gives the bare "AMP" query with no parameter text appended; two
            // elements select a subcommand; three or more throw after IllegalInputNum.
            if (MsgArray.Count == 0) AmpQuery = null;
            else if (MsgArray.Count == 1) AmpQuery = null;
            else if (MsgArray.Count == 2)
            {
                AmpQuery = (string)MsgArray[1];
                // A null keyword in element 1 is IllegalStatus rather than IllegalInput.
                if (AmpQuery == null)
                {
                    this.m_hParseParamApp.OutputError(ErrorCode.IllegalStatus);
                    throw new System.Exception();
                }
                else AmpQuery = AmpQuery.ToUpper();
            }
            else
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                throw new System.Exception();
            }

            // Each known keyword yields "AMP," plus the keyword, followed by whatever
            // GetQueryStringFromParamIDList returns for its IDs; "cal" gives "AMP,CAL" plus the
            // text for AMP_CAL.
            if (AmpQuery == null)
            {
                SendString = "AMP";
            }
            else if (AmpQuery == "MSL")
            {
                SendString = "AMP,MSL";
                long[] ParamID = new long[1];
                ParamID[0] = (long)ParamDef.AMP_MSL;
                SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamID);
            }
            else if (AmpQuery == "CAL")
            {
                SendString = "AMP,CAL";
                long[] ParamID = new long[1];
                ParamID[0] = (long)ParamDef.AMP_CAL;
                SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamID);

            }
            else if (AmpQuery == "PRM")
            {
                SendString = "AMP,PRM";
                // PRM asks for all eleven settings, in the order PreProcessPrm stores them.
                long[] ParamID = new long[11];
                ParamID[0] = (long)ParamDef.AMP_REFLEVEL;
                ParamID[1] = (long)ParamDef.AMP_AMPSENS;
                ParamID[2] = (long)ParamDef.AMP_AMPOFFMODE;
                ParamID[3] = (long)ParamDef.AMP_PANOFFLEVEL;
                ParamID[4] = (long)ParamDef.AMP_DIVLEVEL;
                ParamID[5] = (long)ParamDef.AMP_REFOVERLEVEL;
                ParamID[6] = (long)ParamDef.AMP_ASENF;
                ParamID[7] = (long)ParamDef.AMP_PREPAREASEMSRMODE;
                ParamID[8] = (long)ParamDef.AMP_SWNFORMSRMODE;
                ParamID[9] = (long)ParamDef.AMP_PREPARESCANMSRMODE;
                ParamID[10] = (long)ParamDef.AMP_SSCANSPD;
                SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamID);
            }
            else if (AmpQuery == "PIN")
            {
                SendString = "AMP,PIN";
                long[] ParamID = new long[1];
                ParamID[0] = (long)ParamDef.AMP_PIN;
                SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamID);
            }
            else if (AmpQuery == "POUT")
            {
                SendString = "AMP,POUT";
                long[] ParamID = new long[1];
                ParamID[0] = (long)ParamDef.AMP_POUT;
                SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamID);
            }
            else if (AmpQuery == "PASE")
            {
                SendString = "AMP,PASE";
                long[] ParamID = new long[1];
                ParamID[0] = (long)ParamDef.AMP_PASE;
                SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamID);
            }
            else
            {
                // An unknown keyword throws after IllegalInput, so no string is returned for it.
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInput);
                throw new System.Exception();
            }
            return SendString;
        }
    }
}
