/*
 * Keeps a fixed array of measurement slots, each bound to the same ScopeData, and lets callers
 * fill, find, clear and compact them. A slot counts as set only while its IsEmpty is false, and
 * every query here filters on that. Cleared slots stay in the array and are reused rather than
 * removed. AlignItemsFromFirst rewrites the slots in place, so a MeasurementItem reference taken
 * earlier still points at the same slot but may then hold different contents.
 */
using System.Collections.Generic;
using System.Linq;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 振幅時間軸の測定項目の選択 (ScopeData.ItemSelector)。
    /// 1からの番号付きの枠(MeasurementItem)を最大 Scope.MaxNumberOfResultDispLarge 個持ち、空の枠は Measurement が None。
    /// </summary>
    internal class ItemSelectWork
    {
        private readonly MeasurementItem[] workObjects;

        public ItemSelectWork(ScopeData data)
        {
            this.workObjects = new MeasurementItem[Scope.MaxNumberOfResultDispLarge];
            for (int i = 0; i < this.workObjects.Length; i++)
            {
                // Slot numbers start at 1, but the index overloads take array positions: index 0
                // is slot number 1, and an index outside the array throws
                // IndexOutOfRangeException.
                this.workObjects[i] = new MeasurementItem(i + 1);
                this.workObjects[i].SetData(data);
            }
        }

        /// <summary>
        /// 設定されている測定項目の数
        /// </summary>
        public int CurrentItemsCount
        {
            get { return this.workObjects.Count(item => !item.IsEmpty); }
        }

        /// <summary>
        /// 指定の枠を取得する
        /// </summary>
        public MeasurementItem GetWorkObject(int index)
        {
            return this.workObjects[index];
        }

        /// <summary>
        /// 先頭の空いている枠を取得する (空きがなければnull)
        /// </summary>
        public MeasurementItem GetWorkObject()
        {
            // Returns null when every slot is set, so callers must check before filling.
            return this.workObjects.FirstOrDefault(item => item.IsEmpty);
        }

        /// <summary>
        /// 指定の枠を空にする
        /// </summary>
        public void ClearWorkObject(int index)
        {
            this.workObjects[index].Clear();
        }

        /// <summary>
        /// すべての枠を空にする
        /// </summary>
        public void ClearWorkObject()
        {
            foreach (var item in this.workObjects)
            {
                item.Clear();
            }
        }

        /// <summary>
        /// 同じ測定項目の枠を探す (なければnull)
        /// </summary>
        public MeasurementItem FindWorkObject(Scope.MeasurementItemType itemType, Scope.Channel channel, Scope.ReferenceEqualizer equalized)
        {
            // A match needs the same measurement, channel and equalizer; the first set slot that
            // matches wins.
            return this.workObjects.FirstOrDefault(item =>
                !item.IsEmpty && item.Measurement == itemType && item.Channel == channel && item.Equalized == equalized);
        }

        /// <summary>
        /// 設定されている測定項目を順番を保って先頭の枠へ詰める
        /// </summary>
        public void AlignItemsFromFirst()
        {
            // The set items are copied out before the loop clears slots. Compacting reads a later
            // slot after earlier ones are rewritten, so without the copy those values would be
            // lost. Example: only indexes 1 and 3 set gives a list of two, written to indexes 0
            // and 1, with the rest left cleared.
            var items = this.workObjects.Where(item => !item.IsEmpty)
                .Select(item => new { item.Measurement, item.Channel, item.Equalized }).ToList();
            for (int i = 0; i < this.workObjects.Length; i++)
            {
                this.workObjects[i].Clear();
                if (i < items.Count)
                {
                    // Only Measurement, Channel and Equalized move to the new slot.
                    this.workObjects[i].Measurement = items[i].Measurement;
                    this.workObjects[i].Channel = items[i].Channel;
                    this.workObjects[i].Equalized = items[i].Equalized;
                }
            }
        }

        /// <summary>
        /// 設定されているすべての測定項目
        /// </summary>
        public List<MeasurementItem> GetAllItemList()
        {
            return this.workObjects.Where(item => !item.IsEmpty).ToList();
        }

        /// <summary>
        /// 表示する測定項目 (Single 表示ではアクティブチャンネルの項目だけ)
        /// </summary>
        public List<MeasurementItem> GetCurrentItemList(Scope.DisplayType displayType, Scope.Channel activeChannel)
        {
            if (displayType == Scope.DisplayType.Single)
            {
                // In Single display only the active channel's items are shown, in slot order;
                // other display types get every set item.
                return this.workObjects.Where(item => !item.IsEmpty && item.Channel == activeChannel).ToList();
            }
            return GetAllItemList();
        }
    }
}
