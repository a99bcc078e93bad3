/*
 * Passes WDM results to the view and remote interface, and caps two peak-number parameters at the
 * number of detected peaks. GetViewMsg stores the result and can only clear its bValid flag.
 * GetRemoteMsg overwrites that flag with the base class's SaveValid before returning the same
 * object. CheckResult applies the peak count as the maximum of both the post-peak and offset-peak
 * number parameters.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;
using DCntlLibraryCs;

namespace OsaDocument
{
    public class WDMResultMgr: OsaMeasureResultMgr
    {
        static private WDMResultMgr m_Instance = null;

        ResultWDM m_ResultWDM;

        public static WDMResultMgr GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new WDMResultMgr();
            }
            return m_Instance;
        }

        /// <summary>
        /// Creates an empty result so GetResultWDM returns an object before any GetViewMsg call.
        /// </summary>
        public WDMResultMgr()
        {
            m_ResultWDM = new ResultWDM();
        }

        public ResultWDM GetResultWDM()
        {
            return m_ResultWDM;
        }

        public override bool GetViewMsg(Object obj, ref ViewMsg viewMsg)
        {
            // A wrong-type argument replaces the stored result with null, after which GetResultWDM
            // returns null and GetRemoteMsg returns false.
            m_ResultWDM = obj as ResultWDM;
            if (m_ResultWDM == null)
            {
                return false;
            }

            // bValid is cleared when the base-class check fails, but it is never set to true here.
            if (!SetErrorApplicationResultValue(OsaClassLibrary.AppTypeList.WDMAppMenu_WDM, m_ResultWDM.bValid))
            {
                m_ResultWDM.bValid = false;
            }

            viewMsg.Obj = m_ResultWDM;

            return true;
        }

        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultWDM == null)
            {
                return false;
            }

            // This changes the stored object itself, so anything holding the same reference sees
            // the new flag.
            m_ResultWDM.bValid = SaveValid;
            obj = m_ResultWDM;

            return true;
        }

        override public AppMainPlatform.ReturnStatus CheckResult(Object data)
        {
            AppMainPlatform.ReturnStatus ret = AppMainPlatform.ReturnStatus.ERROR;
            // Null or any other type returns ERROR. For a valid result with PeakCount 8, both
            // parameters get Max 8. An invalid result leaves their limits unchanged but still
            // returns OPERATION_OK.
            if (data is ResultWDM)
            {
                if (((ResultWDM)data).bValid)
                {
                    long iIndex = ((ResultWDM)data).PeakCount;
                    DocParamNum numParam = (DocParamNum)ParamLib.GetParamArray()[(long)ParamDef.PARAM_VAL_WDM_POST_PEAK_NUMBER];
                    numParam.Max = iIndex;
                    numParam = (DocParamNum)ParamLib.GetParamArray()[(long)ParamDef.PARAM_VAL_WDM_OFFSET_PEAK_NUMBER];
                    numParam.Max = iIndex;
                }
                ret = AppMainPlatform.ReturnStatus.OPERATION_OK;
            }

            return ret;
        }
        
    }
}
