/*
 * Answers the measurement mode query by reading a list value from the shared parameter array and
 * collapsing it to one of four reply codes.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    class ParseParamMeasMode : ParseBaseParam
    {
        /// <summary>
        /// Captured once from m_Osa.SaParamArray in the constructor; a null array makes each query
        /// log an error and throw.
        /// </summary>
        protected ParamBaseDoc[] m_ParamArray;

        public ParseParamMeasMode(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        ///<summary>クエリー文字列生成処理</summary>
        ///<param name="msg">メッセージ情報</param>
        ///<returns>クエリー文字列</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            string strret = "***";

            if (m_ParamArray == null)
            {
                this.OutputError(ErrorCode.EcNullReference);
                throw new Exception();
            }

            // Element 485 must be a DocParamList, or the cast throws.
            long value = ((DocParamList)m_ParamArray[485]).Value;

            // A value of 2 answers "1", 3 or 4 answers "2", 7 answers "3", and every other value
            // answers "0".
            if(value == 2)
            {
                strret = "1";
            }
            else if(value == 3 || value == 4)
            {
                strret = "2";
            }
            else if(value == 7)
            {
                strret = "3";
            }
            else
            {
                strret = "0";
            }

            return strret;
        }
    }
}
