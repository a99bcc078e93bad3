/*
 * Base class for the parsers that answer trace memory queries. The constructor binds one trace
 * index to the shared parameter library, that trace's data and a private work trace. Subclasses
 * call GetTraceDatas to obtain the values and point count, then format each value with
 * GetTraceDataString or GetBinaryTraceData. In log scale the values come from the stored trace; in
 * linear scale they are read back from the measurement control into the work trace. Formatting
 * depends on the scale, on whether the trace is absolute, and on the remote language.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary> Memoryパラメータ  (Document)
    /// </summary>
	class ParseParamMemory : ParseBaseParam
    {
        /// <summary> _ 指定トレース管理クラス
        /// </summary>
        protected TraceIndex m_TraceIndex = TraceIndex.TraceNone;
        /// <summary> _ パラメータライブラリ
        /// </summary>
        protected DocParamLib m_ParamLib;
        /// <summary> _ 指定トレースデータ
        /// </summary>
        protected TraceData m_Trace;
        /// <summary> _ 演算用トレースデータ
        /// </summary>
        protected TraceData m_WorkTrace;

        /// <summary> コンストラクタ
        /// </summary>
        /// <param name="id">     パラメータID</param>
        /// <param name="index"> 指定トレース</param>
        public ParseParamMemory(long id, TraceIndex index) : base(id)
        {
            this.m_TraceIndex = index;
            this.m_ParamLib = DocParamLib.GetInstance();
            this.m_Trace = TraceCollection.GetInstance().GetTraceData(index);
            // The work trace is reused on every linear read, so each query overwrites it.
            this.m_WorkTrace = new TraceData((int)m_TraceIndex);
        }

        /// <summary> Absolute機能が有効か否かを返す
        /// </summary>
        /// <returns> OFF/ON</returns>
        protected bool IsAbsolute()
        {
            // The two tables are parallel: position i in the trace table selects the mode
            // parameter at position i.
            TraceIndex[] nTraceTable = {TraceIndex.TraceIndexA,
								   TraceIndex.TraceIndexB,
								   TraceIndex.TraceIndexC,
								   TraceIndex.TraceIndexD,
								   TraceIndex.TraceIndexE,
								   TraceIndex.TraceIndexF,
								   TraceIndex.TraceIndexG,
								   TraceIndex.TraceIndexH,
								   TraceIndex.TraceIndexI,
								   TraceIndex.TraceIndexJ};
            ParamDef[] nTraceParamIDTable = {ParamDef.DISP_WIND_TRAC_MODE,
									       ParamDef.DISP_WIND_TRA2_MODE,
									       ParamDef.DISP_WIND_TRA3_MODE,
									       ParamDef.DISP_WIND_TRA4_MODE,
									       ParamDef.DISP_WIND_TRA5_MODE,
									       ParamDef.DISP_WIND_TRA6_MODE,
									       ParamDef.DISP_WIND_TRA7_MODE,
									       ParamDef.DISP_WIND_TRA8_MODE,
									       ParamDef.DISP_WIND_TRA9_MODE,
									       ParamDef.DISP_WIND_TRAa_MODE};
            for (int i = 0; i < 10; i++)
            {
                if (this.m_TraceIndex == nTraceTable[i])
                {
                    // Only a mode value of 2 returns false. Any other value, and any trace index
                    // outside A to J, counts as absolute.
                    if (this.m_ParamLib.GetParamValue(nTraceParamIDTable[i]) != 2)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary> トレースデータ取得処理
        /// </summary>
        /// <param name="tracedata">トレースデータ</param>
        /// <param name="points">   トレースデータ数</param>
        /// <returns> 取得に成功したらTrue</returns>
        protected bool GetTraceDatas(ref double[] tracedata, ref long points)
        {
            if (this.m_ParamLib.IsLogScale()) //対数スケールなら
            {
                // In log scale the point count comes from the global sampling setting, not from
                // the length of the returned array.
                tracedata = this.m_Trace.GetLogDatas();
                points = this.m_ParamLib.GetSamplingPointsValue(TraceIndex.TraceIndexAll);
            }
            else
            {
                // The array is sized from the sampling setting, but GetLinDatasfromMeas may
                // replace its contents and sets points from the work trace.
                tracedata = new double[this.m_ParamLib.GetSamplingPointsValue(TraceIndex.TraceIndexAll)];
                this.GetLinDatasfromMeas(ref tracedata, ref points);
            }

            // A false result lets callers keep their default reply.
            if ((tracedata == null) || (points <= 0))
            {
                return false;
            }

            return true;
        }

        /// <summary> リニアでMEASから直取得データ
        /// </summary>
        /// <param name="tracedata">トレースデータ</param>
        /// <param name="points">   ポイント数</param>
        private void GetLinDatasfromMeas(ref double[] tracedata, ref long points)
        {
            // Save-data slots are addressed as the trace index plus 10, and points is StopPoint +
            // 1, so a stop point of 1000 gives 1001 points.
            this.m_Osa.MeasureCtrl.ReadSaveDatas((int)this.m_TraceIndex + 10, false, ref this.m_WorkTrace);
            points = this.m_WorkTrace.StopPoint + 1;
            this.m_WorkTrace.GetSaveDatas(ref tracedata);
        }

        /// <summary> トレースデータ文字列取得
        /// </summary>
        /// <param name="level">取得レベル</param>
        /// <returns> トレースデータ文字列</returns>
        protected string GetTraceDataString(double level)
        {
            if (this.m_ParamLib.IsLogScale())
            {
                return GetLogTraceDataString(level);
            }

            return GetLinearTraceDataString(level);
        }

        /// <summary> LOG取得
        /// </summary>
        /// <param name="level">取得レベル</param>
        /// <returns> LOGデータ文字列</returns>
        protected string GetLogTraceDataString(double level)
        {
            decimal minimum, maximum;

            // The valid range is -120 to 30 when absolute and -100 to 100 otherwise. Values
            // outside it, or below -999, are reported as "-999.99".
            if (this.IsAbsolute())
            {
                minimum = -120;
                maximum = 30;
            }
            else
            {
                minimum = -100;
                maximum = 100;
            }

            if (level < -999)
            {
                return "-999.99";
            }
            else if (((decimal)level < minimum) || ((decimal)level > maximum))
            {
                return "-999.99";
            }

            // Non-OSA languages use scientific notation with eight decimals. OSA mode uses at most
            // two decimals, so -45.678 gives "-45.68".
            if (this.getLanguageMode() != RemoteLanguage.Mode.LangOSA)
            {
                return level.ToString("+0.00000000E+000;-0.00000000E+000");
            }
            return level.ToString("+##0.0#;-##0.0#");
        }

        /// <summary> リニア取得
        /// </summary>
        /// <param name="level">取得レベル</param>
        /// <returns> リニアデータ文字列</returns>
        protected string GetLinearTraceDataString(double level)
        {
            // Values below -999 are reported as "-1", the same marker used for an exponent out of
            // range.
            if (level < -999)
            {
                return "-1";
            }

            decimal minimum, maximum, man, exp;

            if (this.IsAbsolute())
            {
                minimum = -15;
                maximum = 3;
                man = (decimal)level;
                exp = 0;
            }
            else
            {
                minimum = -3;
                maximum = 3;
                // In relative mode the level is scaled by 100 before normalisation.
                man = ((decimal)level * 100);
                exp = 0;
            }

            // Zero is handled separately because the logarithm in ConvertExponent has no value for
            // it.
            if (man != 0)
            {
                this.ConvertExponent(ref man, ref exp);

                // The exponent must lie between -15 and 3 when absolute and between -3 and 3
                // otherwise; outside those limits the reply is "-1".
                if ((exp < minimum) || (exp > maximum))
                {
                    return "-1";
                }
            }
            else
            {
                exp = 0;
                man = 0;
            }

            RemoteLanguage.Mode nLang = this.getLanguageMode();

            // For non-OSA languages the mantissa and exponent are recombined, and in absolute mode
            // the result is also divided by 1000. For example, an absolute level of 2.5 gives
            // mantissa 0.25 and exponent 1, and 2.5 / 1000 prints as "+2.50000000E-003".
            if ((nLang != RemoteLanguage.Mode.LangOSA) && this.IsAbsolute())
            {
                man = (man * (decimal)Math.Pow(10, (double)exp)) / 1000;
                return man.ToString("+0.00000000E+000;-0.00000000E+000");
            }
            if ((nLang != RemoteLanguage.Mode.LangOSA) && !this.IsAbsolute())
            {
                man = (man * (decimal)Math.Pow(10, (double)exp));
                return man.ToString("+0.00000000E+000;-0.00000000E+000");
            }
            // OSA mode prints the mantissa and exponent separately; 0.25 and 1 give "0.25E+1".
            return man.ToString("0.0###") + "E" + exp.ToString("+#0;-#0");
        }

        /// <summary> 指数部の繰り上がりの処理
        /// </summary>
        /// <param name="man"> 仮数部</param>
        /// <param name="exp"> 指数部</param>
        protected void ConvertExponent(ref decimal man, ref decimal exp)
        {
            // The exponent is the ceiling of log10 of the magnitude, so the mantissa's magnitude
            // falls in (0.1, 1]. For 2.5 the exponent is 1 and the mantissa 0.25; for exactly 100
            // the exponent is 2 and the mantissa 1.
            exp = (decimal)Math.Log10((double)Math.Abs(man));
            exp = (decimal)Math.Ceiling((double)exp);
            man = (man / (decimal)Math.Pow(10, (double)exp));	//ここで仮数部計算
            // Ceiling moves the mantissa toward positive infinity at the fourth decimal, so
            // 0.12341 becomes 0.1235.
            man = ((decimal)Math.Ceiling((double)(man * 10000))) / 10000; //ラウンディング
        }


        /// <summary> バイナリデータ取得
        /// </summary>
        /// <param name="level">取得レベル</param>
        /// <returns> バイナリデータ配列</returns>
        protected byte[] GetBinaryTraceData(double level)
        {
            // Levels of -999 or below, including exactly -999, are replaced by -999.99. In linear
            // scale, both scale kinds pass the value through decimal and back to double.
            if (level > -999)
            {
                //値の有効性判定
                if (!this.m_ParamLib.IsLogScale())
                {
                    LevelScaleKind nLevKind1 = this.m_ParamLib.GetLevelScaleKind(this.m_TraceIndex);
                    if (nLevKind1 == LevelScaleKind.Log)
                    {
                        level = (double)(decimal)level;
                    }
                    else
                    {
                        level = (double)(decimal)level;
                    }
                }
            }
            else
            {
                level = -999.99;
            }

            //レベル文字列作成
            byte[] workbytes = BitConverter.GetBytes(level);
            // BitConverter writes the eight bytes of the double in the machine's byte order.
            return workbytes;
        } //プロシージャ
    } //クラス
} //名前空間
