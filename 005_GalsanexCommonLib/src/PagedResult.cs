namespace Galsanex.Common.Lib
{
    using System.Collections;
        public class PagedResult : IPagedResult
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

            public System.Type GetDataType()
            {
                System.Type type = this.PagedData.GetType();
                if (type.IsGenericType)
                {
                    return type.GetGenericTypeDefinition();
                }

                return type;
            }
             
            public int? TotalRecords = null;
            public IEnumerable PagedData = null;
        }
}
