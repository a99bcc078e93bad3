/*
 * Keeps six marker positions as fractions from 0 to 1: lambda A and B, trace, delta, and level C
 * and D. Each fraction measures the span or level scale, and the class keeps these fractions in
 * step with the wavelength, frequency, point and level parameters held by m_ParamSys. Initialize
 * first fills the fractions from those parameters. SetDelegate then registers before-notifications
 * that return a bool, and after-notifications that recompute fractions, convert between wavelength
 * and frequency, keep A not above B and C not below D, and enable or disable marker parameters.
 * The public Mv and Change methods work the other way, turning stored fractions back into
 * parameter values. Preset and recall flags on the document suppress most of this work until
 * AfterPreset or AfterRecall rebuilds the fractions.
 */
using System;
  using AppMainPlatform;
  using OsaClassLibrary;

  namespace OsaDocument
  {
    /// <summary>
    /// OsaDoc Marker
    /// ̃NX̓}[JCɊւ郁\bhANZbT[CltB֐Ƃߍ܂B
    /// </summary>
    public class MarkerParamMgr : OsaParamMgrBase
    {
      // Member variable
      /// <summary>
      /// 񌸎x}[J A
      /// </summary>
      private double m_RambdaAMarker;		
      /// <summary>
      /// 񌸎x}[J B
      /// </summary>
      private double m_RambdaBMarker;
      /// <summary>
      /// trace}[J
      /// </summary>
      private double m_TraceMarker;			
      /// <summary>
      /// delta}[J
      /// </summary>
      private double m_DeltaMarker;				
      /// <summary>
      /// x}[J
      /// </summary>
      private double m_LevelCMarker;									
      /// <summary>
      /// x}[J
      /// </summary>
      private double m_LevelDMarker;

      //Member functions
      #region constructor
      /// <summary>
      /// OsaDoc}[N[RXgN^ikg U-05j
      /// Platform[J[h̃CX^X
      /// BaseDoc[J[h̃CX^X
      /// BaseDoc[J[h̃ReCX^X
      /// </summary>
      /// <param name="basedoc"></param>
      /// <param name="platform"></param>
      /// <param name="loopMax"></param>
      public MarkerParamMgr(
        BaseDocument basedoc,
        Platform platform,
        int loopMax)
        : base(basedoc, platform, loopMax)
      {
        // Initialize the private variables.
        m_RambdaAMarker	=	0.0;
        // All six fractions start at zero. They only match the instrument parameters after
        // Initialize, AfterPreset or AfterRecall has run InitMemberParams.
        m_RambdaBMarker	= 0.0;
        m_TraceMarker = 0.0;
        m_DeltaMarker	= 0.0;
        m_LevelCMarker	= 0.0;
        m_LevelDMarker = 0.0;
      }
      #endregion

      /// <summary>
      /// Fractions are filled before SetDelegate registers the handlers. This way, handlers that
      /// compare or copy fractions, such as the A/B and C/D ordering checks, start from values that
      /// agree with the current parameters.
      /// </summary>
      public override void Initialize()
      {
        InitMemberParams();
        SetDelegate();
      }
      #region property

      #region Member Variable
      /// <summary>
      /// 񌸎x A
      /// </summary>
      public double RambdaAMarker
      {
        // Holds marker A's position as a fraction of the span between the function start and stop
        // wavelengths. Values computed through MarkerRaiteCal lie in 0..1, but this setter stores
        // whatever it is given without clamping.
        get { return m_RambdaAMarker; }
        set { m_RambdaAMarker = value; }
      }
      /// <summary>
      /// 񌸎x B
      /// </summary>
      public double RambdaBMarker
      {
        // Fraction for marker B on the same span scale as A. The handlers keep A's fraction not
        // greater than B's when A's wavelength passes B's.
        get { return m_RambdaBMarker; }
        set { m_RambdaBMarker = value; }
      }
      /// <summary>
      /// trace}[J
      /// </summary>
      public double TraceMarker
      {
        // Shares its backing field with TMarkerPosition, so writing either property changes both.
        get { return m_TraceMarker; }
        set { m_TraceMarker = value; }
      }
      /// <summary>
      /// delta}[J
      /// </summary>
      public double DeltaMarker
      {
        // Shares its backing field with DMarkerPosition, so writing either property changes both.
        get { return m_DeltaMarker; }
        set { m_DeltaMarker = value; }
      }
      /// <summary>
      ///  C} (x}[J)
      /// </summary>
      public double LevelCMarker
      {
        // Fraction of the level scale, from its bottom to its top as reported by
        // GetScaleLevelMaxMin, for level marker C. ChangeLogDivImpl turns it back into a level
        // when the scale changes.
        get { return m_LevelCMarker; }
        set { m_LevelCMarker = value; }
      }
      /// <summary>
      ///  D} (x}[J)
      /// </summary>
      public double LevelDMarker
      {
        // Fraction for level marker D on the same scale as C. ChangeMkrCImpl and ChangeMkrDImpl
        // keep D's level not above C's.
        get { return m_LevelDMarker; }
        set { m_LevelDMarker = value; }
      }
      #endregion	// Member Variable
      #endregion 	// property

      /// <summary>
      /// Creation of the marker parameter entries in paramArray is handed entirely to DocParamDef.
      /// </summary>
      public override	void	 CreateParams(ParamBaseDoc[] paramArray)
      {
        DocParamDef.CreateMarkerParameter(paramArray);
      }
      /// <summary>
      /// Setting up the shared marker parameters is likewise handed to DocParamDef.
      /// </summary>
      public override void SetCommonParameter(ParamBase[] paramArray)
      {
        DocParamDef.SetMarkerParameter(paramArray);
      }
      /// <summary>
      /// Only system control messages are acted on. Spectrogram control messages and every other
      /// kind fall through to the default case and return NORMAL.
      /// </summary>
      public override	ReturnStatus MessageHandler(DocMsg	msg)
      {
        ReturnStatus ret = ReturnStatus.NORMAL;
        DocMsgKind id = msg.SaDocMsgKind;

        switch( id )
        {
        case DocMsgKind.SA_DOC1_CTRL_SYSTEM:
          // The result of the control handler, which can be MEAS_STOP, is passed back unchanged to
          // the caller of MessageHandler.
          ret = MessageHandlerContorl(msg);
          break;
        case DocMsgKind.SA_DOC1_CTRL_SPECTROGRAM:
        default:
          break;
        }
        return ret;
      }

      /// <summary>
      /// The base step runs before InitMemberParams, so the fractions are computed from the
      /// parameter values as they stand after the base class has finished its recall work.
      /// </summary>
      public override	void	 AfterRecall()
      {
        base.AfterRecall();
        InitMemberParams();
      }

      /// <summary>
      /// Fractions are zeroed before a preset. The Move and level handlers return early while
      /// PresetFlag is set, so these zeros are not written back into parameters before AfterPreset
      /// recomputes them.
      /// </summary>
      public override	void	 BeforePreset()
      {
        // Marker
        m_RambdaAMarker = 0.0;		// 񌸎xA
        m_RambdaBMarker = 0.0;		// 񌸎xB
        m_TraceMarker = 0.0;			// trace
        m_DeltaMarker = 0.0;			// delta
        m_LevelCMarker = 0.0;			// x
        m_LevelDMarker = 0.0;			// x
      }

      /// <summary>
      /// After the base preset work, the fractions are rebuilt from the preset parameter values.
      /// </summary>
      public override void AfterPreset()
      {
        base.AfterPreset();
        InitMemberParams();
      }

      /// <summary>
      /// Trace Marker̈ړ
      /// </summary>
      public void MvTraceMarkerPoint()
      {
        // Public entry point that re-places the trace marker from its stored fraction. See
        // MoveTraceMarkerPoint for how the wavelength or point is derived.
        MoveTraceMarkerPoint();
      }
      /// <summary>
      /// Delta Marker̈ړ
      /// </summary>
      public void MvDeltaMarkerPoint()
      {
        // Public entry point that re-places the delta marker from m_DeltaMarker.
        MoveDeltaMarkerPoint();
      }
      /// <summary>
      /// A}[J̈ړ
      /// </summary>
      public void MvRambdaAMarkerWavelength()
      {
        // Public entry point that re-places marker A from m_RambdaAMarker onto the wavelength or
        // fixed-point scale.
        MoveRambdaAMarkerWavelength();
      }
      /// <summary>
      /// B}[J̈ړ
      /// </summary>
      public void MvRambdaBMarkerWavelength()
      {
        // Public entry point that re-places marker B from m_RambdaBMarker.
        MoveRambdaBMarkerWavelength();
      }
      /// <summary>
      /// x}[J@XP[\@Ύ
      /// </summary>
      public void ChangeLogDivAbs()
      {
        // Calls the same handler that is registered on SET156, passing that ID and an empty
        // object. The handler reads only the parameter system, so these arguments do not change
        // its result.
        object newvalue = new object();
        OnChangeLogDivAbs((long)OsaClassLibrary.ParamDef.SET156_MKR_LOG_DIV_ABS, newvalue);
      }
      /// <summary>
      /// x}[J@XP[\@Έ
      /// </summary>
      public void ChangeLogDivRel()
      {
        // Calls the handler registered on SET157 directly. It only does work when not normalized,
        // the SET159 value is LOGLEVEL_ABS, and the active trace type is 2.
        object newvalue = new object();
        OnChangeLogDivRel((long)OsaClassLibrary.ParamDef.SET157_MKR_LOG_DIV_REF, newvalue);
      }
      /// <summary>
      /// x}[J@XP[\@forced normalize
      /// </summary>
      public void ChangeLogDivNormalize()
      {
        // Calls the handler registered on SET158 directly. It only does work while normalization
        // is on.
        object newvalue = new object();
        OnChangeLogDivNormalize((long)OsaClassLibrary.ParamDef.SET158_MKR_LOG_DIV_NOR, newvalue);
      }
      /// <summary>
      /// x}[J@j[@Ύ
      /// </summary>
      public void ChangeLinearLevelAbs()
      {
        // Calls the handler registered on SET164 directly. It only does work when not normalized,
        // the SET159 value is LOGLEVEL_REFADJY, and the trace type is not 2.
        object newvalue = new object();
        OnChangeLinearLevelAbs((long)OsaClassLibrary.ParamDef.SET164_MKR_LIN_LEVEL_ABS, newvalue);
      }
      /// <summary>
      /// x}[J@j[@Έ
      /// </summary>
      public void ChangeLinearLevelRel()
      {
        // Calls the handler registered on SET165 directly. It uses the same gating as the linear
        // absolute case, except that it requires trace type 2.
        object newvalue = new object();
        OnChangeLinearLevelRel((long)OsaClassLibrary.ParamDef.SET165_MKR_LIN_LEVEL_REF, newvalue);
      }
      /// <summary>
      /// x}[J@j[@forced normalize
      /// </summary>
      public void ChangeLinearLevelNorm()
      {
        // Calls the handler registered on SET166 directly. It runs when normalized, or when the
        // SET159 value is LOGLEVEL_REFADJY with trace type 2.
        object newvalue = new object();
        OnChangeLinearLevelNorm((long)OsaClassLibrary.ParamDef.SET166_MKR_LIN_LEVEL_NOR, newvalue);
      }
      /// <summary>
      /// Trace Delta Xebv
      /// This function is called when "Optanalyzer/FFT" application or "OSA" local mode.
      /// </summary>
      public void ChangeTDMkrSetp()
      {
        // Recomputes the encoder step shared by the trace and delta marker parameters from the
        // current wavelength trace span.
        ChangeTraceDeltaStep();
      }

      /// <summary>
      /// A second accessor over m_TraceMarker, identical in effect to TraceMarker.
      /// </summary>
      public double TMarkerPosition
      {
        get { return m_TraceMarker; }
        set { m_TraceMarker = value; }
      }
      /// <summary>
      /// A second accessor over m_DeltaMarker, identical in effect to DeltaMarker.
      /// </summary>
      public double DMarkerPosition
      {
        get { return m_DeltaMarker; }
        set { m_DeltaMarker = value; }
      }
      
      /// <summary>
      /// Registers every notification handler on entries of SaParamArray, cast to ParamBase.
      /// Before-notifications get the bool-returning checks OnCheckApplicationType and
      /// OnCheckActTraceDisplayOff. After-notifications get the update handlers. Some parameters
      /// receive several after-handlers, such as three on SET446 and four on SET467; they are added
      /// in the order listed. The ten spectrogram resource parameters are covered by a loop over
      /// the enum range from SET311 to SET320.
      /// </summary>
      protected override void SetDelegate()
      {
        // ׁAJ̎ꍇAtڑփ`FbN@
        ((ParamBase)SaParamArray[(long)ParamDef.SET446_MKR_LAMBDA_A]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET447_MKR_LAMBDA_B]).AddBeforeNotification(OnCheckApplicationType);
        // x}[J`FbN
        ((ParamBase)SaParamArray[(long)ParamDef.SET453_MKR_LOG_ABS_C]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET454_MKR_LOG_REL_C]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET455_MKR_LOG_NOR_C]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET456_MKR_LIN_ABS_C]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET457_MKR_LIN_REL_C]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET458_MKR_LIN_NOR_C]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET459_MKR_LOG_ABS_D]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET460_MKR_LOG_REL_D]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET461_MKR_LOG_NOR_D]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET462_MKR_LIN_ABS_D]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET463_MKR_LIN_REL_D]).AddBeforeNotification(OnCheckApplicationType);
        ((ParamBase)SaParamArray[(long)ParamDef.SET464_MKR_LIN_NOR_D]).AddBeforeNotification(OnCheckApplicationType);

        //Check before change  goto local mode that Delta or Trace Marker D is on
        ((ParamBase)SaParamArray[(long)ParamDef.SET467_MKR_TRACE_WL]).AddBeforeNotification(OnCheckActTraceDisplayOff);	// Trace MarkerWavelength
        ((ParamBase)SaParamArray[(long)ParamDef.SET473_MKR_DELTA_WL]).AddBeforeNotification(OnCheckActTraceDisplayOff);		// Delta MarkerWavelength Wlh

        // Trace MarkerWl
        ((ParamBase)SaParamArray[(long)ParamDef.SET467_MKR_TRACE_WL]).AddAfterNotification(OnChangeTraceMarkerWl);
        ((ParamBase)SaParamArray[(long)ParamDef.SET467_MKR_TRACE_WL]).AddAfterNotification(OnChangeTraceMarkerWl2);
        ((ParamBase)SaParamArray[(long)ParamDef.SET473_MKR_DELTA_WL]).AddAfterNotification(OnChangeDeltaMarkerWl);
        ((ParamBase)SaParamArray[(long)ParamDef.SET473_MKR_DELTA_WL]).AddAfterNotification(OnChangeDeltaMarkerWl2);

        ((ParamBase)SaParamArray[(long)ParamDef.SET467_MKR_TRACE_WL]).AddAfterNotification(OnChangeTraceMarkerRaw);
        ((ParamBase)SaParamArray[(long)ParamDef.SET473_MKR_DELTA_WL]).AddAfterNotification(OnChangeDeltaMarkerRaw);
        ((ParamBase)SaParamArray[(long)ParamDef.SET145_MEAS_AIRVAC]).AddAfterNotification(OnChangeAirVacTDraceMarker);

        ((ParamBase)SaParamArray[(long)ParamDef.SET446_MKR_LAMBDA_A]).AddAfterNotification(OnChangeRambdaAMarkerWl);
        ((ParamBase)SaParamArray[(long)ParamDef.SET446_MKR_LAMBDA_A]).AddAfterNotification(OnChangeRambdaAMarkerWl2);
        ((ParamBase)SaParamArray[(long)ParamDef.SET446_MKR_LAMBDA_A]).AddAfterNotification(OnChangeRambdaAMarkerWl3);
        ((ParamBase)SaParamArray[(long)ParamDef.SET447_MKR_LAMBDA_B]).AddAfterNotification(OnChangeRambdaBMarkerWl);
        ((ParamBase)SaParamArray[(long)ParamDef.SET447_MKR_LAMBDA_B]).AddAfterNotification(OnChangeRambdaBMarkerWl2);
        ((ParamBase)SaParamArray[(long)ParamDef.SET447_MKR_LAMBDA_B]).AddAfterNotification(OnChangeRambdaBMarkerWl3);

        ((ParamBase)SaParamArray[(long)ParamDef.SET450_MKR_LAMBDA_A_POINT]).AddAfterNotification(OnChangeRambdaAMarkerPoint);
        ((ParamBase)SaParamArray[(long)ParamDef.SET451_MKR_LAMBDA_B_POINT]).AddAfterNotification(OnChangeRambdaBMarkerPoint);
        ((ParamBase)SaParamArray[(long)ParamDef.SET470_MKR_TRACE_POINT]).AddAfterNotification(OnChangeTraceMarkerPoint);
        ((ParamBase)SaParamArray[(long)ParamDef.SET476_MKR_DELTA_POINT]).AddAfterNotification(OnChangeDeltaMarkerPoint);

        ((ParamBase)SaParamArray[(long)ParamDef.SET485_FUNC_DISPMODE2]).AddAfterNotification(OnChangeDisplay);
        // OptAnalyzerΉ
        ((ParamBase)SaParamArray[(long)ParamDef.SET485_FUNC_DISPMODE2]).AddAfterNotification(OnAppOptampWDM);
        // PassFail OnChange
        ((ParamBase)SaParamArray[(long)ParamDef.SET270_PF_PASS_FAIL]).AddAfterNotification(OnChangeDisplay);
        ((ParamBase)SaParamArray[(long)ParamDef.SET270_PF_PASS_FAIL]).AddAfterNotification(OnAppOptampWDM);

        // PMD
        ((ParamBase)SaParamArray[(long)ParamDef.SET322_FUNC_ANALYZE_MODE]).AddAfterNotification(OnAppOptampWDM);
        ((ParamBase)SaParamArray[(long)ParamDef.SET322_FUNC_ANALYZE_MODE]).AddAfterNotification(OnAppPMD);

        // y_\[Xf\RL
        for (long i = (long)OsaClassLibrary.ParamDef.SET311_SPECTROGRAM_RESOURCE_1; i <= (long)OsaClassLibrary.ParamDef.SET320_SPECTROGRAM_RESOURCE_10; i++)
        {
          ((ParamBase)SaParamArray[i]).AddAfterNotification(OnChangeDisplay);
        }

        // Trace Marker Frequency
        ((ParamBase)SaParamArray[(long)ParamDef.SET469_MKR_TRACE_FREQ]).AddAfterNotification(OnChangeTraceMarkerFreq);
        ((ParamBase)SaParamArray[(long)ParamDef.SET475_MKR_DELTA_FREQ]).AddAfterNotification(OnChangeDeltaMarkerFreq);
        // Trace C\[XPl[g
        ((ParamBase)SaParamArray[(long)ParamDef.SET469_MKR_TRACE_FREQ]).AddAfterNotification(OnChangeTraceMarkerFreqRaw);
        ((ParamBase)SaParamArray[(long)ParamDef.SET475_MKR_DELTA_FREQ]).AddAfterNotification(OnChangeDeltaMarkerFreqRaw);
        // Ί֐
        ((ParamBase)SaParamArray[(long)ParamDef.SET145_MEAS_AIRVAC]).AddAfterNotification(OnChangeTraceMarkerFreqRaw);
        ((ParamBase)SaParamArray[(long)ParamDef.SET145_MEAS_AIRVAC]).AddAfterNotification(OnChangeDeltaMarkerFreqRaw);

        // Ambda Marker Frequency
        ((ParamBase)SaParamArray[(long)ParamDef.SET448_MKR_LAMBDA_A_FREQ]).AddAfterNotification(OnChangeRambdaAMarkerFreq);
        ((ParamBase)SaParamArray[(long)ParamDef.SET449_MKR_LAMBDA_B_FREQ]).AddAfterNotification(OnChangeRambdaBMarkerFreq);

        // kęύXLevelMarker
        ((ParamBase)SaParamArray[(long)ParamDef.SET453_MKR_LOG_ABS_C]).AddAfterNotification(OnChangeMkrCLogAbs);
        ((ParamBase)SaParamArray[(long)ParamDef.SET454_MKR_LOG_REL_C]).AddAfterNotification(OnChangeMkrCLogRef);
        ((ParamBase)SaParamArray[(long)ParamDef.SET455_MKR_LOG_NOR_C]).AddAfterNotification(OnChangeMkrCLogNor);
        ((ParamBase)SaParamArray[(long)ParamDef.SET456_MKR_LIN_ABS_C]).AddAfterNotification(OnChangeMkrCLinAbs);
        ((ParamBase)SaParamArray[(long)ParamDef.SET457_MKR_LIN_REL_C]).AddAfterNotification(OnChangeMkrCLinRef);
        ((ParamBase)SaParamArray[(long)ParamDef.SET458_MKR_LIN_NOR_C]).AddAfterNotification(OnChangeMkrCLinNor);
        ((ParamBase)SaParamArray[(long)ParamDef.SET459_MKR_LOG_ABS_D]).AddAfterNotification(OnChangeMkrDLogAbs);
        ((ParamBase)SaParamArray[(long)ParamDef.SET460_MKR_LOG_REL_D]).AddAfterNotification(OnChangeMkrDLogRef);
        ((ParamBase)SaParamArray[(long)ParamDef.SET461_MKR_LOG_NOR_D]).AddAfterNotification(OnChangeMkrDLogNor);
        ((ParamBase)SaParamArray[(long)ParamDef.SET462_MKR_LIN_ABS_D]).AddAfterNotification(OnChangeMkrDLinAbs);
        ((ParamBase)SaParamArray[(long)ParamDef.SET463_MKR_LIN_REL_D]).AddAfterNotification(OnChangeMkrDLinRef);
        ((ParamBase)SaParamArray[(long)ParamDef.SET464_MKR_LIN_NOR_D]).AddAfterNotification(OnChangeMkrDLinNor);

        ((ParamBase)SaParamArray[(long)ParamDef.SET156_MKR_LOG_DIV_ABS]).AddAfterNotification(OnChangeLogDivAbs);
        ((ParamBase)SaParamArray[(long)ParamDef.SET157_MKR_LOG_DIV_REF]).AddAfterNotification(OnChangeLogDivRel);
        ((ParamBase)SaParamArray[(long)ParamDef.SET158_MKR_LOG_DIV_NOR]).AddAfterNotification(OnChangeLogDivNormalize);
        ((ParamBase)SaParamArray[(long)ParamDef.SET164_MKR_LIN_LEVEL_ABS]).AddAfterNotification(OnChangeLinearLevelAbs);
        ((ParamBase)SaParamArray[(long)ParamDef.SET165_MKR_LIN_LEVEL_REF]).AddAfterNotification(OnChangeLinearLevelRel);
        ((ParamBase)SaParamArray[(long)ParamDef.SET166_MKR_LIN_LEVEL_NOR]).AddAfterNotification(OnChangeLinearLevelNorm);

        // gōMarkerSwitchύX
        // Delta Marker
        ((ParamBase)SaParamArray[(long)ParamDef.SET477_MKR_DELTA]).AddAfterNotification(OnChangeDeltaMkrSwitchChanged);

        // Trace Marker
        ((ParamBase)SaParamArray[(long)ParamDef.SET471_MKR_TRACE]).AddAfterNotification(OnChangeTraceMkrSwitchChanged);

        // Lambda_AMarkerSwitchύX
        ((ParamBase)SaParamArray[(long)ParamDef.SET452_MKR_LAMBDA_ONOFF]).AddAfterNotification(OnChangeLambdaMkrSwitchChanged);
        // Level_MarkerSwitchύX
        ((ParamBase)SaParamArray[(long)ParamDef.SET465_MKR_LEVEL_ONOFF]).AddAfterNotification(OnChangeLevelMkrSwitchChanged);

        // This handler is attached to the active trace's sampling-points parameter, obtained from
        // m_ParamSys rather than from SaParamArray. When the point count changes, OnChangePoints
        // re-places the trace and delta markers from their stored fractions.
        m_ParamSys.GetParamSamplingPoints(TraceIndex.ACTIVE_TRACE).AddAfterNotification(OnChangePoints);
      }

      /// <summary>
      /// Control Message 
      /// </summary>
      /// <param name="msg"></param>
      /// <returns></returns>
      private ReturnStatus MessageHandlerContorl(DocMsg msg)
      {
        OSADocMsgAppCtrl_Type mMsgAppType;				// @\CD
        OSADocCtrlMsg_ID mMsgCtrlID;					// Ctrl message ID
        ReturnStatus ret = ReturnStatus.NORMAL;			// return parameter

        // Get MessageType & ID
        mMsgAppType	= ( OSADocMsgAppCtrl_Type )msg.Type;
        // The raw Type and ID of the message are reinterpreted as the OSA control enums. Any value
        // without a matching case reaches the default branch and returns NORMAL.
        mMsgCtrlID	= (OSADocCtrlMsg_ID)msg.ID;

        // Boot finish resets the marker switches and span sync. A set-up step-up may stop
        // measurement. Every other type returns NORMAL.
        switch( mMsgAppType )
        {
        // At boot finish all four marker switches are written off through DocParamLib, in the
        // order lambda, level, trace, delta.
        case	OSADocMsgAppCtrl_Type.MSG_CTRL_BOOT_FINISH :
          //@gōocgEhł
          DocParamLib.GetInstance().SetParamValue(ParamDef.SET452_MKR_LAMBDA_ONOFF,(long)OnOffSwitch.SW_OFF);
          // Level switch off. Together with the lambda write above, both linked switches end up
          // off whichever order their handlers observe.
          DocParamLib.GetInstance().SetParamValue(ParamDef.SET465_MKR_LEVEL_ONOFF,(long)OnOffSwitch.SW_OFF);
          DocParamLib.GetInstance().SetParamValue(ParamDef.SET471_MKR_TRACE,(long)OnOffSwitch.SW_OFF);
          DocParamLib.GetInstance().SetParamValue(ParamDef.SET477_MKR_DELTA,(long)OnOffSwitch.SW_OFF);

          //Issue by Span uneditable
          if (m_ParamSys.GetParamValue(ParamDef.SET267_TRACE_SPANSYNC) != 0)
          {
						// Span sync is written only when it is nonzero, so an already-cleared
						// value is not written again.
						m_ParamSys.SetParamValue(ParamDef.SET267_TRACE_SPANSYNC, 0);
          }

          // ϐ\ł̓[Þ沨ʿʂւ̖߂ŋƎ摜~
          if (!m_OSADoc.BootStart)
          {
            // A graph-init view message is sent only while the document's BootStart is false. The
            // same message is sent after trace and delta wavelength changes in
            // OnChangeTraceMarkerWl and OnChangeDeltaMarkerWl.
            ViewMsg viewMsg = new ViewMsg();
            viewMsg.SaViewMsgType = ViewMsgType.SA_MSG_VIEW_OSAAPP_RCTRL;
            viewMsg.ID = (long)ViewMsgOSAAppRCtrl.SA_MSG_VIEW_PARAM_GRAPH_INIT_VIEW;
            SaPlatform.SendToView(viewMsg);
          }
          break;
        case	OSADocMsgAppCtrl_Type.MSG_CTRL_SET_UP_MENU_STEP :	// b Ready to measure condition
          // Only the step-up ID is handled. Other IDs of this type fall through and return NORMAL.
          if (mMsgCtrlID == OSADocCtrlMsg_ID.MSG_CTRL_SET_UP_MENU_STEP_UP)	// f throughnictionfB
          {
            object newvalue = new object();
            // The display check is called directly with the pass/fail ID and an empty object,
            // which it ignores. It returns false only when the active trace display is on and the
            // platform is not in remote state; in that case the method returns MEAS_STOP at once
            // and leaves the start wavelength untouched.
            if (!OnCheckActTraceDisplayOff((long)ParamDef.SET270_PF_PASS_FAIL, newvalue))
            {
              ret = ReturnStatus.MEAS_STOP;
              return ret;
            }

            // The trace marker parameter value is copied as it stands into the start wavelength
            // parameter.
            double DTraceMarkerStep = m_ParamSys.GetParamDouble(ParamDef.SET466_MKR_TRACE);
            m_ParamSys.SetParamDouble(ParamDef.SET101_STARTWAVELENGTH, DTraceMarkerStep);
          }
          break;
        default:
          break;
        }
        return ret;
      }
      /// <summary>
      /// wᑪtReset
      /// </summary>
      private void ChangeTraceDeltaStep()
      {
        long	mTraceType;
        // The step is changed when the active trace type is 0, or when it is 2 and the trace
        // selected by GetValueCaluclateTrace1 has type 0. Any other combination leaves both
        // encoder steps as they are.
        mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
        bool bChangeStep = false;
        if (mTraceType == 0)
        {
          bChangeStep = true;
        }
        else if (mTraceType == 2)
        {
          long SelectTrace = m_ParamSys.GetValueCaluclateTrace1(TraceIndex.ACTIVE_TRACE);
          if (m_ParamSys.GetValueTraceType((TraceIndex)SelectTrace) == 0)
          {
            bChangeStep = true;
          }
        }

        if (bChangeStep)
        {
          double dStart = m_ParamSys.GetDoubleStartWavelength(TraceIndex.WAVELENGTH_TRACE);
          double dStop = m_ParamSys.GetDoubleStopWavelength(TraceIndex.WAVELENGTH_TRACE);
          long sampPoint = m_ParamSys.GetSamplingPointsValue(TraceIndex.WAVELENGTH_TRACE);

          // The point count is capped at 581 before dividing. For example, start 1500, stop 1600
          // and 1001 points give a step of 100/581, about 0.172. With 501 points the step is
          // 100/501, about 0.1996.
          if (sampPoint > 581)
          {
            sampPoint = 581;
          }

          double dStep = (dStop - dStart) / sampPoint;
          // Trace and delta marker parameters always receive the same step value.
          m_ParamSys.SetEncoderStep(ParamDef.SET466_MKR_TRACE, dStep);
          m_ParamSys.SetEncoderStep(ParamDef.SET472_MKR_DELTA, dStep);
        }
      }
      /// <summary>
      /// Trace }[Jkf
      /// </summary>
      /// <param name="SwOnOff"></param>
      private void ChangeTraceMarkerOnOff(OnOffSwitch SwOnOff)
      {
        // The trace switch is written only while the trace marker parameter is the current set-up
        // item. Otherwise the call has no effect.
        if (m_OSADoc.SetUpID == (int)ParamDef.SET466_MKR_TRACE)
        {
          m_ParamSys.SetParamValue(ParamDef.SET471_MKR_TRACE, (long)SwOnOff);
        }
      }
      /// <summary>
      /// delta}[Jkf
      /// </summary>
      /// <param name="SwOnOff"></param>
      private void ChangeDeltaMarkerOnOff(OnOffSwitch SwOnOff)
      {
        // The delta switch is written only while the delta marker parameter is the current set-up
        // item.
        if (m_OSADoc.SetUpID == (int)ParamDef.SET472_MKR_DELTA)
        {
          m_ParamSys.SetParamValue(ParamDef.SET477_MKR_DELTA, (long)SwOnOff);
        }
      }
      /// <summary>
      /// ^}[Jkf
      /// </summary>
      /// <param name="SwOnOff"></param>
      private void ChangeLambdaMarkerOnOff(OnOffSwitch SwOnOff)
      {
        // Unlike the trace and delta helpers, the lambda switch is written with no set-up check.
        m_ParamSys.SetParamValue(ParamDef.SET452_MKR_LAMBDA_ONOFF, (long)SwOnOff);
      }
      /// <summary>
      /// x}[Jkf
      /// </summary>
      /// <param name="SwOnOff"></param>
      private void ChangeLevelMarkerOnOff(OnOffSwitch SwOnOff)
      {
        // The level switch is likewise written with no set-up check. Callers decide when it should
        // turn off.
        m_ParamSys.SetParamValue(ParamDef.SET465_MKR_LEVEL_ONOFF, (long)SwOnOff);
      }
      /// <summary>
      /// Marker̔䗦̌
      /// </summary>
      /// <param name="dStart"></param>
      /// <param name="dStop"></param>
      /// <param name="dData"></param>
      /// <returns></returns>
      private double MarkerRaiteCal(double dStart, double dStop, double dData)
      {
        // Maps dData linearly onto 0..1 over dStart..dStop and clamps the result. For example,
        // 1500..1600 with data 1525 gives 0.25, and data 1450 gives -0.5, clamped to 0. When start
        // equals stop, a different dData gives an infinity that is clamped to 0 or 1, while an
        // equal dData gives NaN, which passes both checks unchanged.
        double dMarkerRate = (dData - dStart)/(dStop - dStart);
        if( dMarkerRate < 0 )
        {
          dMarkerRate = 0;
        }
        if( dMarkerRate > 1 )
        {
          dMarkerRate = 1;
        }
        return	dMarkerRate;	// Return{TNAԂ
      }

      /// <summary>
      /// MarkerPoinť
      /// </summary>
      /// <param name="MarkerPosition"></param>
      /// <returns></returns>
      private long CalcMarkerPoint(double MarkerPosition)
      {
        // Whenever the wavelength trace's point count differs from the active trace's, it replaces
        // it. The result therefore always depends on the wavelength trace count.
        long mMaxPoint = m_ParamSys.GetSamplingPointsValue(TraceIndex.ACTIVE_TRACE);
        // Actual Pointwvʃ[hʂƓ悤ύXB
        long MaxPoint = m_ParamSys.GetSamplingPointsValue(TraceIndex.WAVELENGTH_TRACE);
        if( mMaxPoint != MaxPoint )
        {
          mMaxPoint = MaxPoint;
        }
        long MinPoint = 0;
        long MaxMarkerPoint = mMaxPoint - 1;

        // The value is truncated toward zero, not rounded. With 1001 points, 0.25 gives 250 and
        // 0.9999 gives 999. The clamps keep the result in 0..points-1. OnChangeTraceMarkerPoint
        // and OnChangeDeltaMarkerPoint use the inverse mapping.
        long mPoint = ( long )( ( mMaxPoint - 1 ) * MarkerPosition );
        if( mPoint < MinPoint )
        {
          mPoint = MinPoint;
        }
        else if( mPoint > MaxMarkerPoint )
        {
          mPoint = MaxMarkerPoint;
        }
        return mPoint;
      }
      /// <summary>
      /// ̌
      /// </summary>
      /// <param name="MarkerPosition"></param>
      /// <returns></returns>
      private long CalcRambdaMarkerPoint(double MarkerPosition)
      {
				// Uses a fixed 0..580 scale regardless of the current sampling count, and rounds
				// half up for non-negative input. For example, 0.3 gives 174.5, truncated to 174,
				// and 0.301 gives 175. The point handlers for A and B invert this with
				// MarkerRaiteCal(0, 580, point).
				long mPoint = (long)(580 * MarkerPosition + 0.5);	// sampling 580 point
        if( mPoint < 0 )
        {
          mPoint = 0;
        }
        else if( mPoint > 580 )
        {
          mPoint = 580;
        }
        return mPoint;
      }
      // ł͈͓`FbN
      private bool CheckMinMax(double dMin, double dMax, ref double dData)
      {
        // Clamps dData into dMin..dMax in place. It returns false only when it had to move the
        // value; for example, range 1500..1600 with 1620 becomes 1600 and returns false.
        bool ret = true;
        if( dData < dMin )
        {
          dData = dMin;
          ret = false;
        }
        else if( dMax < dData )
        {
          dData = dMax;
          ret = false;
        }
        return ret;
      }
      /// <summary>
      /// g[X͈͓̓`FbN
      /// ZeroX͈͊O͕̎ZeroX̍őߖT܂Ŗ߂B
      /// </summary>
      private bool CheckMinMax2(double dMin, double dMax, long lPoint, ref double dData)
      {
        // A value inside dMin..dMax is returned unchanged with true. A value below dMin is
        // replaced by the first sample point, at or above lPoint, whose corrected wavelength
        // exceeds dMin. A value above dMax is replaced by the first point, walking down from
        // lPoint toward point 1, whose corrected wavelength is below dMax.
        bool ret = true;
        double dWavelength;
        long Point;
        long MaxPoint = m_ParamSys.GetSamplingPointsValue(TraceIndex.ACTIVE_TRACE);
        // dMin < dDataȂ܂Apointf[Ȃ܂ŃJEgAbvB
        if( dData < dMin )
        {
          for( Point = lPoint; Point < MaxPoint; Point++ )
          {
            dWavelength = m_ParamSys.GetWaveLengthfromPoint(TraceIndex.ACTIVE_TRACE, Point);
            // The active trace's air/vacuum correction is added to each point's wavelength, so the
            // value compared with dMin is the corrected one. The downward search below does the
            // same.
            dWavelength += m_ParamSys.GetAirVacCorrNum(TraceIndex.ACTIVE_TRACE);
            if( dMin < dWavelength )
            {
              dData = dWavelength;
              break;
            }
          }
          // When the upward search reaches MaxPoint without a match, the value is clamped to dMin
          // and false is returned.
          if( Point == MaxPoint )		// ׂẴf[^dMinȂ
          {
            dData = dMin;
            ret = false;
          }
        }
        else if( dMax < dData )
        {
          for( Point = lPoint; Point > 0; Point-- )
          {
            dWavelength = m_ParamSys.GetWaveLengthfromPoint(TraceIndex.ACTIVE_TRACE, Point);
            dWavelength += m_ParamSys.GetAirVacCorrNum(TraceIndex.ACTIVE_TRACE);
            if( dMax > dWavelength )
            {
              dData = dWavelength;
              break;
            }
          }
          if( Point < 0 )		// ׂẴf[^dMaxȏ
          {
            dData = dMax;
            ret = false;
          }
        }
        return ret;
      }
      // nXx}[JߖT}[JڍsB
      /// <summary>
      /// Trace Marker̈ړ
      /// </summary>
      private void MoveTraceMarkerPoint()
      {
        // Nothing is written during preset or recall. This stops a fraction that BeforePreset has
        // zeroed, or one not yet recomputed, from overwriting the marker parameters.
        if (m_OSADoc.PresetFlag || m_OSADoc.RecallFlg)
        {
          return;
        }
        // Outside zero span, the fraction is turned into a wavelength over the function start/stop
        // range. When GetPointfromWaveLength succeeds, that wavelength is replaced by the returned
        // point's wavelength plus the air/vacuum correction. For example, 1500..1600 with fraction
        // 0.3 gives 1530 before this snap.
        if( !m_ParamSys.IsZeroSpan() )
        {
          double dStartWL = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
          double dStopWL = m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
          double dMarkerWL = ( dStopWL - dStartWL ) * m_TraceMarker + dStartWL;
          long ClosePoint = 0;
          if( m_ParamSys.GetPointfromWaveLength(TraceIndex.ACTIVE_TRACE, dMarkerWL, ref ClosePoint) )	// <-- }[J܂đ
          {
            dMarkerWL = m_ParamSys.GetWaveLengthfromPoint(TraceIndex.ACTIVE_TRACE, ClosePoint);
            dMarkerWL += m_ParamSys.GetAirVacCorrNum(TraceIndex.ACTIVE_TRACE);
          }
          // SET467 carries the after-handlers registered in SetDelegate, which derive the
          // fraction, point, frequency and raw copy from this wavelength.
          m_ParamSys.SetParamDouble( ParamDef.SET467_MKR_TRACE_WL, dMarkerWL );
          return;
        }
        // In zero span the marker is placed by sample index, using the wavelength trace's point
        // count, instead of by wavelength.
        long mTracePoint = CalcMarkerPoint( m_TraceMarker );
        m_ParamSys.SetParamValue( ParamDef.SET470_MKR_TRACE_POINT, mTracePoint );
      }

      /// <summary>
      /// Delta Marker̈ړ
      /// </summary>
      private void MoveDeltaMarkerPoint()
      {
        // Same steps as MoveTraceMarkerPoint, applied to m_DeltaMarker and the delta wavelength
        // and point parameters.
        if( m_OSADoc.PresetFlag || m_OSADoc.RecallFlg )
        {
          return;
        }
        if( !m_ParamSys.IsZeroSpan() )
        {
          double dStartWL = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
          double dStopWL = m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
          double dMarkerWL = ( dStopWL - dStartWL ) * m_DeltaMarker + dStartWL;
          long ClosePoint = 0;
          if( m_ParamSys.GetPointfromWaveLength(TraceIndex.ACTIVE_TRACE, dMarkerWL, ref ClosePoint) )	// <-- }[J܂đ
          {
            dMarkerWL = m_ParamSys.GetWaveLengthfromPoint(TraceIndex.ACTIVE_TRACE, ClosePoint);
            dMarkerWL += m_ParamSys.GetAirVacCorrNum(TraceIndex.ACTIVE_TRACE);
          }
          m_ParamSys.SetParamDouble( ParamDef.SET473_MKR_DELTA_WL, dMarkerWL );
          return;
        }
        long mDeltaPoint = CalcMarkerPoint( m_DeltaMarker );
        m_ParamSys.SetParamValue( ParamDef.SET476_MKR_DELTA_POINT, mDeltaPoint );
      }

      /// <summary>
      /// A}[J̈ړ
      /// </summary>
      private void MoveRambdaAMarkerWavelength()
      {
        if( m_OSADoc.PresetFlag || m_OSADoc.RecallFlg )
        {
          return;
        }
        // Unlike trace and delta, the A wavelength is written without snapping to a sample point
        // or adding any air/vacuum correction.
        if( !m_ParamSys.IsZeroSpan() )
        {
          double dStartWL, dStopWL, dMarkerWL;
          //WLȊOڑOΏۊOB
          dStartWL = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
          dStopWL = m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
          dMarkerWL = ( dStopWL - dStartWL ) * m_RambdaAMarker + dStartWL;
          m_ParamSys.SetParamDouble( ParamDef.SET446_MKR_LAMBDA_A, dMarkerWL );
          return;
        }
        // In zero span, A uses the fixed 580-step scale of CalcRambdaMarkerPoint rather than the
        // sampling count used for trace and delta.
        long mRambdaAPoint = CalcRambdaMarkerPoint( m_RambdaAMarker );
        m_ParamSys.SetParamValue( ParamDef.SET450_MKR_LAMBDA_A_POINT, mRambdaAPoint );
      }

      /// <summary>
      /// B}[J̈ړ
      /// </summary>
      private void MoveRambdaBMarkerWavelength()
      {
        if( m_OSADoc.PresetFlag || m_OSADoc.RecallFlg )
        {
          return;
        }
        // Same as marker A: the B wavelength is written unsnapped outside zero span, and the B
        // point uses the fixed 580-step scale in zero span.
        if( !m_ParamSys.IsZeroSpan() )
        {
          double dStartWL, dStopWL, dMarkerWL;
          //WLȊOڑOΏۊOB
          dStartWL = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
          dStopWL = m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
          dMarkerWL = ( dStopWL - dStartWL ) * m_RambdaBMarker + dStartWL;
          m_ParamSys.SetParamDouble( ParamDef.SET447_MKR_LAMBDA_B, dMarkerWL );
          return;
        }
        long mRambdaBPoint = CalcRambdaMarkerPoint( m_RambdaBMarker );
        m_ParamSys.SetParamValue( ParamDef.SET451_MKR_LAMBDA_B_POINT, mRambdaBPoint );
      }

      /// <summary>
      /// Air/VacӁATD}[JWavelengthύX
      /// </summary>
      /// <param name="ID_Raw"></param>
      /// <param name="ID_Marker"></param>
      private void ChangeAirVacTDMarker(ParamDef ID_Raw, ParamDef ID_Marker)
      {
        // Does nothing during preset or recall, or in zero span. Only the trace and delta marker
        // IDs select a fraction; any other ID_Marker returns without writing.
        if( m_OSADoc.PresetFlag || m_OSADoc.RecallFlg )
        {
          return;
        }
        if( !m_ParamSys.IsZeroSpan() )
        {
          double dMarkerRate = 0.0;
          if( ID_Marker == ParamDef.SET466_MKR_TRACE )
          {
            dMarkerRate = m_TraceMarker;
          }
          else if( ID_Marker == ParamDef.SET472_MKR_DELTA )
          {
            dMarkerRate = m_DeltaMarker;
          }
          else
          {
            return;
          }
          double StartWavelength = m_ParamSys.GetParamDouble(ParamDef.SET493_FUNC_JIN_START_WL);
          double StopWavelength = m_ParamSys.GetParamDouble(ParamDef.SET494_FUNC_JIN_STOP_WL);
          double StartWL = m_ParamSys.GetDoubleStartWavelength(TraceIndex.ACTIVE_TRACE);
          double StopWL = m_ParamSys.GetDoubleStopWavelength(TraceIndex.ACTIVE_TRACE);

          // The marker wavelength is rebuilt from the fraction over the function start/stop range.
          // Then the air state of the wavelength trace is compared with that of the active trace.
          double dWavelength = (StopWavelength - StartWavelength) * dMarkerRate + StartWavelength;
          bool bBeforeAir = m_ParamSys.IsAir(TraceIndex.WAVELENGTH_TRACE);
          bool bAfterAir = m_ParamSys.IsAir(TraceIndex.ACTIVE_TRACE);

          // When the two air states differ, the correction is subtracted to reach the active
          // trace's uncorrected scale. If that value falls outside the active trace's start and
          // stop, the rebuilt wavelength is written as it is.
          if( bBeforeAir != bAfterAir)
          {
            double dNewValue = dWavelength - m_ParamSys.GetAirVacCorrNum(TraceIndex.ACTIVE_TRACE);
            if(!CheckMinMax(StartWL, StopWL, ref dNewValue))
            {
              m_ParamSys.SetParamDouble( ID_Raw, dWavelength);
              return;
            }

            // Otherwise the value snaps to the returned point and the correction is added back.
            // CheckMinMax2 then searches neighbouring points to bring the result inside the
            // function start/stop range.
            long ClosePoint = 0;
            if( m_ParamSys.GetPointfromWaveLength(TraceIndex.ACTIVE_TRACE, dNewValue, ref ClosePoint))
            {
              dWavelength = m_ParamSys.GetWaveLengthfromPoint(TraceIndex.ACTIVE_TRACE, ClosePoint);
              dWavelength += m_ParamSys.GetAirVacCorrNum(TraceIndex.ACTIVE_TRACE);
              CheckMinMax2(StartWavelength, StopWavelength, ClosePoint, ref dWavelength);
            }
            m_ParamSys.SetParamDouble( ID_Raw, dWavelength );
          }
          else
          {
            // When both air states match, the rebuilt wavelength snaps to the returned point's
            // wavelength, with no correction added.
            long ClosePoint = 0;
            if( m_ParamSys.GetPointfromWaveLength(TraceIndex.ACTIVE_TRACE, dWavelength, ref ClosePoint) )
            {
              dWavelength = m_ParamSys.GetWaveLengthfromPoint(TraceIndex.ACTIVE_TRACE, ClosePoint);
            }
            m_ParamSys.SetParamDouble( ID_Raw, dWavelength );
          }
        }
      }

      /// <summary>
      ///  TD}[JWl̕ϊ
      /// </summary>
      /// <param name="ID_Freq"></param>
      /// <param name="ID_Wave"></param>
      private void SetTDMarFreqToWave(ParamDef ID_Freq, ParamDef ID_Wave)
      {
        // WavelengthTOACTIVE_TRACE[hʂ̂̐ݒl
        double Wavelength = m_ParamSys.GetParamDouble( ID_Wave );
        //ݒlmFif	WavelengthiWavelengthj	Limitiouselimitj
        // Wavelength > Limit       `FbN@ylimitͭLimitɂݒ肷B
        // Wavelength < Limit       `FbN@yFrequencyGXeB̂ՂܤB

        // FrequencyTOACTIVE_TRACE[hʂ̂̐ݒl
        double Frequency = m_ParamSys.GetParamDouble( ID_Freq );

        // Frequency   10    1000  Tx̑͂ߕϊȂBݒl̂܏oB
        if( Frequency < 1000 )
        {
          // FrequencyfWavelengthɕϊB
          Wavelength = m_ParamSys.ConvertFreqToWl(Frequency);
        }
        //ݒlmFi2WavelengthiWavelengthjA
        m_ParamSys.SetParamDouble( ID_Wave, Wavelength );
      }

      /// <summary>
      /// aw raw {ݒlialjւ̕ϊ
      /// </summary>
      private void SetTDMarFreqRawToAct(ParamDef ID_Freq_Raw, ParamDef ID_Freq)
      {
        // Frequency Raw ݒl
        double FrequencyRaw = m_ParamSys.GetParamDouble( ID_Freq_Raw );
        //Frequency Raw fZFrequency iActualjϊB
        // Raw l WavelengthɕϊāAWavelength FrequencyɕϊB
        // C\[XyΉ [C]
        double Wavelength = m_ParamSys.ConvertFreqToWl(FrequencyRaw);	// Raw l WavelengthɕϊC\[X
        // The actual frequency is the raw frequency converted to wavelength and straight back
        // again. Whatever that round trip yields is written to ID_Freq.
        double Frequency;
        Frequency = m_ParamSys.ConvertWlToFreq(Wavelength);				// Wavelength FrequencyɕϊC\[X
        // ٗpnIvV̍wetԍώg[ɃZbgB
        m_ParamSys.SetParamDouble( ID_Freq, Frequency );
      }

      /// <summary>
      /// Amda A}[J  MwFrequencyʂɑΉl̕ϊ
      /// </summary>
      /// <param name="ID_Freq"></param>
      /// <param name="ID_Wave"></param>
      private void SetRambdaFreqToWave(ParamDef ID_Freq, ParamDef ID_Wave)
      {
        // FrequencyTOACTIVE_TRACE[hʂ̂̐ݒl
        double Frequency = m_ParamSys.GetParamDouble( ID_Freq );

        // Frequency   10    1000  Tx̑͂ߕϊȂBݒl̂܏oB

        if( Frequency < 1000 )
        {
          // FrequencyfWavelengthɕϊB
          double Wavelength = m_ParamSys.ConvertFreqToWl(Frequency);

          // WavelengthđΉWl(ID_Wave)ɃZbgB
          m_ParamSys.SetParamDouble( ID_Wave, Wavelength );
        }
      }

      /// <summary>
      /// TD}[JWlւ̕ϊ
      /// TDMkrɐݒLmAܩVIS͈̔OȂ΃Δł
      /// </summary>
      /// <param name="IDP_RAW"></param>
      /// <param name="IDP_Wave"></param>
      private void SetTDMarkerWave(ParamDef IDP_RAW, ParamDef IDP_Wave)
      {
        // The raw wavelength parameter is copied unchanged into the marker parameter, for example
        // SET467 into SET466 or SET473 into SET472.
        double dStartWL = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
        double dStopWL = m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
        // TraceMarker
        double dTD = m_ParamSys.GetParamDouble( IDP_RAW );
        // 肷pV֍LBĉAIRACIRԂ悤ȐȂ΂Ȃ܂
        m_ParamSys.SetParamDouble( IDP_Wave, dTD );
      }

      /// <summary>
      /// Outside zero span, this rebuilds m_TraceMarker from the new wavelength over the function
      /// range, writes the matching point, and requests a graph re-init unless BootStart is set. In
      /// zero span it does nothing.
      /// </summary>
      private void OnChangeTraceMarkerWl(long Id, object newvalue)
      {
        if(!m_ParamSys.IsZeroSpan() )
        {
          double dWl = m_ParamSys.GetParamDouble( ParamDef.SET467_MKR_TRACE_WL );		// Trace Marker literal wavelenth
          double dStartWL = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
          double dStopWL = m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
          m_TraceMarker = MarkerRaiteCal(dStartWL, dStopWL, dWl);

          // This overload returns the point directly. The Move methods use the ref overload with a
          // success flag instead.
          long mPoint = m_ParamSys.GetPointfromWaveLength(TraceIndex.ACTIVE_TRACE, dWl);
          m_ParamSys.SetParamValue(ParamDef.SET470_MKR_TRACE_POINT, mPoint);

          // ϐ\ł̓[Þ沨ʿʂւ̖߂ŋƎ摜~
          if (!m_OSADoc.BootStart)
          {
            ViewMsg viewMsg = new ViewMsg();
            viewMsg.SaViewMsgType = ViewMsgType.SA_MSG_VIEW_OSAAPP_RCTRL;
            viewMsg.ID = (long)ViewMsgOSAAppRCtrl.SA_MSG_VIEW_PARAM_GRAPH_INIT_VIEW;
            SaPlatform.SendToView(viewMsg);
          }
        }
      }
      /// <summary>
      /// Trace MarkerWl̕ύXAĂ@WlɕϊB
      /// </summary>
      /// <param name="Id"></param>
      /// <param name="newvalue"></param>
      private void OnChangeTraceMarkerWl2(long Id, object newvalue)
      {
        // Wavelength ̒l̕ύXAĂ@Wl͕ϊB
        // ݒfoCXgxťyDouble->LongDouble+0.5
        // gTafs
        if( m_OSADoc.SetUpID != (int)ParamDef.SET468_MKR_TRACE_FREQ )
        {
          // WavelengthiBCi߈ʒuj
          double dWl = m_ParamSys.GetParamDouble( ParamDef.SET467_MKR_TRACE_WL );
          // Frequencyil
          double dFreq = m_ParamSys.ConvertWlToFreq(dWl);
          // SET469 gets the frequency converted from the wavelength, unless the set-up item is
          // SET468. This keeps the wavelength-to-frequency path from writing back while frequency
          // is the item being set.
          m_ParamSys.SetParamDouble( ParamDef.SET469_MKR_TRACE_FREQ, dFreq );
        }
      }
      /// <summary>
      /// Trace Marker̒l(Raw Wavelentfoq)ύXꂽꍇ́AWl̕ϊ
      /// </summary>
      private void OnChangeTraceMarkerRaw(long Id, object newvalue)
      {
        // Outside zero span, the trace wavelength is mirrored into the trace marker parameter
        // SET466, which InitMemberParams later reads for the trace fraction.
        if( !m_ParamSys.IsZeroSpan() )
        {
          SetTDMarkerWave(ParamDef.SET467_MKR_TRACE_WL, ParamDef.SET466_MKR_TRACE);
        }
      }
      /// <summary>
      /// Delta MarkerWl̕ύXꍇ
      /// </summary>
      /// <param name="Id"></param>
      /// <param name="newvalue"></param>
      private void OnChangeDeltaMarkerWl(long Id, object newvalue)
      {
        // Mirrors OnChangeTraceMarkerWl for delta: m_DeltaMarker and the delta point follow the
        // new delta wavelength outside zero span.
        if( !m_ParamSys.IsZeroSpan() )
        {
          // Wavelength
          double dWl = m_ParamSys.GetParamDouble( ParamDef.SET473_MKR_DELTA_WL );
          double dStartWL = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
          double dStopWL = m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
          // DeltaMarker̒lύX
          m_DeltaMarker = MarkerRaiteCal(dStartWL, dStopWL, dWl);

          // ݒP ƂV[P xX̊֌WB
          long mPoint = m_ParamSys.GetPointfromWaveLength(TraceIndex.ACTIVE_TRACE, dWl);
          m_ParamSys.SetParamValue(ParamDef.SET476_MKR_DELTA_POINT, mPoint);

          // ϐ\ł̓[Þ沨ʿʂւ̖߂ŋƎ摜~
          if (!m_OSADoc.BootStart)
          {
            ViewMsg viewMsg = new ViewMsg();
            viewMsg.SaViewMsgType = ViewMsgType.SA_MSG_VIEW_OSAAPP_RCTRL;
            viewMsg.ID = (long)ViewMsgOSAAppRCtrl.SA_MSG_VIEW_PARAM_GRAPH_INIT_VIEW;
            SaPlatform.SendToView(viewMsg);
          }
        }
      }
      //  DeltaMarkeȑWlύXꂽꍇ
      private void OnChangeDeltaMarkerWl2(long Id, object newvalue)
      {
        // ʂ̒l̕ύXAĂ@Τl͕ϊ
        // W܂Őݒ肷VP̒l
        if( m_OSADoc.SetUpID != (int)ParamDef.SET474_MKR_DELTA_FREQ )
        {
          // WavelngthiBCi߈ʒuj
          double dWl = m_ParamSys.GetParamDouble( ParamDef.SET473_MKR_DELTA_WL );
          // Frequencyil
          double dFreq = m_ParamSys.ConvertWlToFreq(dWl);
          // Skipped while SET474 is the set-up item. Otherwise the delta wavelength is converted
          // into SET475.
          m_ParamSys.SetParamDouble( ParamDef.SET475_MKR_DELTA_FREQ, dFreq );
        }
      }
      /// <summary>
      /// Delta Marker̒l(Raw)ύXꍇ
      /// </summary>
      /// <param name="Id"></param>
      /// <param name="newvalue"></param>
      private void OnChangeDeltaMarkerRaw(long Id, object newvalue)
      {
        // Outside zero span, the delta wavelength is mirrored into SET472, which InitMemberParams
        // reads for the delta fraction.
        if( !m_ParamSys.IsZeroSpan() )
        {
          SetTDMarkerWave(ParamDef.SET473_MKR_DELTA_WL, ParamDef.SET472_MKR_DELTA);
        }
      }
      /// <summary>
      /// A}[JWl̕ύXꍇ ʏO
      /// </summary>
      /// <param name="Id"></param>
      /// <param name="newvalue"></param>
      private void OnChangeRambdaAMarkerWl(long Id, object newvalue)
      {
        // Editing A while it is the set-up item turns the lambda switch off. A's fraction is then
        // recomputed from its new wavelength over the function range. In zero span nothing happens
        // here, and A is tracked through its point instead.
        if( !m_ParamSys.IsZeroSpan() )
        {
          //SΏۊOB
          if( m_OSADoc.SetUpID == (int)ParamDef.SET446_MKR_LAMBDA_A )
          {
            ChangeLambdaMarkerOnOff(OnOffSwitch.SW_OFF);
          }
          double Wavelength;
          double StartWavelength;
          double StopWavelength;
          Wavelength = m_ParamSys.GetParamDouble( ParamDef.SET446_MKR_LAMBDA_A );
          StartWavelength = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
          StopWavelength =  m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
          //ߖT
          m_RambdaAMarker = MarkerRaiteCal(StartWavelength, StopWavelength, Wavelength);
          //Point͎neґ\B
        }
      }
      //A}[JWl2̕ύK
      private void OnChangeRambdaAMarkerWl2(long Id, object newvalue)
      {
        if( !m_ParamSys.IsZeroSpan() )
        {
          // A's frequency is refreshed from its wavelength, unless A's frequency parameter is the
          // set-up item.
          if( m_OSADoc.SetUpID != (int)ParamDef.SET448_MKR_LAMBDA_A_FREQ )
          {
            double dWavelength = m_ParamSys.GetParamDouble( ParamDef.SET446_MKR_LAMBDA_A );
            double dFreq = m_ParamSys.ConvertWlToFreq(dWavelength);
            m_ParamSys.SetParamDouble( ParamDef.SET448_MKR_LAMBDA_A_FREQ, dFreq );
          }
        }
      }
      //A}[JṼEgWl3 gdg}[kڂƓ
      private void OnChangeRambdaAMarkerWl3(long Id, object newvalue)
      {
        if( !m_ParamSys.IsZeroSpan() )
        {
          // Keeps A not above B. When A's wavelength and fraction both exceed B's, B takes A's
          // fraction and wavelength. For example, on 1500..1600, moving A to 1570 (0.7) while B is
          // at 1550 (0.5) sets B to 1570 and 0.7. If both lie beyond stop, both fractions are 1,
          // and B is not moved.
          double dRambdaAValue = m_ParamSys.GetParamDouble( ParamDef.SET446_MKR_LAMBDA_A );
          double dRambdaBValue = m_ParamSys.GetParamDouble( ParamDef.SET447_MKR_LAMBDA_B );
          if( dRambdaAValue > dRambdaBValue 
            && m_RambdaAMarker > m_RambdaBMarker )
          {
            m_RambdaBMarker = m_RambdaAMarker;
            m_ParamSys.SetParamDouble( ParamDef.SET447_MKR_LAMBDA_B, dRambdaAValue );
          }
        }
      }
      // A}[JWlԕύXꍇAepOA}[Jʒu̒l̕ύX
      private void OnChangeRambdaAMarkerPoint(long Id, object newvalue)
      {
            // Zero-span counterpart of the A wavelength handlers: A's point over 0..580 gives its
            // fraction, so point 290 gives 0.5. B's point is raised to A's when A passes B in both
            // point and fraction.
            if( m_ParamSys.IsZeroSpan() )
            {
                long RambdaAMarkerPoint = m_ParamSys.GetParamValue( ParamDef.SET450_MKR_LAMBDA_A_POINT );
                long RambdaBMarkerPoint = m_ParamSys.GetParamValue( ParamDef.SET451_MKR_LAMBDA_B_POINT );
                m_RambdaAMarker = MarkerRaiteCal(0, 580, RambdaAMarkerPoint);

              if( RambdaAMarkerPoint > RambdaBMarkerPoint 
                && m_RambdaAMarker > m_RambdaBMarker )
              {
                m_RambdaBMarker = m_RambdaAMarker;
                m_ParamSys.SetParamValue( ParamDef.SET451_MKR_LAMBDA_B_POINT, RambdaAMarkerPoint );
              }
            }
          }
        //B}[JWl̕ύXꍇ
        private void OnChangeRambdaBMarkerWl(long Id, object newvalue)
        {
          // Mirror of the A handler: editing B as the set-up item turns the lambda switch off, and
          // B's fraction follows its new wavelength.
          if( !m_ParamSys.IsZeroSpan() )
          {
            //SΏۊOB
            if( m_OSADoc.SetUpID == (int)ParamDef.SET447_MKR_LAMBDA_B )
            {
              ChangeLambdaMarkerOnOff(OnOffSwitch.SW_OFF);
            }
            double Wavelength;
            double StartWavelength;
            double StopWavelength;
            Wavelength = m_ParamSys.GetParamDouble( ParamDef.SET447_MKR_LAMBDA_B );
            StartWavelength = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
            StopWavelength =  m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );
            //ߖT
            m_RambdaBMarker = MarkerRaiteCal(StartWavelength, StopWavelength, Wavelength);
            //Point͎neґ\B
          }
        }
        //B}[JWlύXꍇ2Eμ
        private void OnChangeRambdaBMarkerWl2(long Id, object newvalue)
        {
          // The zero-span and set-up checks are combined in one condition here. The effect matches
          // the A version: B's frequency follows B's wavelength.
          if( !m_ParamSys.IsZeroSpan() && m_OSADoc.SetUpID != (int)ParamDef.SET449_MKR_LAMBDA_B_FREQ )
          {
                double dWavelength = m_ParamSys.GetParamDouble( ParamDef.SET447_MKR_LAMBDA_B );
                double dFreq = m_ParamSys.ConvertWlToFreq(dWavelength);
                m_ParamSys.SetParamDouble( ParamDef.SET449_MKR_LAMBDA_B_FREQ, dFreq );
          }
        }
        //B}[JWlύXꍇ
        private void OnChangeRambdaBMarkerWl3(long Id, object newvalue)
        {
          if( !m_ParamSys.IsZeroSpan() )
          {
            // Keeps B not below A. When B's wavelength and fraction both fall under A's, A takes
            // B's fraction and wavelength.
            double dRambdaAValue = m_ParamSys.GetParamDouble( ParamDef.SET446_MKR_LAMBDA_A );
            double dRambdaBValue = m_ParamSys.GetParamDouble( ParamDef.SET447_MKR_LAMBDA_B );
            if( dRambdaBValue < dRambdaAValue 
              && m_RambdaBMarker < m_RambdaAMarker )
            {
              m_RambdaAMarker = m_RambdaBMarker;
              m_ParamSys.SetParamDouble( ParamDef.SET446_MKR_LAMBDA_A, dRambdaBValue );
            }
          }
        }
        //B}[JʒuύXꍇ
        private void OnChangeRambdaBMarkerPoint(long Id, object newvalue)
        {
            // In zero span, B's fraction comes from its point on the 0..580 scale. A's point is
            // lowered to B's when B drops under A in both point and fraction.
            if( m_ParamSys.IsZeroSpan() )
            {
                long RambdaBMarkerPoint = m_ParamSys.GetParamValue( ParamDef.SET451_MKR_LAMBDA_B_POINT );
                long RambdaAMarkerPoint = m_ParamSys.GetParamValue( ParamDef.SET450_MKR_LAMBDA_A_POINT );
              m_RambdaBMarker = MarkerRaiteCal(0, 580, RambdaBMarkerPoint);

              if( RambdaBMarkerPoint < RambdaAMarkerPoint 
                && m_RambdaBMarker < m_RambdaAMarker )
              {
                m_RambdaAMarker = m_RambdaBMarker;
                m_ParamSys.SetParamValue( ParamDef.SET450_MKR_LAMBDA_A_POINT, RambdaBMarkerPoint );
              }
            }
          }
          //Trace MarkerʒuύXꍇ̒l̕ύK
          private void OnChangeTraceMarkerPoint(long Id, object newvalue)
          {
            // In zero span, the trace fraction is the point divided over 0..points-1 of the
            // wavelength trace, the inverse of CalcMarkerPoint. For example, with 1001 points,
            // point 250 gives 0.25.
            if( m_ParamSys.IsZeroSpan() )
            {
                long TraceMarkerPoint = m_ParamSys.GetParamValue( ParamDef.SET470_MKR_TRACE_POINT );
                long LastPoint = m_ParamSys.GetSamplingPointsValue(TraceIndex.WAVELENGTH_TRACE);
                    m_TraceMarker = MarkerRaiteCal(0, LastPoint - 1, TraceMarkerPoint);
          }
        }
        //Delta MarkerʒuύXꍇ̒l̕ύK
        private void OnChangeDeltaMarkerPoint(long Id, object newvalue)
        {
            // The delta fraction uses the same 0..points-1 scale as the trace handler, taken from
            // the wavelength trace's full point count.
            if( m_ParamSys.IsZeroSpan() )
            {
                long DeltaMarkerPoint = m_ParamSys.GetParamValue( ParamDef.SET476_MKR_DELTA_POINT );
                long LastPoint = m_ParamSys.GetSamplingPointsValue(TraceIndex.WAVELENGTH_TRACE);
                  if( LastPoint > 581 )
                  {
                      LastPoint = 581;
                  }
                  m_DeltaMarker = MarkerRaiteCal(0, m_ParamSys.GetSamplingPointsValue(TraceIndex.WAVELENGTH_TRACE) - 1, DeltaMarkerPoint);
          }
        }
          //Display^Fail̕ύXꍇ̏
        private void OnChangeDisplay(long Id, object newvalue)
        {
          // Registered on display mode, pass/fail and the spectrogram resources. Trace and delta
          // marker parameters and their frequency forms are disabled while the active trace
          // display is on or IsPowerMonAutoMeasCal is true, and re-enabled otherwise.
          if (m_ParamSys.GetValueTraceDisplay(TraceIndex.ACTIVE_TRACE) == (long)TraceDisplaySwitch.TR_DISPLAY_ON ||
            m_ParamSys.IsPowerMonAutoMeasCal())
          {
            m_ParamSys.GetParameter(ParamDef.SET466_MKR_TRACE).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET472_MKR_DELTA).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET468_MKR_TRACE_FREQ).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET474_MKR_DELTA_FREQ).Enabled = false;
          }
          else
          {
            m_ParamSys.GetParameter(ParamDef.SET466_MKR_TRACE).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET472_MKR_DELTA).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET468_MKR_TRACE_FREQ).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET474_MKR_DELTA_FREQ).Enabled = true;
          }
        }
        //Trace KHzʂύX̒l̕ύX
        // KHz Wl raw
        private void OnChangeTraceMarkerFreq(long Id, object newvalue)
        {
          if( m_OSADoc.PresetFlag || m_OSADoc.RecallFlg )
          {
            return;
          }
          // On a SET469 change, SET468 first gets the round-trip frequency. Then
          // SetTDMarFreqToWave writes SET467, converting only frequencies below 1000; for 1000 or
          // more, the current wavelength is written back unchanged.
          SetTDMarFreqRawToAct(ParamDef.SET469_MKR_TRACE_FREQ, ParamDef.SET468_MKR_TRACE_FREQ);
          SetTDMarFreqToWave(ParamDef.SET469_MKR_TRACE_FREQ, ParamDef.SET467_MKR_TRACE_WL);
        }
        //Trace Raw ύX
        // KHz Wl act
        private void OnChangeTraceMarkerFreqRaw(long Id, object newvalue)
        {
          // Registered on SET469 and on the air/vacuum setting. It refreshes only the actual
          // frequency SET468, without the preset or recall guard.
          SetTDMarFreqRawToAct(ParamDef.SET469_MKR_TRACE_FREQ, ParamDef.SET468_MKR_TRACE_FREQ);
        }
        // Delta KHzʂύX̒l̕ύX
        // KHz Wl raw
        private void OnChangeDeltaMarkerFreq(long Id, object newvalue)
        {
          if( m_OSADoc.PresetFlag || m_OSADoc.RecallFlg )
          {
            return;
          }
          // Delta counterpart of the trace frequency handler, from SET475 to SET474 and SET473.
          SetTDMarFreqRawToAct(ParamDef.SET475_MKR_DELTA_FREQ, ParamDef.SET474_MKR_DELTA_FREQ);
          SetTDMarFreqToWave(ParamDef.SET475_MKR_DELTA_FREQ, ParamDef.SET473_MKR_DELTA_WL);
        }
        // Delta raw ύX
        // KHz Wl act
        private void OnChangeDeltaMarkerFreqRaw(long Id, object newvalue)
        {
          // Delta counterpart of the raw trace frequency refresh, also without the preset or
          // recall guard.
          SetTDMarFreqRawToAct(ParamDef.SET475_MKR_DELTA_FREQ, ParamDef.SET474_MKR_DELTA_FREQ);
        }
        // A[nXx KHz nXxύX
        private void OnChangeRambdaAMarkerFreq(long Id, object newvalue)
        {
          // A's wavelength is changed only when the frequency is below 1000. Otherwise A's
          // wavelength stays as it was.
          SetRambdaFreqToWave(ParamDef.SET448_MKR_LAMBDA_A_FREQ, ParamDef.SET446_MKR_LAMBDA_A);
        }
        // B[nXx ύX
        private void OnChangeRambdaBMarkerFreq(long Id, object newvalue)
        {
          // B follows the same below-1000 rule as A.
          SetRambdaFreqToWave(ParamDef.SET449_MKR_LAMBDA_B_FREQ, ParamDef.SET447_MKR_LAMBDA_B);
        }
        // OA pOA Air/Vac Wl̕ύX.
        private void OnChangeAirVacTDraceMarker(long Id, object newvalue)
        {
          // Registered on SET145. It reconverts the trace marker first and then the delta marker,
          // each from its own stored fraction.
          ChangeAirVacTDMarker(ParamDef.SET467_MKR_TRACE_WL, ParamDef.SET466_MKR_TRACE);
          ChangeAirVacTDMarker(ParamDef.SET473_MKR_DELTA_WL, ParamDef.SET472_MKR_DELTA);
        }
        // Ǝxї}[JXύXꍇ x}[J`FbN
        private void OnChangeMkrCLogAbs(long Id, object newvalue)
        {
          // Each of the six C and six D handlers acts only when the display state matches its
          // variant. ABS needs normalization off, the SET159 value LOGLEVEL_ABS (log) or
          // LOGLEVEL_REFADJY (linear), and a trace type other than 2. REL needs the same but with
          // trace type 2. NOR needs normalization on, or the matching level value with trace type
          // 2.
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_ABS
                    && mTraceType != 2 )
          {
            ChangeMkrCImpl(ParamDef.SET453_MKR_LOG_ABS_C);
          }
        }
        private void OnChangeMkrCLogRef(long Id, object newvalue)
        {
          // Log relative C acts only with normalization off, LOGLEVEL_ABS and trace type 2.
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_ABS
                    && mTraceType == 2 )
          {
            ChangeMkrCImpl(ParamDef.SET454_MKR_LOG_REL_C);
          }
        }
        private void OnChangeMkrCLogNor(long Id, object newvalue)
        {
          // Log normalized C acts when normalized, or when the level is LOGLEVEL_ABS with trace
          // type 2, so it can overlap the relative case.
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == true 
                    || ( LogLevelValue == (long)LogLevel.LOGLEVEL_ABS
                    && mTraceType == 2 ) )
          {
            ChangeMkrCImpl(ParamDef.SET455_MKR_LOG_NOR_C);
          }
        }
        /// <summary>
        /// Linear absolute C uses the LOGLEVEL_REFADJY value instead of LOGLEVEL_ABS.
        /// </summary>
        private void OnChangeMkrCLinAbs(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType != 2 )
          {
            ChangeMkrCImpl(ParamDef.SET456_MKR_LIN_ABS_C);
          }
        }
        private void OnChangeMkrCLinRef(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType == 2 )
          {
            ChangeMkrCImpl(ParamDef.SET457_MKR_LIN_REL_C);
          }
        }
        private void OnChangeMkrCLinNor(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == true 
                    || ( LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType == 2 ) )
          {
            ChangeMkrCImpl(ParamDef.SET458_MKR_LIN_NOR_C);
          }
        }
        /// <summary>
        /// The D handlers repeat the C gating exactly, but call ChangeMkrDImpl with the matching D
        /// parameter.
        /// </summary>
        private void OnChangeMkrDLogAbs(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_ABS
                    && mTraceType != 2 )
          {
            ChangeMkrDImpl(ParamDef.SET459_MKR_LOG_ABS_D);
          }
        }
        private void OnChangeMkrDLogRef(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_ABS
                    && mTraceType == 2 )
          {
            ChangeMkrDImpl(ParamDef.SET460_MKR_LOG_REL_D);
          }
        }
        private void OnChangeMkrDLogNor(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == true 
                    || ( LogLevelValue == (long)LogLevel.LOGLEVEL_ABS
                    && mTraceType == 2 ) )
          {
            ChangeMkrDImpl(ParamDef.SET461_MKR_LOG_NOR_D);
          }
        }
        private void OnChangeMkrDLinAbs(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType != 2 )
          {
            ChangeMkrDImpl(ParamDef.SET462_MKR_LIN_ABS_D);
          }
        }
        private void OnChangeMkrDLinRef(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType == 2 )
          {
            ChangeMkrDImpl(ParamDef.SET463_MKR_LIN_REL_D);
          }
        }
        private void OnChangeMkrDLinNor(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == true 
                    || ( LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType == 2 ) )
          {
            ChangeMkrDImpl(ParamDef.SET464_MKR_LIN_NOR_D);
          }
        }

        // x}[J`FbN
        private void OnChangeLogDivAbs(long Id, object newvalue)
        {
          // Recomputes both C and D log absolute levels or fractions when the scale changes, under
          // the same gating as OnChangeMkrCLogAbs.
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_ABS
                    && mTraceType != 2 )
          {
            ChangeLogDivImpl(ParamDef.SET453_MKR_LOG_ABS_C, ParamDef.SET459_MKR_LOG_ABS_D);
          }
        }
        private void OnChangeLogDivRel(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_ABS
                    && mTraceType == 2 )
          {
            ChangeLogDivImpl(ParamDef.SET454_MKR_LOG_REL_C, ParamDef.SET460_MKR_LOG_REL_D);
          }
        }
        /// <summary>
        /// Only the normalization state decides whether the normalized C and D pair is updated.
        /// </summary>
        private void OnChangeLogDivNormalize(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == true )
          {
            ChangeLogDivImpl(ParamDef.SET455_MKR_LOG_NOR_C, ParamDef.SET461_MKR_LOG_NOR_D);
          }
        }
        /// <summary>
        /// Linear handlers use the LOGLEVEL_REFADJY value and pass the linear C/D pairs. Their work
        /// goes through ChangeLinearLevelImpl, which is the same as ChangeLogDivImpl.
        /// </summary>
        private void OnChangeLinearLevelAbs(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType != 2 )
          {
            ChangeLinearLevelImpl(ParamDef.SET456_MKR_LIN_ABS_C, ParamDef.SET462_MKR_LIN_ABS_D);
          }
        }
        private void OnChangeLinearLevelRel(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == false 
                    && LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType == 2 )
          {
            ChangeLinearLevelImpl(ParamDef.SET457_MKR_LIN_REL_C, ParamDef.SET463_MKR_LIN_REL_D);
          }
        }
        private void OnChangeLinearLevelNorm(long Id, object newvalue)
        {
          bool bNormalize = m_ParamSys.IsNormalize();
          long LogLevelValue = m_ParamSys.GetParamValue(ParamDef.SET159_TRACETYPE);
          long mTraceType = m_ParamSys.GetValueTraceType(TraceIndex.ACTIVE_TRACE);
          if( bNormalize == true 
                    || ( LogLevelValue == (long)LogLevel.LOGLEVEL_REFADJY
                    && mTraceType == 2 ) )
          {
            ChangeLinearLevelImpl(ParamDef.SET458_MKR_LIN_NOR_C, ParamDef.SET464_MKR_LIN_NOR_D);
          }
        }

        // gō SampPointύX}[J됌l񉺂Ă邩ai590C[W
        private void OnChangePoints(long Id, object newvalue)
        {
          // Both Move methods return early under preset or recall. A point-count change during
          // those phases therefore leaves the marker parameters alone.
          MoveTraceMarkerPoint();
          MoveDeltaMarkerPoint();
        }

        // gōmarkericon display/no disply
        // LambdaMarker Off(k)LambdaMarker->LevelMaker OnCOD~j
        private void OnChangeLambdaMkrSwitchChanged(long Id, object newvalue)
        {
          // newvalue is unboxed as long, so it must be a boxed long. Turning lambda off while the
          // level switch reads 2 also turns the level switch off.
          long idata = ( long )newvalue;
          long lBeforeLevelMarker = m_ParamSys.GetParamValue( ParamDef.SET465_MKR_LEVEL_ONOFF );

          if( idata == (long)OnOffSwitch.SW_OFF // SW_OFF
                    && lBeforeLevelMarker == 2 )				// Level_MarkerOn Ă
          {
            // LevelMarker
            ChangeLevelMarkerOnOff(OnOffSwitch.SW_OFF);
          }
        }
        // LevelMarker SwitchύX
        // chAe[u̓LambdaSW
        private void OnChangeLevelMkrSwitchChanged(long Id, object newvalue)
        {
          // Mirror of the lambda handler. Turning level off while the lambda switch reads 2 also
          // turns lambda off. The new value is taken from newvalue, and the lambda state from the
          // parameter system.
          long lBeforeLevelMarker = m_ParamSys.GetParamValue( ParamDef.SET452_MKR_LAMBDA_ONOFF );

          if( (long)newvalue == (long)OnOffSwitch.SW_OFF // SW_OFF
                    && lBeforeLevelMarker == 2 )				// Lanmda_MarkerOn Ă
          {
            // LambdaMarker
            ChangeLambdaMarkerOnOff(OnOffSwitch.SW_OFF);
          }
        }

        // OptAnalyzer ̏
        private void OnAppOptampWDM(long Id, object newvalue)
        {
          // Analyze mode values 5, 6, 8 and 9, or a true IsPowerMonAutoMeasCal, disable lambda
          // A/B, their frequency forms and all twelve level marker parameters. Any other mode
          // re-enables all of them.
          long passfail = m_ParamSys.GetParamValue(ParamDef.SET322_FUNC_ANALYZE_MODE);
          if (passfail == 5 || passfail == 6 || passfail == 9 || passfail == 8 || m_ParamSys.IsPowerMonAutoMeasCal())	// Pass/Fail (8Lj MPD CAL Mode
          {
            m_ParamSys.GetParameter(ParamDef.SET446_MKR_LAMBDA_A).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET447_MKR_LAMBDA_B).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET448_MKR_LAMBDA_A_FREQ).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET449_MKR_LAMBDA_B_FREQ).Enabled = false;
            // level marker
            m_ParamSys.GetParameter(ParamDef.SET453_MKR_LOG_ABS_C).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET454_MKR_LOG_REL_C).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET455_MKR_LOG_NOR_C).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET456_MKR_LIN_ABS_C).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET457_MKR_LIN_REL_C).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET458_MKR_LIN_NOR_C).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET459_MKR_LOG_ABS_D).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET460_MKR_LOG_REL_D).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET461_MKR_LOG_NOR_D).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET462_MKR_LIN_ABS_D).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET463_MKR_LIN_REL_D).Enabled = false;
            m_ParamSys.GetParameter(ParamDef.SET464_MKR_LIN_NOR_D).Enabled = false;
          }
          else
          {
            m_ParamSys.GetParameter(ParamDef.SET446_MKR_LAMBDA_A).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET447_MKR_LAMBDA_B).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET448_MKR_LAMBDA_A_FREQ).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET449_MKR_LAMBDA_B_FREQ).Enabled = true;
            // Level Marker
            m_ParamSys.GetParameter(ParamDef.SET453_MKR_LOG_ABS_C).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET454_MKR_LOG_REL_C).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET455_MKR_LOG_NOR_C).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET456_MKR_LIN_ABS_C).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET457_MKR_LIN_REL_C).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET458_MKR_LIN_NOR_C).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET459_MKR_LOG_ABS_D).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET460_MKR_LOG_REL_D).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET461_MKR_LOG_NOR_D).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET462_MKR_LIN_ABS_D).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET463_MKR_LIN_REL_D).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.SET464_MKR_LIN_NOR_D).Enabled = true;
          }
        }
        //gōmarker(pmd)
        private void OnAppPMD(long Id, object newvalue)
        {
          // Analyze mode 4 turns the lambda switch off. Other modes leave it as it is.
          if (m_ParamSys.GetParamValue(ParamDef.SET322_FUNC_ANALYZE_MODE) == 4)//pmd
          {
            ChangeLambdaMarkerOnOff(OnOffSwitch.SW_OFF);
          }
        }
        //manulsteping
        private void OnChangeDeltaMkrSwitchChanged(long id, object newvalue)
        {
           // Acts only while the delta switch is the set-up item. The delta marker is first placed
           // on the trace marker: by wavelength outside zero span, by point in zero span.
           if (m_OSADoc.SetUpID == (int)ParamDef.SET477_MKR_DELTA)	//Delta On/Off
          {
            if( !m_ParamSys.IsZeroSpan() )		// ZeroSpan Off
            {
              double mDParam = m_ParamSys.GetParamDouble( ParamDef.SET467_MKR_TRACE_WL );
              m_ParamSys.SetParamDouble( ParamDef.SET473_MKR_DELTA_WL, mDParam );
            }
            else								// ZeroSpan On ݒlZbg
            {
              long mDParam = m_ParamSys.GetParamValue( ParamDef.SET470_MKR_TRACE_POINT );
              m_ParamSys.SetParamValue( ParamDef.SET476_MKR_DELTA_POINT, mDParam );
            }

            // If delta has just been switched off, the trace switch is written off as well, using
            // the same value.
            long mDeltaSW = m_ParamSys.GetParamValue( ParamDef.SET477_MKR_DELTA );
            if( mDeltaSW == (long)OnOffSwitch.SW_OFF )
            {
              m_ParamSys.SetParamValue( ParamDef.SET471_MKR_TRACE, mDeltaSW );
            }
            // Span sync is cleared whenever the delta switch is changed as the set-up item.
            if( m_ParamSys.GetParamValue( ParamDef.SET267_TRACE_SPANSYNC ) != 0 )
            {
              m_ParamSys.SetParamValue( ParamDef.SET267_TRACE_SPANSYNC, 0 );
            }
          }
        }
        // TraceMarkerOff(k)TraceMarker->DeltaMaker,LambdaMarker,LevelMaker OnCOD~j
        private void OnChangeTraceMkrSwitchChanged(long id, object newvalue)
        {
          // While the trace switch is the set-up item, the delta switch is written to 1 through
          // DocParamLib and span sync is cleared. This happens whatever the new trace value is.
          if( m_OSADoc.SetUpID == (int)ParamDef.SET471_MKR_TRACE )
          {
            DocParamLib.GetInstance().SetParamValue(ParamDef.SET477_MKR_DELTA, 1);
            // Issue by Span uneditable
            if( m_ParamSys.GetParamValue( ParamDef.SET267_TRACE_SPANSYNC ) != 0 )
            {
              m_ParamSys.SetParamValue( ParamDef.SET267_TRACE_SPANSYNC, 0 );
            }
          }
        }
        /// <summary>
        /// The decision rests on SetUpID, not on the notifying parameter's Id or value. It checks
        /// only when A, B or one of the twelve level markers is the set-up item. REJECTION, WDMPBG,
        /// ER and WDM_POWER_MONITOR modes set a specific error and return false; every other
        /// combination returns true.
        /// </summary>
        private	bool OnCheckApplicationType(long Id, object newvalue)
        {
          long idata = m_OSADoc.SetUpID;

          switch( idata )
          {
          case ( int )ParamDef.SET446_MKR_LAMBDA_A://nXxA
          case ( int )ParamDef.SET447_MKR_LAMBDA_B://nXxB
          case ( int )ParamDef.SET453_MKR_LOG_ABS_C://x 
          case ( int )ParamDef.SET454_MKR_LOG_REL_C:
          case ( int )ParamDef.SET455_MKR_LOG_NOR_C:
          case ( int )ParamDef.SET456_MKR_LIN_ABS_C:
          case ( int )ParamDef.SET457_MKR_LIN_REL_C:
          case ( int )ParamDef.SET458_MKR_LIN_NOR_C:
          case ( int )ParamDef.SET459_MKR_LOG_ABS_D:
          case ( int )ParamDef.SET460_MKR_LOG_REL_D:
          case ( int )ParamDef.SET461_MKR_LOG_NOR_D:
          case ( int )ParamDef.SET462_MKR_LIN_ABS_D:
          case ( int )ParamDef.SET463_MKR_LIN_REL_D:
          case ( int )ParamDef.SET464_MKR_LIN_NOR_D:
            long application = m_ParamSys.GetParamValue( ParamDef.SET322_FUNC_ANALYZE_MODE );
            if( application == (long)FuctionAnalysisMode.ANALYZE_REJECTION
              || application == (long)FuctionAnalysisMode.ANALYZE_WDMPBG )
            {
              // Rejection ʁȂB
              m_OSADoc.SetError(OSA_ErrorCode.OSA_MSG_MKR_OPTANALYZER_ERROR);
              return false;
            }
            else if( application == (long)FuctionAnalysisMode.ANALYZE_ER )
            {
              // Can't Operate on ER Mode.
              m_OSADoc.SetError(OSA_ErrorCode.OSA_MSG_MKR_ER_ERROR);
              return false;
            }
            else if (application == (long)FuctionAnalysisMode.ANALYZE_WDM_POWER_MONITOR)
            {
              // Can't Operate on Power Monitor Mode.
              m_OSADoc.SetError(OSA_ErrorCode.OSA_MSG_ERROR_31_MKR_POWER_MONITOR_ERROR);
              return false;
            }
            else
            {
              return	true;
            }
          default:	// Case of other Ofset
            return	true;
          }
        }
        /// <summary>
        /// Returns false only when the active trace display is on and the platform is not remote.
        /// With the display on in remote state, it sets the trace-display error and still returns
        /// true. With the display off, it returns true.
        /// </summary>
        private	bool OnCheckActTraceDisplayOff(long Id, object newvalue)
        {
          if( m_ParamSys.GetValueTraceDisplay(TraceIndex.ACTIVE_TRACE) == (long)TraceDisplaySwitch.TR_DISPLAY_ON )
          {	// SPC HOLD Data 閲√bZ[WoȂB
            if( SaPlatform.RemoteLocalStatus == RemoteLocalType.STAT_REMOTE )
            {
              m_OSADoc.SetError( OSA_ErrorCode.OSA_MSG_ERROR_60_TRACE_DISPLAY_OFF_FOR_MARKER );	// SPC HOLD Data 閲√bZ[W
              return true;
            }
            else
            {
              return false;
            }
          }
          else
          {
            return true;
          }
        }

        /// <summary>
        /// Each C ID from SET453 to SET458 maps to its enum value plus 6, and each D ID from SET459
        /// to SET464 maps to its value minus 6. The C/D pairing in ChangeMkrCImpl and
        /// ChangeMkrDImpl depends on that offset. Any other ID yields SET608_RESERVED_466.
        /// </summary>
        private	ParamDef GetRelationLevelMarkerID(ParamDef eLevelMarkerID)
        {
          long	ToMarkerD = (long)ParamDef.SET608_RESERVED_466;
          long	ToMarkerOfset = 6;
          long	Ret = ToMarkerD;
          if( eLevelMarkerID >= ParamDef.SET453_MKR_LOG_ABS_C
                    && eLevelMarkerID <= ParamDef.SET458_MKR_LIN_NOR_C )
          {
            Ret = (long)eLevelMarkerID +  ToMarkerOfset;
          }
          else if( eLevelMarkerID >= ParamDef.SET459_MKR_LOG_ABS_D
                    && eLevelMarkerID <= ParamDef.SET464_MKR_LIN_NOR_D )
          {
            Ret = (long)eLevelMarkerID - ToMarkerOfset;
          }
          return (ParamDef)Ret;
        }

        private void ChangeMkrCImpl(ParamDef eLevelMarkerC)
        {
          if (m_OSADoc.PresetFlag || m_OSADoc.RecallFlg)
          {
            return;
          }
          // Setting C while it is the set-up item turns the level switch off. C's fraction is
          // taken over the scale bottom..top. If C falls below its paired D, D takes C's level and
          // fraction. For example, on -80..0, C at -50 gives 0.375, and a D at -40 is moved to
          // -50.
          if( m_OSADoc.SetUpID == (int)eLevelMarkerC )
          {
            // LevelMarker
            ChangeLevelMarkerOnOff(OnOffSwitch.SW_OFF);
          }
          double dValueTop = 0.0;
          double dValueBottom = 0.0;
          m_ParamSys.GetScaleLevelMaxMin( ref dValueTop, ref dValueBottom );
          double dBeforeMarker = m_ParamSys.GetParamDouble(eLevelMarkerC);
          m_LevelCMarker = MarkerRaiteCal(dValueBottom, dValueTop, dBeforeMarker);

          ParamDef Relation = GetRelationLevelMarkerID(eLevelMarkerC);
          double dRelationLevel = m_ParamSys.GetParamDouble(Relation);
          if( dBeforeMarker < dRelationLevel )
          {
            m_LevelDMarker = m_LevelCMarker;
            m_ParamSys.SetParamDouble(Relation, dBeforeMarker);
          }
        }
        private void ChangeMkrDImpl(ParamDef eLevelMarkerD)
        {
          if (m_OSADoc.PresetFlag || m_OSADoc.RecallFlg)
          {
            return;
          }
          // Mirror of the C case: D's fraction follows its level. If D rises above its paired C, C
          // is raised to D's level and fraction.
          if( m_OSADoc.SetUpID == (int)eLevelMarkerD )
          {
            // LevelMarker
            ChangeLevelMarkerOnOff(OnOffSwitch.SW_OFF);
          }
          double dValueTop = 0.0;
          double dValueBottom = 0.0;
          m_ParamSys.GetScaleLevelMaxMin( ref dValueTop, ref dValueBottom );
          double dBeforeMarker = m_ParamSys.GetParamDouble(eLevelMarkerD);
          m_LevelDMarker = MarkerRaiteCal(dValueBottom, dValueTop, dBeforeMarker);

          ParamDef Relation = GetRelationLevelMarkerID(eLevelMarkerD);
          double dRelationLevel = m_ParamSys.GetParamDouble(Relation);
          if( dRelationLevel < dBeforeMarker )
          {
            m_LevelCMarker = m_LevelDMarker;
            m_ParamSys.SetParamDouble(Relation, dBeforeMarker);
          }
        }
        private void ChangeLogDivImpl(ParamDef eLevelMarkerC, ParamDef eLevelMarkerD)
        {
          if (m_OSADoc.PresetFlag || m_OSADoc.RecallFlg)
          {
            return;
          }
          double dValueTop = 0.0;
          double dValueBottom = 0.0;
          m_ParamSys.GetScaleLevelMaxMin( ref dValueTop, ref dValueBottom );
          // When the level switch reads 2, the fractions are recomputed from the current C and D
          // levels. Otherwise the levels are rebuilt from the stored fractions over the new scale.
          // For example, fraction 0.375 on a new scale of -100..0 gives -62.5.
          if( m_ParamSys.GetParamValue( ParamDef.SET465_MKR_LEVEL_ONOFF ) == 2 )
          {
            double DBeforeMarkerC = m_ParamSys.GetParamDouble(eLevelMarkerC);
            double DBeforeMarkerD = m_ParamSys.GetParamDouble(eLevelMarkerD);
            m_LevelCMarker = MarkerRaiteCal( dValueBottom, dValueTop, DBeforeMarkerC );
            m_LevelDMarker = MarkerRaiteCal( dValueBottom, dValueTop, DBeforeMarkerD );
          }
          else
          {
            double dNewLevelC = (dValueTop - dValueBottom) * m_LevelCMarker + dValueBottom;
            double dNewLevelD = (dValueTop - dValueBottom) * m_LevelDMarker + dValueBottom;
            m_ParamSys.SetParamDouble( eLevelMarkerC, dNewLevelC );
            m_ParamSys.SetParamDouble( eLevelMarkerD, dNewLevelD );
          }
        }
        private void ChangeLinearLevelImpl(ParamDef eLevelMarkerC, ParamDef eLevelMarkerD)
        {
          // Linear level changes share the log logic completely. Only the parameter pair passed in
          // differs.
          ChangeLogDivImpl(eLevelMarkerC, eLevelMarkerD);
        }

        private void InitMemberParams()
        {
          // The lambda fractions come from the A and B wavelengths, and the trace and delta
          // fractions from SET466 and SET472, all over the function start/stop range. The level
          // fractions use the log absolute C and D parameters over the current scale, whatever the
          // display mode.
          double Startwavelength = m_ParamSys.GetParamDouble( ParamDef.SET493_FUNC_JIN_START_WL );
          double Stopwavelength = m_ParamSys.GetParamDouble( ParamDef.SET494_FUNC_JIN_STOP_WL );

          double dMkrLamendaA = m_ParamSys.GetParamDouble( ParamDef.SET446_MKR_LAMBDA_A );	// dbʘA              
          m_RambdaAMarker = MarkerRaiteCal( Startwavelength, Stopwavelength, dMkrLamendaA );
          double dMkrLamendaB = m_ParamSys.GetParamDouble( ParamDef.SET447_MKR_LAMBDA_B );	// dbʘB              
          m_RambdaBMarker = MarkerRaiteCal( Startwavelength, Stopwavelength, dMkrLamendaB );
          double dMkrTrace = m_ParamSys.GetParamDouble( ParamDef.SET466_MKR_TRACE );			// Trace_Marker     
          m_TraceMarker = MarkerRaiteCal( Startwavelength, Stopwavelength, dMkrTrace );
          double dMkrDelta = m_ParamSys.GetParamDouble( ParamDef.SET472_MKR_DELTA );			// Delta_Marker     
          m_DeltaMarker = MarkerRaiteCal( Startwavelength, Stopwavelength, dMkrDelta );

          double dLevelTop = 0.0;
          double dLevelBottom = 0.0;
          m_ParamSys.GetScaleLevelMaxMin( ref dLevelTop, ref dLevelBottom );

          double dMkrLevelC = m_ParamSys.GetParamDouble( ParamDef.SET453_MKR_LOG_ABS_C );	// LevelMarker C
          m_LevelCMarker = MarkerRaiteCal( dLevelBottom, dLevelTop, dMkrLevelC );
          double dMkrLevelD = m_ParamSys.GetParamDouble( ParamDef.SET459_MKR_LOG_ABS_D );	// LevelMarker D
          m_LevelDMarker = MarkerRaiteCal( dLevelBottom, dLevelTop, dMkrLevelD );
        }
      }
    }
