/*
 * Defines the task group admin view: the attributed properties describe each stored field, and the
 * overrides configure the grid, the add form and the edit form. New records show only Title and
 * carry TaskGroupID as extra data. The edit form builds on the add form's fields, then appends a
 * tab listing the group's task templates plus a modifiable tab keyed by TaskGroupID. The edit form
 * also sends the creation and modification audit fields that the add form omits.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class TaskGroupView : CrudViewBaseSimple<TaskGroup, TaskGroup.Full, TaskGroup.App, Galsanex.Platform.Application.Data.tw_TaskGroup, Guid>
    {
        // Property name of a TaskGroup member, for the column, tab and form lists below.
        private static string SortablePropertyExpression<TValue>(System.Linq.Expressions.Expression<Func<TaskGroup, TValue>> Property) { return Extension.PropertyName(Property); }

        #region BaseEntity
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]

        [NiceName("Task Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid TaskGroupID { get; set; }

        [IsRequired]

        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [Disabled]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion BaseEntity

        public override List<GridColumnConfiguration> GridColumns
        {
            get { return new FastColumnList().Add("Title", 240).Add(SortablePropertyExpression(n => n.TaskGroupID), 0); }
        }

        public override string GridLabelText => "Task Groups";

        /// <summary>
        /// The grid opens ordered by Title, A to Z, matching the Title column that the grid column
        /// list puts first.
        /// </summary>
        public override Common.Lib.Linq.SortBy GridInitialSort => new Common.Lib.Linq.SortBy() { PropertyName = "Title", Direction = Common.Lib.Linq.SortDirection.Ascending };

        public override string EditFormTitle => "Edit Task Group: {{Title}}";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems takes priority whenever it is non-null; otherwise the
                // add-form field list is passed through AdjustNewFormItems. Either way, the edit
                // form starts with the same fields users see when adding.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab is added after the form fields, so it always sits below them on the edit
                // form.
                items.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration> {
                        SubviewConfiguration.SimpleAsFit("Task Templates in this Task Group", typeof(TaskGroupJoinTaskTemplateView), "FORTASKGROUP"),
                        GetModifiableTab(SortablePropertyExpression(n => n.TaskGroupID))
                    }
                });
                return items;
            }
        }
        #region AdditionalDataFields
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // The edit form's extra data starts from the add form's list, then gains each
                // audit field only if it is missing. For example, {"TaskGroupID"} becomes
                // {"TaskGroupID","Created","CreatedBy","Modified","ModifiedBy"}, with no
                // duplicates if the add list ever includes any of these.
                var d = NewFormAdditionalDataFields;
                List<string> f = d.ToList();
                if (!f.Contains("Created")) f.Add("Created");
                if (!f.Contains("CreatedBy")) f.Add("CreatedBy");
                if (!f.Contains("Modified")) f.Add("Modified");
                if (!f.Contains("ModifiedBy")) f.Add("ModifiedBy");
                d = f.ToArray();
                return d;

            }
        }
        #endregion AdditionalDataFields
        public override string NewFormTitle => "Add Task Group";

        /// <summary>
        /// Only Title is shown when adding. The key is not a visible field here and instead travels
        /// in the additional data fields below.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto(SortablePropertyExpression(n => n.Title)) };
        

        public override string[] NewFormAdditionalDataFields => new string[] { SortablePropertyExpression(n => n.TaskGroupID) };
    }
}
