/*
 * Keeps two separate search-result stores, one for peaks and one for dips, each with its own
 * validity flag. Every call reads the marker display mode parameter again. In Peak mode, saving,
 * stepping and reading positions all go to the peak store. In Dip mode they go to the dip store.
 * In any other mode, SetData stores nothing, MoveToPosition returns false and GetPosition returns
 * 0. Switching the mode therefore changes which stored result later calls see, without clearing
 * either store.
 */
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Peak表示・Dip表示サーチを開始した場合
    /// ピークポイント、ディップポイントを保持し、
    /// データを各トレースポイントに該当するかあらわす。
    /// ピーク・ディップポイントにあわせて各値を返却する。
    /// </summary>
    public class PeakDipDataCtrl
    {
        /// <summary>
        /// Both stores are created once and reused, so a new search result overwrites the earlier
        /// one of the same kind.
        /// </summary>
        private PeakDipDatas m_PeakData;
        private PeakDipDatas m_DipData;

        private DocParamLib m_ParamLib;

        /// <summary>
        /// These flags are set only when SetData stores a result in that mode, and are reset by
        /// ClearDatas.
        /// </summary>
        private bool m_PeakValid;
        private bool m_DipValid;

        public bool PeakValid { get { return m_PeakValid; } set { m_PeakValid = value; } }
        public bool DipValid { get { return m_DipValid; } set { m_DipValid = value; } }

        // コンストラクタ
        public PeakDipDataCtrl()
        {
            m_PeakData = new PeakDipDatas();
            m_DipData = new PeakDipDatas();

            // Validity starts false, so neither store counts as holding a search result until
            // SetData has filled it.
            ClearDatas();
            m_ParamLib = DocParamLib.GetInstance();
        }

        // ONS,OFFSサーチの結果を読み込む接続
        public void SetData(MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT ResultData)
        {
            // The mode is read at call time, so a result arriving in Peak mode goes only to the
            // peak store and leaves the dip store and its flag unchanged.
            switch (m_ParamLib.GetParamValue((long)ParamDef.Param_Marker_DisplayMode))
            {
                //サーチ検索した値を格納する
                case (long)DisplayMarker.Peak:
                    m_PeakData.SetData(ResultData);
                    PeakValid = true;
                    break;
                case (long)DisplayMarker.Dip:
                    m_DipData.SetData(ResultData);
                    DipValid = true;
                    break;
                default:
                    break;
            }
        }

        // データクリア
        public void ClearDatas()
        {
            // Only the flags are reset here; the stored points stay in the stores until the next
            // SetData overwrites them.
            m_PeakValid = false;
            m_DipValid = false;
        }

        // サーチ検索した位置にマーカーポイントを移動する接続
        public bool MoveToPosition(OSADocCtrlMsg_ID MPoint)
        {
            // Stays false when the display mode is neither Peak nor Dip, so the caller sees that
            // no move happened.
            bool ret = false;

            switch (m_ParamLib.GetParamValue((long)ParamDef.Param_Marker_DisplayMode))
            {
                case (long)DisplayMarker.Peak:
                    ret = m_PeakData.MoveToPosition(MPoint);
                    break;
                case (long)DisplayMarker.Dip:
                    ret = m_DipData.MoveToPosition(MPoint);
                    break;
                default:
                    break;
            }
            return ret;
        }

        public long GetPosition()
        {
            // Returns 0 when the mode is neither Peak nor Dip.
            long pos = 0;
            switch (m_ParamLib.GetParamValue((long)ParamDef.Param_Marker_DisplayMode))
            {
                case (long)DisplayMarker.Peak:
                    pos = m_PeakData.GetPosition();
                    break;
                case (long)DisplayMarker.Dip:
                    pos = m_DipData.GetPosition();
                    break;
                default:
                    break;
            }
            return pos;
        }

    }
}
