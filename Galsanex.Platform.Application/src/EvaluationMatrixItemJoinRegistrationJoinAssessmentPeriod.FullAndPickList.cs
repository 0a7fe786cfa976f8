/*
 * Builds pick-list entries for join rows and defines Full, the richer type that the search
 * returns. GetItems turns an optional ID filter into a search through the generic CRUD logic,
 * sorted on Description. It then maps each result to a PickListItem whose text is the Description
 * and whose value is the ID as a string.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;
using System.Security;
using System.Transactions;
using System.Web.Security;
using System.Xml.Serialization;
using System.Xml.XPath;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod
    {

		#region Picklist
        /// <summary>
        /// Used to populate item selection boxes, like comboboxes and listboxes.
        /// </summary>
        public class EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodPickList : PickList
        {

            /// <summary>
            /// A key that is not a ParameterDictionary, null included, is replaced by an empty
            /// dictionary, so the search runs unfiltered and lists every row.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();


                // Starts from no modifier and asks for default sorting on Description, which sets
                // the order of the entries.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Description");
                PagedResult<Full> search = null;
                bool performSearch = true;

                var dictionary = key as ParameterDictionary ?? new ParameterDictionary();
                
                // Only the row's own ID narrows the search, and a null value for that key is
                // ignored. Example: passing one row's ID yields a single entry.
                if (dictionary != null && dictionary.ContainsKey("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID")) {
                    var val = dictionary["EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID"];
                    if (val != null) modifier.AddSearch("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID", val.ToString());
                }
                
                if (performSearch) search = GalsanexCrudApplicationLogicBase <EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, Full, App>.Search(modifier);


                // A missing or empty result still gives the control one entry, labelled None to
                // display with a null value, so callers never receive an empty list.
                if (search == null || search.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                foreach (var item in search)
                {
                    items.Add(new PickListItem(Convert.ToString(
                        item.Description
                    ),
                        Convert.ToString(item.EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID)
                        )
                    );
                }

                return items;
            }

            public override Type OperatingOnType
            {
                get { return typeof(EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod); }
                // The setter discards assignments, so the operated type stays fixed to this
                // entity.
                set { }
            }
            
            public override Type FinderType
            {
                get { return typeof(global::Galsanex.Platform.Application.Views.EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodView); }
            }
        }
        #endregion

		
        #region Extended Properties
        [XmlType("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodFull", Namespace ="https://schemas.example/schemas/EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodFull")]
        public class Full : EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, IExtend<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, Full> {
            #region Constructors
            public Full():base(){ }
            /// <summary>
            /// A single object is wrapped in a one-element array so it takes the same
            /// ApplicationCommon.Apply path as the array overload.
            /// </summary>
            public Full(object obj){ ApplicationCommon.Apply(this, new object[]{obj}); }
            public Full(object[] args){ ApplicationCommon.Apply(this, args); }
            #endregion
            #region Properties
            [DataField]
	[NiceName("Evaluation Matrix Scale Item")]
public string EvaluationMatrixScaleItemTitle {
    get;
    set;
}[DataField]
	[NiceName("Registration Join Assessment Period")]
public string RegistrationJoinAssessmentPeriodTitle {
    get;
    set;
}[DataField]
	[NiceName("Evaluation Matrix Item")]
public string EvaluationMatrixItemTitle {
    get;
    set;
}public string StudentTitle{get;set;}

            #endregion
        }
        #endregion
    }
}
