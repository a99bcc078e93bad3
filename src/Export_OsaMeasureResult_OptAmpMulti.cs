/*
 * Manages multi-peak optical amplifier results. The constructor seeds the cache with an empty
 * ResultOptAmpMulti, so GetResultOptAmpMulti returns an object before the first view call,
 * although a GetViewMsg with another type resets it to null. CheckResult validates incoming data
 * and, for a valid result, narrows the upper limit of the peak-count parameter to the number of
 * peaks found.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 対光アンプ（応用:マルチ）
    /// </summary>
    public class OptAmpMultiResultMgr : OsaMeasureResultMgr
    {
        public OptAmpMultiResultMgr()
            : base()
        {
            m_Result = new ResultOptAmpMulti();
        }

        public ResultOptAmpMulti GetResultOptAmpMulti()
        {
            return m_Result;
        }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            m_Result = obj as ResultOptAmpMulti;
            if (m_Result == null)
                return false;

            if (!SetErrorApplicationResultValue(AppTypeList.OPT_MULTI, m_Result.bValid))
                m_Result.bValid = false;

            //View
            viewMsg.Obj = m_Result;

            return true;
        }

        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_Result == null)
                return false;

            m_Result.bValid = SaveValid;
            obj = m_Result;

            return true;
        }

        /// <summary>
        /// 計測結果チェック
        /// </summary>
        /// <param name="data">計測結果XML</param>
        public override ReturnStatus CheckResult(object data)
        {
            // Starts as FAILED, so any data that is not a ResultOptAmpMulti, null included, is
            // rejected. A matching object returns NOERR even when its bValid is false.
            ReturnStatus retStatus = ReturnStatus.FAILED;

            //計測結果XMLの妥当性チェック
            if (data is ResultOptAmpMulti)
            {
                if (((ResultOptAmpMulti)data).bValid)
                {
                    //パラメーターの最大/最小値を更新
                    long peakCount = ((ResultOptAmpMulti)data).PeakCount;

                    // 分割マスクで分割するピーク数
                    DocParamNum paramNum = (DocParamNum)(ParamLib.GetParamArray()[(long)ParamDef.OPTICAL_AMP_MULTI_PEAK_COUNT]);
                    // Example: a valid result with PeakCount 6 sets the Max of
                    // OPTICAL_AMP_MULTI_PEAK_COUNT to 6. An invalid result leaves the previous
                    // limit in place.
                    paramNum.Max = peakCount;//最大値セット
                }
                retStatus = ReturnStatus.NOERR;
            }

            return retStatus;
        }

        // ローカルな変数領域
        private static OptAmpMultiResultMgr m_Instance = null;
        private ResultOptAmpMulti m_Result = null;

        public static OptAmpMultiResultMgr GetInstance()
        {
            if (m_Instance == null)
                m_Instance = new OptAmpMultiResultMgr();

            return m_Instance;
        }
    }
}
