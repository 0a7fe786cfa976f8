/*
 * Supplies picklist items for core requirement areas, each showing the Title and carrying the area
 * id as its value, sorted by Title. A ParameterDictionary key with a CourseID lists only areas not
 * yet linked to that course. Failing that, a CourseTemplateID lists areas not linked to that
 * template, and otherwise all areas are searched. An empty result yields a single placeholder
 * item.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application 
{
    public partial class CoreRequirementArea
    {
        public partial class CoreRequirementAreaPickList : PickList
        {
            /// <summary>
            /// CourseID takes precedence: with both CourseID and CourseTemplateID set, only
            /// GetNotInCourse runs and not_executed blocks the template query. Guid.Empty counts as
            /// absent.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

                //will show all not currently in the course or course template list
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<CoreRequirementArea.Full> objs = null;
                var not_executed = true;
                if (key is ParameterDictionary)
                {
                    var props = key as ParameterDictionary;

                    if (not_executed)
                    {
                        var CourseID = props.GetValueOr("CourseID", Guid.Empty);
                        if (CourseID != Guid.Empty)
                        {
                            objs = App.GetNotInCourse(CourseID, modifier);
                            not_executed = false;
                        }
                    }

                    if (not_executed)
                    {
                        var CourseTemplateID = props.GetValueOr("CourseTemplateID", Guid.Empty);
                        if (CourseTemplateID != Guid.Empty)
                        {
                            objs = App.GetNotInCourseTemplate(CourseTemplateID, modifier);
                            not_executed = false;
                        }
                    }
                }

                // This search is added after any course or template query has already run, so it
                // only narrows the fallback App.Search.
                if (key is ParameterDictionary && ((ParameterDictionary)key).ContainsKey("CoreRequirementAreaID"))
                {
                    object o = ((ParameterDictionary)key)["CoreRequirementAreaID"];
                    if (o != null) modifier.AddSearch("CoreRequirementAreaID", o.ToString());
                }

                if (not_executed)
                    objs = App.Search(modifier);

                // The placeholder has a null value, so picking it sets no area id.
                if (objs == null || objs.TotalRecords == 0)
                {
                    return new List<PickListItem>(new PickListItem[] { new PickListItem("None to display", null) });
                }

                foreach (var obj in objs)
                {
                    ret.Add(
                    new PickListItem(
                    Convert.ToString(obj.Title),
                    Convert.ToString(obj.CoreRequirementAreaID)
                    )
                    );
                }

                return ret;
            }

            /// <summary>
            /// The operating type is fixed, and assignments are ignored.
            /// </summary>
            public override System.Type OperatingOnType
            {
                get
                {
                    return typeof(CoreRequirementArea);
                }
                set
                {
                    return;
                }
            }

            public override System.Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.CoreRequirementAreaView);
                }
            }
        }
    }
}
