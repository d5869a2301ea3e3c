/*
 * Keeps one FilterCorrection for each input connector, SMF and MMF, in the correction collection
 * inherited from Correction, and is serialized through DataContract. The constructor adds both
 * entries, so the validity checks cover both connectors. CreateDefaultInstance fills each tap list
 * from Scope.DefaultTap. IsValidOptical and IsValidElectrical report whether the taps each input
 * kind needs are present and not all zero.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 入力コネクタ(SMF/MMF)ごとのフィルタ補正値
    /// </summary>
    [DataContract(Namespace = "")]
    class FilterCorrectionTable :
        Correction<Scope.OEInputConnectorType, FilterCorrection>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FilterCorrectionTable()
        {
            // A table built this way holds entries with whatever taps FilterCorrection starts
            // with, and CreateDefaultInstance is the path that fills them.
            this.correction.Add(Scope.OEInputConnectorType.SMF, new FilterCorrection());
            this.correction.Add(Scope.OEInputConnectorType.MMF, new FilterCorrection());
        }

        /// <summary>
        /// 初期値(タップは Scope.DefaultTap)の補正値を作成する
        /// </summary>
        public static FilterCorrectionTable CreateDefaultInstance()
        {
            var table = new FilterCorrectionTable();
            foreach (var filterCorrection in table.Values)
            {
                // Ten taps are set here, but only Tap50 and Tap75 are checked by IsValidOptical,
                // and only the 33, 40 and 43 GHz taps by IsValidElectrical; the 53.12 to 57.55 GHz
                // taps are checked by neither.
                filterCorrection.Tap50 = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap75 = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap33GHz = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap40GHz = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap43GHz = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap53p12GHz = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap53p96GHz = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap56p25GHz = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap56p71GHz = new SerializeList<double>(Scope.DefaultTap);
                filterCorrection.Tap57p55GHz = new SerializeList<double>(Scope.DefaultTap);
            }
            return table;
        }

        /// <summary>
        /// 光入力のタップ(50X/75X)がそろっているか
        /// </summary>
        public bool IsValidOptical
        {
            // True only when both connectors have valid 50X and 75X taps; Enumerable.All returns
            // true for an empty collection.
            get { return this.Values.All(x => IsValidTap(x.Tap50) && IsValidTap(x.Tap75)); }
        }

        /// <summary>
        /// 電気入力のタップ(33/40/43GHz)がそろっているか
        /// </summary>
        public bool IsValidElectrical
        {
            get { return this.Values.All(x => IsValidTap(x.Tap33GHz) && IsValidTap(x.Tap40GHz) && IsValidTap(x.Tap43GHz)); }
        }

        private static bool IsValidTap(SerializeList<double> tap)
        {
            // A tap list counts as valid when it exists and holds at least one non-zero
            // coefficient, so an empty or all-zero list fails.
            return tap != null && tap.Any(x => x != 0.0);
        }
    }
}
