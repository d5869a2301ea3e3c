/*
 * Keeps at most one DigitalFilter per filter type, keyed by its FilterParam.Filter. Add inserts,
 * Write inserts or replaces, the indexer returns the default value for an unknown type, and
 * enumeration yields the stored filters.
 */
using System.Collections.Generic;

namespace ApplicationWaveForm
{
	/// <summary>
	/// フィルタ種別ごとのデジタルフィルタを扱うクラス
	/// </summary>
	internal class DigitalFilters
	{
		private Dictionary<Scope.Filter, DigitalFilter> filters;

		public DigitalFilters()
		{
			this.filters = new Dictionary<Scope.Filter, DigitalFilter>();
		}

		public DigitalFilter this[Scope.Filter filterType]
		{
			get
			{
				DigitalFilter filter;
				this.filters.TryGetValue(filterType, out filter);
				return filter;
			}
		}

		public void Add(DigitalFilter digitalFilter)
		{
			// Dictionary.Add throws ArgumentException when a filter of the same type is already
			// stored.
			this.filters.Add(digitalFilter.FilterParam.Filter, digitalFilter);
		}

		public void Write(DigitalFilter digitalFilter)
		{
			this.filters[digitalFilter.FilterParam.Filter] = digitalFilter;
		}

		public IEnumerator<DigitalFilter> GetEnumerator()
		{
			foreach (var filter in this.filters.Values)
			{
				yield return filter;
			}
		}
	}
}
