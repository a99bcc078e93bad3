using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// SaveRecallParam管理クラスを定義します。
    /// </summary>
    public class SaveRecallParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="basedoc">基本ドキュメント</param>
        /// <param name="platform">プラットフォーム</param>
        /// <param name="loopMax">ループ最大数</param>
        public SaveRecallParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {

        }

        /// <summary>
        /// パラメータを生成する。
        /// </summary>
        /// <param name="paramArray">ベースドキュメントパラメータ配列。</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            // DocParamDef does all SaveRecall parameter creation; this override adds no checks and
            // passes paramArray on unchanged.
            DocParamDef.CreateSaveRecallParameter(paramArray);
        }

        /// <summary>
        /// SaveRecallParamパラメータの初期化を行います。
        /// </summary>
        /// <param name="paramArray">ベースドキュメントパラメータ配列</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Unlike CreateParams, this takes a ParamBase array rather than ParamBaseDoc;
            // DocParamDef.SetSaveRecallParameter does the whole setup.
            DocParamDef.SetSaveRecallParameter(paramArray);
        }

    }  
}
