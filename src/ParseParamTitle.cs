/*
 * Maps title commands onto the document's title parameter. A change command keeps its arguments
 * and only retargets the message ID; an erase command retargets the ID and replaces the arguments
 * with a single space.
 */
using System.Collections;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    //--------------------------------------------------------------
    // Class : ParseParamTitleChange
    //--------------------------------------------------------------
    class ParseParamTitleChange : ParseBaseParam
    {
        //メンバ変数定義
        //--------------------------------
        protected ParamBaseDoc[] m_ParamArray;

        //--------------------------------
        //コンストラクタ
        //--------------------------------
        public ParseParamTitleChange(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        /// <summary>
        /// パラメータ設定
        /// </summary>
        /// <param name="msg">DocMsg</param>
        /// <returns>ReturnStatus</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // A null message is reported as fatal and its ID is left unchanged.
            if (null == msg)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                return ReturnStatus.ERROR;
            }

            // ID補正
            msg.ID = (long)DocParamID.PARAM_DEV_TITLE_ASC;

            // msg.Obj is left as received, so the title value passes through unchanged to
            // PARAM_DEV_TITLE_ASC.
            return ReturnStatus.OK;
        }

        /// <summary>
        /// 問い合わせ文作成
        /// </summary>
        /// <param name="msg">DocMsg</param>
        /// <returns>問い合わせ文</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            // Queries through this parser return an empty string rather than the title.
            return "";
        }
    }

    //--------------------------------------------------------------
    // Class : ParseParamTitleErase
    //--------------------------------------------------------------
    class ParseParamTitleErase : ParseBaseParam
    {
        //メンバ変数定義
        //--------------------------------
        protected ParamBaseDoc[] m_ParamArray;

        //--------------------------------
        //コンストラクタ
        //--------------------------------
        public ParseParamTitleErase(long id)
            : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        /// <summary>
        /// パラメータ設定
        /// </summary>
        /// <param name="msg">DocMsg</param>
        /// <returns>ReturnStatus</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            if (null == msg)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                return ReturnStatus.ERROR;
            }

            // ID補正
            msg.ID = (long)DocParamID.PARAM_DEV_TITLE_ASC;

            // Erasing works by setting the title to a single space; any arguments the command
            // carried are discarded.
            ArrayList arr = new ArrayList();
            arr.Add(" ");

            msg.Obj = arr;

            return ReturnStatus.OK;
        }
    }
}
