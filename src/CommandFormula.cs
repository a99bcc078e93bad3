/*
 * Sets up a trace calculation that stores the result of two operand traces in a target trace. The
 * list holds [target, operand 1, operand 2]. SetCalculateTrace checks the operand numbers against
 * the target's two calculation parameters, and checks the trace states and that the three indexes
 * differ. Only then does it store the operands in the target's parameters. Any failure throws, and
 * DoCommand turns that into ACTION_ERROR before HardwareSetting is reached.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandFormula : OsaBaseCommand
    {
        enum CalcArgList
        {
            Target,
            Trace1,
            Trace2
        }

        public CommandFormula( long paramID )
            : base( paramID )
        {

        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                //--演算処理

                //--計算に必要なトレースデータの取得
                long oldstup = OSADoc.SetUpID;

                // This runs after SetUpID is saved but writes through DocParamLib.SetParamValue.
                // It does not use the command's setter methods.
                SetCalculateTrace( argList );

                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }

        /// <summary>
        /// トレース演算
        /// </summary>
        /// <param name="argList"></param>
        void SetCalculateTrace( ArrayList argList )
        {
            DocParamLib objDocParam = DocParamLib.GetInstance();
            long nCalcTrace = ( long )argList[ ( int )CalcArgList.Target ];		    //--演算結果格納先
            long nOprndTrace1 = ( long )argList[ ( int )CalcArgList.Trace1 ];		//--加算/減算トレース1
            long nOprndTrace2 = ( long )argList[ ( int )CalcArgList.Trace2 ];		//--加算/減算トレース2

            // These are the parameter entries belonging to the target trace. They are used to
            // range-check the operand numbers and then to store them.
            DocParamList _paramCaluclateTypeTrace1 = objDocParam.GetParamCaluclateTrace1( ( TraceIndex )nCalcTrace );
            DocParamList _paramCaluclateTypeTrace2 = objDocParam.GetParamCaluclateTrace2( ( TraceIndex )nCalcTrace );

            //--設定値チェック
            CheckParam( ( ParamDef )_paramCaluclateTypeTrace1.ID, ( long )argList[ 1 ] );
            CheckParam( ( ParamDef )_paramCaluclateTypeTrace2.ID, ( long )argList[ 2 ] );

            // A target that is not blank is rejected with ERR_UNINITIALIZED_CALC, before any
            // operand is looked at.
            if( objDocParam.GetValueTraceType( ( TraceIndex )nCalcTrace ) != ( long )TRCPAR_TPPROC.ATTRIB_BLANK )
            {
                OutputError( OSA_ErrorCode.ERR_UNINITIALIZED_CALC );
                throw new Exception();
            }

            // If either operand is blank, ERR_NONDATA_CALC is raised. An operand equal to the
            // target is also caught here, because the target has just been required to be blank.
            if( ( objDocParam.GetValueTraceType( ( TraceIndex )nOprndTrace1 ) == ( long )TRCPAR_TPPROC.ATTRIB_BLANK )
                || ( objDocParam.GetValueTraceType( ( TraceIndex )nOprndTrace2 ) == ( long )TRCPAR_TPPROC.ATTRIB_BLANK ) )
            {
                OutputError( OSA_ErrorCode.ERR_NONDATA_CALC );
                throw new Exception();
            }

            // 切替元と切替先の一致
            if( ( long )argList[ 1 ] == nCalcTrace || ( long )argList[ 2 ] == nCalcTrace ||
                ( long )argList[ 1 ] == ( long )argList[ 2 ] )
            {
                OutputError( OSA_ErrorCode.ERR_NONDATA_CALC );
                throw new Exception();
            }

            //演算用DOC保存(SetUpIDが変更される前に保存すること)
            objDocParam.SetParamValue( _paramCaluclateTypeTrace1, ( long )argList[ 1 ] );
            objDocParam.SetParamValue( _paramCaluclateTypeTrace2, ( long )argList[ 2 ] );
        }
    }
}
