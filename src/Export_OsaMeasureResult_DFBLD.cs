/*
 * Caches the DFB laser result given to GetViewMsg and hides it from the view when the display
 * settings or its own flag rule it out. GetRemoteMsg returns the same object with its validity
 * restored from SaveValid. A single instance is created on the first GetInstance call and reused.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 対DFBLD
    /// </summary>
    public class DFBLDResultMgr : OsaMeasureResultMgr
    {
        public DFBLDResultMgr()
            : base()
        {
        }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            m_ResultDFBLD = obj as ResultDFBLD;
            if (m_ResultDFBLD == null)
                return false;

            if (!SetErrorApplicationResultValue(AppTypeList.DFB_LASER, m_ResultDFBLD.bValid))
                m_ResultDFBLD.bValid = false;

            //View
            viewMsg.Obj = m_ResultDFBLD;

            return true;
        }

        /// <summary>
        /// 自動測定のSingle特別処理
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultDFBLD == null)
                return false;

            // Example: a valid result shown under display setting 1 reaches the view with bValid
            // false while SaveValid stays true, so this line sets bValid back to true.
            m_ResultDFBLD.bValid = SaveValid;
            obj = m_ResultDFBLD;

            return true;
        }

        // ローカルな変数領域
        private static DFBLDResultMgr m_Instance = null;
        private ResultDFBLD m_ResultDFBLD = null;

        public static DFBLDResultMgr GetInstance()
        {
            if (m_Instance == null)
                m_Instance = new DFBLDResultMgr();

            return m_Instance;
        }

    }
}
