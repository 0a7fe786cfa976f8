/*
 * A search hit with display fields and a SortField that orders results when they are sorted.
 */
using System;

namespace Galsanex.Common.Lib.Search
{
    public class SearchResult : IComparable
    {
        public string ID { get; set; }
        public string Link { get; set; }
        public string FullLink { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        public string ThumbnailUrl { get; set; }
        public string SortField { get; set; }
        public string Type { get; set; }
        

        /// <summary>
        /// A null other sorts before this and a null own SortField sorts this first; otherwise
        /// culture-sensitive string comparison decides.
        /// </summary>
        public int CompareTo(object obj)
        {
            SearchResult SearchResult = (SearchResult)obj;
            if (SearchResult == null)
                return 1;

            if (SortField == null)
                return -1;

            return SortField.CompareTo(SearchResult.SortField);
        }
    }
}
