/*
 * Builds the Person admin view's "heard about" screens, a grid of people filtered by one
 * heard-about record plus matching new, edit and remove screens, on top of the shared CRUD view.
 * Each screen starts from a base configuration (Grid, GridForm, New, NewForm, Edit, EditForm,
 * Delete) and passes it through RunAdjustment with a lambda that changes it. Each state points to
 * its layout by setting Command and LayoutCommand to upper-cased member names. The grid layout
 * sends its toolbar buttons, context menu and double-click to the ForHeardAbout variants, so those
 * member names must stay in step. The attributed properties declare the person fields, their
 * limits and their defaults.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
	public partial class PersonView : CrudViewBaseSimple<Person, Person.Full, Person.App, Data.tw_Person, Guid>
	{
        /// <summary>
        /// Groups the new-person form fields into two-field horizontal rows. Each
        /// MoveIntoHorizontal call returns the list, which lets the calls chain, and the final list
        /// is returned.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields
                .MoveIntoHorizontal(new Horizontal { nameof(Firstname), nameof(Lastname) })
                .MoveIntoHorizontal(new Horizontal { nameof(NamePrefix), nameof(MiddleName) })
                .MoveIntoHorizontal(new Horizontal { nameof(NameSuffix), nameof(Title) })
                .MoveIntoHorizontal(new Horizontal { nameof(Company), nameof(Website) })
                .MoveIntoHorizontal(new Horizontal { nameof(BodyHTML), nameof(Gender) })
                 .MoveIntoHorizontal(new Horizontal { nameof(DateOfBirth), nameof(Ethnicity) })
                  .MoveIntoHorizontal(new Horizontal {nameof(MaidenName), nameof(HeardAboutID) })
                    .MoveIntoHorizontal(new Horizontal {nameof(HeardAboutOther), nameof(HeardAboutDate) })
                      .MoveIntoHorizontal(new Horizontal {nameof(MetaDataGroupID), nameof(SystemMetaDataGroupID) })
				.MoveIntoHorizontal(new Horizontal { nameof(Active), nameof(DoNotSolicit) });
        }

		/// <summary>
		/// Removes the delete-confirm, quick-new and student-quick-add buttons from the top toolbar
		/// by name. It changes the layout it is given and returns that same object.
		/// </summary>
		public LayoutConfiguration ChangeForHeardAboutForm(LayoutConfiguration layout)
		{
		    layout.TopToolbar.RemoveBy("DeleteConfirm");
		    layout.TopToolbar.RemoveBy("QuickNew");
		    layout.TopToolbar.RemoveBy("StudentQuickAdd");
            return layout;
		}

        #region System

        /// <summary>
        /// A computed data field: the getter asks a freshly built Person for its class id, and the
        /// empty setter drops any assigned value so binding cannot change it.
        /// </summary>
        [DataField]
		public int SystemClassID {
			get {
				return new Person().GetSystemClassId();
			}
			set {}
		}

		#endregion

		/// <summary>
		/// Primary key, filled with a new GUID when a record is created, and shown hidden and
		/// disabled so users never edit it.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Person"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual System.Guid PersonID { get; set; }

        /// <summary>
        /// Firstname and Lastname are the only required name fields. Like the other name parts,
        /// they are capped at 50 characters and start as an empty string.
        /// </summary>
        [IsRequired, NiceName("Firstname"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("")]
        public virtual string Firstname { get; set; }

        [NiceName("Middle Name"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("")]
        public virtual string MiddleName { get; set; }

        [IsRequired, NiceName("Lastname"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("")]
        public virtual string Lastname { get; set; }

        [NiceName("Name Prefix"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue(""),  PicklistField(PicklistName = typeof(NamePrefixPickList), AllowNew = true)]
        public virtual string NamePrefix { get; set; }

        [NiceName("Name Suffix"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("")]
        public virtual string NameSuffix { get; set; }

        [NiceName("Nickname"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual string Nickname { get; set; }

        [NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
        public virtual string Title { get; set; }

        [NiceName("Html Description"), DataField, DoNotEncode, IsTextArea, Searchable, NewValue("")]
        public virtual string BodyHTML { get; set; }

        [NiceName("Website"), Sortable, DataField, DoNotEncode, StringLength(255), Searchable, NewValue("")]
        public virtual string Website { get; set; }

        [NiceName("Company"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
        public virtual string Company { get; set; }

        [NiceName("Gender"), Sortable, DataField, DoNotEncode, NewValue(""), GenderPickList]
        public virtual string Gender { get; set; }

        /// <summary>
        /// Stored as a string but marked ManagedDate and displayed with date and time. Unlike most
        /// string fields it has no empty-string default.
        /// </summary>
        [NiceName("Date Of Birth"), Sortable, DataField, DoNotEncode, ManagedDate, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), Searchable]
        public virtual string DateOfBirth { get; set; }

        [NiceName("Ethnicity"), Sortable, DataField, DoNotEncode, NewValue(""), PicklistField(PicklistName = typeof(EthnicityPickList), AllowNew = true, Mode = PicklistMode.ComboDropdown, EmptyText = "Type a new ethnicity or select from list", Tooltip = "List of Ethnicities")]
        public virtual string Ethnicity { get; set; }

        /// <summary>
        /// Nullable link to a HeardAbout record. ForeignKey shows the linked record's Title through
        /// HeardAboutTitle instead of the raw Guid.
        /// </summary>
        [HeardAbout.HeardAboutPickList]
        [ForeignKey(typeof(HeardAbout), nameof(HeardAbout.Title), nameof(HeardAboutTitle), "Heard About")]
        [NiceName("Heard About"), Sortable, DataField, DoNotEncode] 
        public virtual System.Guid? HeardAboutID { get; set; }
        /// <summary>
        /// Display companion filled from HeardAbout.Title. It is not virtual, unlike the stored
        /// fields.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Heard About")]
        public string HeardAboutTitle { get; set; }

        [NiceName("Heard About Other"), Sortable, DataField, DoNotEncode, Searchable]
        public virtual string HeardAboutOther { get; set; }

        [NiceName("Heard About Date"), Sortable, DataField, DoNotEncode, ManagedDate, Searchable]
        public virtual string HeardAboutDate { get; set; }

        /// <summary>
        /// Same foreign-key pattern as HeardAboutID, but it names the target column with the
        /// literal "Title" and labels the link "Custom Form".
        /// </summary>
        [MetaDataGroup.MetaDataGroupPickList]
        [ForeignKey(typeof(MetaDataGroup), "Title", nameof(MetaDataGroupTitle), "Custom Form")]
        [NiceName("Custom Form"), Sortable, DataField, DoNotEncode]
		public virtual Nullable<System.Guid> MetaDataGroupID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Custom Form")]
        public string MetaDataGroupTitle { get; set; }

        [NiceName("Deceased"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool Deceased { get; set; }

        [NiceName("Marital Status"), Sortable, DataField, DoNotEncode, Searchable,  PicklistField(PicklistName = typeof(MaritalStatusPickList), AllowNew = true)]
        public virtual string MaritalStatus { get; set; }

        [NiceName("Do Not Solicit"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool DoNotSolicit { get; set; }

        /// <summary>
        /// Renders Active and Inactive as HTML spans with CSS classes instead of plain Yes/No. New
        /// people start active.
        /// </summary>
        [NiceName(nameof(Active)), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
		public virtual bool Active { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new records and are disabled, so
        /// users cannot type them.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Maiden name allows 1000 characters, far more than the 50 allowed for the other name
        /// parts.
        /// </summary>
        [NiceName("Maiden Name"), Sortable, DataField, DoNotEncode, Searchable, StringLength(1000), NewValue("")]
        public virtual string MaidenName { get; set; }

        [IsRequired, NiceName("Hide From Public Directories"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool HideFromPublicDirectories { get; set; }


/// <summary>
/// Grid state for people linked to one heard-about record. Rows come from
/// Person.App.GetByHeardAboutID, and OperatingOnTypeMatchPropertyName ties the record being viewed
/// to each person's HeardAboutID.
/// </summary>
public virtual StateConfiguration ForHeardAbout
            => RunAdjustment(Grid).RunAdjustment(cfg =>
            {
            cfg.Command = nameof(ForHeardAbout).ToUpper();
    cfg.LayoutCommand = nameof(ForHeardAboutForm).ToUpper();
            cfg.Method = MethodConfiguration.MethodInvoke(typeof(Person.App), nameof(Person.App.GetByHeardAboutID));
            cfg.OperatingOnTypeMatchPropertyName = "HeardAboutID";
				return cfg;
		});
        /// <summary>
        /// Grid layout for the heard-about list. The HeardAboutTitle column is dropped because
        /// every row shares the same heard-about record, and Delete, Edit, double-click and New are
        /// sent to the ForHeardAbout variants.
        /// </summary>
        public virtual LayoutConfiguration ForHeardAboutForm
            => RunAdjustment(GridForm).RunAdjustment(cfg =>
            {
                cfg.LayoutCommand = nameof(ForHeardAboutForm).ToUpper();
                cfg.Items.ChangeBy(a => a is GridConfiguration, a => {
                    var grid = a as GridConfiguration;

                    grid.ColumnSetup.RemoveBy(nameof(HeardAboutTitle));

                    // The context-menu Delete entry keeps its place but now calls
                    // DeleteForHeardAbout under the title "Remove".
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete),
                        x =>
                        {
                            x.PropertyName = nameof(DeleteForHeardAbout);
                            x.Title = "Remove";
                            return x;
                        });
                    
                    grid.DoubleClickPropertyName = nameof(EditForHeardAbout);
                    // The new EditForHeardAbout entry is added before the retitle below runs. The
                    // retitle still reaches only the original Edit entry, because it matches on
                    // PropertyName Edit.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration
                    {
                        PropertyName = nameof(EditForHeardAbout),
                        Title = "Edit "
                    });

		            grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
                    {
		                x.Title = "Edit Relationship to ";
		                return x;
		            });

                    return grid;
                });
		      // The toolbar New button opens NewForHeardAbout instead of the plain new screen.
		      cfg.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForHeardAbout));

                // The default grid sort is applied only when the base configuration set no initial
                // sort, so an existing sort is kept.
                if(cfg.InitialSort == null)
                    AdjustGridSort(cfg);

		        cfg.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForHeardAbout));
		        cfg.Label = LabelConfiguration.TextOnly("People");
                // BottomToolbar can be null here, so the Tree button is removed only when a bottom
                // toolbar exists.
                if(cfg.BottomToolbar != null)
		            cfg.BottomToolbar.RemoveBy("Tree");

                cfg.FocusPropertyName = FirstFocusableField(cfg.Items);
		        
				return cfg;
		});

        /// <summary>
        /// Header template shown at the top of the new-person form. The {{#with __view}} block
        /// reads Title from the __view context, meaning the heard-about record currently open.
        /// </summary>
        [TemplateField]
        public string NewForHeardAboutTemplate
        {
            get { return "<div class='tw-info-header'>Add Person to Heard About <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForHeardAbout
            => RunAdjustment(New).RunAdjustment(cfg =>
            {
				cfg.Command = nameof(NewForHeardAbout).ToUpper();
				cfg.LayoutCommand = nameof(NewForHeardAboutForm).ToUpper();
				cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return cfg;
		});

        /// <summary>
        /// New-person form used from the heard-about grid. The HeardAboutID picker is removed, a
        /// header is added, and the PersonID field is wrapped in a labelled column fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForHeardAboutForm
            => RunAdjustment(NewForm).RunAdjustment(cfg =>
            {
                var map = new ParameterMap("PersonTitle", "PersonTitle");
                cfg.LayoutCommand = nameof(NewForHeardAboutForm).ToUpper();
                cfg.Items.RemoveBy(nameof(HeardAboutID));
                cfg.Label.Text = $"Add Person to Heard About";
                // The header is inserted at index 0, so it shows above all other form items.
                cfg.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForHeardAboutTemplate)));
				cfg.Items.ReplaceBy(
					x => x.PropertyName == nameof(PersonID),
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Person or create a new one..."),
						Layout = FieldSetLayout.Column,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(PersonID)).WithSize(SizeConfiguration.Anchor95) }
					});
                // The save-and-continue button becomes save-and-new, and Enter triggers it, so
                // several people can be added in a row.
                cfg.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue),nameof(SaveNewAndNew));
                cfg.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                cfg.FocusPropertyName = FirstFocusableField(cfg.Items);
                return cfg;
		});

		/// <summary>
		/// Edit state reached from the heard-about grid by double-click or the context menu. It
		/// reuses the Edit state and points to EditForHeardAboutForm.
		/// </summary>
		public virtual StateConfiguration EditForHeardAbout
			=> RunAdjustment(Edit).RunAdjustment(cfg =>
			{
				cfg.Command = nameof(EditForHeardAbout).ToUpper();
				cfg.LayoutCommand = nameof(EditForHeardAboutForm).ToUpper();
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return cfg;
		});

        public virtual LayoutConfiguration EditForHeardAboutForm
			=> RunAdjustment(EditForm).RunAdjustment(cfg =>
			{
				cfg.LayoutCommand = nameof(EditForHeardAboutForm).ToUpper();
				// HeardAboutID is removed from the edit form, as on the new form, so the link
				// cannot be changed from this screen.
				cfg.Items.RemoveBy(nameof(HeardAboutID));
				// Focus is set through the base class's MarkFirstFocusField, while the other forms
				// here assign FocusPropertyName.
				CrudViewBase<Person, Person.Full, Person.App, Data.tw_Person>.MarkFirstFocusField(cfg.Items);
				return cfg;
			});

        /// <summary>
        /// The remove action used by the grid toolbar and context menu. It copies the Delete action
        /// and changes only its command and its label, to "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForHeardAbout
			=> RunAdjustment(Delete).RunAdjustment(cfg =>
			{
				cfg.Command = nameof(DeleteForHeardAbout).ToUpper();
				cfg.Label.Text = "Remove";
				return cfg;
			});
	}
}
