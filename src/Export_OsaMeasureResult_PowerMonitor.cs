/*
 * Keeps the latest power monitor result for the view and for remote reads. Unlike the other
 * managers it applies no display gating: GetViewMsg copies bValid into SaveValid unchanged,
 * GetRemoteMsg writes it back, and GetViewClearMsg marks the cached result invalid for the view.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 PowerMonitor
    /// </summary>
    public class PowerMonitorResultMgr : OsaMeasureResultMgr
    {
        public PowerMonitorResultMgr() { }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            // A non-matching object sets the cache to null, after which both GetRemoteMsg and
            // GetViewClearMsg return false.
            m_ResultPowerMonitor = obj as ResultPowerMonitor;
            if (m_ResultPowerMonitor == null)
                return false;

            this.SaveValid = m_ResultPowerMonitor.bValid;

            //View
            viewMsg.Obj = m_ResultPowerMonitor;

            return true;
        }

        // モード切替直後に送信する。成功時はtrueを返し、失敗時falseを返す。
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultPowerMonitor == null)
                return false;

            m_ResultPowerMonitor.bValid = SaveValid;
            obj = m_ResultPowerMonitor;

            return true;
        }

        /// <summary>
        /// 電源モニタのクリアボタン処理
        /// </summary>
        public bool GetViewClearMsg(ref ViewMsg viewMsg)
        {
            if (m_ResultPowerMonitor == null)
                return false;

            // Only the result's flag is cleared. SaveValid keeps its earlier value, so a later
            // GetRemoteMsg sets bValid back to that value.
            m_ResultPowerMonitor.bValid = false;

            //View
            viewMsg.Obj = m_ResultPowerMonitor;

            return true;
        } 

        // ローカルな変数領域
        private static PowerMonitorResultMgr m_Instance = null;
        private ResultPowerMonitor m_ResultPowerMonitor = null;

        public static PowerMonitorResultMgr GetInstance()
        {
            if (m_Instance == null)
                m_Instance = new PowerMonitorResultMgr();

            return m_Instance;
        }
    }
}
