using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	public partial class AdmissionDetail
	{
		#region pick-list
		/// <summary>
		/// Defines a picklist, property override where used:
		/// <para>
        /// [PicklistField(PicklistName = typeof(AdmissionDetailPickList))]
        /// </para>
        /// <para>Optimized to use the search member of the App.</para>
		/// </summary>
		public class AdmissionDetailPickList : PickList
		{
            /// <summary>
            /// Lists every detail sorted by Reason. Each item is labelled with its Reason and keyed
            /// by AdmissionDetailID as a string.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var results = new List<PickListItem>();

                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Reason");
                PagedResult<AdmissionDetail.Full> full_results = null;

                bool bypass = true;
                // A key that is not a ParameterDictionary is replaced by an empty one, so
                // pick_parameters is never null.
                ParameterDictionary pick_parameters = key as ParameterDictionary ?? new ParameterDictionary();

                if (pick_parameters != null)
                {
                    // check for useful parameters here (none at the moment).

                }

                if (bypass)
                    full_results = AdmissionDetail.App.Search(modifier);

                // An empty result gives one "None to display" item with a null value, so the list
                // a caller receives is never empty.
                if (full_results == null || full_results.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };

                foreach (AdmissionDetail.Full b in full_results)
                    results.Add(new PickListItem(b.Reason.ToString(), b.AdmissionDetailID.ToString()));

                return results;
            }

            /// <summary>
            /// The type we are operating on is AdmissionDetail because this is the 'Operating' PickList.
            /// <para>This a level of indirection is to prevent assembly references in generics.</para>
            /// </summary>
            public override Type OperatingOnType
            {
                // The setter ignores its value, so this always reports AdmissionDetail.
                get { return typeof(AdmissionDetail); }
                // ReSharper disable ValueParameterNotUsed
                set { }
                // ReSharper restore ValueParameterNotUsed
            }

            /// <summary>
            /// This List is tied to the <see cref="AdmissionDetailView"/> Finder
            /// </summary>
            public override Type FinderType
            {
                // Finder-mode picklist fields open AdmissionDetailView.
                get { return typeof (AdmissionDetailView); }
            }
        }
		#endregion pick-list
	}

} // end namespace
