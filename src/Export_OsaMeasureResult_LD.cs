/*
 * Caches laser results shown in the view and returns them to remote callers. SaveValid carries the
 * validity from before the display filter, from GetViewMsg to GetRemoteMsg.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 対LD
    /// </summary>
    public class LDResultMgr : OsaMeasureResultMgr
    {
        public LDResultMgr(){ }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            m_ResultLD = obj as ResultLD;
            if (m_ResultLD == null)
                return false;

            // The helper returns true only when the display setting is 0, the trace type is not 3
            // and bValid is true. A false answer forces bValid to false for the view.
            if (!SetErrorApplicationResultValue(AppTypeList.LD, m_ResultLD.bValid))
                m_ResultLD.bValid = false;

            //View
            viewMsg.Obj = m_ResultLD;

            return true;
        }

        /// <summary>
        /// 自動測定のSingle特別処理
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultLD == null)
                return false;

            m_ResultLD.bValid = SaveValid;
            obj = m_ResultLD;

            return true;
        }

        // ローカルな変数領域
        private static LDResultMgr m_Instance = null;
        private ResultLD m_ResultLD = null;

        public static LDResultMgr GetInstance()
        {
            if (m_Instance == null)
                m_Instance = new LDResultMgr();

            return m_Instance;
        }
    }
}
