/*
 * Turns an LED command into document message 103, carrying either no values or three scaled
 * wavelength values, and builds the matching LED query for the three LED_RANGE_PEAK_WL parameters.
 * PreProcess reports errors through the shared ParseParamApp and returns NG. GetQueryString throws
 * after reporting.
 */
using System;
using AppMainPlatform;
using System.Collections;
using OsaClassLibrary;
using DCntlLibraryCs;

namespace OsaDocument
{
    /// <summary>設定パラメータ生成(LED)</summary>
    public class ParseParamAppLED
    {
        /// <summary>設定パラメータ解析アプリの参照</summary>
        private ParseParamApp m_hParseParamApp;
        /// <summary>パラメータリストの配列</summary>
        private ParamBaseDoc[] m_ParamArray;

        /// <summary>コンストラクタ</summary>
        /// <param name="id"></param>
        /// <param name="app"></param>
        public ParseParamAppLED(long id, ParseParamApp app)
        {
            this.m_hParseParamApp = app;
            this.m_ParamArray = app.ParamArray;
        }
        public ReturnStatus PreProcess(ref DocMsg msg)
        {
            ArrayList OutArray, InArray = new ArrayList();

            //入力引数チェック。設定の入力が１あるいは、４ではなかったら、
            InArray = (ArrayList)msg.Obj;
            // One element yields an empty payload and four elements carry three values; any other
            // count, such as a list with only two values, is IllegalInputNum.
            if (InArray.Count != 1 && InArray.Count != 4)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            //パラメータチェック
            try
            {
                if (InArray.Count == 4)
                {
                    // Elements 1, 2 and 3 are scaled by entries 329, 330 and 328 in that order and
                    // cast to long, which truncates toward zero; if any of them fails, none is
                    // stored and OutOfRange is reported.
                    long ApproxWl0 = (long)(decimal.Parse((string)InArray[1]) * ((DocParamNum)this.m_ParamArray[329]).Resolution);
                    long ApproxWl1 = (long)(decimal.Parse((string)InArray[2]) * ((DocParamNum)this.m_ParamArray[330]).Resolution);
                    long ApproxWl2 = (long)(decimal.Parse((string)InArray[3]) * ((DocParamNum)this.m_ParamArray[328]).Resolution);

                    OutArray = new ArrayList();
                    OutArray.Add(ApproxWl0);
                    OutArray.Add(ApproxWl1);
                    OutArray.Add(ApproxWl2);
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
            msg.ID = 103;

            //メッセージ種類
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            return ReturnStatus.OK;

        }
        public string GetQueryString(ref DocMsg msg)
        {
            string SendString;
            long[] ParamIDList;

            ArrayList MsgArray = (ArrayList)msg.Obj;
            if (MsgArray.Count != 0 && MsgArray.Count != 1)
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                throw new System.Exception();
            }

            SendString = "LED";
            // The three IDs follow the same order as the three values PreProcess stores.
            ParamIDList = new long[3];
            ParamIDList[0] = (long)ParamDef.LED_RANGE_PEAK_WL0;
            ParamIDList[1] = (long)ParamDef.LED_RANGE_PEAK_WL1;
            ParamIDList[2] = (long)ParamDef.LED_RANGE_PEAK_WL2;
            SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);
            return SendString;
        }

    }
}
