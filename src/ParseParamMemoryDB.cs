/*
 * Answers a binary trace query by fetching the trace values through the base class and writing
 * each one as raw bytes into a string, one char per byte. The standard path prefixes a block
 * header and writes eight-byte doubles. When the MS9710 option is set there is no header, and each
 * value is packed as a two-byte log or four-byte linear integer.
 */
using System;
using System.Text;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary> Memoryからのバイナリ出力
    /// </summary>
    class ParseParamMemoryDB : ParseParamMemory
    {
        /// <summary> コンストラクタ
        /// </summary>
        /// <param name="id">    パラメータID</param>
        /// <param name="trace">指定トレース</param>
        public ParseParamMemoryDB(long id, TraceIndex trace) : base(id, trace)
        { 
        }

        /// <summary> クエリー文字列生成処理
        /// </summary>
        /// <param name="msg">メッセージ情報</param>
        /// <returns> クエリー文字列</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
			//MS9710用に条件分岐
			bool MS9710Flag = OSACommonDef.GetOptionStatus(m_Platform, OSAOption.ModelCodeMS9710);

			// MEASを更新しない既知ゾーンのデータをMEMORYから取得できるようにする
			m_ParamLib.CheckCommitCharge(true);

            // If no data is available the reply stays "#10", a header that declares zero bytes.
            string strret = "#10";
            double[] tracedata = null;
            long points = 0;

            if (this.GetTraceDatas(ref tracedata, ref points))
            {
                StringBuilder strb1 = new StringBuilder();

				if (!MS9710Flag)
				{
					//ヘッダ: '#' + 桁数 + バイト数
					strb1.Append('#');
					// For example, 1001 points give 8008 bytes, so the header is "#48008".
					strb1.Append((points * 8).ToString().Length.ToString());
					strb1.Append((points * 8).ToString());
				}
                for (int i = 0; i < points; i++)
                {
					byte[] workbytes;
					if (MS9710Flag)
					{
						if (DocParamLib.GetInstance().IsLogScale())
						{
							workbytes = getMS9710LogBin(tracedata[i]);
						}
						else
						{
							workbytes = getMS9710LinBin(tracedata[i]);
						}
						for (int j = 0; j < workbytes.Length; j++)
						{
							// Each byte becomes a char in the range 0 to 255, so the string
							// carries the binary data unchanged.
							strb1.Append((char)workbytes[j]);
						}
					}
					else
					{
						workbytes = this.GetBinaryTraceData(tracedata[i]);
						for (int j = 0; j < 8; j++)
						{
							strb1.Append((char)workbytes[j]);
						}
					}
				}
                strret = strb1.ToString();
            }

            return strret;
        }

		/// <summary>対数グラフを2byte長の数値(0.01の倍数)で返す
		/// </summary>
		/// <param name="v">double値</param>
		/// <returns> バイト配列</returns>
		private byte[] getMS9710LogBin(double v)
		{
			byte[] ret = new byte[2];
			// The value is scaled by 100, rounded half away from zero and written big-endian. For
			// example, -45.678 gives -4568, which is the bytes 0xEE and 0x28.
			double dblTemp = v * 100.0;
			if (dblTemp < 0)
			{	//負数に対して０.５引く
				dblTemp = dblTemp - 0.5;
			}
			else
			{
				dblTemp = dblTemp + 0.5;
			}
			int nTemp = (int)dblTemp;
			ret[0] = (byte)((nTemp >> 8) & 0xff);
			ret[1] = (byte)((nTemp >> 0) & 0xff);
			return ret;
		}

		private byte[] getMS9710LinBin(double v)
		{
			short man;
			short exp;
			double expD;
			double manD;
			int tempD;

			// The exponent is log10(v) + 0.5 rounded, and the mantissa is scaled by 10000 and
			// rounded. For example, 0.0025 gives exponent -2 and mantissa 2500, written big-endian
			// with the exponent first and the mantissa second.
			expD = System.Math.Log10(v) + 0.5;
			expD = System.Math.Round(expD, 0);		//指数
			manD = v / System.Math.Pow(10, expD);
			manD = manD * 10000;					//仮数部
			tempD = (int)(manD + 0.5);
			man = (short)tempD;
			exp = (short)expD;

			byte[] ret = new byte[4]{(byte)((exp >> 8) & 0xff),(byte)((exp >> 0) & 0xff),
				(byte)((man >> 8) & 0xff),(byte)((man >> 0) & 0xff)};
			return ret;
		}

    }
}
