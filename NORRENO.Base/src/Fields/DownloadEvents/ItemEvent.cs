/*
 * Describes one event point for Converter: its display name, its phase column, and the list of
 * point types whose position in that list gives the event class.
 */
namespace NORRENO.Base.Fields.DownloadEvents
{
    using System;
    internal class ItemEvent
    {
        internal string Name { get; private set; }

        /// <summary>
        /// 0-indexed
        /// </summary>
        internal byte VIndex { get; private set; }
        internal byte[] MapCls { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name"></param>
        /// <param name="mapCls"></param>
        internal ItemEvent(string name, byte vIndex, params byte[] mapCls)
        {
            this.Name = name;
            this.MapCls = mapCls;
            this.VIndex = vIndex;
            // mapCls is checked after assignment. An empty params list throws, so at least one
            // point type is required.
            if (mapCls == null || mapCls.Length == 0)
            {
                throw new ArgumentNullException(nameof(mapCls));
            }
        }

        /// <summary>
        /// Returns the 1-based position of pointType in MapCls, or 1 when it is absent: with
        /// {193,194,195}, 195 gives 3.
        /// </summary>
        internal byte ConvertMap(byte pointType)
        {
            var ret = (byte)0b1;
            for (int i = 0; i < this.MapCls.Length; ++i)
            {
                if (pointType == this.MapCls[i])
                {
                    ret = (byte)(i + 1);
                    break;
                }
            }
            return ret;
        }
    }
}
