/*
 * Manages which four entries of the jitter graph table are active and what each one shows. A
 * dictionary maps each measure algorithm and display slot 0 to 3 to a graph table index.
 * SetMeasureAlgorithm chooses the algorithm, InitializeActiveGraph looks up its four indices, and
 * UpdateActiveGraph binds those table entries to the four view areas. The remaining methods walk
 * the whole table to collect graph data by kind, hide every graph or clear status indicators,
 * relying on the table and counters held by the ScopeGraphManager base.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using static ApplicationWaveForm.Scope;

namespace ApplicationWaveForm
{
    public class ScopeJitterGraphManager : ScopeGraphManager
    {
        private GraphAlgorithm m_nMeasureAlgorithm;
        /// <summary>
        /// The key is a measure algorithm paired with a slot number from 0 to 3; UpdateActiveGraph
        /// uses the value as an index into m_ppGraphTbl.
        /// </summary>
        private Dictionary<Tuple<GraphAlgorithm, int>, int> InitializeGraphList { get; set; }

        public ScopeJitterGraphManager()
        {
            m_nMeasureAlgorithm = GraphAlgorithm.AdvancedJitter;
            // Defaults cover only JitterHistogram and AdvancedJitter; any other algorithm needs
            // all four slots added through SetInitializeGraph before InitializeActiveGraph can run
            // for it.
            InitializeGraphList = new Dictionary<Tuple<GraphAlgorithm, int>, int>()
            {
                { Tuple.Create(GraphAlgorithm.JitterHistogram, 0), 16 },
                { Tuple.Create(GraphAlgorithm.JitterHistogram, 1), 17 },
                { Tuple.Create(GraphAlgorithm.JitterHistogram, 2), 18 },
                { Tuple.Create(GraphAlgorithm.JitterHistogram, 3), 19 },
                { Tuple.Create(GraphAlgorithm.AdvancedJitter, 0), 0 },
                { Tuple.Create(GraphAlgorithm.AdvancedJitter, 1), 1 },
                { Tuple.Create(GraphAlgorithm.AdvancedJitter, 2), 8 },
                { Tuple.Create(GraphAlgorithm.AdvancedJitter, 3), 7 }
            };
        }

        /// <summary>
        /// Returns false for a null container. Otherwise it recalculates all results once and then
        /// asks each table entry's control for its data, passing the container field that matches
        /// the entry's kind. NO_GRAPH entries are skipped; an unrecognised kind stops the walk and
        /// returns false, leaving earlier fields already filled.
        /// </summary>
        private bool GetGraphData(JitterGraphData pCJitterGraphData)
        {
            if (pCJitterGraphData == null)
            {
                return false;
            }

            CalculateAllGraphResult();

            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                switch (m_ppGraphTbl[i].GraphKind)
                {
                    case (int)GraphKind.NO_GRAPH:
                        break;
                    case (int)GraphKind.HISTOGRAM_GRAPH:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tHISTOGRAM_DATA);
                        break;
                    case (int)GraphKind.TJ_ESTIMATE_HISTOGRAM_GRAPH_CHA:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tTJ_ESTIMATE_HISTOGRAM_DATA_CHA);
                        break;
                    case (int)GraphKind.TJ_ESTIMATE_HISTOGRAM_GRAPH_CHB:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tTJ_ESTIMATE_HISTOGRAM_DATA_CHB);
                        break;
                    case (int)GraphKind.TJ_ESTIMATE_HISTOGRAM_GRAPH_CHC:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tTJ_ESTIMATE_HISTOGRAM_DATA_CHC);
                        break;
                    case (int)GraphKind.TJ_ESTIMATE_HISTOGRAM_GRAPH_CHD:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tTJ_ESTIMATE_HISTOGRAM_DATA_CHD);
                        break;
                    case (int)GraphKind.RJPJ_HISTOGRAM_GRAPH:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tRJPJ_HISTOGRAM_DATA);
                        break;
                    case (int)GraphKind.DDJ_HISTOGRAM_GRAPH:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tDDJ_HISTOGRAM_DATA);
                        break;
                    case (int)GraphKind.COMPOSITE_HISTOGRAM_GRAPH:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tCOMPOSITE_HISTOGRAM_DATA);
                        break;
                    case (int)GraphKind.DDJ_VS_BIT_GRAPH:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.DdjVsBitData);
                        break;
                    case (int)GraphKind.BATHTUB_CURVE_GRAPH:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tBATHTUB_DATA_NORMAL);
                        break;
                    case (int)GraphKind.BATHTUB_CURVE_GRAPH_CHA:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tBATHTUB_DATA_CHA);
                        break;
                    case (int)GraphKind.BATHTUB_CURVE_GRAPH_CHB:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tBATHTUB_DATA_CHB);
                        break;
                    case (int)GraphKind.BATHTUB_CURVE_GRAPH_CHC:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tBATHTUB_DATA_CHC);
                        break;
                    case (int)GraphKind.BATHTUB_CURVE_GRAPH_CHD:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tBATHTUB_DATA_CHD);
                        break;
                    case (int)GraphKind.PJ_VS_FREQUENCY_GRAPH:
                        m_ppGraphTbl[i].GraphControl.GetGraphData(pCJitterGraphData.tPJ_VS_FREQUENCY_DATA);
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }

        internal override bool MessageInformation(uint wParam, long lParam)
        {
            return base.MessageInformation(wParam, lParam);
        }

        /// <summary>
        /// Only records the algorithm and sets the active count to four; the views change when
        /// InitializeActiveGraph is called afterwards.
        /// </summary>
        internal bool SetMeasureAlgorithm(GraphAlgorithm nMeasureAlgorithm)
        {
            m_nMeasureAlgorithm = nMeasureAlgorithm;

            m_nActiveGraphNum = 4;
            return true;
        }

        internal void InitializeActiveGraph()
        {
            // Builds the four table indices for slots 0 to 3 of the current algorithm, so for
            // AdvancedJitter the defaults give 0, 1, 8 and 7; a missing slot makes the dictionary
            // indexer throw KeyNotFoundException.
            var graphList = Enumerable.ToArray(Enumerable.Select(Enumerable.Range(0, 4), i => InitializeGraphList[Tuple.Create(m_nMeasureAlgorithm, i)]));                       

            UpdateActiveGraph(graphList);
        }

        internal void SetInitializeGraph(GraphAlgorithm measureAlgorithm, int order, int graphKind)
        {
            // Adds the slot if it is absent or replaces its index, so later InitializeActiveGraph
            // calls use the new entry.
            InitializeGraphList[Tuple.Create(measureAlgorithm, order)] = graphKind;
        }
        internal int GetActiveGraphNum()
        {
            return m_nActiveGraphNum;
        }

        /// <summary>
        /// Returns the first active graph whose control is in full mode, otherwise ActiveTopLeft.
        /// </summary>
        internal JitterGraphList GetActiveFullGraph()
        {
            for (int i = 0; i < m_nActiveGraphNum; i++)
            {
                if (m_pActiveGraph[i].GraphControl.m_bFull)
                {
                    return m_pActiveGraph[i];
                }
            }

            return ActiveTopLeft; 
        }
        internal void HideAllGraph()
        {
            // The size is read once and passed with the HIDE value to every entry that has a
            // control; entries without a control are skipped.
            int size = GetGraphSize();

            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                if (m_ppGraphTbl[i].GraphControl != null)
                {
                    m_ppGraphTbl[i].GraphControl.ShowWindow(size, (int)SizeType.HIDE);
                }
            }
        }

        /// <summary>
        /// Expects at least four table indices. All four current entries are detached from their
        /// views before any is reassigned. In a single loop, an entry moving from slot 2 to slot 0
        /// would receive view 0 and then lose it when slot 2 is cleared later.
        /// </summary>
        internal void UpdateActiveGraph(int[] graph)
        {
            for (int i = 0; i < 4; i++)
            {
                m_pActiveGraph[i].GraphAreaView = null;
            }

            for (int i = 0; i < 4; i++)
            {
                m_pActiveGraph[i] = m_ppGraphTbl[graph[i]];               
                m_pActiveGraph[i].GraphAreaView = m_pActiveGraphView[i];
            }
        }

        /// <summary>
        /// Clears the now-processing indicator on every table entry first, then the not-measuring
        /// indicator on every entry.
        /// </summary>
        internal void AllMeasureDispOff()
        {
            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                m_ppGraphTbl[i].GraphControl.ShowNowProcessing(false);
            }

            for (int i = 0; i < m_nGraphTblSize; i++)
            {
                m_ppGraphTbl[i].GraphControl.ShowNotMeasuring(false);
            }
        }
    }    
}
