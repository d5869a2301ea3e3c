/*
 * Holds the on-screen rectangles for amplitude and time measurement regions as plain mutable
 * fields, with no behavior of its own. Many regions come as a rectangle, a mirror rectangle and a
 * bool flag. Because the fields are internal, other code in the same assembly reads and sets them
 * directly. The array fields are allocated with fixed lengths when an instance is created.
 */
using System.Drawing;

namespace ApplicationWaveForm
{
    class AmpTimeMeasurementBounds
    {
        /// <summary>
        /// Rectangle is a value type, so each of these fields starts as Rectangle.Empty and each
        /// flag as false until code assigns them.
        /// </summary>
        internal Rectangle rectOneLevel;
        internal Rectangle rectOneLevelMirror;
        internal bool rectOneLevelMirrorUse;

        internal Rectangle rectZeroLevel;
        internal Rectangle rectZeroLevelMirror;
        internal bool rectZeroLevelMirrorUse;

        internal Rectangle rectCrossing;
        internal Rectangle rectCrossingMirror;
        internal bool rectCrossingMirrorUse;

        internal Rectangle rectRiseL;
        internal Rectangle rectRiseLMirror;
        internal bool rectRiseLMirrorUse;

        internal Rectangle rectRiseH;
        internal Rectangle rectRiseHMirror;
        internal bool rectRiseHMirrorUse;

        internal Rectangle rectFallH;
        internal Rectangle rectFallHMirror;
        internal bool rectFallHMirrorUse;

        internal Rectangle rectFallL;
        internal Rectangle rectFallLMirror;
        internal bool rectFallLMirrorUse;

        //Width
        internal Rectangle rectWidthL;
        internal Rectangle rectWidthLMirror;
        internal bool rectWidthLMirrorUse;

        internal Rectangle rectWidthR;
        internal Rectangle rectWidthRMirror;
        internal bool rectWidthRMirrorUse;

        internal Rectangle rectOMAXingPointZeroLevel;
        internal Rectangle rectOMAXingPointOneLevel;

		// VECP
		internal Rectangle rectVECPEyeOpening;

        //TDEC
        internal Rectangle[] rectTDECEyeOpening = new Rectangle[2];
        internal Rectangle[] rectPAM4Peaks = new Rectangle[2];
        internal Rectangle[] rectTransmitterPowerExcursion = new Rectangle[2];

        // PAM4
        internal Rectangle[] rectPAM4Levels = new Rectangle[4];
        /// <summary>
        /// Level skews have five slots while levels have four, so each index must stay below its
        /// own array's length.
        /// </summary>
        internal Rectangle[] rectPAM4LevelSkews = new Rectangle[5];
        internal Rectangle[] rectPAM4EyeSkews = new Rectangle[4];
        /// <summary>
        /// These three arrays take their length from Scope.PAM4EyePositionArray when the object is
        /// created. Later changes to that array do not resize them.
        /// </summary>
        internal Rectangle[] rectPAM4EyeLevels = new Rectangle[Scope.PAM4EyePositionArray.Length];
        internal Rectangle[] rectPAM4EyeHeights = new Rectangle[Scope.PAM4EyePositionArray.Length];
        internal Rectangle[] rectPAM4EyeWidths = new Rectangle[Scope.PAM4EyePositionArray.Length];
        internal Rectangle[] rectPAM4TDECQXRange = new Rectangle[2]; // 좌우 2개의 TDECQ xtalk 측정 영역이 필요함. 
        /// <summary>
        /// The first dimension has length 2 and the second matches the eye position count, so an
        /// element is addressed as [side, eye].
        /// </summary>
        internal Rectangle[,] rectPAM4TDECQThreshold = new Rectangle[2, Scope.PAM4EyePositionArray.Length]; // 좌우 2개의 TDECQ xtalk 측정 영역이 필요함. 


		// Transition Time
		internal Rectangle[] rectTrantisionTimeRise = new Rectangle[2];
		internal Rectangle[] rectTrantisionTimeFall = new Rectangle[2];
		internal Rectangle[] rectTrantisionTimeSlowest = new Rectangle[2];

		//TP4_Amplitude
		internal Rectangle[] rectAmplitudePeak = new Rectangle[2];

	}
}
