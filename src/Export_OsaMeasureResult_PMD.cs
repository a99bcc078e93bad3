/*
 * Handles polarisation mode dispersion results. When the result is shown, GetViewMsg resets the
 * APL log/lin marker parameter and, in analysis mode 0, places markers at the main and last peak
 * wavelengths. MovetoTraceMarker copies the result's marker wavelength onto marker 1 or 2, then
 * resends the cached result and asks the view to refresh its markers. ResultMessageSendToView
 * reuses the manager's shared ViewMsg for that send.
 */
using AppMainPlatform;
using OsaClassLibrary;


namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 対PMD
    /// </summary>
    public class PMDResultMgr : OsaMeasureResultMgr
    {
        /// <summary>
        /// PMD(ver1.1)用のトレース設定
        /// </summary>
        public void MovetoTraceMarker(long id)
        {
            long wave = ParamLib.GetParamValue(ParamDef.MARKER_WAVELENGTH_SPP_PMD_ANAL_RESULT);

            // Only TRACE_A_TYPE and TRACE_B_TYPE move a marker. Any other id changes nothing here,
            // but both view messages below are still sent.
            if (id == (long)ParamDef.TRACE_A_TYPE)
                ParamLib.SetParamValue(ParamDef.MARKER_WAVELENGTH_1, wave);
            else if (id == (long)ParamDef.TRACE_B_TYPE)
                ParamLib.SetParamValue(ParamDef.MARKER_WAVELENGTH_2, wave);

            // 計測したデータをビュー→UIへ
            ResultMessageSendToView();

            // XMLのマーカーの波長をUIへ送信
            ViewMsg viewMsg = new ViewMsg();
            viewMsg.SaViewMsgType = ViewMsgType.ID_MARKER_REFRESH_REQ;
            viewMsg.ID = 13;
            OSADoc.SaPlatform.SendToView(viewMsg);
        }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            m_ResultPMD = obj as ResultPMD;
            if (m_ResultPMD == null)
                return false;

            if(SetErrorApplicationResultValue(AppTypeList.POLA_SCRAM_MODE, m_ResultPMD.bValid))
            {
                // Runs only when the result is displayed. A hidden result leaves the marker
                // parameters as they were and clears bValid.
                ParamLib.SetParamValue(ParamDef.MARKER_LOG_LIN_APL, 0);

                if(ParamLib.GetParamValue(ParamDef.PMD_ANALYSIS_MODE)==0 /* SPP */)
                {
                    SetLambdaMarkerA();
                    SetLambdaMarkerB();
                }
            }
            else
                m_ResultPMD.bValid = false;

            //View
            viewMsg.Obj = m_ResultPMD;

            return true;
        }

        // モード切替直後に送信する。成功時はtrueを返し、失敗時falseを返す。
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultPMD == null)
                return false;

            m_ResultPMD.bValid = SaveValid;
            obj = m_ResultPMD;

            return true;
        }

        /// <summary>
        /// 計測結果情報をViewに送信
        /// </summary>
        public ReturnStatus ResultMessageSendToView()
        {
            ReturnStatus retStatus = ReturnStatus.NOERR;

            // Changes the base ViewMsg property instead of building a new message, so its type, ID
            // and Obj stay set after the call.
            ViewMsg.SaViewMsgType = ViewMsgType.ID_XML_DATA;			// XMLデータ送信
            ViewMsg.ID = 30;
            ViewMsg.Obj = m_ResultPMD;
            // ViewComponent側に送信
            if (!OSADoc.SaPlatform.SendToView(ViewMsg))
                retStatus = ReturnStatus.ERROR;

            return retStatus;
        }

        private void SetLambdaMarkerA()
        {
            // The result wavelength is multiplied by 10 before it is stored. For example, a
            // MainPeakWave of 1550 becomes 15500 in MARKER_WAVELENGTH_1.
            long nValue = m_ResultPMD.MainPeakWave * 10;
            ParamLib.SetParamValue(ParamDef.MARKER_WAVELENGTH_1, nValue);
        }

        private void SetLambdaMarkerB()
        {
            long nValue = m_ResultPMD.LastPeakWave * 10;
            ParamLib.SetParamValue(ParamDef.MARKER_WAVELENGTH_2, nValue);
        }

        // ローカルな変数領域
        private static PMDResultMgr m_Instance = null;
        private ResultPMD m_ResultPMD = null;

        public static PMDResultMgr GetInstance() 
        { 
            if(m_Instance == null)
                m_Instance = new PMDResultMgr();

            return m_Instance;
        }
    }
}
