/*
 * Converts trace calculation on/off commands into set-value messages for the calculation-status
 * and analysis-status parameters. Both parsers share a base that stores the trace index given at
 * construction. Each builds a fresh argument list of trace index followed by a converted status,
 * then retargets the message ID. The conversion is chosen from ranges of the parser's own ID
 * (m_ID), and two specific IDs in each class leave out the trace index.
 */
using System.Collections;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Holds the trace index that derived parsers put first in their outgoing argument list.
    /// </summary>
    class ParseParamTraceChangeBaseSCPI : ParseBaseParam
    {
        //--------------------------------
        //メンバ変数定義
        //--------------------------------
        protected TraceIndex m_TraceIndex;

        //--------------------------------
        //コンストラクタ
        //--------------------------------
        public ParseParamTraceChangeBaseSCPI(long id, TraceIndex index) : base(id)
        {
            m_TraceIndex = index;
        }
    }

    //--------------------------------------------------------------
    // class : ParseParamCalcApStateSCPI
    //--------------------------------------------------------------
    //計算機能ＯＮ／ＯＦＦ
    class ParseParamCalcApStateSCPI : ParseParamTraceChangeBaseSCPI
    {
        //--------------------------------
        //コンストラクタ
        //--------------------------------
        public ParseParamCalcApStateSCPI(long id, TraceIndex trace) : base(id, trace)
        {
        }

        /////////////////////////////////////////////////
        // パラメータ設定
        //////////////////////////////////////////////////
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // The command's first argument is read as a long. A null list, a missing element or a
            // non-long value throws inside the try and is reported as a data type error.
            ArrayList param_arr = msg.Obj as ArrayList;

            ArrayList new_param_arr = new ArrayList();

            try
            {
                // Trace  Occurrence：Max/Min 終了（最終値）
                if (10133 != this.m_ID && 10161 != this.m_ID)
                {
                    // IDs 10133 and 10161 send only the status; every other ID prefixes the trace
                    // index, giving [trace, status].
                    new_param_arr.Add((long)this.m_TraceIndex);
                }

                // Trace     Off:0 → 3 / On → 0
                // Trace Occurrence Max/Min終了
                if (10133 <= this.m_ID && this.m_ID <= 10139)
                {
                    // For IDs 10133–10139 the argument is treated as a flag, 0 or nonzero, so no
                    // range check applies.
                    if ((long)param_arr[0] == 0)
                    {
                        new_param_arr.Add((long)TraceCalcStatus.CALC_OFF); //3
                    }
                    else
                    {
                        new_param_arr.Add((long)TraceCalcStatus.CALC_FIXED); //0
                    }
                }
                // 0～3 はそのまま設定
                else
                {
                    long status = (long)param_arr[0];
                    // Other IDs pass a status from 0 to CALC_OFF through unchanged. For example,
                    // ID 10161 with an in-range argument s yields just [s].
                    if (status >= 0 && status <= (long)TraceCalcStatus.CALC_OFF)
                    {
                        new_param_arr.Add((long)param_arr[0]);
                    }
                    else
                    {
                        OutputError(ErrorCode.m_OSA_RANGE_ERROR);
                        return ReturnStatus.ERROR;
                    }
                }
            }
            catch
            {
                OutputError(ErrorCode.m_OSA_DATA_TYPE_ERROR);
                return ReturnStatus.ERROR;
            }

            // The outgoing message always targets PARAM_CALC_STATUS as a set-value request,
            // whatever command ID this parser was built for.
            msg.ID = (long)DocParamID.PARAM_CALC_STATUS;
            msg.Obj = (object)new_param_arr;

            msg.SaDocMsgKind = DocMsgKind.m_SETVALUE;

            return ReturnStatus.OK;
        }
    };

    //--------------------------------------------------------------
    // class : ParseParamCalcAnaStateSCPI
    //--------------------------------------------------------------
    //計算法演算法
    class ParseParamCalcAnaStateSCPI : ParseParamTraceChangeBaseSCPI
    {
        //--------------------------------
        //コンストラクタ
        //--------------------------------
        public ParseParamCalcAnaStateSCPI(long id, TraceIndex trace) : base(id, trace)
        {
        }

        /////////////////////////////////////////////////
        // パラメータ設定
        //////////////////////////////////////////////////
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ArrayList param_arr = msg.Obj as ArrayList;

            ArrayList new_param_arr = new ArrayList();

            try
            {
                // Trace 演算法統計データ、ノッチデータのリセット(最終値)
                if (10147 != this.m_ID && 10175 != this.m_ID )
                {
                    // IDs 10147 and 10175 send only the mode; all other IDs prefix the trace
                    // index.
                    new_param_arr.Add((long)this.m_TraceIndex);
                }

                //Occurrence：Scalar/Vector 終了（最終値）
                // Off:0 → 1 / On → 0
                if (10147 <= this.m_ID && this.m_ID <= 10153)
                {
                    // IDs 10147–10153 map 0 to VECTOR, while all other IDs map 0 to COMPLIANCE.
                    // The same argument 0 therefore sends a different mode depending on the ID,
                    // and nonzero always gives SCALAR.
                    if ((long)param_arr[0] == 0)
                    {
                        new_param_arr.Add((long)ScalarVectorMode.VECTOR); //Vector on 1
                    }
                    else
                    {
                        new_param_arr.Add((long)ScalarVectorMode.SCALAR); //Scalar on 0
                    }
                }
                else
                {
                    if ((long)param_arr[0] == 0)
                    {
                        new_param_arr.Add((long)ScalarVectorMode.COMPLIANCE); //OFF 7
                    }
                    else
                    {
                        new_param_arr.Add((long)ScalarVectorMode.SCALAR); // ON 0
                    }
                }
            }
            catch
            {
                OutputError(ErrorCode.m_OSA_DATA_TYPE_ERROR);
                return ReturnStatus.ERROR;
            }

            // The result always targets PARAM_CALC_ANA_STATUS as a set-value request.
            msg.ID = (long)DocParamID.PARAM_CALC_ANA_STATUS;
            msg.Obj = (object)new_param_arr;

            msg.SaDocMsgKind = DocMsgKind.m_SETVALUE;

            return ReturnStatus.OK;
        }
    };
}
