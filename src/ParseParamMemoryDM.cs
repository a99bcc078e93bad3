/*
 * Answers an ASCII trace query. Each trace value is formatted by the base class according to
 * scale, mode and language, and the values are joined with the remote terminator. The reply is
 * "***" when no trace data is available.
 */
using System.Text;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary> MemoryからのASCⅡ文字コード簡易文字列出力
    /// </summary>
    class ParseParamMemoryDM : ParseParamMemory
    {
        /// <summary> コンストラクタ
        /// </summary>
        /// <param name="id">    パラメータID</param>
        /// <param name="trace">指定トレース</param>
        public ParseParamMemoryDM(long id, TraceIndex trace) : base(id, trace)
        {
        }

        /// <summary> クエリー文字列生成処理
        /// </summary>
        /// <param name="msg">メッセージ情報</param>
        /// <returns> クエリー文字列</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
			// MEASを更新しない既知ゾーンのデータをMEMORYから取得できるようにする
			m_ParamLib.CheckCommitCharge(true);

			string strret = "***";

            double[] tracedata = null;
            long points = 0;
			
            StringBuilder strb1 = new StringBuilder();
            string Term = this.m_Platform.RemoteTermString;

            // A terminator of "\0" is replaced by "\n" for this reply.
            if (Term == "\0")
			{
                Term = "\n";//リード時デリミタは\nに固定
			}

            if (this.GetTraceDatas(ref tracedata, ref points))
            {
                for(long i=0; i < points; i++)
                {
                    strb1.Append(this.GetTraceDataString(tracedata[i]));
                    // The terminator only separates values, so none follows the last one.
                    if(i != points -1)
                    {
                        strb1.Append(Term);
                    }
                }
                strret = strb1.ToString();
            }
            return strret;
        }
    }
}
