/*
 * Handles Fabry–Perot laser results the same way as the other application managers. GetViewMsg
 * caches the result and clears bValid when SetErrorApplicationResultValue rejects it. GetRemoteMsg
 * later writes SaveValid back before returning the cached object.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 対FP-LD
    /// </summary>
    public class FPLDResultMgr : OsaMeasureResultMgr
    {
        public FPLDResultMgr(){ }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            // An object of another type replaces the cached result with null, so GetRemoteMsg
            // returns false until a ResultFPLD arrives.
            m_ResultFPLD = obj as ResultFPLD;
            if (m_ResultFPLD == null)
                return false;

            if (!SetErrorApplicationResultValue(AppTypeList.FABRY_PERROT_LASER, m_ResultFPLD.bValid))
                m_ResultFPLD.bValid = false;

            //View
            viewMsg.Obj = m_ResultFPLD;

            return true;
        }

        /// <summary>
        /// 自動測定のSingle特別処理
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultFPLD == null)
                return false;

            m_ResultFPLD.bValid = SaveValid;
            obj = m_ResultFPLD;

            return true;
        }

        // ローカルな変数領域
        private static FPLDResultMgr m_Instance = null;
        private ResultFPLD m_ResultFPLD = null;

        public static FPLDResultMgr GetInstance() 
        { 
            if(m_Instance == null)
                m_Instance = new FPLDResultMgr();

            return m_Instance;
        }
    }
}
