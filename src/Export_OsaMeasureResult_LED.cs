/*
 * Applies the shared validity gating to LED results and keeps the last one for remote reads,
 * through a single instance created on first use.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 対LED
    /// </summary>
    public class LEDResultMgr : OsaMeasureResultMgr
    {
        public LEDResultMgr(){ }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            m_ResultLED = obj as ResultLED;
            if (m_ResultLED == null)
                return false;

            if (!SetErrorApplicationResultValue(AppTypeList.LED, m_ResultLED.bValid))
                m_ResultLED.bValid = false;

            //View
            viewMsg.Obj = m_ResultLED;

            return true;
        }

        /// <summary>
        /// 自動測定のSingle特別処理
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultLED == null)
                return false;

            // GetViewMsg must have run first. The view message was given this same object
            // reference, so restoring bValid here changes that object as well.
            m_ResultLED.bValid = SaveValid;
            obj = m_ResultLED;

            return true;
        }

        // ローカルな変数領域
        private static LEDResultMgr m_Instance = null;
        private ResultLED m_ResultLED = null;

        public static LEDResultMgr GetInstance()
        {
            if (m_Instance == null)
                m_Instance = new LEDResultMgr();

            return m_Instance;
        }
    }
}
