/*
 * Holds one page of items in PagedData plus an optional TotalRecords, exposed through IPagedResult
 * and as an IEnumerable of T. Counts and totals fall back to the page itself when those are unset.
 */
namespace Galsanex.Common.Lib
{
    using System.Collections;
        /// <summary>
        /// Makes Newtonsoft.Json write the fields as an object instead of serializing the class as
        /// a JSON array.
        /// </summary>
        [Newtonsoft.Json.JsonObject]
        public class PagedResult<T> : IPagedResult, System.Collections.Generic.IEnumerable<T>
        {
            public IEnumerable GetData()
            {
                return this.PagedData;
            }

            public int GetCount()
            {
                if (this.PagedData == null)
                    return 0;
                return this.PagedData.GetCount();
            }

            public System.Collections.Generic.IEnumerator<T> GetEnumerator()
            {
                return this.PagedData.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public int Count { get { return GetCount(); } }

            public int GetTotal()
            {
                // With TotalRecords null, a 25-item page reports a total of 25.
                return this.TotalRecords ?? GetCount();
            }

            public System.Type GetDataType()
            {
                System.Type type = this.PagedData.GetType();
                if (type.IsGenericType)
                {
                    // For a List<int> this yields List<>, not int.
                    return type.GetGenericTypeDefinition();
                }

                return type;
            }
             
            public int? TotalRecords = null;
            public System.Collections.Generic.List<T> PagedData = null;
        }
}
