using System;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace JalmeVo.APIs.Portal.Application.Users
{
    /// <summary>
    /// The portal's filter testing: runs a saved filter against a table and reports how many rows
    /// it gives and how long it took.
    /// </summary>
    public static class UsersApp
    {
        public class FilterResult
        {
            public Guid FilterID { get; set; }
            public string Title { get; set; }
            public string OperateOn { get; set; }
            public int Count { get; set; }
            public int Milliseconds { get; set; }
            public string ErrorMessage { get; set; }
        }

        /// <summary>
        /// Runs the saved filter FilterID over table (of rows of type) and reports it under Title.
        /// </summary>
        public static FilterResult TestFilter(Type type, System.Data.Linq.ITable table, string Title, Guid FilterID)
        {
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var filter = ctx.tw_Filters.First(f => f.FilterID == FilterID);
                var result = Galsanex.Platform.Application.Filter.App.TestFilter(ctx, type, table, filter);
                result.Title = Title;
                result.FilterID = FilterID;
                return result;
            }
        }
    }
}
