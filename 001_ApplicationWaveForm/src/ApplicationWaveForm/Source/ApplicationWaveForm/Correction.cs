using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization ;

namespace ApplicationWaveForm
{
    /// <summary>
    /// File save data.
    /// </summary>
    [DataContract(Namespace = "")]
    class GainPhaseSerializeList:
        IEnumerable<Tuple<double, double>>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public GainPhaseSerializeList()
        {
            // Both lists start empty, so a new instance enumerates no pairs.
            Gain = new SerializeList<double>() ;
            Phase = new SerializeList<double>() ;
        }

        /// <summary>
        /// Gain.
        /// </summary>
        [DataMember]
        public SerializeList<double> Gain
        {
            get; set;
        }

        /// <summary>
        /// Phase.
        /// </summary>
        [DataMember]
        public SerializeList<double> Phase
        {
            get; set;
        }

        /// <summary>
        /// GetEnumerator.
        /// </summary>
        /// <remarks>
        /// 前提:Gainの要素数 == Phaseの要素数
        ///     データが袴など、特性グラフとして表示している関係で、Zipで挿入している。
        /// </remarks>
        /// <returns>IEnumerator</returns>
        public IEnumerator<Tuple<double, double>> GetEnumerator()
        {
            // Zip stops at the shorter list, so if Gain and Phase differ in length the extra
            // values are silently left out. Pairs are built lazily on each enumeration, from
            // whatever the lists hold at that moment.
            return Gain.Zip( Phase,
                            (gain, phase) => Tuple.Create(gain, phase)).GetEnumerator();
        }

        /// <summary>
        /// GetEnumerator.
        /// </summary>
        /// <returns>IEnumerator</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// File save data.
    /// </summary>
    /// <remarks>
    /// 補正値の保存ファイル
    /// </remarks>
    [DataContract(Namespace = "")]
    class FilterCorrection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FilterCorrection()
        {
            // Only the filter-keyed tables are prepared here, so the Tap lists start as null until
            // they are assigned or loaded. If the object is read back through
            // DataContractSerializer this constructor does not run, so the entries come only from
            // the file.
            Gain = new SerializeDictionary<Scope.Filter, SerializeList<double>>() ;
            Phase = new SerializeDictionary<Scope.Filter, SerializeList<double>>() ;
            // Gain and Phase get one entry per filter in GainPhaseFilters. The tables below use
            // GainPhase60GFilters, so the two groups may be keyed by different filter sets.
            foreach(Scope.Filter filter in Scope.GainPhaseFilters){
                Gain.Add(filter, new SerializeList<double>()) ;
                Phase.Add(filter, new SerializeList<double>()) ;
            }
            Analog = new SerializeDictionary<Scope.Filter, GainPhaseSerializeList>() ;
            // PowerDependency starts with no keys, and callers add entries by string key.
            PowerDependency = new SerializeDictionary<string, GainPhaseSerializeList>() ;
            SamplingRateDependency = new SerializeDictionary<Scope.Filter, SerializeDictionary<string, GainPhaseSerializeList>>(); 
            FilterExRCorrection = new SerializeDictionary<Scope.Filter, double>();
            FilterPhaseCorrection = new SerializeDictionary<Scope.Filter, double>();
            foreach(Scope.Filter filter in Scope.GainPhase60GFilters){
                Analog.Add(filter, new GainPhaseSerializeList()) ;
                // Each filter gets its own empty inner table, so sampling-rate entries are added
                // per filter.
                SamplingRateDependency.Add(filter, new SerializeDictionary<string, GainPhaseSerializeList>()); 
                // ExR and phase corrections start at 0 for every filter in GainPhase60GFilters.
                FilterExRCorrection.Add(filter, 0);
                FilterPhaseCorrection.Add(filter, 0);
            }
        }

        /// <summary>
        /// Tap 50X.
        /// </summary>
        /// <value>The tap50.</value>
        [DataMember]
        public SerializeList<double> Tap50 { get; set; }

        /// <summary>
        /// Gets or sets the tap75.
        /// </summary>
        /// <value>The tap75.</value>
        [DataMember]
        public SerializeList<double> Tap75 { get; set; }

        /// <summary>
        /// Gets or sets the tap33 GHz.
        /// </summary>
        /// <value>The tap33 GHz.</value>
        [DataMember]
        public SerializeList<double> Tap33GHz { get; set; }

        /// <summary>
        /// Gets or sets the tap40 GHz.
        /// </summary>
        /// <value>The tap40 GHz.</value>
        [DataMember]
        public SerializeList<double> Tap40GHz { get; set; }

        /// <summary>
        /// Gets or sets the tap43 GHz.
        /// </summary>
        /// <value>The tap43 GHz.</value>
        [DataMember]
        public SerializeList<double> Tap43GHz { get; set; }

        /// <summary>
        /// Gets or sets the tap53p12 GHz.
        /// </summary>
        /// <value>The tap53p12GHz.</value>
        [DataMember]
        public SerializeList<double> Tap53p12GHz { get; set; }

        /// <summary>
        /// Gets or sets the tap53p96 GHz.
        /// </summary>
        /// <value>The tap53p96GHz.</value>
        [DataMember]
        public SerializeList<double> Tap53p96GHz { get; set; }

        /// <summary>
        /// Gets or sets the tap56p25 GHz.
        /// </summary>
        /// <value>The tap56p25 GHz.</value>
        [DataMember]
        public SerializeList<double> Tap56p25GHz { get; set; }

        /// <summary>
        /// Gets or sets the tap56p71 GHz.
        /// </summary>
        /// <value>The tap56p71 GHz.</value>
        [DataMember]
        public SerializeList<double> Tap56p71GHz { get; set; }

        /// <summary>
        /// Gets or sets the tap57p55 GHz.
        /// </summary>
        /// <value>The tap57p55 GHz.</value>
        [DataMember]
        public SerializeList<double> Tap57p55GHz { get; set; }

        /// <summary>
        /// 周波数特性 53.12GHz 補正
        /// </summary>
        [DataMember]
        public SerializeListWithTapSpace Tap53p12GHzLow { get; set; }

        /// <summary>
        /// Tap 周波数特性 56.25GHz 補正
        /// </summary>
        [DataMember]
        public SerializeListWithTapSpace Tap56p25GHzLow { get; set; }

        /// <summary>
        /// Tap 周波数特性 56.71GHz 補正
        /// </summary>
        [DataMember]
        public SerializeListWithTapSpace Tap56p71GHzLow { get; set; }

        /// <summary>
        /// Filter Gain.
        /// </summary>
        [DataMember]
        public SerializeDictionary<Scope.Filter, SerializeList<double>> Gain { get; private set; }

        /// <summary>
        /// Filter Phase.
        /// </summary>
        [DataMember]
        public SerializeDictionary<Scope.Filter, SerializeList<double>> Phase { get; private set; }

        /// <summary>
        /// アナログ周波数特性補正
        /// </summary>
        [DataMember]
        public SerializeDictionary<Scope.Filter, GainPhaseSerializeList> Analog { get; private set; }

        /// <summary>
        /// 周波数特性 消費電力依存性
        /// </summary>
        [DataMember]
        public SerializeDictionary<String, GainPhaseSerializeList> PowerDependency { get; private set; }

        /// <summary>
        /// 周波数特性 サンプリングレート依存性
        /// </summary>
        [DataMember]
        public SerializeDictionary<Scope.Filter, SerializeDictionary<string, GainPhaseSerializeList>> SamplingRateDependency { get; private set; }

        /// <summary>
        /// 周波数特性補正 Gain ExR 補正
        /// </summary>
        [DataMember]
        public SerializeDictionary<Scope.Filter, double> FilterExRCorrection { get; private set; }

        /// <summary>
        /// 周波数特性補正 Phase ExR 補正
        /// </summary>
        [DataMember]
        public SerializeDictionary<Scope.Filter, double> FilterPhaseCorrection { get; private set; }
    }


    /// <summary>
    /// ファイル保存データ
    /// </summary>
    [DataContract(Namespace = "")]
    class DelayCorrectionSaveData:
        Correction<Scope.Channel, DelayCorrection>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DelayCorrectionSaveData()
        {
            // Unlike FilterDefineSaveData, this always creates all four channels, whatever the
            // channel mode.
            this.correction.Add(Scope.Channel.A, new DelayCorrection());
            this.correction.Add(Scope.Channel.B, new DelayCorrection());
            this.correction.Add(Scope.Channel.C, new DelayCorrection());
            this.correction.Add(Scope.Channel.D, new DelayCorrection());
        }

        /// <summary>
        /// Indexer.
        /// </summary>
        public DelayCorrection this[Scope.Channel channel]
        {
            get
            {
                DelayCorrection value;
                // Returns null rather than throwing when the channel has no entry. The setter adds
                // the entry or replaces it.
                this.correction.TryGetValue(channel, out value);
                return (value);
            }
            set
            {
                this.correction[channel] = value;
            }
        }
    }

    /// <summary>
    /// ファイル保存データ
    /// </summary>
    [DataContract(Namespace = "")]
    class DelayCorrection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DelayCorrection()
        {
            // Both lists start empty. The setters are private, so callers fill these lists rather
            // than replace them.
            Power = new List<double>() ;
            Delay = new List<double>() ;
        }

        /// <summary>
        ///  Power.
        /// </summary>
        [DataMember]
        public List<double> Power { get; private set; }

        /// <summary>
        /// Delay.
        /// </summary>
        [DataMember]
        public List<double> Delay { get; private set; }
    }
    
    /// <summary>
    /// 分布ファイル保存データ
    /// </summary>
    [DataContract(Namespace = "")]
    class FilterDefineSaveData:
        Correction<Scope.Channel, FilterDefineTable>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FilterDefineSaveData( ScopeData Data )
        {
            this.correction.Add( Scope.Channel.A, new FilterDefineTable() );
            this.correction.Add( Scope.Channel.B, new FilterDefineTable() );
            // Channels C and D exist only if QuadChannelEnabled is set when this object is built.
            // Enabling it later does not add them.
            if( Data.QuadChannelEnabled ){
                this.correction.Add(Scope.Channel.C, new FilterDefineTable());
                this.correction.Add(Scope.Channel.D, new FilterDefineTable());
            }
        }

        /// <summary>
        /// Indexer.
        /// </summary>
        public FilterDefineTable this[Scope.Channel channel]
        {
            get
            {
                FilterDefineTable value;
                if(this.correction.TryGetValue(channel, out value))
                {
                    return (value);
                }
                else
                {
                    // A missing channel yields a new default table that is not stored, so changes
                    // made to it are lost.
                    return (new FilterDefineTable());
                }
            }
            set
            {
                // Writes to a channel that was not created in the constructor are silently
                // dropped, so in a two-channel setup assigning C or D has no effect.
                if(this.correction.ContainsKey(channel) )
                {
                    this.correction[channel] = value;
                }
            }
        }
    }

    /// <summary>
    /// ファイル保存データ
    /// </summary>
    [DataContract(Namespace = "")]
    class FilterDefineTable:
        Correction<Scope.OEInputConnectorType, FilterDefine>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FilterDefineTable()
        {
            // Each table holds one entry per connector type, SMF and MMF, and both are created up
            // front.
            this.correction.Add(Scope.OEInputConnectorType.SMF, new FilterDefine());
            this.correction.Add(Scope.OEInputConnectorType.MMF, new FilterDefine());
        }
    }

    /// <summary>
    /// ファイル保存データ
    /// </summary>
    [DataContract(Namespace = "")]
    class FilterDefine
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FilterDefine()
        {
            HardDiff = new SerializeDictionary<Scope.Filter, GainPhaseSerializeList>();
            TargetDiff = new SerializeDictionary<Scope.Filter, GainPhaseSerializeList>() ;
            // Keyed by the same GainPhase60GFilters set as FilterCorrection.Analog, and both
            // difference tables start empty for each filter.
            foreach( Scope.Filter filter in Scope.GainPhase60GFilters ){
                HardDiff.Add(filter, new GainPhaseSerializeList());
                TargetDiff.Add(filter, new GainPhaseSerializeList());
            }
        }

        /// <summary>
        /// ハード特性と帯域代表特性の差分
        /// </summary>
        [DataMember]
        public SerializeDictionary<Scope.Filter, GainPhaseSerializeList> HardDiff { get; private set; }

        /// <summary>
        /// ユーザ入力データと帯域特性代表データの差分
        /// </summary>
        [DataMember]
        public SerializeDictionary<Scope.Filter, GainPhaseSerializeList> TargetDiff { get; private set; }
    }
}
