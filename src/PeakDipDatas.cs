/*
 * Holds one peak or dip search result as two parallel index lists of up to 300 entries, a
 * level-ordered list and a wavelength-ordered list, each with its own cursor. SetData must run
 * first: it copies the result and captures the document and parameter singletons that
 * MoveToPosition later uses. MoveToPosition steps one cursor and then moves the other cursor to
 * the entry holding the same point, so both orders always point at the same trace point.
 * GetPosition reports the point under the level cursor.
 */
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    // ピーク・ディップデータクラス
    public class PeakDipDatas
    {
        /// <summary>
        /// Fixed capacity of both point arrays; a larger search count is cut to this value.
        /// </summary>
        private const int m_PeakDipDataMax = 300;

        private int m_lCount;   // 要素数
        private int m_lLvlPos;  // レベルポジション
        /// <summary>
        /// Level order and wavelength order list the same trace point indices, so a value in one
        /// array is found again in the other.
        /// </summary>
        private int[] m_lLvlPoints;     // レベルポイント格納場所

        private int m_lWlPos;   // 波長ポジション
        private int[] m_lWlPoints;      // 波長ポイント格納場所

        private DocParamLib m_ParamSys;

        private OSADocument m_OSADoc;	//OSA document


        public PeakDipDatas()
        {
            lCount = 0;
            lLvlPos = 0;
            m_lLvlPoints = new int[m_PeakDipDataMax];
            lWlPos = 0;
            m_lWlPoints = new int[m_PeakDipDataMax];
            for (int i = 0; i < m_PeakDipDataMax; ++i)
            {
                m_lLvlPoints[i] = 0;
                m_lWlPoints[i] = 0;
            }
        }

        // プロパティ
        public int lCount { get { return m_lCount; } set { m_lCount = value; } }

        public int lLvlPos { get { return m_lLvlPos; } set { m_lLvlPos = value; } }

        public int lWlPos { get { return m_lWlPos; } set { m_lWlPos = value; } }
        // InterfaceCollection.cppのSetSearchDataからコールされるメソッド
        // サーチした値を受け取る
        public void SetData(MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT ResultData)
        {
            m_OSADoc = OSADocument.Instance();
            // The document is captured here, so MoveToPosition depends on SetData having run at
            // least once.
            m_ParamSys = DocParamLib.GetInstance(m_OSADoc.SaParamArray);

            //--------------------------------
            //maker位置を保持する
            //--------------------------------
            m_lCount = ResultData.nPeakCount;

            // For example, 350 peaks are stored as the first 300 entries only, so the indexing
            // below stays inside the arrays.
            if (m_lCount > m_PeakDipDataMax)
            {
                // サーチマックス値より多い時は、強制的にサーチマックス値を格納する
                m_lCount = m_PeakDipDataMax;
            }

            m_lLvlPos = 0;
            // The level cursor always restarts at the first entry, while the wavelength cursor
            // starts at the index supplied by the search.
            m_lWlPos = ResultData.nWaveStartIndex;

            for (long i = 0; i < m_lCount; i++)
            {
                // サーチ結果の保持
                m_lLvlPoints[i] = ResultData.nLevelIndex[i];
                m_lWlPoints[i] = ResultData.nWaveIndex[i];

            }
        }
        // InterfaceCollection.cppのMoveToPositionからコールされるメソッド
        public bool MoveToPosition(OSADocCtrlMsg_ID MPoint)
        {
            switch (MPoint)
            {
                case OSADocCtrlMsg_ID.OSADOC_CTRL_MSG_MOV_SAERCH_NEXT_PEAK:
                    // The cursor stays in 0..count-1; at either end nothing moves, the second step
                    // and the status update are skipped, and false is returned. With a count of 0,
                    // every step returns false.
                    if (m_lLvlPos < (m_lCount - 1))
                    {
                        ++m_lLvlPos;
                    }
                    else
                    {
                        return false;
                    }
                    break;
                case OSADocCtrlMsg_ID.OSADOC_CTRL_MSG_MOV_SAERCH_BEFORE_PEAK:
                    if (m_lLvlPos > 0)
                    {
                        --m_lLvlPos;
                    }
                    else
                    {
                        return false;
                    }
                    break;
                case OSADocCtrlMsg_ID.OSADOC_CTRL_MSG_MOV_SAERCH_NEXT_WL:
                    if (m_lWlPos < (m_lCount - 1))
                    {
                        ++m_lWlPos;
                    }
                    else
                    {
                        return false;
                    }
                    break;
                case OSADocCtrlMsg_ID.OSADOC_CTRL_MSG_MOV_SAERCH_BEFORE_WL:
                    if (m_lWlPos > 0)
                    {
                        --m_lWlPos;
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    break;
            }

            // Syncs the other cursor to the same trace point. Because the loops do not stop at the
            // first hit, the last matching entry wins when a point appears more than once.
            switch (MPoint)
            {
                case OSADocCtrlMsg_ID.OSADOC_CTRL_MSG_MOV_SAERCH_NEXT_PEAK:
                case OSADocCtrlMsg_ID.OSADOC_CTRL_MSG_MOV_SAERCH_BEFORE_PEAK:
                    {
                        // Walks 1..count and compares against entry i-1, which covers the same
                        // entries 0..count-1 as the loop below.
                        for (int i = 1; i <= m_lCount; i++)
                        {
                            if (m_lLvlPoints[m_lLvlPos] == m_lWlPoints[i - 1])
                            {
                                m_lWlPos = i - 1;
                            }
                        }
                    }
                    break;
                case OSADocCtrlMsg_ID.OSADOC_CTRL_MSG_MOV_SAERCH_NEXT_WL:
                case OSADocCtrlMsg_ID.OSADOC_CTRL_MSG_MOV_SAERCH_BEFORE_WL:
                    {
                        for (int i = 0; i < m_lCount; i++)
                        {
                            if (m_lWlPoints[m_lWlPos] == m_lLvlPoints[i])
                            {
                                m_lLvlPos = i;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // リモートの場合、移動後ESRを更新する
            if (m_OSADoc.SaPlatform.RemoteLocalStatus == RemoteLocalType.RemoteEnable)
            {
                // Under remote control, the operation-complete status is marked after each
                // successful move.
                m_OSADoc.SetESR(CompleteStatList.ESR_OPC, ReturnStatus.RET_OK);
            }


            return true;
        }

        // Peakのポイントを戻す
        public long GetPosition()
        {
            // Returns the trace point index under the level cursor; both cursors refer to this
            // point after a move.
            return m_lLvlPoints[m_lLvlPos];
        }
    }
}
