/*
 * Validates a remote memory-number command and answers its query. PreProcess requires option C0060
 * to be enabled and a message carrying an ArrayList with exactly one long from 0 to 9. It then
 * retargets the message to ID 580 and keeps the same list. GetQueryString reads entry 270 of the
 * parameter array cached by the constructor and turns its value into one of the letters A to J.
 * Both methods report an error code first; PreProcess then returns NG, and GetQueryString throws.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using System;
using System.Collections;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>Trãæ¿æ-Template: ÄÊp­È·.</summary>
    internal class ParseParamMemorySelect : ParseBaseParam
    {
        // member variable
        protected ParamBaseDoc[] m_ParamArray;
        /// <summary>constructor.</summary>
        public ParseParamMemorySelect(long id)
            : base(id)
        {
            // Arrays are reference types, so this keeps a reference to the array itself.
            // GetQueryString later indexes this cached reference, even though its null check reads
            // SaParamArray again.
            this.m_ParamArray = this.m_Osa.SaParamArray;
        }
        /// <summary>ÊMois.</summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // The option is checked before the message, so a disabled option is reported as E17003
            // even when msg is null.
            bool optStat = OSACommonDef.GetOptionStatus(this.m_Platform, OSAOption.C0060);
            ReturnStatus result = ReturnStatus.NG;
            if (optStat == false)
            {
                OutputError(ErrorCode.E17003);
                return result;
            }
            if (msg == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }
            ArrayList aryList;
            if ((aryList = (msg.Obj as ArrayList)) == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }
            if (aryList.Count != 1)
            {
                OutputError(ErrorCode.E17002);
                return result;
            }
            // The element must be a boxed long for this unboxing cast to succeed.
            long num = (long)aryList[0];
            // The range is 0 to 9 inclusive, which matches the ten letters used by the query. For
            // example, 9 passes and 10 fails with E17001.
            if (num < 0L || 9.0 < num)
            {
                OutputError(ErrorCode.E17001);
                return result;
            }
            // Only the ID is replaced. The same list is put back, so the selected number travels
            // on with the message.
            msg.ID = 580L;
            msg.Obj = aryList;
            result = ReturnStatus.OK;
            return result;
        }

        /// <summary>QOîñæßº<see cref=""/> /
        ///  <see cref="ParseBaseParam.GetQueryString"/> </summary>
        public override string GetQueryString(ref DocMsg msg)
        {
            string value;
            // The stored value indexes this table, so 0 yields "A" and 9 yields "J".
            string[] strAryMemoryNo = new string[]{"A", "B", "C", "D", "E", "F", "G", "H", "I", "J"};
            value = "A";
            /* Verify parameter */
            if (this.m_Osa == null)
            {
                OutputError(ErrorCode.E17008);
                throw new Exception();
            }
            if (OSACommonDef.GetOptionStatus(this.m_Platform, OSAOption.C0060) == false)
            {
                OutputError(ErrorCode.E17003);
                throw new Exception();
            }
            if (this.m_Osa.SaParamArray == null)
            {
                OutputError(ErrorCode.E17008);
                throw new Exception();
            }
            /* Recall parameter */ 
            value = strAryMemoryNo[((DocParamList)this.m_ParamArray[270L]).Value];
            return value;
        }
    }
}
