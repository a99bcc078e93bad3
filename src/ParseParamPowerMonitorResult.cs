/*
 * Answers the power monitor result query. It returns "***" when the power monitor is not running.
 * It returns "-999.99" when the monitor is running but no result is available or the result is
 * flagged invalid. Otherwise it converts the trace data from linear to log and prints it with up
 * to two decimals. GP-IB gets the bare number, while other modes pass it through ConvertDB.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using OsaBase;
using OsaClassLibrary;

using OsaClassLibrary.Util;
using OsaCalcModule;
using OsaCalcData;

namespace OsaDocument
{
	/// <summary>Trãæ¿æ-Template: ÄÊp­È·.</summary>
    internal class ParseParamPowerMonitorResult : ParseBaseParam
	{
		// member variable
		protected ParamBaseDoc[] m_ParamArray;
		/// <summary>constructor.</summary>
		public ParseParamPowerMonitorResult(long id)
			: base(id)
		{
			this.m_ParamArray = this.m_Osa.SaParamArray;
		}
		/// <summary>QOîñæßº<see cref=""/> 
		/// <see cref="ParseBaseParam.GetQueryString"/> </summary>
		/// <param name="msg">QOîñæ¾ÌwbÌìp</param>
		/// <returns>Qîñâ</returns>
		/// <remarks>wèûæ¾ÌêÍstring.Emptyðèeè·é</remarks>
		public override string GetQueryString(ref DocMsg msg)
		{
			if (this.getLanguageMode() == RemoteLanguage.Mode.GP_IB)
			{
				string queryResult = "***";
                object obj = null;
                ResultPowerMonitor res = null;
                DocParamLib instance = DocParamLib.GetInstance();
				if (instance.IsPowerMonitorExec())
				{
					queryResult = "-999.99";
                    // The result comes back through the ref object, which must hold a
                    // ResultPowerMonitor for the cast below.
                    if (PowerMonitorResultMgr.GetInstance().GetRemoteMsg(ref obj))
					{
                        res = (ResultPowerMonitor)obj;
						// Both validity flags must be true before the trace data is used.
						if (res.TraceDataValid && res.bValid)
						{
							double temp = instance.ConvertLinToLog((double)res.TraceData);
							// "0.##" drops trailing zeros, so -12.5 prints as "-12.5" and 3.0
							// prints as "3".
							queryResult = temp.ToString("0.##");
						}
					}
				}
				return queryResult;
			}
			else
			{
				string query = "***";
                object obj = null;
                ResultPowerMonitor res = null;
                DocParamLib instance = DocParamLib.GetInstance();
				if (instance.IsPowerMonitorExec())
				{
					query = "-999.99";
                    // This branch repeats the GP-IB logic and differs only by wrapping the number
                    // with ConvertDB.
                    if (PowerMonitorResultMgr.GetInstance().GetRemoteMsg(ref obj))
					{
                        res = (ResultPowerMonitor)obj;
						if (res.TraceDataValid && res.bValid)
						{
							double temp = instance.ConvertLinToLog((double)res.TraceData);
							query = this.ConvertDB(temp.ToString("0.##"));
						}
					}
				}
				return query;
			}
		}
	}
}
