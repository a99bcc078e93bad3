/*
 * Validates a spectral power result for display without placing any markers. GetViewMsg stores the
 * result and forces the marker type to absolute. It marks the result invalid when the trace
 * display or trace type settings match specific values, or when the saved result is not valid.
 * GetRemoteMsg returns the stored object.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class SpectPowerResultMgr : OsaMeasureResultMgr
    {
        static private SpectPowerResultMgr m_Instance = null;

        ResultSpectPower m_ResultSpectPower;

        public static SpectPowerResultMgr GetInstance()
		{
			if (m_Instance == null)
			{
                m_Instance = new SpectPowerResultMgr();
			}
			return m_Instance;
		}

        public SpectPowerResultMgr()
        {
            
        }

        public override bool GetViewMsg(Object obj, ref ViewMsg viewMsg)
        {
            m_ResultSpectPower = obj as ResultSpectPower;
            if (m_ResultSpectPower == null)
            {
                return false;
            }

            // Set on every call that gets past the type check, before the validity checks, so it
            // applies even when the result ends up invalid.
            SetMarkerType((long)MarkerType.Abs);
            long traceDisp = ParamLib.GetValueTraceDisplay(TraceIndex.None);
            long traceType = ParamLib.GetValueTraceType(TraceIndex.None);
            bool bTraceDisp = (traceDisp == 1);
            bool bTraceData = (traceType == 3);
            bool bValid = m_ResultSpectPower.SaveValid;
            // Any one of the three conditions clears bValid; all must be false for the result to
            // count as valid.
            if (bTraceDisp || bTraceData || bValid == false)
            {
                m_ResultSpectPower.bValid = false;
            }
            else
            {
                m_ResultSpectPower.bValid = true;
            }
            
            viewMsg.Obj = m_ResultSpectPower;

            return true;
        }

        /// <summary>
        /// Returns false until a ResultSpectPower has been stored.
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultSpectPower == null)
            {
                return false;
            }
            obj = m_ResultSpectPower;

            return true;
        }
    }
}
