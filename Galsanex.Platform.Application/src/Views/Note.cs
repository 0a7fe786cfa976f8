/*
 * Exposes note list queries under Note.App by forwarding to query methods on the outer Note class.
 * The views reach these methods by name through MethodConfiguration.MethodInvoke ("GetLatest" from
 * ViewLatest, "GetForLead" from ForLead), so renaming one or changing its parameters breaks those
 * views without a compile error. GetLatest comes with and without a row cap, and GetForLead turns
 * a lead request into a mastered-by lookup.
 */
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class Note
    {
        public partial class App
        {

            /// <summary>
            /// Passes the caller's MaxRows straight through as the cap on rows returned by
            /// Note.GetLatest.
            /// </summary>
            public static ListResultCollection<GetLatestResult, GetLatest_Row> GetLatest(
                LinqCrudDatabase Context, ParameterDictionary Parameters, int MaxRows)
            {
                return Note.GetLatest(Context, Parameters, MaxRows);
            }

            /// <summary>
            /// Uses int.MaxValue as the cap, so a request without MaxRows gets as many rows as
            /// Note.GetLatest will return.
            /// </summary>
            public static ListResultCollection<GetLatestResult, GetLatest_Row> GetLatest(
                LinqCrudDatabase Context, ParameterDictionary Parameters)
            {
                return Note.GetLatest(Context, Parameters, int.MaxValue);
            }

            /// <summary>
            /// Looks up the system class ID by its registered name on every call, then asks
            /// Note.GetMasteredBy for the notes mastered by that class and by the record whose key
            /// the request carries.
            /// </summary>
            public static ListResultCollection<GetByParentIDResult, GetByParentID_Row> GetForLead(
                LinqCrudDatabase Context, ParameterDictionary Parameters)
            {
                // The record key is read from the request parameters as an int.
                return Note.GetMasteredBy(Context, SystemClass.App.GetSystemClassIDByName("SIB_MergeLead_Controller"), Parameters.GetPrimaryKeyID<int>());
            }
        }
    }
}
