/*
 * Sends the reference level command and query to one of three parameters, chosen by the current
 * level scale kind. LOG, LIN and COMP map to REF_LEVEL_LOG, REF_LEVEL_LIN and REF_LEVEL_DFB.
 * PreProcess rewrites msg.ID, and GetQueryString reads that parameter's double and prints it with
 * one decimal through ConvertDB. Any other scale kind reports E17008; PreProcess then returns NG
 * and the query throws.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>XP[sÌÎi.</summary>
    internal class ParseParamRefLevel : ParseBaseParam
    {   
        /// <summary>constructor.</summary>
        public ParseParamRefLevel(long id)
            : base(id)
        {
        }
        /// <summary>ÊMois.</summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            if (msg == null)
            {
                OutputError(ErrorCode.E17008);
                return ReturnStatus.NG;
            }

            // The scale is read when the command arrives, so the same command targets a different
            // parameter after the scale changes.
            LevelScaleKind eLevelScaleKind = DocParamLib.GetInstance().GetLevelScaleKind();
            if (eLevelScaleKind == LevelScaleKind.LOG)
            {
                msg.ID = (long)ParamDef.REF_LEVEL_LOG;
            }
            else if (eLevelScaleKind == LevelScaleKind.LIN)
            {
                msg.ID = (long)ParamDef.REF_LEVEL_LIN;
            }
            else if (eLevelScaleKind == LevelScaleKind.COMP)
            {
                msg.ID = (long)ParamDef.REF_LEVEL_DFB;
            }
            else
            {
                OutputError(ErrorCode.E17008);
                return ReturnStatus.NG;
            }
            // Only the ID changes. The argument list in Obj goes through as it was sent.
            return ReturnStatus.OK;
        }
        /// <summary>QOîñæ¾¨</summary>
        public override string GetQueryString(ref DocMsg msg)
        {
            string query = "***";

            DocParamLib instance = DocParamLib.GetInstance();
            LevelScaleKind eLevelScaleKind = instance.GetLevelScaleKind();
            ParamDef eParamdef;
            // The same mapping as PreProcess, so a query reads the parameter a set command at the
            // same scale would write.
            switch (eLevelScaleKind)
            {
                case LevelScaleKind.LOG:    // ´
                {
                    eParamdef = ParamDef.REF_LEVEL_LOG;
                    break;
                }
                case LevelScaleKind.LIN:    // ÁäU
                {
                    eParamdef = ParamDef.REF_LEVEL_LIN;
                    break;
                }
                case LevelScaleKind.COMP:   // i½¸ÌwÉår
                {
                    eParamdef = ParamDef.REF_LEVEL_DFB;
                    break;
                }
                default:
                {
                    OutputError(ErrorCode.E17008);
                    throw new Exception();
                }
            }
            // eParamdef is always assigned here, because the default case throws.
            double value = instance.GetParamDouble(eParamdef);
            // For example, 3.14 is printed as "3.1". ConvertDB is applied whatever the scale kind,
            // including linear.
            query = this.ConvertDB(value.ToString("0.0"));
            return query;
        }
    }
}
