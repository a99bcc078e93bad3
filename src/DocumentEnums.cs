using System;
using Device;
using DCntlLib;

namespace OsaDocument
{
    #region Param Document.

    #region ParseParameterはSCPIとVBAでScpiCtlとVbaCtlの関数名が異なるのでdocument単体(オブジェクト取得時)で解析対象コマンドを判別
    /// <summary>
    /// 解析対象パラメータ名 増減させる場合はParameterDefaultValueクラスのOSA_P_MAXと.csモデルファイルの全リストも修正すること。
    /// </summary>
    [Flags]
    public enum ParamParseIDDef
    {
        /// <summary>
        /// Members after this one take consecutive values with no gaps, for example
        /// OSA_P_PARSE_CENTER = 10001 and OSA_P_PARSE_SPAN = 10002. Inserting or removing a member
        /// renumbers every member after it, so any stored or table-indexed numeric ID shifts too.
        /// </summary>
        OSA_P_PARSE_START = 10000,          //解析対象外パラメータ設定開始

        OSA_P_PARSE_CENTER,                 //センター波長設定
        OSA_P_PARSE_SPAN,                   //スパン波長設定
        OSA_P_PARSE_WAVELENGTH_START,       //波長範囲(開始側)設定
        OSA_P_PARSE_WAVELENGTH_STOP,        //波長範囲(終了側)設定
        OSA_P_PARSE_VAC_AIR_SET,            //空気中/真空中設定
        OSA_P_PARSE_PEAK_CENTER,            //ピークサーチ後センタ波長へ設定
        OSA_P_PARSE_LEVEL_SCALE,            //レベル目盛設定
        OSA_P_PARSE_LOG_SCALE,              //対数レベル目盛設定
        OSA_P_PARSE_REF_LEVEL,              //基準レベル設定
        OSA_P_PARSE_LINEAR_SCALE,           //線形レベル目盛設定
        OSA_P_PARSE_PEAK_LEVEL,             //ピークレベル設定
        OSA_P_PARSE_RESOLUTION,             //分解能値選択／分解能値設定
        OSA_P_PARSE_ACTUAL_RESOLUTION,      //分解能設定
        OSA_P_PARSE_ACTUAL_RESOLUTION_DATA, //分解能設定データ
        OSA_P_PARSE_VIDEO_BAND_WIDTH,       //ビデオ帯域幅値選択／ビデオ帯域幅値設定
        OSA_P_PARSE_POINT_AVERAGE,          //画素平均回数値選択／画素平均回数値設定
        OSA_P_PARSE_SWEEP_AVERAGE,          //平均化回数選択／平均化回数設定
        OSA_P_PARSE_SMOOTH,                 //平滑化選択／平滑化設定
        OSA_P_PARSE_SAMPLING_POINTS,        //画素分割数設定
        OSA_P_PARSE_DYNAMIC_RANGE_MODE,     //オートレンジ選択／ダイナミックレンジ
        OSA_P_PARSE_SINGLE_SWEEP,           //シングルスイープ
        OSA_P_PARSE_REPEAT_SWEEP,           //リピートスイープ
        OSA_P_PARSE_SWEEP_STOP,             //スイープストップ
        OSA_P_PARSE_AUTO_MEAS,              //自動測定状態選択
        OSA_P_PARSE_MEAS_MODE,              //測定モード選択
        OSA_P_PARSE_INTERVAL_TIME,          //自動測定時間間隔
        OSA_P_PARSE_MODULATION_MODE,        //変調方式設定
        OSA_P_PARSE_EXT_TRIGGER_DELAY_TIME, //外部トリガーディレイ設定
        OSA_P_PARSE_SPECTRUM,               //表示スペクトラム選択
        OSA_P_PARSE_TRACE_MARKER,           //現在表示波形にトレースマーカー
        OSA_P_PARSE_DELTA_MARKER,           //現在表示波形にデルタマーカー
        OSA_P_PARSE_MARKER_A,               //マーカーＡ表示
        OSA_P_PARSE_MARKER_B,               //マーカーＢ表示
        OSA_P_PARSE_MARKER_C,               //マーカーＣ表示
        OSA_P_PARSE_MARKER_D,               //マーカーＤ表示
        OSA_P_PARSE_MARKER_OFF,             //マーカーＯＦＦ
        OSA_P_PARSE_PEAK_SEARCH,            //ピークサーチ
        OSA_P_PARSE_DIP_SEARCH,             //ディップサーチ
        OSA_P_PARSE_ANALY,                  //マーカー解析制御
        OSA_P_PARSE_ANALY_RESULT,           //マーカー解析結果要求
        OSA_P_PARSE_DISP_MODE,              //表示モード選択
        OSA_P_PARSE_TRACE_SELECT,           //トレース選択
        OSA_P_PARSE_DMA,                    //Display指定
        OSA_P_PARSE_DMB,                    //Display指定
        OSA_P_PARSE_DMC,                    //Display指定
        OSA_P_PARSE_DMD,                    //Display指定
        OSA_P_PARSE_DME,                    //Display指定
        OSA_P_PARSE_DMF,                    //Display指定
        OSA_P_PARSE_DMG,                    //Display指定
        OSA_P_PARSE_DMH,                    //Display指定
        OSA_P_PARSE_DMI,                    //Display指定
        OSA_P_PARSE_DMJ,                    //Display指定
        OSA_P_PARSE_DQA,                    //Display指定
        OSA_P_PARSE_DQB,                    //Display指定
        OSA_P_PARSE_DQC,                    //Display指定
        OSA_P_PARSE_DQD,                    //Display指定
        OSA_P_PARSE_DQE,                    //Display指定
        OSA_P_PARSE_DQF,                    //Display指定
        OSA_P_PARSE_DQG,                    //Display指定
        OSA_P_PARSE_DQH,                    //Display指定
        OSA_P_PARSE_DQI,                    //Display指定
        OSA_P_PARSE_DQJ,                    //Display指定
        OSA_P_PARSE_DBA,                    //Display指定
        OSA_P_PARSE_DBB,                    //Display指定
        OSA_P_PARSE_DBC,                    //Display指定
        OSA_P_PARSE_DBD,                    //Display指定
        OSA_P_PARSE_DBE,                    //Display指定
        OSA_P_PARSE_DBF,                    //Display指定
        OSA_P_PARSE_DBG,                    //Display指定
        OSA_P_PARSE_DBH,                    //Display指定
        OSA_P_PARSE_DBI,                    //Display指定
        OSA_P_PARSE_DBJ,                    //Display指定
        OSA_P_PARSE_AP,                     //アプリケーション設定
        OSA_P_PARSE_APP_RESULT,             //アプリケーション結果要求
        OSA_P_PARSE_POWER_MONITOR,          //パワーモニター波長設定
        OSA_P_PARSE_POWER_MONITOR_RESULT,   //パワーモニター結果要求
        OSA_P_PARSE_ZONE_MARKER,            //ゾーン指定
        OSA_P_PARSE_TITLE_ERASE,            //タイトルの抹消
        OSA_P_PARSE_WAVELENGTH_OFFSET,      //波長オフセット設定
        OSA_P_PARSE_LEVEL_OFFSET,           //パワー校正定数の設定
        OSA_P_PARSE_LIGHT_OUTPUT,           //ゼロアライメント発光
        OSA_P_PARSE_OPT_ATT,                //光アッテネータ
        OSA_P_PARSE_VIDEO_AMP_OFFSET,       //ビデオアンプ校正定数
        OSA_P_PARSE_WAVELEN_ADJ,            //波長軸校正
        OSA_P_PARSE_MKR_WAVE_FREQ_SET,      //センターマーカーをピークサーチ実施へ設定
        OSA_P_PARSE_RESOLUTION_CAL,         //分解能校正
        OSA_P_PARSE_WAVELENGTH_START_STOP,  //波長範囲(開始+終了側)設定
        OSA_P_PARSE_TRACE_TYPE,             //トレースタイプ設定
        OSA_P_PARSE_STORAGE_MODE,           //波形モード設定
        OSA_P_PARSE_FORMULA,                //Display Mode A-B/A-Bb設定
        OSA_P_PARSE_DISP,                   //表示/非表示設定
        OSA_P_PARSE_GET_HCOPY,              //画面イメージ取得
        OSA_P_PARSE_SAVE_CSV,               //CSV取り込み
        OSA_P_PARSE_SAVE_CSV_ALL,           //CSV取り込み

        /// <summary>
        /// Despite the CAL prefix, these four are parse IDs in the 10000 range. They follow
        /// OSA_P_PARSE_SAVE_CSV_ALL and are not values of ParamCalIDDef.
        /// </summary>
        OSA_P_CAL_WAVELENGTH_CAL,           //波長校正
        OSA_P_CAL_AUTO_ALIGN,               //オートアライメント
        OSA_P_CAL_ZERO_CAL,                 //ゼロアライメント
        OSA_P_REFRESH_CAL,                  //校正結果反映

        OSA_P_PARSE_MM_MODE,                //マルチマーカモード
        OSA_P_PARSE_AUTO_OFFSET,            //自動オフセット
        OSA_P_PARSE_AUTOALIGNWITHCAL,       //未実装 OPEN/SHORT付きオートアライメント
        OSA_P_PARSE_ARDBG_FRAM,             //未実装 光スペクトラムアナライザFRAM Read命令
        OSA_P_PARSE_QCNT,                   //送信ESR予約
        OSA_P_PARSE_DCA,                    //未実装
        OSA_P_PARSE_DCB,                    //未実装
        OSA_P_PARSE_DCC,                    //未実装
        OSA_P_PARSE_DCD,                    //未実装
        OSA_P_PARSE_DCE,                    //未実装
        OSA_P_PARSE_DCF,                    //未実装
        OSA_P_PARSE_DCG,                    //未実装
        OSA_P_PARSE_DCH,                    //未実装
        OSA_P_PARSE_DCI,                    //未実装
        OSA_P_PARSE_DCJ,                    //未実装
        OSA_P_PARSE_HEAD,                   //スペクトル波形分解捺確ヘッダー出力
        OSA_P_PARSE_MEMORY_SELECT,          //未実装 記憶装置切り替え
        OSA_P_PARSE_PEAK_TO_PEAK,           //ピーク-トゥ-ピークサーチ
        OSA_P_PARSE_SEARCH_RESOLUTION_SW,   //未実装 探索分解能ON/OFF設定
        OSA_P_PARSE_SEARCH_RESOLUTION_VAL,  //未実装 探索分解能設定
        OSA_P_PARSE_PP,                     //ピークサーチ後に指定の処理を実行後に、ピークポイントをセンターへ設定する機能のOFF
        OSA_P_ERASE_OVERLAP,                //トレース消去実施オーバーラップ指令拡張
        OSA_P_PARSE_TITLE_CHANGE,           //タイトルの記入
        OSA_P_PARSE_ESR2,                   //測定完了リクエスト用拡張(SCPIのESR2,3はOPCと同じでOPC側は予約にしておく)
        OSA_P_PARSE_ESE2,                   //未実装
        OSA_P_PARSE_ESR3,                   //未実装
        OSA_P_PARSE_ESE3,                   //未実装

        /// <summary>
        /// Each group is the unsuffixed name followed by 1 to 6 in order, seven in a row. Within a
        /// group the suffix is the offset from the unsuffixed member, for example
        /// OSA_P_PARSE_CALC3_THR_RESULT_SCPI = OSA_P_PARSE_CALC_THR_RESULT_SCPI + 3.
        /// </summary>
        OSA_P_PARSE_CALC_LED_MEAN_WL_RESULT_SCPI,       //未実装 平均波長測定
        OSA_P_PARSE_CALC1_LED_MEAN_WL_RESULT_SCPI,      //未実装 平均波長測定
        OSA_P_PARSE_CALC2_LED_MEAN_WL_RESULT_SCPI,      //未実装 平均波長測定
        OSA_P_PARSE_CALC3_LED_MEAN_WL_RESULT_SCPI,      //未実装 平均波長測定
        OSA_P_PARSE_CALC4_LED_MEAN_WL_RESULT_SCPI,      //未実装 平均波長測定
        OSA_P_PARSE_CALC5_LED_MEAN_WL_RESULT_SCPI,      //未実装 平均波長測定
        OSA_P_PARSE_CALC6_LED_MEAN_WL_RESULT_SCPI,      //未実装 平均波長測定
        OSA_P_PARSE_CALC_LED_MEAN_WL_STAT_SCPI,         //未実装 平均波長測定
        OSA_P_PARSE_CALC1_LED_MEAN_WL_STAT_SCPI,        //未実装 平均波長測定
        OSA_P_PARSE_CALC2_LED_MEAN_WL_STAT_SCPI,        //未実装 平均波長測定
        OSA_P_PARSE_CALC3_LED_MEAN_WL_STAT_SCPI,        //未実装 平均波長測定
        OSA_P_PARSE_CALC4_LED_MEAN_WL_STAT_SCPI,        //未実装 平均波長測定
        OSA_P_PARSE_CALC5_LED_MEAN_WL_STAT_SCPI,        //未実装 平均波長測定
        OSA_P_PARSE_CALC6_LED_MEAN_WL_STAT_SCPI,        //未実装 平均波長測定
        OSA_P_PARSE_CALC_THR_RESULT_SCPI,               //未実装 スレッショルド測定
        OSA_P_PARSE_CALC1_THR_RESULT_SCPI,              //未実装 スレッショルド測定
        OSA_P_PARSE_CALC2_THR_RESULT_SCPI,              //未実装 スレッショルド測定
        OSA_P_PARSE_CALC3_THR_RESULT_SCPI,              //未実装 スレッショルド測定
        OSA_P_PARSE_CALC4_THR_RESULT_SCPI,              //未実装 スレッショルド測定
        OSA_P_PARSE_CALC5_THR_RESULT_SCPI,              //未実装 スレッショルド測定
        OSA_P_PARSE_CALC6_THR_RESULT_SCPI,              //未実装 スレッショルド測定
        OSA_P_PARSE_CALC_THR_STAT_SCPI,                 //未実装 スレッショルド測定
        OSA_P_PARSE_CALC1_THR_STAT_SCPI,                //未実装 スレッショルド測定
        OSA_P_PARSE_CALC2_THR_STAT_SCPI,                //未実装 スレッショルド測定
        OSA_P_PARSE_CALC3_THR_STAT_SCPI,                //未実装 スレッショルド測定
        OSA_P_PARSE_CALC4_THR_STAT_SCPI,                //未実装 スレッショルド測定
        OSA_P_PARSE_CALC5_THR_STAT_SCPI,                //未実装 スレッショルド測定
        OSA_P_PARSE_CALC6_THR_STAT_SCPI,                //未実装 スレッショルド測定
        OSA_P_PARSE_CALC_LED_SIGMA_RESULT_SCPI,         //未実装 RMS Width測定 
        OSA_P_PARSE_CALC1_LED_SIGMA_RESULT_SCPI,        //未実装 RMS Width測定 
        OSA_P_PARSE_CALC2_LED_SIGMA_RESULT_SCPI,        //未実装 RMS Width測定 
        OSA_P_PARSE_CALC3_LED_SIGMA_RESULT_SCPI,        //未実装 RMS Width測定 
        OSA_P_PARSE_CALC4_LED_SIGMA_RESULT_SCPI,        //未実装 RMS Width測定 
        OSA_P_PARSE_CALC5_LED_SIGMA_RESULT_SCPI,        //未実装 RMS Width測定 
        OSA_P_PARSE_CALC6_LED_SIGMA_RESULT_SCPI,        //未実装 RMS Width測定 
        OSA_P_PARSE_CALC_SOUR_TEST_SCPI,                //未実装 f2波除去測定 
        OSA_P_PARSE_CALC1_SOUR_TEST_SCPI,               //未実装 f2波除去測定 
        OSA_P_PARSE_CALC2_SOUR_TEST_SCPI,               //未実装 f2波除去測定 
        OSA_P_PARSE_CALC3_SOUR_TEST_SCPI,               //未実装 f2波除去測定 
        OSA_P_PARSE_CALC4_SOUR_TEST_SCPI,               //未実装 f2波除去測定 
        OSA_P_PARSE_CALC5_SOUR_TEST_SCPI,               //未実装 f2波除去測定 
        OSA_P_PARSE_CALC6_SOUR_TEST_SCPI,               //未実装 f2波除去測定 
        OSA_P_PARSE_CALC_PWR_RESULT_SCPI,               //未実装 パワー測定
        OSA_P_PARSE_CALC1_PWR_RESULT_SCPI,              //未実装 パワー測定
        OSA_P_PARSE_CALC2_PWR_RESULT_SCPI,              //未実装 パワー測定
        OSA_P_PARSE_CALC3_PWR_RESULT_SCPI,              //未実装 パワー測定
        OSA_P_PARSE_CALC4_PWR_RESULT_SCPI,              //未実装 パワー測定
        OSA_P_PARSE_CALC5_PWR_RESULT_SCPI,              //未実装 パワー測定
        OSA_P_PARSE_CALC6_PWR_RESULT_SCPI,              //未実装 パワー測定
        OSA_P_PARSE_CALC_PWR_STAT_SCPI,                 //未実装 パワー測定
        OSA_P_PARSE_CALC1_PWR_STAT_SCPI,                //未実装 パワー測定
        OSA_P_PARSE_CALC2_PWR_STAT_SCPI,                //未実装 パワー測定
        OSA_P_PARSE_CALC3_PWR_STAT_SCPI,                //未実装 パワー測定
        OSA_P_PARSE_CALC4_PWR_STAT_SCPI,                //未実装 パワー測定
        OSA_P_PARSE_CALC5_PWR_STAT_SCPI,                //未実装 パワー測定
        OSA_P_PARSE_CALC6_PWR_STAT_SCPI,                //未実装 パワー測定

        OSA_P_PARSE_SCPI_CALCULATE_SOURCE_DATA,//CALCULATEソースデータ
        OSA_P_PARSE_SCPI_CALCULATE1_SOURCE_DATA,//CALCULATEソースデータ
        OSA_P_PARSE_SCPI_CALCULATE2_SOURCE_DATA,//CALCULATEソースデータ
        OSA_P_PARSE_SCPI_CALCULATE3_SOURCE_DATA,//CALCULATEソースデータ
        OSA_P_PARSE_SCPI_CALCULATE4_SOURCE_DATA,//CALCULATEソースデータ
        OSA_P_PARSE_SCPI_CALCULATE5_SOURCE_DATA,//CALCULATEソースデータ
        OSA_P_PARSE_SCPI_CALCULATE6_SOURCE_DATA,//CALCULATEソースデータ

        OSA_P_PARSE_SCPI_INITIATE_IMMEDIATE_SEQUENCE_1_2,//測定実施、INIT:IMM <CR>とし、ESR2をSCPIのコマンドを分ける処理 
        OSA_P_PARSE_SCPI_CALCULATE_MATH_STATE,  //演算動作
        OSA_P_PARSE_SCPI_CALCULATE1_MATH_STATE, //演算動作
        OSA_P_PARSE_SCPI_CALCULATE2_MATH_STATE, //演算動作
        OSA_P_PARSE_SCPI_CALCULATE3_MATH_STATE, //演算動作
        OSA_P_PARSE_SCPI_CALCULATE4_MATH_STATE, //演算動作
        OSA_P_PARSE_SCPI_CALCULATE5_MATH_STATE, //演算動作
        OSA_P_PARSE_SCPI_CALCULATE6_MATH_STATE, //演算動作

        OSA_P_PARSE_SCPI_CALCULATE_MAXIMUM_STATE, //演算追加値Maxの設定
        OSA_P_PARSE_SCPI_CALCULATE1_MAXIMUM_STATE,//演算追加値Maxの設定
        OSA_P_PARSE_SCPI_CALCULATE2_MAXIMUM_STATE,//演算追加値Maxの設定
        OSA_P_PARSE_SCPI_CALCULATE3_MAXIMUM_STATE,//演算追加値Maxの設定
        OSA_P_PARSE_SCPI_CALCULATE4_MAXIMUM_STATE,//演算追加値Maxの設定
        OSA_P_PARSE_SCPI_CALCULATE5_MAXIMUM_STATE,//演算追加値Maxの設定
        OSA_P_PARSE_SCPI_CALCULATE6_MAXIMUM_STATE,//演算追加値Maxの設定

        OSA_P_PARSE_SCPI_CALCULATE_MINIMUM_STATE, //演算追加値Minの設定
        OSA_P_PARSE_SCPI_CALCULATE1_MINIMUM_STATE,//演算追加値Minの設定
        OSA_P_PARSE_SCPI_CALCULATE2_MINIMUM_STATE,//演算追加値Minの設定
        OSA_P_PARSE_SCPI_CALCULATE3_MINIMUM_STATE,//演算追加値Minの設定
        OSA_P_PARSE_SCPI_CALCULATE4_MINIMUM_STATE,//演算追加値Minの設定
        OSA_P_PARSE_SCPI_CALCULATE5_MINIMUM_STATE,//演算追加値Minの設定
        OSA_P_PARSE_SCPI_CALCULATE6_MINIMUM_STATE,//演算追加値Minの設定

        OSA_P_PARSE_SCPI_CALCULATE_AVERAGE_STATE, //演算追加値Averageの設定
        OSA_P_PARSE_SCPI_CALCULATE1_AVERAGE_STATE,//演算追加値Averageの設定
        OSA_P_PARSE_SCPI_CALCULATE2_AVERAGE_STATE,//演算追加値Averageの設定
        OSA_P_PARSE_SCPI_CALCULATE3_AVERAGE_STATE,//演算追加値Averageの設定
        OSA_P_PARSE_SCPI_CALCULATE4_AVERAGE_STATE,//演算追加値Averageの設定
        OSA_P_PARSE_SCPI_CALCULATE5_AVERAGE_STATE,//演算追加値Averageの設定
        OSA_P_PARSE_SCPI_CALCULATE6_AVERAGE_STATE,//演算追加値Averageの設定

        OSA_P_PARSE_SCPI_CALCULATE_AVERAGE_COUNT, //演算追加値Averageの設定回数
        OSA_P_PARSE_SCPI_CALCULATE1_AVERAGE_COUNT,//演算追加値Averageの設定回数
        OSA_P_PARSE_SCPI_CALCULATE2_AVERAGE_COUNT,//演算追加値Averageの設定回数
        OSA_P_PARSE_SCPI_CALCULATE3_AVERAGE_COUNT,//演算追加値Averageの設定回数
        OSA_P_PARSE_SCPI_CALCULATE4_AVERAGE_COUNT,//演算追加値Averageの設定回数
        OSA_P_PARSE_SCPI_CALCULATE5_AVERAGE_COUNT,//演算追加値Averageの設定回数
        OSA_P_PARSE_SCPI_CALCULATE6_AVERAGE_COUNT,//演算追加値Averageの設定回数

        /// <summary>
        /// Each trace group is the combined TRA_TRJ member followed by TRA through TRJ in order.
        /// The per-trace member for trace n (A = 0) is the combined member + 1 + n.
        /// </summary>
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRA_TRJ_A_J,//波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRA_A, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRB_B, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRC_C, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRD_D, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRE_E, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRF_F, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRG_G, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRH_H, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRI_I, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_TRJ_J, //波形属性の設定

        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRA_TRJ_A_J,//波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRA_A, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRB_B, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRC_C, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRD_D, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRE_E, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRF_F, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRG_G, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRH_H, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRI_I, //波形属性の設定
        OSA_P_PARSE_SCPI_TRACE_ATTRIBUTE_RAVG_TRJ_J, //波形属性の設定

        OSA_P_PARSE_SCPI_TRACE_STATE_TRA_TRJ_A_J,//トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRA_A,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRB_B,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRC_C,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRD_D,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRE_E,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRF_F,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRG_G,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRH_H,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRI_I,     //トレース表示の設定
        OSA_P_PARSE_SCPI_TRACE_STATE_TRJ_J,     //トレース表示の設定
        OSA_P_PARSE_SCPI_CAL_AUTOALIGN_WITHCAL_SWTICH,//校正データ使用有無 WLAN&NLED DMC AUTOALIGN参照 環境設定画面用の校正データ使用有無情報

        OSA_P_PARSE_SCPI_TRACE_FEED_CONTROL,//TRACE:FEED:CONTROL NEXTはOPT_AUTO_MODEと同じ処理。おそらく使ってないがVBAでは独自に作っていた。SCPIも独自部分ある

        OSA_P_PARSE_SCPI_MMEMory_STORe_TRACe,//MMEMory:STORe:TRACe {TRA|TRB|TRC|TRD|TRE|TRF|TRG|TRH|TRI|TRJ}, {A|B|C|D|E|F|G|H|I|J} 　のTRはtraceStocker用で波形保存記憶業務で使ってた、VBAでは拡張してある。SCPI初出しかどうかは拡張仕様なし

        OSA_P_PARSE_SCPI_CALCulate_PARameter_CATegory_SMSR,//未実装  WLAN解析用 SMSR解析 マーカ解析のSCPI解析拡張

        /// <summary>
        /// This is one past the last parse ID, so OSA_P_PARSE_CNT - OSA_P_PARSE_START - 1 is the
        /// number of IDs in the list. Keep it as the last counted member.
        /// </summary>
        OSA_P_PARSE_CNT,

        /// <summary>
        /// This is 10000 + 10000 = 20000, the same value as ParamCalIDDef.OSA_P_CAL_START, so the
        /// two ID ranges touch. Parse IDs, OSA_P_PARSE_CNT included, must stay below 20000.
        /// </summary>
        ID_END = OSA_P_PARSE_START + 10000,             //解析対象外パラメータ設定終了
    }
    #endregion

    /// <summary>
    /// A parameterless, void callback type declared here so that callers can pass it around without
    /// needing a class to hold it.
    /// </summary>
    public delegate void PeakDelegate();

    /// <summary>
    /// TraceSetting書き込みで使う
    /// </summary>
    [Flags]
    public enum SaveTypeList
    {
        /// <summary>
        /// These are whole values, not bits. All (2) is not Param | Active (1). Because Param is 0,
        /// HasFlag(Param) is true for every value, so test with ==.
        /// </summary>
        Param = 0,
        Active = 1,
        All = 2,
    }

    [Flags]
    public enum ScpiSweep
    {
        /// <summary>
        /// Values are 0, 1 and 2 and are meant to be used one at a time. A bit test for Single (0)
        /// always succeeds.
        /// </summary>
        Single = 0, //Single Sweep Mode
        Repeat = 1, //Repeat Sweep Mode
        Auto = 2,   //Auto Sweep Mode
    }

    /// <summary>
    /// 校正対象パラメータ。ParameterDefaultValue.csの値に合わせておく。
    /// </summary>
    [Flags]
    public enum ParamCalIDDef : long
    {
        /// <summary>
        /// Parameter IDs for calibration start here, where ParamParseIDDef.ID_END ends. The type is
        /// long, so converting to int-based parse IDs needs an explicit cast.
        /// </summary>
        OSA_P_CAL_START = 20000,

        /// <summary>
        /// Calibration IDs lie in the range 20000 to 21000.
        /// </summary>
        ID_END = 21000,
    }

    #endregion

    #region enum

    /// <summary>
    /// 文書制御処理に関連する値
    /// </summary>
    [Flags]
    public enum OSADocConst
    {
        /// <summary>
        /// Each member is a separate constant. ParamSetFlagClear and any other 0 member share the
        /// value 0, so a switch on this type cannot have a case for each.
        /// </summary>
        LoopCnt = 1,            /* ループカウント1回           */
        ACKTIMEOUT = 1000,      /* acknowledge返答確認タイマー */
        /// <summary>
        /// This is the value a derived document's flag is reset to before its defaults are applied.
        /// Any nonzero value means the defaults are already set.
        /// </summary>
        ParamSetFlagClear = 0,  /* 派生先でデフォルト設定値設定済みかチェックするフラグの初期化値   */
    }



    /// <summary>
    /// 自動測定タイプ
    /// </summary>
    [Flags]
    public enum AutoCalPattern
    {
        /// <summary>
        /// Values 0, 1 and 2 are exclusive modes. ExecAfterSweep is 0, so it is also the default
        /// value of an unset field.
        /// </summary>
        ExecAfterSweep = 0,	/* 各掃引測定後に自動オフセット測定を実行する */
        NotExec,			/* 自動オフセット測定を実行しない             */
        NotExecAfterSweep,	/* 連続して掃引測定が行われている場合は自動オフセット測定を実行しない */
    }

    /// <summary>
    /// 掃引処理
    /// </summary>
    [Flags]
    public enum OSA_Restart
    {
        /// <summary>
        /// Values run 0 to 3. Stop (3) has the same number as RestartOnly | RestartClear (1 | 2),
        /// so compare with == rather than bit tests.
        /// </summary>
        NoRestart = 0,      /* 再掃引無し、掃引 | 描画継続 */
        RestartOnly,	    /* 再掃引のみ                  */
        RestartClear,	    /* 再掃引（直前までの描画をクリア）*/
        Stop,			    /* 掃引 | 描画停止             */
    }

    [Flags]
    public enum OSA_SWEEP_EVENT
    {
        /// <summary>
        /// Values 0, 1 and 2 follow the order of a sweep: start, in progress, stop.
        /// </summary>
        SWEEP_START = 0,        //掃引開始
        SWEEP,                  //掃引 
        SWEEP_STOP,             //掃引止 
    }

    /// <summary>
    /// 掃引処理
    /// </summary>
    [Flags]
    public enum OSA_SweepStatus
    {
        /// <summary>
        /// Idle is 0, which is also the default of an unset field. Values run 0 to 4.
        /// </summary>
        Idle = 0,           //中断
        Sweeping,           //掃引中
        Drawing,            //描画中フラグ
        /// <summary>
        /// SweepMkrDraw (3) has the same number as Sweeping | Drawing (1 | 2). A bit test for
        /// Sweeping or for Drawing is therefore also true for SweepMkrDraw, so compare with ==.
        /// </summary>
        SweepMkrDraw,       //掃引とマーカー描画フラグ
        /// <summary>
        /// Waiting is 4 and shares no bits with 1 to 3.
        /// </summary>
        Waiting,            //待機中
    }

    /// <summary>
    /// Result Code
    /// </summary>
    [Flags]
    public enum EsrCode 
    {
        /// <summary>
        /// -1 has every bit set in two's complement, so a bit test such as (code &amp; Complete) !=
        /// 0 is true for NoSend. Compare against NoSend with == before any bit test.
        /// </summary>
        NoSend = -1,          /* 送信無し　保留 */
        /// <summary>
        /// The positive values are the event status register bits defined by IEEE 488.2, used by
        /// SCPI: bit 0, 2, 3, 4 and 5. They may be ORed together, for example ExecError | CmdError
        /// = 0x30.
        /// </summary>
        Complete = 0x01,      /* 操作完了       */
        QueryError = 0x04,    /* クエリ・エラー */
        DeviceError = 0x08,   /* デバイス依存エラー    */
        ExecError = 0x10,     /* 実行エラー       */
        CmdError = 0x20,      /* コマンドエラー  */
    }




    #endregion
}
