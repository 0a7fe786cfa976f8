/*
 * Defines the admin CRUD view for SystemFilterRuntimeParameterTemplate records. Attributed
 * properties declare each field's label, default, length, sorting and search behaviour, and the
 * overrides at the end supply grid columns, initial sort, titles and new/edit form contents. A
 * second set of "for user" states and layouts is derived from the base Grid, New, Edit and Delete
 * configurations through RunAdjustment. Each one then has its command, layout command and toolbar
 * or context-menu property names rewritten so the derived states point at one another. The edit
 * form and its extra data fields are built on top of the new-form definitions, so changes to the
 * new form carry into edit.
 */
using Galsanex.Common.Lib.Linq;
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using User=Galsanex.Platform.Application.User;

namespace Galsanex.Platform.Application.Views 
{
	public class SystemFilterRuntimeParameterTemplateView : CrudViewBaseSimple<SystemFilterRuntimeParameterTemplate, SystemFilterRuntimeParameterTemplate.Full, SystemFilterRuntimeParameterTemplate.App, tw_SystemFilterRuntimeParameterTemplate, Guid>
    {
        /// <summary>
        /// Key of the record: a fresh Guid is generated for new rows, and the field is hidden and
        /// disabled so it is not typed in by hand.
        /// </summary>
        [PrimaryKey]
        [IsRequired]
        [NiceName("System Filter Runtime Parameter Template")]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid SystemFilterRuntimeParameterTemplateID { get; set; }

        [IsRequired]
        [NiceName("System Filter")]
        [NewValue("")]
        [StringLength(1000)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string SystemFilter { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [NewValue("")]
        [StringLength(100)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string Title { get; set; }
       
        [IsRequired]
        [NiceName("Changes")]
        [NewValue("")]
        [DataField]
        [DoNotEncode]
        [Searchable()]
        [IsTextArea]
        public virtual string Changes { get; set; }
        
        [IsRequired]
        [NiceName("Is Public")]
        [NewValue(true)]
        [Sortable]
        [BoolDisplay("Yes", "No", "unknown")]
        [DataField]
        [DoNotEncode]
        public virtual bool IsPublic { get; set; }

        /// <summary>
        /// Chosen through a searching User picklist; UserTitle is the companion property named in
        /// the ForeignKey attribute, and ForUser matches rows against this property by its string
        /// name.
        /// </summary>
        [IsRequired]
        [NiceName("User")]
        [PicklistField(PicklistName=typeof(User.UserPickList), Mode=PicklistMode.Search)]
        [ForeignKey(typeof(User), nameof(User.UserName), nameof(UserTitle), nameof(User))]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid UserID { get; set; }
        
        /// <summary>
        /// Not virtual and not required; it appears as a grid column, which ForUserForm removes,
        /// and it is added to the edit form's extra data fields.
        /// </summary>
        [NiceName("User")]
        [DataField]
        [Sortable]
        [Searchable]
        public string UserTitle { get; set; }


        /// <summary>
        /// Defaults to the current time on new records and is disabled;
        /// EditFormAdditionalDataFields adds it, CreatedBy, Modified and ModifiedBy to the data
        /// sent with an edit.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [Sortable]
        [DataField]
        [DoNotEncode]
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
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }



        /// <summary>The commands of this view's per-user states and the names of its per-user states and actions.</summary>
        static class Command
        {
            /// <summary>
            /// Upper-case values identify the per-user states and layouts, and each state's
            /// LayoutCommand must name its matching FORM constant.
            /// </summary>
            public const string FORUSER = "FORUSER", FORUSERFORM = "FORUSERFORM", NEWFORUSER = "NEWFORUSER", NEWFORUSERFORM = "NEWFORUSERFORM",
                EDITFORUSER = "EDITFORUSER", EDITFORUSERFORM = "EDITFORUSERFORM", DELETEFORUSER = "DELETEFORUSER";
            /// <summary>
            /// These values equal the names of this class's properties and are written into toolbar
            /// and context-menu PropertyName slots, so renaming one of those properties without
            /// this list breaks the link.
            /// </summary>
            public const string NewForUser = nameof(NewForUser), EditForUser = nameof(EditForUser), DeleteForUser = nameof(DeleteForUser), Tree = nameof(Tree), SaveNewAndNew = nameof(SaveNewAndNew);
        }

        /// <summary>
        /// Grid state restricted to one user's templates, laid out by ForUserForm.
        /// </summary>
        public virtual StateConfiguration ForUser
        {
            get
            {
                var define = RunAdjustment(Grid);
                define.Command = Command.FORUSER;
                define.LayoutCommand = Command.FORUSERFORM;
                // Rows are loaded by invoking App.GetByUserID instead of the base grid's loader.
                define.Method = MethodConfiguration.MethodInvoke(typeof(SystemFilterRuntimeParameterTemplate.App),nameof(SystemFilterRuntimeParameterTemplate.App.GetByUserID));
                // String literal that must stay equal to the UserID property name.
                define.OperatingOnTypeMatchPropertyName = "UserID";
                return define;
            }
        }
        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                var define = RunAdjustment(GridForm);
                define.LayoutCommand = Command.FORUSERFORM;

				// The callback runs only on GridConfiguration items; every other item passes
				// through untouched.
				define.Items.ChangeBy(a=>a is GridConfiguration, a=> {
						var grid = (a as GridConfiguration);
						// The user column is dropped from this grid's column setup.
						grid.ColumnSetup.RemoveBy(nameof(UserTitle));

						// The context menu's Delete entry is redirected to DeleteForUser and shown
						// as "Remove".
						grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete",  x=> {
								x.PropertyName = Command.DeleteForUser;
								x.Title = "Remove";
								return x;
						});

						grid.DoubleClickPropertyName =  Command.EditForUser;

						// A new EditForUser entry is placed right after Edit, and the original
						// Edit entry is then retitled, so the menu ends up offering both.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration(){ PropertyName= Command.EditForUser, Title = "Edit "});
						grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Edit", x=> {
								x.Title = "Edit Relationship to ";
								return x;
						});
						return a;
				});

				// The toolbar's New button now opens the NewForUser state.
				define.TopToolbar.ChangePropertyName(nameof(this.New), Command.NewForUser);
                // The default grid sort is applied only when the adjusted layout has none of its
                // own.
                if(define.InitialSort == null) AdjustGridSort(define);

                define.TopToolbar.ChangePropertyName(nameof(this.Delete), Command.DeleteForUser);
                define.Label = LabelConfiguration.TextOnly("System Filter Runtime Parameter Templates");
                // The bottom toolbar can be null, so the Tree entry is removed only when a toolbar
                // exists.
                if(define.BottomToolbar != null) define.BottomToolbar.RemoveBy(Command.Tree);

                define.FocusPropertyName = FirstFocusableField(define.Items);
                
                return define;
            }
        }
        [TemplateField]
        public string NewForUserTemplate
        {
            get
            {
                // Header markup: the {{#with __view}} block reads UserName from the view context,
                // and NewForUserForm inserts it as the form's first item.
                return @"<div class='tw-info-header'>Add System Filter Runtime Parameter Template to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForUser
        {
            get
            {
                // New-record state for the per-user screen; its Label has no text, only the
                // add-new icon.
                var define = RunAdjustment(New);
                define.Command = Command.NEWFORUSER;
                define.LayoutCommand = Command.NEWFORUSERFORM;
                define.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return define;
            }
        }
        public virtual LayoutConfiguration NewForUserForm
        {
            get
            {
                var define =RunAdjustment(NewForm);

				var parameterMap = new ParameterMap("SystemFilterRuntimeParameterTemplateTitle", "SystemFilterRuntimeParameterTemplateTitle");
                define.LayoutCommand = Command.NEWFORUSERFORM;
                // The user field is removed from this form and is not typed in here.
                define.Items.RemoveBy(nameof(SystemFilterRuntimeParameterTemplate.UserID));
                define.Label.Text = "Add System Filter Runtime Parameter Template to User";
				define.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));

				// If an item is bound to the template ID, it is swapped for a labelled fieldset
				// that holds an auto field at Anchor95 size.
				define.Items.ReplaceBy(x=>x.PropertyName == "SystemFilterRuntimeParameterTemplateID", new FieldSetConfiguration() {
					Label = LabelConfiguration.TextOnly("Find an existing System Filter Runtime Parameter Template or create a new one..."),
				
					Layout = FieldSetLayout.FitTwoLabelAndInput,
					Items = new List<LayoutFieldConfiguration>() {
							FieldConfiguration.Auto(nameof(SystemFilterRuntimeParameterTemplate.SystemFilterRuntimeParameterTemplateID)).WithSize(SizeConfiguration.Anchor95)
					}
				});

				// The SaveNewAndContinue button becomes SaveNewAndNew, and the Enter key is bound
				// to that same command.
				define.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue),Command.SaveNewAndNew);
				define.TopToolbar.SetEnter(Command.SaveNewAndNew);
                define.FocusPropertyName = FirstFocusableField(define.Items);
                return define;
            }
        }
        public virtual StateConfiguration EditForUser
        {
            get
            {
                var define = RunAdjustment(Edit);
                define.Command = Command.EDITFORUSER;
                define.LayoutCommand = Command.EDITFORUSERFORM;
                define.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return define;
            }
        }
        public virtual LayoutConfiguration EditForUserForm
        {
            get
            {
				// Edit layout for the per-user screen: it keeps the base edit form but drops the
				// user field, then marks the first focusable field.
				var define =RunAdjustment(EditForm);
				define.LayoutCommand = Command.EDITFORUSERFORM;
                define.Items.RemoveBy(nameof(SystemFilterRuntimeParameterTemplate.UserID));
                MarkFirstFocusField(define.Items);

                return define;
            }
        }
        public virtual ActionConfiguration DeleteForUser
        {
            get
            {
				// Delete action reused for the per-user screen under DELETEFORUSER, with its label
				// changed to "Remove".
				var define = RunAdjustment(Delete);
                define.Command = Command.DELETEFORUSER;
                define.Label.Text = "Remove";
                return define;
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
			get 
			{
				// Column order here is display order; entries given a number carry that width,
				// while the ID and UserID columns are added without one.
				var columns = new FastColumnList();

				columns.Add(nameof(Title),240);
				columns.Add(nameof(SystemFilterRuntimeParameterTemplateID));
				columns.Add(nameof(SystemFilter), 120 );
                columns.Add(nameof(Changes), 120 );
                columns.Add(nameof(IsPublic),72);
				columns.Add(nameof(UserTitle), 120);
				columns.Add(nameof(UserID));

				return columns;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "System Filter Runtime Parameter Templates";
			}
		}

		public override SortBy GridInitialSort
		{
			get
			{
				// The grid opens sorted by Title, A to Z.
				return new SortBy() { PropertyName = nameof(SystemFilterRuntimeParameterTemplate.Title), Direction = SortDirection.Ascending };
			}
		}

		public override string EditFormTitle
		{
			get
			{
				// The {{Title}} placeholder is filled from the record being edited.
				return "Edit System Filter Runtime Parameter Template: {{Title}}";
			}
		}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get 
			{
				// OverrideNewFormItems takes precedence when set; otherwise the adjusted
				// NewFormFields are used, and either way the modifiable fieldset for the ID is
				// appended.
				var formItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				formItems.Add(GetModifiableFieldset(nameof(SystemFilterRuntimeParameterTemplateID)));

				return formItems;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's extra fields and appends each audit and display field
				// only if it is absent, so nothing is listed twice.
				var args = NewFormAdditionalDataFields;
				var args2 = args.ToList();

				if(!args2.Contains(nameof(Created))) args2.Add(nameof(Created));
				if(!args2.Contains(nameof(CreatedBy))) args2.Add(nameof(CreatedBy));
				if(!args2.Contains(nameof(Modified))) args2.Add(nameof(Modified));
				if(!args2.Contains(nameof(ModifiedBy))) args2.Add(nameof(ModifiedBy));
                // With the default NewFormAdditionalDataFields this yields the ID followed by
                // Created, CreatedBy, Modified, ModifiedBy and UserTitle.
                if (!args2.Contains(nameof(UserTitle))) args2.Add(nameof(UserTitle));

                return args2.ToArray();
			}

		}

		public override string NewFormTitle
		{
			get
			{
				return "Add System Filter Runtime Parameter Template";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get 
			{
				// Order here is the order fields appear on the new form, and EditFormFields
				// inherits it.
				return new List<LayoutFieldConfiguration>() 
				{
					FieldConfiguration.Auto(nameof(SystemFilter)),
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(Changes)),
					FieldConfiguration.Auto(nameof(IsPublic)),
					FieldConfiguration.Auto(nameof(UserID))
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// Only the key travels with a new-record form as extra data;
				// EditFormAdditionalDataFields adds to this list.
				return new string[] { nameof(SystemFilterRuntimeParameterTemplate.SystemFilterRuntimeParameterTemplateID) };
			}
		}

    }
}
