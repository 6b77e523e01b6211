using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SMAH1;

namespace NORRENO.Base.Fields.DownloadEvents
{
    /// <summary>
    /// Represents type of the 'Event'.
    /// </summary>
    public class EventTypeInfo
    {
        /// <summary>
        /// Built once on first access; Lazy's default mode lets only one thread run the factory.
        /// </summary>
        static readonly Lazy<EventTypeInfo[]> lazy =
        new Lazy<EventTypeInfo[]>(() =>
        {
            List<EventTypeInfo> infos = new List<EventTypeInfo>();
            foreach (EventType fld in EnumInfoBase<EventType>.GetFields())
            {
                infos.Add(new EventTypeInfo(fld));
            }

            return infos.ToArray();
        });

        #region Constructor

        private EventTypeInfo(EventType fld)
        {
            Field = fld;
            Index = (byte)fld;
            // Description slot 0 is the title, slot 1 the visibility and slot 2 the tab-separated
            // header names.
            Headers = EnumInfoBase<EventType>.GetFieldDescription(fld, 2).Split('\t');
            Title = EnumInfoBase<EventType>.GetFieldDescription(fld, 0);
            // Slot 1 must be "True" or "False" in any case, or bool.Parse throws while building
            // the list.
            IsVisible = bool.Parse(EnumInfoBase<EventType>.GetFieldDescription(fld, 1));

            ReadOnlyCollection<string> all = Const.Instance.Header;
            List<int> indexes = new List<int>();
            // Each header maps to the first entry of Const.Instance.Header matching it
            // case-insensitively. Unmatched headers are skipped, so HeadersIndex can be shorter
            // than Headers and its positions then no longer line up.
            for (int i = 0; i < Headers.Length; i++)
            {
                for (int j = 0; j < all.Count; j++)
                {
                    if (string.Compare(all[j], Headers[i], true) == 0)
                    {
                        indexes.Add(j);
                        break;
                    }
                }
            }
            HeadersIndex = indexes.ToArray();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a array of all 'EventTypeInfos'.
        /// </summary>
        public static EventTypeInfo[] EventTypeInfos
        {
            get
            {
                return lazy.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating 'EventType' of this instance.
        /// </summary>
        public EventType Field { get; protected set; }

        /// <summary>
        /// Gets 'Index' of 'Event' type in the array of 'Bitmaps'.
        /// </summary>
        public byte Index { get; protected set; }

        /// <summary>
        /// Gets a title of 'Event' type.
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether 'VisibleProperty' of this instance.
        /// </summary>
        public bool IsVisible { get; protected set; }

        /// <summary>
        /// Gets array of 'Headers' of this instance.
        /// </summary>
        public string[] Headers { get; protected set; }

        /// <summary>
        /// Gets array of 'Indexes' of the 'Headers' about 'RowData' headers.
        /// </summary>
        public int[] HeadersIndex { get; protected set; }
        #endregion
    }
}
