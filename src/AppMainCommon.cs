using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Parameter and message IDs of the marker and zone SCPI parsers
    /// </summary>
    public class AppMainCommon
    {
        /// <summary>
        /// Parameter IDs (the marker X values are the IDs of the MKA/MKB remote commands)
        /// </summary>
        public class CEnumParameter1
        {
            public const long AMK_Wavelength_Center = (long)ParamDef.ZONE_MARKER_CENTER;
            public const long AMK_Wavelength_Span = (long)ParamDef.ZONE_MARKER_WIDTH;
            public const long AMK_Zoom = (long)ParamDef.ZONE_MARKER_OUT_IN;
            public const long AMK_InstMarker1 = (long)ParamDef.SET446_MKR_LAMBDA_A;
            public const long AMK_InstMarker2 = (long)ParamDef.SET447_MKR_LAMBDA_B;
            public const long AMK_InstMarker1Freq = (long)ParamDef.SET448_MKR_LAMBDA_A_FREQ;
            public const long AMK_InstMarker2Freq = (long)ParamDef.SET449_MKR_LAMBDA_B_FREQ;
            /// <summary>
            /// Marker 2's ID is marker 1's plus one (10032 and 10033), while the wavelength IDs
            /// above come from ParamDef.
            /// </summary>
            public const long AMK_InstMarker1X = 10032;
            public const long AMK_InstMarker2X = 10033;
        }

        /// <summary>
        /// Messages of the marker X commands: CommandWaveMarkerA/B set the wavelength or the frequency marker
        /// </summary>
        public class CEnumParam1MsgId
        {
            /// <summary>
            /// A marker X command goes out under these IDs whether that marker is set in wavelength
            /// or in frequency.
            /// </summary>
            public const long AMMI_175_InstMarker1 = (long)IDOfOSADocCommands.OSA_CMD_ANALYSIS_MKR1_WL;
            public const long AMMI_176_InstMarker2 = (long)IDOfOSADocCommands.OSA_CMD_ANALYSIS_MKR2_WL;
        }
    }
}
