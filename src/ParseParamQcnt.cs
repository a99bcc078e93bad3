using AppMainPlatform;  // SAP_PowerCal.Core

namespace OsaDocument
{
    /// <summary>PASS/FAIL.</summary>
    internal class ParseParamQcnt : ParseParamExec
    {
		// member variable
		protected ParamBaseDoc[] m_ParamArray;
        /// <summary>constructor.</summary>
		/// <param name="id">param ID</param>
		/// <param name="kind">Mé¶Ò</param>
		/// <param name="type">MéÚª</param>
        public ParseParamQcnt(long id, DocMsgKind kind, DocMsgType type)
            : base(id, kind, type)
        {
            this.m_ParamArray = this.m_Osa.SaParamArray;
        }

		/// <summary>QOîñæßº<see cref=""/> 
		/// <see cref="ParseBaseParam.GetQueryString"/> </summary>
        /// <param name="msg"></param>
        /// <returns>"PASS", "FAIL", "NO"</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
			// The manager's result string is passed through unchanged, with no option or null
			// checks here.
			return this.m_Osa.QcntParamMgr.GetQueryResultString();
        }
    }
}
