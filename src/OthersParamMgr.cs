using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// Parameter manager of the parameters that belong to no other manager (title, save drive, header, ...)
    /// </summary>
    public class OthersParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="basedoc">Document</param>
        /// <param name="platform">Platform</param>
        /// <param name="loopMax">Loop max of the notifications</param>
        public OthersParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
        }

        /// <summary>
        /// Create the parameters
        /// </summary>
        /// <param name="paramArray">Parameter array</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            // Parameter definitions live in DocParamDef; this manager only forwards the array to
            // be filled.
            DocParamDef.CreateOthersParameter(paramArray);
        }

        /// <summary>
        /// Set the common parameters
        /// </summary>
        /// <param name="paramArray">Parameter array</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Common parameters are set through DocParamDef as well, so this manager keeps no
            // state of its own.
            DocParamDef.SetOthersParameter(paramArray);
        }
    }
}
