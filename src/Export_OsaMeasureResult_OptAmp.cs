/*
 * Gates optical amplifier results like the other application managers and returns the cached
 * result to remote callers with bValid restored from SaveValid. CrearResult is replaced here: it
 * does not clear SaveValid through the remote path and only resets the cached result's
 * InvalidMaskedSpan flag.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 対光アンプ（標準）
    /// </summary>
    public class OptAmpResultMgr : OsaMeasureResultMgr
    {
        public OptAmpResultMgr() : base() { }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            m_ResultOptAmp = obj as ResultOptAmp;
            if (m_ResultOptAmp == null)
                return false;

            if (!SetErrorApplicationResultValue(AppTypeList.OPT_AMP, m_ResultOptAmp.bValid))
                m_ResultOptAmp.bValid = false;

            //View
            viewMsg.Obj = m_ResultOptAmp;

            return true;
        }

        /// <summary>
        /// 自動測定のSingle特別処理
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultOptAmp == null)
                return false;

            m_ResultOptAmp.bValid = SaveValid;
            obj = m_ResultOptAmp;

            return true;
        }

        /// <summary>
        /// result object内の特殊処理
        /// </summary>
        public override void CrearResult()
        {
            // Before any GetViewMsg call, or after one with a non-matching object, there is
            // nothing to reset and the call simply returns.
            if (m_ResultOptAmp == null)
                return;

            m_ResultOptAmp.InvalidMaskedSpan = false;//デフォルトは有効
        }


        // ローカルな変数領域
        private static OptAmpResultMgr m_Instance = null;
        private ResultOptAmp m_ResultOptAmp = null;

        public static OptAmpResultMgr GetInstance() 
        {
            if (m_Instance == null)
                m_Instance = new OptAmpResultMgr();

            return m_Instance;
        }
    }
}
