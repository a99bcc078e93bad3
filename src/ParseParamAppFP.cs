/*
 * Turns an FP command into document message 102, carrying either no value or one frequency-points
 * value, and builds the matching FP query. PreProcess scales the optional value by the Resolution
 * of parameter entry 326. GetQueryString appends the ParseParamApp text for FP_FREQ_POINTS to the
 * "FP" prefix.
 */
using System;
using System.Linq;
using AppMainPlatform;
using System.Collections;
using OsaClassLibrary;
using DCntlLibraryCs;

namespace OsaDocument
{
    /// <summary>設定パラメータ生成クラス(FREQ POINTS)</summary>
    public class ParseParamAppFP
    {
        /// <summary>設定パラメータ解析アプリの参照</summary>
        private ParseParamApp m_hParseParamApp;
        /// <summary>パラメータリストの配列</summary>
        private ParamBaseDoc[] m_ParamArray;
        /// <summary>コンストラクタ</summary>
        /// <param name="id"></param>
        /// <param name="app"></param>
        public ParseParamAppFP(long id, ParseParamApp app)
        {
            this.m_hParseParamApp = app;
            this.m_ParamArray = app.ParamArray;
        }
        public ReturnStatus PreProcess(ref DocMsg msg)
        {
            ArrayList OutArray, InArray = new ArrayList();

            //入力引数チェック。設定の入力が１あるいは、２ではなかったら、
            InArray = (ArrayList)msg.Obj;
            // One element (bare FP) yields an empty payload, two elements carry one value, and any
            // other count is IllegalInputNum.
            if (InArray.Count < 1 || 2 < InArray.Count)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            //パラメータチェック
            try
            {
                if (InArray.Count == 2)
                {
                    // With a Resolution of 10, "12.34" becomes 123.4 and is truncated to 123; a
                    // non-numeric value or an overflow is reported as OutOfRange.
                    long FreqPoints = (long)(decimal.Parse((string)InArray[1]) * ((DocParamNum)this.m_ParamArray[326]).Resolution);
                    OutArray = new ArrayList();
                    OutArray.Add(FreqPoints);
                }
                else
                {
                    OutArray = new ArrayList();
                }
            }
            catch
            {
                this.m_hParseParamApp.OutputError(ErrorCode.OutOfRange);
                return ReturnStatus.NG;
            }

            //保存
            msg.Obj = OutArray;

            //ドキュメントメッセージID
            msg.ID = 102;

            //メッセージ種類
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            return ReturnStatus.OK;

        }
        public string GetQueryString(ref DocMsg msg)
        {
            string SendString;
            long[] ParamIDList;

            ArrayList MsgArray = (ArrayList)msg.Obj;
            // The query reads no arguments and accepts only zero or one element; more throw after
            // IllegalInputNum.
            if (MsgArray.Count != 0 && MsgArray.Count != 1)
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                throw new System.Exception();
            }

            SendString = "FP";
            ParamIDList = new long[1];
            ParamIDList[0] = (long)ParamDef.FP_FREQ_POINTS;
            SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);

            return SendString;
        }
    }
}
