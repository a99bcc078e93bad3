/*
 * Sets the analysis type from SCPI, in one of two forms. The first form is [auto mode, analysis
 * type], which checks that the pair is consistent through SCPISyncMgr.CheckAnaType and also sets
 * the auto mode. The second form is [analysis type]. When the type is 1 (threshold), the cut level
 * is forced to 30. The event passed to HardwareSetting is built up by OR-ing a flag for each group
 * that was changed.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandCalcAnsStateSCPI : OsaBaseCommand
    {
        public CommandCalcAnsStateSCPI( long paramID )
            : base( paramID )
        {
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;

            long analysisType = 0;

            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                // Only a count of exactly two uses the pair form. Any other count reads item 0
                // alone, and an empty list throws, which gives ACTION_ERROR.
                if( argList.Count == 2 )
                {
                    analysisType = ( long )argList[ 1 ];

                    //設定値チェック
                    CheckParam( ParamDef.HZPAR_AUTO_ARI_MODE, ( long )argList[ 0 ] );
                    CheckParam( ParamDef.ANALYS_MODE, analysisType );

                    //アプリが現在のものと異なればエラー
                    if( OSADoc.SCPISyncMgr.CheckAnaType( ( long )argList[ 1 ], ( long )argList[ 0 ] ) == false )
                    {
                        throw NewException();
                    }
                }
                else
                {
                    analysisType = ( long )argList[ 0 ];
                    CheckParam( ParamDef.ANALYS_MODE, analysisType );
                }

                // The fixed level is checked here, with the other values, so that every check
                // comes before any setter.
                if (analysisType == 1)
                {
                    // Threshold
                    CheckParam(ParamDef.ANALYS_THRESHOLD_CUTLEVEL, 30);
                }

                long oldstup = OSADoc.SetUpID;

                if( argList.Count == 2 )
                {
                    SetParamList( ParamDef.HZPAR_AUTO_ARI_MODE, ( long )argList[ 0 ] );
                    SetAnalysisType( ( AnalTypeList )( int )analysisType );
                    // The result is, for example, the two-item form with type 1 giving ANALYS_MODE
                    // | HZPAR_AUTO_ARI_MODE | ANALYS_THRESHOLD.
                    SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYS_MODE | OSA_DOC_SET_PARAMS_EVENT.HZPAR_AUTO_ARI_MODE;
                }
                else
                {
                    SetAnalysisType( ( AnalTypeList )( int )analysisType );
                    SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYS_MODE;
                }

                if (analysisType == 1)
                {
                    // Threshold
                    SetParamNum(ParamDef.ANALYS_THRESHOLD_CUTLEVEL, 30);
                    // The threshold flag is OR-ed onto whichever event the branch above chose. The
                    // mode flags are not replaced.
                    SetDocParamEvent = SetDocParamEvent | OSA_DOC_SET_PARAMS_EVENT.ANALYS_THRESHOLD;
                }
                
                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
