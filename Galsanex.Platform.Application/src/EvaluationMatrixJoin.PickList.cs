/*
 * Builds the pick list of evaluation matrix joins. GetItems reads an optional
 * EvaluationMatrixJoinID search term from a parameter dictionary key. It then searches sorted by
 * ID and shows each join's ID as both text and value. An empty search gives one "None to display"
 * entry whose value is null.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// This class represents a picklist for EvaluationMatrixJoin.  One picklist is in the base.  It uses the SearchField -found in the PickList Rendering.
    /// </summary>
    public partial class EvaluationMatrixJoin : GalsanexPlatformObject<EvaluationMatrixJoin, tw_EvaluationMatrixJoin>
    {

        #region Picklist Definitions

        public class EvaluationMatrixJoinPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> Items = new List<PickListItem>();
                // Sorting by EvaluationMatrixJoinID is the default ordering for the list.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "EvaluationMatrixJoinID");
                PagedResult<Full> objs = null;
                
                bool GetsAll = true;

                // Any key that is not a ParameterDictionary is treated as having no parameters, so
                // the search runs unfiltered.
                ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();
                var parametersObj = parameters;


                if (parametersObj != null && parametersObj.ContainsKey("EvaluationMatrixJoinID"))
                {
                    var in_param = parametersObj["EvaluationMatrixJoinID"];
                    if (in_param != null) modifier.AddSearch("EvaluationMatrixJoinID", in_param.ToString());
                }


                // GetsAll is always true here, so the search always runs.
                if (GetsAll) objs = App.Search(modifier);

                if (objs == null || objs.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display", (string)null)
                    };
                }
                else
                {
                    foreach (Full obj in objs) Items.Add(new PickListItem(Convert.ToString((object)obj.EvaluationMatrixJoinID), Convert.ToString((object)obj.EvaluationMatrixJoinID)));
                    return Items;
                }
            }

            /// <summary>
            /// The setter ignores assignment, so the type is always EvaluationMatrixJoin.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(EvaluationMatrixJoin); } set { } }
            public override Type FinderType { get { return typeof(Views.EvaluationMatrixJoinView); } }
        }
        #endregion
    }
}
