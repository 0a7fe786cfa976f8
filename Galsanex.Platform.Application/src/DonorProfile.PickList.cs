/*
 * Extends DonorProfile.Full with fund, appeal, note and member fields, and defines a pick list
 * that offers every donor profile, sorted by ActualGivingName. Each pick-list item shows that name
 * and carries the DonorProfileID as its value. An empty or missing search result gives a single
 * placeholder item instead.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, tw_DonorProfile>, IEmailable, IFilterable
    {
        public partial class Full : DonorProfile, IExtend<DonorProfile, Full>
        {
            /// <summary>
            /// These fields live on the Full view only, and nothing in this file fills them.
            /// </summary>
            public string Funds { get; set; }
            public string Appeals { get; set; }
            public List<Note.Full> NoteRecords { get; set; }
            public string Notes { get; set; }
            public List<DonorProfileJoin.Full> Members { get; set; }
            public int CountMembersDoNotSolicit { get; set; }
        }

        public class DonorProfilePickList : PickList
        {
            #region Methods
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();

                // note: we need to retrieve all available items for this, not just the "default" list
                //       which may have criteria, etc. applied
                var sorts = QueryModifier.EnsureDefaultSorting(null, "ActualGivingName");

                PagedResult<DonorProfile.Full> data = null;

                // returnAll is set true, so the Search below runs on every call.
                var returnAll = true;

                if (returnAll)
                    data = GalsanexCrudApplicationLogicBase<DonorProfile, tw_DonorProfile, DonorProfile.Full, DonorProfile.App>.Search(sorts);

                // A null result and a result with zero total records both give one placeholder
                // item whose value is null, so the returned list is never empty.
                if (data is null || data.TotalRecords == 0)
                {
                    return new List<PickListItem>() {
                new PickListItem("None to display", null) };
                }
                else
                {
                    // For example, an ID of 42 becomes the value "42".
                    foreach (DonorProfile.Full d in data)
                        ret.Add(new PickListItem(d.ActualGivingName, d.DonorProfileID.ToString()));

                    return ret;
                }
            }
            #endregion
            #region Properties
            /// <summary>
            /// The setter ignores assignments, so this always reports DonorProfile.
            /// </summary>
            public override Type OperatingOnType { get => typeof(DonorProfile); set { } }

            public override Type FinderType
            {
                get
                {
                    return typeof(DonorProfileView);
                }
            }
            #endregion
        }
    }
}
