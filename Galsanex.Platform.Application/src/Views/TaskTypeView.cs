/*
 * Defines the admin create, read, update and delete view for task types. Attributed properties
 * describe each data field: its key, required and new-record defaults, display and editability.
 * Overridden properties set up the grid, the new form and the edit form. The edit form starts from
 * the new form's fields and appends a tab. That tab holds subviews of tasks and task templates,
 * both keyed by "FORTASKTYPE", and a modifiable tab for the key. The nested NiceView repeats the
 * same fields for a compact quick-add view and points back to TaskTypeView as its main view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.Application.NewValue;

namespace Galsanex.Platform.Application.Views
{
	public class TaskTypeView : CrudViewBaseSimple<TaskType, TaskType.Full, TaskType.App, Galsanex.Platform.Application.Data.tw_TaskType, Guid>
	{
		#region cardinal instructional PROPERTIES

        public override bool UseQuickKeysForNewForm => true;

        #region DATA properties

        //TaskTypeID
        [PrimaryKey]
        [NewValue(SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Task Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid TaskTypeID { get; set; }

        /// <summary>
        /// Required, limited to 100 characters and searchable. A new record starts with an empty
        /// string, so saving without typing a title is left to the required check.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        //Default
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        //Created header
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(SpecialValue.Now)]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Full)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// This field has no NewValue attribute, unlike Created, so these attributes give a new
        /// record no creator. It is disabled, so the form shows it without letting it be edited.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Like Created, this is stamped with the current time on a new record and is shown
        /// read-only.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(SpecialValue.Now)]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Full)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        //-----------------------------------------------------------------------------------------

        #region GRID properties
        
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // TaskTypeID is listed with 0, while Title and Default get positive numbers, 240
                // and 63.
                return new FastColumnList()
                {
                    { "Title", 240 },
                    { "TaskTypeID", 0 },
                    { "Default", 63 }
                };
            }
        }

        public override string GridLabelText
        {
            get { return "Task Types"; }
        }

        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                // The grid opens sorted by Title, A to Z. nameof keeps the property name in step
                // if Title is renamed.
                return new Galsanex.Common.Lib.Linq.SortBy()
                {
                    PropertyName = nameof(Title),
                    Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }

        #endregion

        //-----------------------------------------------------------------------------------------

        #region EDIT FORM properties

        public override string EditFormTitle
        {
            // The doubled braces name the Title property inside the heading text.
            get { return "Edit Task Type: {{Title}}"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // This uses OverrideNewFormItems when it is not null; otherwise it uses
                // AdjustNewFormItems applied to NewFormFields. Either way, the edit form shows the
                // same leading fields as the new form before the extra tab is added.
                var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // The tab is sized by Anchor95AndHeight(400). It groups the related tasks, the
                // task templates and the modifiable tab for TaskTypeID, so these appear only when
                // editing and not when adding.
                result.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Tasks", typeof(TaskView), "FORTASKTYPE"),
                        SubviewConfiguration.SimpleAsFit("Task Templates", typeof(TaskTemplateView), "FORTASKTYPE"),
                        GetModifiableTab( nameof(TaskTypeID) ),
                    }
                });

                return result;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // The new form's list holds only TaskTypeID. The steps below append the four audit
                // fields in a fixed order, so the result is TaskTypeID, Created, CreatedBy,
                // Modified, ModifiedBy.
                var result = NewFormAdditionalDataFields;

                // ToList makes a separate list, so adding audit fields leaves the array returned
                // by NewFormAdditionalDataFields unchanged.
                var list = result.ToList();

                // Each Contains check stops a duplicate if the new-form list later gains one of
                // these names. Without it, the same field would be listed twice.
                if (list.Contains(nameof(Created)) == false)
                {
                    list.Add(nameof(Created));
                }
                if (list.Contains(nameof(CreatedBy)) == false)
                {
                    list.Add(nameof(CreatedBy));
                }
                if (list.Contains(nameof(Modified)) == false)
                {
                    list.Add(nameof(Modified));
                }
                if (list.Contains(nameof(ModifiedBy)) == false)
                {
                    list.Add(nameof(ModifiedBy));
                }

                result = list.ToArray();

                return result;
            }
        }

        #endregion EDIT FORM

        //-----------------------------------------------------------------------------------------

        #region NEW FORM properties

        public override string NewFormTitle
        {
            get
            {
                return "Add Task Type";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Every read builds a new list, so the edit form's appended tab cannot leak into
                // the new form.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto( nameof(Title) ),
                    FieldConfiguration.Auto( nameof(Default) ),
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            // TaskTypeID is hidden and is not among the layout fields, so it is named here to keep
            // the key with the form data. EditFormAdditionalDataFields builds on this array.
            get { return new string[] { nameof(TaskTypeID) }; }
        }

        #endregion NEW FORM

        #endregion

        //-----------------------------------------------------------------------------------------

        #region NICE VIEW

        public class NiceView : NiceCrudViewBase<TaskType, TaskType.Full, TaskType.App, Galsanex.Platform.Application.Data.tw_TaskType, Guid,NiceView>
		{
			#region cardinal instructional PROPERTIES

            #region DATA properties

            //TaskTypeID
            [PrimaryKey]
            [NewValue(SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Task Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid TaskTypeID { get; set; }

            /// <summary>
            /// This mirrors the main view's Title. NiceView also names it as both its title
            /// property and the target of the fast string.
            /// </summary>
            [IsRequired]
            [NiceName("Title")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual string Title { get; set; }

            //Default
            [NiceName("Default")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool Default { get; set; }

            //Created header
            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(SpecialValue.Now)]
            [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Full)]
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
            [NewValue(SpecialValue.Now)]
            [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Full)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// The getter builds a fresh TaskType on every read and returns its GetSystemClassId
            /// result. The empty setter throws away any incoming value, so the field always reports
            /// that computed id.
            /// </summary>
            [DataField]
            public int SystemClassID
            {
                get { return new TaskType().GetSystemClassId(); }
                set { }
            }

            /// <summary>
            /// A single quick-entry string is mapped onto Title.
            /// </summary>
            public override string FastStringMapsToPropertyName => nameof(Title);

            #endregion

            //-----------------------------------------------------------------------------------------

            #region NICE view required PROPERTIES

            public override string TitlePropertyName => nameof(Title);

            /// <summary>
            /// This message is shown when a quick add is tried with an empty string. It matches
            /// Title being the mapped, required field.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide a title."; }
            }

            public override string QuickSaveMask
            {
                get { return "Saving..."; }
            }

            public override string AddLinkText
            {
                get { return "[+] Add new Task Type"; }
            }

            /// <summary>
            /// This links the compact view to the full TaskTypeView type.
            /// </summary>
            public override Type MainViewType
            {
                get { return typeof(TaskTypeView); }
            }

            public override Galsanex.Common.Admin.Views.LabelConfiguration GridLabel
            {
                // The label comes from MainViewObject's grid form rather than from text of its
                // own, so both views share one label source.
                get { return MainViewObject.GridForm.Label; }
            }

            #endregion

            #endregion
        }

        #endregion
    }
}
