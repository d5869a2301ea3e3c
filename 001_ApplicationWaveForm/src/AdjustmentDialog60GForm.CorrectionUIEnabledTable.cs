using System;
using System.Collections.Generic;

namespace ApplicationWaveForm
{
    internal partial class AdjustmentDialog60GForm
    {
        public partial class CorrectionModel60G
        {
            /// <summary>
            /// 指定した補正IDのとき有効になるコンボボックス (60G)
            /// <para>各コンボボックスの有効/無効 (チャンネル選択, ポート選択, フィルタ選択, ファイバ選択, レンジ選択, 波長選択, レート選択, サンプリングレート選択)</para>
            /// </summary>
            /// <remarks>
            /// 補正種別の一覧 (CorrectionModel60G のコンストラクタ) の補正IDごとに、標準の Adjustment ダイアログの表
            /// (AdjustmentDialogForm.CorrectionModel.CorrectionUIEnabledTable) と同じ種類の補正は同じ選択を使い、
            /// サンプリングレート依存の補正だけがサンプリングレートを選ぶ。
            /// </remarks>
            private static readonly Dictionary<ScopeBoardInterface.CorrectionID, Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>> CorrectionUIEnabledTable
                = new Dictionary<ScopeBoardInterface.CorrectionID, Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>>()
            {
                { ScopeBoardInterface.CorrectionID.Scope_SRDV                          , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(false, false, false, false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Scope_SRDV_TempGain                 , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(false, false, false, false, true , false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Scope_High_LowSlewRate              , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(false, false, false, false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_DAC_Value                   , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_DAC_Offset                  , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_DAC_TempCorrection          , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , true , true , false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_SRDI                        , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_SRDI_TempGain               , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, true , false, true , false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_FilterExR                   , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_FilterPowerCompensation     , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_IFGain                      , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, true , false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_AmpDCOffset                 , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, true , false, true , false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_LeakTimeShifter             , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_LeakDelay                   , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_LeakFIR                     , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_StrobeOffset                , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_StrobePeriod                , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_StrobeTiming                , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_StrobeDelay                 , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_Linearity                   , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_FilterGain                  , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_FilterPhase                 , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_LeakGain                    , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_NLTLDACValue                , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_FilterExRCorrection         , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_FilterPhaseCorrection       , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyGain , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(true)) },
                { ScopeBoardInterface.CorrectionID.Sampler_SamplingRate_DependencyPhase, new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(true)) },
                { ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter_a1         , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.Sampler_LeakPhaseShifter_a2         , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , true , false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_ConversionGain                   , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, false, false, true , false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_Responsivity                     , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, false, false, true , false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_VoltageSlopeIntercept            , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_InterceptVoltage                 , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_InterceptCurrent                 , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_CWPowerSourceDifference          , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_ADCTransientCorrection           , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_Out_SlopeRange2                  , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, true , false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_VccDACValue                      , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_Vee1DACValue                     , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_Vee2DACValue                     , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_VbDACValue                       , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , false, false, false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyGain        , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , false, false, false, false, false, new Tuple<bool>(false)) },
                { ScopeBoardInterface.CorrectionID.OE_Inputpower_DependencyPhase       , new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(true , true , false, false, false, false, false, new Tuple<bool>(false)) },
            };

            /// <summary>
            /// 無効時
            /// </summary>
            private static readonly Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>> DisabledItem
                = new Tuple<bool, bool, bool, bool, bool, bool, bool, Tuple<bool>>(false, false, false, false, false, false, false, new Tuple<bool>(false));
        }
    }
}
