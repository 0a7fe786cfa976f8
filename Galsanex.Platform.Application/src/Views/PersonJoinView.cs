/*
 * Defines the screen logic for relationship records that link one person to another. These records
 * carry a relative type and flags for emergency contact, pickup and guardianship. The class
 * declares the data fields sent to the client and the states (commands) the view can enter, each
 * with the app-layer method that supplies its rows and the layout it renders. Base-class grid, new
 * and delete states are copied through RunAdjustment and rewritten into person-scoped and
 * relative-type-scoped variants. Saving goes through a lambda that builds a PersonViewQuick
 * request rather than writing the join directly. Impersonation stores a user pairing in the
 * ASP.NET cache under a new GUID that the launch form turns into a link.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Generated user control for PersonJoin
    /// </summary>
    public class PersonJoinView : CrudViewBaseSimple<PersonJoin, PersonJoin.Full, PersonJoin.App, Data.tw_PersonJoin, Guid>
    {
	    #region DataFields
	    /// <summary>
	    /// The getter always returns "Neither" and the setter discards its value, so this object
	    /// never keeps a posted choice. The GuardianOrder field's data-awareness rules in both
	    /// managed forms compare against this same "Neither" string.
	    /// </summary>
	    [NiceName(@"Indicate Guardianship")]
		[DataField]
		[IsRequired]
		public string Guardianship { get { return "Neither"; } set { } }

		/// <summary>
		/// Display title of the subject person, flagged sortable and searchable for grid queries.
		/// </summary>
		[DataField]
		[NiceName(@"Person")]
		[Sortable]
		[Searchable]
		public string PersonSortTitle { get; set; }

		/// <summary>
		/// ChangeForPersonForm sets this as the layout's initial sort, so person-scoped grids it
		/// rewrites open ordered by the relative's name.
		/// </summary>
		[DataField]
		[NiceName(@"Other Person")]
		[Sortable]
		[Searchable]
		public string OtherPersonSortTitle { get; set; }

		/// <summary>
		/// Unlike the other boolean fields here, the third BoolDisplay text is "No" rather than
		/// "unknown". ChangeForPersonForm adds it as a data field and a 60-wide grid column.
		/// </summary>
		[DataField]
		[NiceName(@"Ward Of {{Firstname}}")]
		[BoolDisplay("Yes", "No", "No")]
		public bool IsWard { get; set; }

		/// <summary>
		/// Both managed forms show the PersonGender radio group only while this flag equals "true".
		/// </summary>
		[DataField]
		public bool PersonMissingGender { get; set; }

		/// <summary>
		/// Set by the GetOtherPersonInfo reaction in MANAGEDNEWFORM whenever OtherPersonID changes.
		/// It controls whether the OtherPersonGender radio group is shown.
		/// </summary>
		[DataField]
		public bool OtherPersonMissingGender { get; set; }
        
		/// <summary>
		/// The label uses the {{PersonTitle}} placeholder, so the record must carry PersonTitle for
		/// the prompt to name the person.
		/// </summary>
		[DataField]
		[NiceName(@"Please set {{PersonTitle}}'s Gender")]
		public string PersonGender { get; set; }

		[DataField]
		[NiceName(@"Please set the related person's Gender")]
		public string OtherPersonGender { get; set; }

		/// <summary>
		/// In the managed forms this field's data awareness is keyed on Guardianship not being
		/// "Neither". ChangeForPersonForm also adds it as a grid column.
		/// </summary>
		[DataField]
		[NiceName(@"Guardian Order")]
		public int GuardianOrder { get; set; }

		/// <summary>
		/// This and the two fields below feed only the collapsible contact block in the SUMMARYFORM
		/// template.
		/// </summary>
		[DataField]
		public string DefaultAddressTitle { get; set; }

		[DataField]
		public string DefaultEmailAddressTitle { get; set; }

		[DataField]
		public string DefaultPhoneNumberTitle { get; set; }

		/// <summary>
		/// Holds the cache key returned by LaunchImpersonate. It is the only data field of
		/// LAUNCHIMPERSONATEFORM.
		/// </summary>
		[DataField]
		public Guid? SessionID { get; set; }
        #endregion

        #region StateLayouts


        /// <summary>
        /// The SUMMARY command renders SUMMARYFORM from PersonJoin.App.GetListBothSidesForSummary.
        /// Because the method is named by a string, the compiler does not check that it exists, so
        /// renaming it breaks only this state.
        /// </summary>
        public StateConfiguration Summary
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "SUMMARY",
                    LayoutCommand = "SUMMARYFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(PersonJoin.App), "GetListBothSidesForSummary"),
                    OperatingOnTypes = new List<Type> { typeof(PersonJoin) }
                };
            }
        }


        /// <summary>
        /// Renders the same FORPERSONFORM layout as ForPerson but fetches rows with
        /// GetListBothSides instead of GetByPersonID. When no PersonID parameter is present,
        /// Guid.Empty is passed rather than raising an error.
        /// </summary>
        public StateConfiguration Full
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FULL",
                    LayoutCommand = "FORPERSONFORM",
                    // Each join as seen from PersonID (the relative on the other side), as FORPERSONFORM's grid reads it.
                    Method = MethodConfiguration.LambdaMethod(p => PersonJoin.App.GetListBothSides(p.GetValueOr<Guid>("PersonID", Guid.Empty), false, false, p.GetQueryModifiers(), true)),
                    OperatingOnTypes = new List<Type> { typeof(PersonJoin) },
                    Label = LabelConfiguration.TextOnly("Related People")
                };
            }
        }


        /// <summary>
        /// ChangeForPersonForm renames the person grid's NewForPerson toolbar action to ManagedNew,
        /// which routes that button to this state and its NewFullForPersonID loader.
        /// </summary>
        public StateConfiguration ManagedNew
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MANAGEDNEW",
                    LayoutCommand = "MANAGEDNEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(PersonJoin.App), "NewFullForPersonID"),
                    Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"),
                };
            }
        }
        /// <summary>
        /// Needs a selected row before it enables. ParameterMap pairs the PersonID parameter with
        /// TargetPersonID when calling GetFullWithGuardianship. Any Gender parameter is dropped
        /// before the call.
        /// </summary>
        public StateConfiguration ManagedEdit
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MANAGEDEDIT",
                    LayoutCommand = "MANAGEDEDITFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(PersonJoin.App), "GetFullWithGuardianship"),
                    Label = LabelConfiguration.TextAndIcon("Edit Relation", "tw-icon-wrench"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    ParameterMapping = new ParameterMap("PersonID", "TargetPersonID"),
                    IgnoreParameters = new List<string> { "Gender" },
                };
            }
        }

        /// <summary>
        /// Needs a selected row. The lambda checks that a user is logged in, then resolves the
        /// selected relative's user account. It caches a pairing of both user IDs under a new GUID
        /// and returns that GUID for LAUNCHIMPERSONATEFORM's link.
        /// </summary>
        public StateConfiguration LaunchImpersonate
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LAUNCHIMPERSONATE",
                    LayoutCommand = "LAUNCHIMPERSONATEFORM",
                    Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Null when nobody is logged in, which stops the request on the next line
                        // before any cache write.
                        Guid? user = Galsanex.Common.Lib.PermissionHelper.CurrentUserID;
                        if (!user.HasValue) throw new Exception("You must be logged-in to use this function!");
                        // Reads OtherPersonID from the selected row, so the target is the relative
                        // rather than the subject person. A null result from the lookup becomes
                        // Guid.Empty and is rejected on the next line.
                        Guid userId = Person.App.GetMostRecentUserIDByPersonID(p.GetValueOr<Guid?>("OtherPersonID", null)) ?? Guid.Empty;
                        if (userId == Guid.Empty) throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");
                        // HttpContext.Current is set only while an HTTP request is being served.
                        // This lambda therefore needs a live web request.
                        var cacheContent = System.Web.HttpContext.Current.Cache;
                        // A fresh random key per launch, so two launches never share a cache entry
                        // in practice. Cache.Add also leaves an existing entry in place rather
                        // than replacing it.
                        var id = Guid.NewGuid();
                        // The value is the target user ID, then "||", then the current user ID.
                        // Whatever reads the cache must split on "||" in that order. user is
                        // non-null here, so its GUID text is printed.
                        var value = $"{userId}||{user}";
                        // Absolute expiry one day after local now, with no sliding renewal. The
                        // entry lapses a day after creation whether or not it is used.
                        cacheContent.Add(id.ToString(), value, null, DateTime.Now.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
                        // A single anonymous row whose SessionID property fills the SessionID data
                        // field that the launch form's link template reads.
                        return new List<object> { new { SessionID = id } };
                    })
                };
            }
        }

        #endregion

        #region StateMethodOverrides

        /// <summary>
        /// Replaces the base save for this view. The posted values are mapped onto a
        /// PersonViewQuick request, checked for both person IDs, and saved through that request,
        /// whose result is returned.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    // THIS IS SUPER IMPORTANT IN CASE THIS WAS BUILT using pre-existing PersonView Data. DONT REMOVE.
                    ValidationResultCollection vrc = ValidationResultCollection.Success;
                    // ApplyTo copies the posted parameter values onto a new PersonViewQuick
                    // instance built with false. The cast assumes ApplyTo returns that same type.
                    PersonViewQuick request = (PersonViewQuick)p.ApplyTo(new PersonViewQuick(false));
                    // Marks the request's parent as a Person record, with ParentID set below from
                    // PersonID.
                    request.ParentSystemClassID = new Person().GetSystemClassId();
                    // A missing PersonID adds a validation error but does not return early, so an
                    // OtherPersonID error can be collected in the same pass.
                    var parentId = p.GetValueOr<Guid?>("PersonID", null);
                    if (!parentId.HasValue) { vrc.AddResult("PersonID", "Person Record not found"); }
                    else { request.ParentID = parentId.Value; }
                    // OtherPersonID is read as a string, not a Guid, because QuickPersonID is a
                    // string. Both null and "" count as missing.
                    var parentId2 = p.GetValueOr<string>("OtherPersonID", null);
                    if (string.IsNullOrEmpty(parentId2)) { vrc.AddResult("OtherPersonID", "Please provide a person!"); }
                    else { request.QuickPersonID = parentId2; }
                    // Clears any gender carried over from the posted values, so this save does not
                    // set a gender on the person record.
                    request.Gender = null;
                    // Example: if both IDs are missing, the collection holds two results (PersonID
                    // and OtherPersonID) and is returned without calling Save.
                    if (!vrc.WasSuccessful) { return vrc; }
                    return request.Save();
                });
            }
        }

        #endregion

        #region StateFormLayouts

        /// <summary>
        /// LayoutCommand: SUMMARYFORM
        /// </summary>
        public LayoutConfiguration SummaryForm
        {
            get
            {
                // Read-only card list of the person's relations, one templated card per row
                // returned by the SUMMARY state.
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "SUMMARYFORM";
                // Lists every property the row template below interpolates, plus both IDs.
                form.DataFields = new List<string> {
				    "PersonID",
				    "OtherPersonID",
				    "PersonTitle",
				    "OtherPersonTitle",
				    "IsEmergency",
				    "CanPickup",
				    "IsGuardian",
				    "RelativeTypeTitle",
				    "DefaultAddressTitle",
				    "DefaultEmailAddressTitle",
				    "DefaultPhoneNumberTitle"
			    };
                // Set so that the list is refreshed when the underlying data changes.
                form.ListenForDataChanges = true;

                // Each row renders the relative's name and type, three coloured Yes/No lines, and
                // a contact block clipped to 20px until clicked. The click sets the block's height
                // to auto.
                form.Items = new List<LayoutFieldConfiguration>
			    {
				    new InlineListConfiguration()
				    {
					    // Shown instead of cards when the summary method returns no rows.
					    EmptyTemplate = "No related people to display",
					    Items = new List<LayoutFieldConfiguration>{
						    FieldConfiguration.TemplateField(@"<div class='tw-mpf-emergency-contact-form-result'>
                                        <div style='font-weight: bold;'>{{OtherPersonTitle}} ({{RelativeTypeTitle}})</div>
                                        <div>Emergency? {{#equal IsEmergency true}}<span style='color: green'>Yes</span>{{/equal}}{{#notEqual IsEmergency true}}<span style='color: red'>No</span>{{/notEqual}}</div>
                                        <div>Can Pick Up? {{#equal CanPickup true}}<span style='color: green'>Yes</span>{{/equal}}{{#notEqual CanPickup true}}<span style='color: red'>No</span>{{/notEqual}}</div>
                                        <div>Is Guardian? {{#equal IsGuardian true}}<span style='color: green'>Yes</span>{{/equal}}{{#notEqual IsGuardian true}}<span style='color: red'>No</span>{{/notEqual}}</div>
                                        <div style=""height:20px;overflow:hidden;"" onclick=""this.style.height='auto';""><span class='tw-mpf-emergency-contact-form-result-link'>[+] View Address, Phone, and Email</span><br/>
                                            <div>Address: {{DefaultAddressTitle}}</div>
                                            <div>Email Address: {{DefaultEmailAddressTitle}}</div>
                                            <div>Phone Number: {{DefaultPhoneNumberTitle}}</div>
                                        </div>
                                    </div>
                                ")
					    }
				    }
			    };
                return form;
            }
        }

        /// <summary>
        /// LayoutCommand: MANAGEDNEWFORM
        /// </summary>
        public LayoutConfiguration ManagedNewForm
        {
            get
            {
                // Form behind ManagedNew. A gender picker appears for either person only when that
                // person's missing-gender flag is true. GuardianOrder depends on the Guardianship
                // choice, and picking OtherPersonID triggers a lookup that refreshes the
                // relative's gender fields.
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "MANAGEDNEWFORM";
                // Includes the two MissingGender flags although no visible field is bound to them,
                // because the data-awareness rules below read them.
                form.DataFields = new List<string> {
				    "PersonID",
				    "OtherPersonID",
				    "RelativeTypeID",
				    "Guardianship",
				    "PersonTitle",
				    "IsEmergency",
				    "CanPickup",
				    "OtherPersonMissingGender",
				    "PersonMissingGender",
				    "PersonGender",
				    "OtherPersonGender",
				    "GuardianOrder"
			    };
                // {{PersonTitle}} is filled from the loaded record, which is why PersonTitle is in
                // DataFields.
                form.Label = LabelConfiguration.TextOnly(@"Add Related Person to {{PersonTitle}}");
                // Puts the cursor in the relative picker, which is the field whose change drives
                // the reaction below.
                form.FocusPropertyName = "OtherPersonID";
                // This toolbar offers SaveNewAndClose and Close only, with no save-and-new action.
                form.TopToolbar = new List<ToolbarItemConfiguration>{
				    ToolbarItemConfiguration.Action("SaveNewAndClose"),
				    ToolbarItemConfiguration.Action("Close")
		    	};


                // Field order: subject gender (conditional), relative picker, relative gender
                // (conditional), a row of relation type and two flags, the Guardianship radio
                // group, then GuardianOrder (conditional on Guardianship).
                form.Items = new List<LayoutFieldConfiguration>
			    {
				    new RadioGroupConfiguration
					{
						// Bound to PersonGender, with items from GenderPickList. It is visible
						// only when PersonMissingGender equals "true".
						PropertyName = "PersonGender",
						Items = new GenderPickList().GetItems(null),
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = "PersonMissingGender", Type = DataAwareChangeTypeEnum.IsEqualTo, Value = "true" }
					},
				    FieldConfiguration.Auto("OtherPersonID"),
				    new RadioGroupConfiguration
					{
						PropertyName = "OtherPersonGender",
						Items = new GenderPickList().GetItems(null),
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OtherPersonMissingGender", Type = DataAwareChangeTypeEnum.IsEqualTo, Value = "true" }
					},
				    new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
				    {
				        FieldConfiguration.Auto("RelativeTypeID", @"Relation to {{PersonTitle}}"),
					    FieldConfiguration.Auto("IsEmergency"),
					    FieldConfiguration.Auto("CanPickup")
				    }),
				    FieldConfiguration.RadioGroup("Guardianship", "Guardianship", new RadioGroupConfiguration { Items = new GuardianshipPickList().GetItems(null) }),
				    FieldConfiguration.Auto("GuardianOrder").WithDataAwareness(new DataAwareChangeConfiguration
				    {
				        PropertyName = "Guardianship",
				        Type = DataAwareChangeTypeEnum.IsNotEqualTo,
				        Value = "Neither"
				    }),
			    };

                // Only OtherPersonID triggers a reaction. The subject's gender flags are not
                // refreshed from here.
                form.Reactions = new List<ReactionConfiguration>
                {
                    new ReactionConfiguration
                    {
                        // Fires whenever OtherPersonID changes, including when it is cleared.
                        Trigger = new ReactionTriggerConfiguration{ PropertyNames = new List<string>{ "OtherPersonID" }, },
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod(
                            "GetOtherPersonInfo",
                            p =>
                            {
                                // A cleared or unparseable picker value yields null here.
                                var id = p.GetValueOr<Guid?>("OtherPersonID", null);
                                // Returning null leaves the gender fields unchanged.
                                if (!id.HasValue) return null;
                                // A lookup that finds no person also returns null on the next
                                // line, with the same effect.
                                var person = Person.App.Get(id.Value);
                                if (person==null) return null;
                                // Example: a person whose Gender is "" returns OtherPersonGender
                                // "" and OtherPersonMissingGender true, which reveals the
                                // OtherPersonGender radio group. A Gender of "F" hides it.
                                return new { OtherPersonGender = person.Gender, OtherPersonMissingGender = string.IsNullOrEmpty(person.Gender) };
                            }
                        )
                    }
                };
                return form;
            }
        }

        /// <summary>
        /// LayoutCommand: MANAGEDEDITFORM
        /// </summary>
        public LayoutConfiguration ManagedEditForm
        {
            get
            {
                // Same structure as MANAGEDNEWFORM, plus a tab strip of custom metadata fields and
                // modification info keyed by PersonJoinID. This version saves with SaveAndClose.
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "MANAGEDEDITFORM";
                // PersonJoinID is required here because both tab subviews are keyed on it.
                form.DataFields = new List<string> 
                {
				    "PersonJoinID",
				    "PersonID",
				    "PersonTitle",
				    "OtherPersonID",
				    "OtherPersonTitle",
				    "RelativeTypeID",
				    "Guardianship",
				    "IsEmergency",
				    "CanPickup",
				    "OtherPersonMissingGender",
				    "PersonMissingGender",
				    "PersonGender",
				    "OtherPersonGender",
					"GuardianOrder"
			    };
                // Needs both PersonTitle and OtherPersonTitle in the record for the label
                // placeholders.
                form.Label = LabelConfiguration.TextOnly(@"Edit Relation between {{PersonTitle}} and {{OtherPersonTitle}}");
                form.TopToolbar = new List<ToolbarItemConfiguration>{
				    ToolbarItemConfiguration.Action("SaveAndClose"),
				    ToolbarItemConfiguration.Action("Close")
		    	};


                // The relative picker is rendered through the {{OtherPersonTitle}} template, so it
                // shows the stored name.
                form.Items = new List<LayoutFieldConfiguration>
			    {
				    new RadioGroupConfiguration
					{
						// Same conditional gender picker as the new form, driven by
						// PersonMissingGender.
						PropertyName = "PersonGender",
						Items = new GenderPickList().GetItems(null),
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = "PersonMissingGender", Type = DataAwareChangeTypeEnum.IsEqualTo, Value = "true" }
					},
				    FieldConfiguration.Auto("OtherPersonID").WithTemplate("{{OtherPersonTitle}}"),
				    new RadioGroupConfiguration
					{
						PropertyName = "OtherPersonGender",
						Items = new GenderPickList().GetItems(null),
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OtherPersonMissingGender", Type = DataAwareChangeTypeEnum.IsEqualTo, Value = "true" }
					},
				    new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
				    {
				        FieldConfiguration.Auto("RelativeTypeID", @"Relation To {{PersonTitle}}"),
					    FieldConfiguration.Auto("IsEmergency"),
					    FieldConfiguration.Auto("CanPickup"),
					}),
				    FieldConfiguration.RadioGroup("Guardianship", "Guardianship", new RadioGroupConfiguration { Items = new GuardianshipPickList().GetItems(null) }),
				    FieldConfiguration.Auto("GuardianOrder").WithDataAwareness(new DataAwareChangeConfiguration
				    {
				        PropertyName = "Guardianship",
				        Type = DataAwareChangeTypeEnum.IsNotEqualTo,
				        Value = "Neither"
				    }),
				    new TabConfiguration{
				        Items = new List<LayoutFieldConfiguration>
				        {
                            SubviewConfiguration.SimpleAsFit(
					            "Custom Form Fields",
					            typeof(MetaDataValueView),
					            "FORPARENT"
				            ).WithMap("PersonJoinID", "ParentID"),
                            GetModifiableTab("PersonJoinID")
				        }
                    }
		    	};
                // The MetaDataValueView subview receives this join's PersonJoinID as its ParentID.
                return form;
            }
        }

        /// <summary>
        /// LayoutCommand: LAUNCHIMPERSONATEFORM
        /// </summary>
        public LayoutConfiguration LaunchImpersonateForm
        {
            get
            {
                // Result form for LaunchImpersonate. It shows one link built from SessionID, which
                // opens in a new browser tab.
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "LAUNCHIMPERSONATEFORM";
                // This label is fixed text with no placeholders.
                form.Label = LabelConfiguration.TextOnly(@"Impersonation Session Ready");
                // SessionID is the only data field, because it is all the returned row carries.
                form.DataFields = new List<string> {
				    "SessionID"
			    };
                // This form's toolbar has only Close.
                form.TopToolbar = new List<ToolbarItemConfiguration>{
				    ToolbarItemConfiguration.Action("Close")
		    	};
                // The link passes SessionID as the SESSION query value, which is the cache key
                // written by LaunchImpersonate.
                form.Items = new List<LayoutFieldConfiguration>
			    {
				    FieldConfiguration.TemplateField(@"Your impersonation session is ready to go:<br/><a target=""_blank"" href=""/portal?SESSION={{SessionID}}"">Impersonate Person</a>")
			    };

                // The form is returned to the caller once its label, data field, toolbar and link
                // item are set.
                return form;
            }
        }

        



        #endregion

        #region UniqueGridAndEditFunctions

        /// <summary>
        /// Rewrites a list of edit-form items: it swaps the header template name, drops the item at
        /// index 1 and removes any item named RelationTypeID. RemoveAt throws
        /// ArgumentOutOfRangeException when the list has fewer than two items.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Points the header field at HeaderForEditModified, whose template shows only the
            // subject person.
            Fields = Fields.ChangePropertyName("HeaderForEdit", "HeaderForEditModified");
            // When the list is the one built by EditFormFields, index 0 is the header and index 1
            // is the horizontal container holding the two edit buttons, so this drops the buttons.
            Fields.RemoveAt(1);
            Fields.RemoveBy("RelationTypeID");
            return Fields;
        }

        /// <summary>
        /// Header template that names only PersonTitle. It is the target of the rename in
        /// AdjustEditFormItems.
        /// </summary>
        [TemplateField]
        public string HeaderForEditModified => @"<div style='height: 50px; padding: 10px;'>Person related to:&nbsp;&nbsp;<b>{{PersonTitle}}</b></div>";

        [TemplateField]
        public string HeaderForNewModified => @"<div style='height: 50px; padding: 10px;'>Add New Person related to:&nbsp;&nbsp;<b>{{PersonTitle}}</b></div>";

        /// <summary>
        /// Extends a person-scoped layout. It adds IsWard, GuardianOrder and CanPickup as data
        /// fields and grid columns, retitles the relative column, and redirects New and Edit to the
        /// managed states. It also adds impersonation and a guardianship filter and sorts by
        /// relative name.
        /// </summary>
        public LayoutConfiguration ChangeForPersonForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("IsWard");
            layout.DataFields.Add("GuardianOrder");
            layout.DataFields.Add("CanPickup");
            // When the layout has no grid, the column changes are skipped but the toolbar and sort
            // changes still apply.
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.ColumnSetup.Add(GridColumnConfiguration.Simple("CanPickup", 60));
                grid.ColumnSetup.Add(GridColumnConfiguration.Simple("IsWard", 60));
                grid.ColumnSetup.Add(GridColumnConfiguration.Simple("GuardianOrder", 60));
                // The OtherPersonTitle column keeps its binding and is only relabelled "Relative".
                grid.ColumnSetup.ChangeTitle("OtherPersonTitle", "Relative");
            }
            // ForPersonForm already renames New to NewForPerson, so on that layout this second
            // rename makes the button open MANAGEDNEWFORM.
            layout.TopToolbar.ChangePropertyName("NewForPerson", "ManagedNew");
            // The plain Edit action becomes ManagedEdit. The EditForPersonForm button that
            // ForPersonForm inserted before it is left in place.
            layout.TopToolbar.ChangePropertyName("Edit", "ManagedEdit");
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("LaunchImpersonate").WithCtrlKey("I"));
            // The picklist's values are posted under the GuardianshipFilter parameter name as
            // strings.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(
			    typeof(GuardiansAndWardsPickList),
			    "GuardianshipFilter",
			    PrimitiveType.String,
			    "By Guardianship",
			    100,
			    true, true, true, true));
            // Replaces any initial sort, including one that ForPersonForm set through
            // AdjustGridSort.
            layout.InitialSort = new Galsanex.Common.Lib.Linq.SortBy { PropertyName = "OtherPersonSortTitle" };
            return layout;
        }

        /// <summary>
        /// Pairs the row's OtherPersonID with PersonView's PersonID parameter, so the edit link
        /// targets the relative rather than the subject person.
        /// </summary>
        public ViewLinkConfiguration ChangeEditForPersonForm(ViewLinkConfiguration config)
        {
            config.ParameterMapping = new ParameterMap("OtherPersonID", "PersonID");
            return config;
        }

        #endregion

        # region Model, Grid, NewForm, EditForm

        /// <summary>
        /// PrimaryKey: PersonJoinID
        /// </summary>
        [IsRequired][NewValue(NewValue.SpecialValue.NewGuid)]
		[NiceName(@"Person Join")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		[PrimaryKey]
		public virtual Guid PersonJoinID { get; set; }

		/// <summary>
		/// ForeignKey: Person
		/// </summary>
		[PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.FullStyle, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", TurnOffTypeAhead = true, EmptyText = "Start typing to find a person...", AllowNew = false)]
		[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
		[IsRequired]
		[NiceName(@"Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid PersonID { get; set; }

		/// <summary>
		/// Holds the name that PersonID's picklist shows just in time, and it is the display column
		/// for PersonID's foreign key.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName(@"Person")]
		public string PersonTitle { get; set; }

		/// <summary>
		/// ForeignKey: OtherPerson
		/// </summary>
		[PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.FullStyle, JITDisplayPropertyName = "OtherPersonTitle", FinderEditReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", FinderEditMapJSON = "{ \"OtherPersonID\":\"PersonID\"}", FinderNewReturnPropertyName="PersonID", TurnOffTypeAhead = true, EmptyText = "Start typing to find a person...", AllowNew = false)]
		[ForeignKey(typeof(Person), null, "OtherPersonTitle", "OtherPerson")]
		[IsRequired]
		[NiceName(@"Related Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid OtherPersonID { get; set; }

		/// <summary>
		/// Display name for OtherPersonID, named in both its picklist and its foreign-key
		/// attributes.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName(@"Other Person")]
		public string OtherPersonTitle { get; set; }

		/// <summary>
		/// ForeignKey: RelativeType
		/// </summary>
		[PicklistField(PicklistName=typeof(RelativeType.RelativeTypePickList), Mode=PicklistMode.DetailStyle, DynamicPropertyName="OtherPersonGender")]
		[ForeignKey(typeof(RelativeType), "Title", "RelativeTypeTitle", "Relative Type")]
		[IsRequired]
		[NiceName(@"Is {{Firstname}}'s")]
		[DataField]
		[DoNotEncode]
		public virtual Guid? RelativeTypeID { get; set; }

		/// <summary>
		/// Title resolved through RelativeTypeID's foreign key. RelativeTypeID's picklist is
		/// dynamic on OtherPersonGender, so the offered types follow the relative's gender.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName(@"Relative Type")]
		public string RelativeTypeTitle { get; set; }

		/// <summary>
		/// New records start with this flag false.
		/// </summary>
		[NiceName(@"Is Emergency")]
		[NewValue(false)]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual bool IsEmergency { get; set; }

		/// <summary>
		/// Part of the generic new and edit forms only. The managed forms use the Guardianship
		/// radio group instead.
		/// </summary>
		[NiceName(@"Guardian Of {{Firstname}}")]
		[NewValue(false)]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual bool IsGuardian { get; set; }

		/// <summary>
		/// Required, and it defaults to true for new records, unlike the other two flags.
		/// </summary>
		[IsRequired][NewValue(true)]
		[NiceName(@"Can Pick Up")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual bool CanPickup { get; set; }

		/// <summary>
		/// Audits
		/// </summary>
		[IsRequired][NewValue(NewValue.SpecialValue.DateTime)]
		[NiceName(@"Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
		public virtual DateTime Created { get; set; }

		/// <summary>
		/// Audits
		/// </summary>
		[NiceName(@"Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		/// <summary>
		/// Audits
		/// </summary>
		[IsRequired][NewValue(NewValue.SpecialValue.DateTime)]
		[NiceName(@"Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
		public virtual DateTime Modified { get; set; }

		/// <summary>
		/// Audits
		/// </summary>
		[NiceName(@"Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }


        #region MainTo

        /// <summary>
        /// Grid state scoped to one person. It starts from the base Grid state and loads rows with
        /// PersonJoin.App.GetByPersonID.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var s = RunAdjustment(Grid);
                s.Command = "FORPERSON";
                s.LayoutCommand = "FORPERSONFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(PersonJoin.App), "GetByPersonID");
                s.OperatingOnTypeMatchPropertyName = "PersonID";
                var list = s.OperatingOnTypes ?? new List<Type>();
                if (!list.Contains(typeof(Person))) { list.Add(typeof(Person)); }
                return s;
            }
        }

        /// <summary>
        /// Starts from the base grid layout and rewires it for a single person. Removal,
        /// double-click and toolbar entries are pointed at the person-scoped actions, and
        /// PersonView edit entries are added.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPERSONFORM";
                layout.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        // Every row belongs to the same PersonID, so the subject column is
                        // dropped.
                        grid.ColumnSetup.RemoveBy("PersonTitle");
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x => { x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x; });
                        // Double-clicking a row opens the PersonView edit window instead of
                        // editing the join.
                        grid.DoubleClickPropertyName = "EditForPersonForm";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPersonForm", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x => { x.Title = "Edit Relationship to "; return x; });
                        return grid;
                    });
                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
                // AdjustGridSort runs only when the base layout had no sort, so an inherited sort
                // is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPersonForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");

                // This replaces the whole label object with fixed text rather than editing its
                // text in place.
                layout.Label = LabelConfiguration.TextOnly(@"Using this Person");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                // Recomputed after the item changes, since the original focus target may have been
                // moved.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// LayoutCommand: NEWFORPERSONFORM
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate => @"<div class='tw-info-header'> <b>{{#with __view}}{{null}}{{/with}}</b></div>";

        /// <summary>
        /// Copies the base New state under its own command and layout. The label is an icon only,
        /// with null text.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var s = RunAdjustment(New);
                s.Command = "NEWFORPERSON";
                s.LayoutCommand = "NEWFORPERSONFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return s;
            }
        }

        /// <summary>
        /// Starts from the base new form and drops the PersonID field. It prepends a header
        /// template, wraps any PersonJoinID field in a fieldset, and makes Enter trigger
        /// SaveNewAndNew.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORPERSONFORM";
                layout.Items.RemoveBy("PersonID");
                // The "{0}" and "{1}" slots are left for whatever formats this label.
                layout.Label.Text = "Add {0} to {1}";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));

                layout.Items.ReplaceBy(
                    x => x.PropertyName == "PersonJoinID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Person Join or create a new one..."),
                        Layout = FieldSetLayout.Anchor,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("PersonJoinID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                // The continue action becomes save-and-new, and the next line binds Enter to it.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// LayoutCommand: DELETEFORPERSON
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var s = RunAdjustment(Delete);
                s.Command = "DELETEFORPERSON";
                s.Label.Text = "Remove";
                return s;
            }
        }

        /// <summary>
        /// Opens PersonView's EDIT command in a window. It needs a selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForPersonForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// The "*" entry drops every parameter, so the new-person form opens without values from
        /// the selected row.
        /// </summary>
        public virtual ViewLinkConfiguration NewPersonForPerson
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Person", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>{ "*" },
                };
            }
        }

        /// <summary>
        /// Mirror of ForPerson, scoped by RelativeTypeID and loaded through GetByRelativeTypeID.
        /// </summary>
        public virtual StateConfiguration ForRelativeType
        {
            get
            {
                var s = RunAdjustment(Grid);
                s.Command = "FORRELATIVETYPE";
                s.LayoutCommand = "FORRELATIVETYPEFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(PersonJoin.App), "GetByRelativeTypeID");
                s.OperatingOnTypeMatchPropertyName = "RelativeTypeID";
                var list = s.OperatingOnTypes ?? new List<Type>();
                if (!list.Contains(typeof(RelativeType))) { list.Add(typeof(RelativeType)); }
                return s;
            }
        }

        /// <summary>
        /// Mirror of ForPersonForm for one relative type. It drops the type column and points its
        /// actions at the relative-type variants.
        /// </summary>
        public virtual LayoutConfiguration ForRelativeTypeForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORRELATIVETYPEFORM";
                layout.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        // All rows share one relative type, so its title column is dropped.
                        grid.ColumnSetup.RemoveBy("RelativeTypeTitle");
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x => { x.PropertyName = "DeleteForRelativeType"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditForRelativeTypeForm";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForRelativeTypeForm", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x => { x.Title = "Edit Relationship to "; return x; });
                        return grid;
                    });
                layout.TopToolbar.ChangePropertyName("New", "NewForRelativeType");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForRelativeTypeForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForRelativeType");

                layout.Label = LabelConfiguration.TextOnly(@"Person Joins");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// LayoutCommand: NEWFORRELATIVETYPEFORM
        /// </summary>
        [TemplateField]
        public string NewForRelativeTypeTemplate => @"<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        /// <summary>
        /// Same derivation as NewForPerson, under the relative-type command names.
        /// </summary>
        public virtual StateConfiguration NewForRelativeType
        {
            get
            {
                var s = RunAdjustment(New);
                s.Command = "NEWFORRELATIVETYPE";
                s.LayoutCommand = "NEWFORRELATIVETYPEFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return s;
            }
        }

        /// <summary>
        /// Same steps as NewForPersonForm, but here the RelativeTypeID field is the one removed.
        /// </summary>
        public virtual LayoutConfiguration NewForRelativeTypeForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORRELATIVETYPEFORM";
                layout.Items.RemoveBy("RelativeTypeID");
                layout.Label.Text = "Add {0} to {1}";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForRelativeTypeTemplate"));

                layout.Items.ReplaceBy(
                    x => x.PropertyName == "PersonJoinID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Person Join or create a new one..."),
                        Layout = FieldSetLayout.Anchor,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("PersonJoinID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// LayoutCommand: DELETEFORRELATIVETYPE
        /// </summary>
        public virtual ActionConfiguration DeleteForRelativeType
        {
            get
            {
                var s = RunAdjustment(Delete);
                s.Command = "DELETEFORRELATIVETYPE";
                s.Label.Text = "Remove";
                return s;
            }
        }

        /// <summary>
        /// Opens RelativeTypeView's EDIT command in a window for the selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForRelativeTypeForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(RelativeTypeView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Relative Type", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens a blank RelativeTypeView new form, with every parameter ignored.
        /// </summary>
        public virtual ViewLinkConfiguration NewRelativeTypeForRelativeType
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(RelativeTypeView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Relative Type", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>{ "*" },
                };
            }
        }

        #endregion

        /// <summary>
        /// Each ID is added with width 0 next to its title column, so the rows carry PersonID,
        /// OtherPersonID and RelativeTypeID values that other actions map from.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columnList = new FastColumnList();
				columnList.Add("PersonJoinID", 0);
				columnList.Add("PersonTitle", 200);
				columnList.Add("PersonID", 0);
				columnList.Add("OtherPersonTitle", 120);
				columnList.Add("OtherPersonID", 0);
				columnList.Add("RelativeTypeTitle", 120);
				columnList.Add("RelativeTypeID", 0);
				columnList.Add("IsEmergency", 99);
				columnList.Add("IsGuardian", 90);
				return columnList;
            }
        }
        public override string GridLabelText => @"Person Joins";

        /// <summary>
        /// Default grid order, ascending by subject name. It applies where no later step sets
        /// InitialSort.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Galsanex.Common.Lib.Linq.SortBy
                {
                    PropertyName = "PersonTitle",
                    Direction = Common.Lib.Linq.SortDirection.Ascending,
                };
            }
        }

        public override string EditFormTitle => @"Edit relationship with Person ";

        [TemplateField]
        public string HeaderForEdit => @"<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{Title}}</b><br/><br/>Person:&nbsp;&nbsp;<b>{{PersonTitle}}</b></div>";

        /// <summary>
        /// Builds the edit form from the new-form items. It adds a header and a button row, removes
        /// PersonID, and appends the modification fieldset. Resulting order: HeaderForEdit, button
        /// container, the remaining new-form fields, then the fieldset.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems wins when set. Otherwise the six NewFormFields pass through
                // AdjustNewFormItems.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.InsertAt(
                    0,
                    ContainerConfiguration.Horizontal(
					    SizeConfiguration.Anchor95AndHeight(70),
					    new List<LayoutFieldConfiguration>
					    {
						    FieldConfiguration.Button("EditForForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
						    FieldConfiguration.Button("EditForPersonForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
					    }));
                // Inserted after the button container, also at index 0, so the header ends up
                // first and the container second.
                fields.InsertAt(0,FieldConfiguration.TemplateField("HeaderForEdit"));
				// The subject person is fixed while editing, so its field is removed.
				fields.RemoveBy("PersonID");
                fields.Add(GetModifiableFieldset("PersonJoinID"));
				return fields;
            }
        }

        /// <summary>
        /// Adds the audit and title fields to the new form's extra fields, skipping any already
        /// present. Example: starting from {"PersonJoinID"}, the result has 8 entries:
        /// PersonJoinID, Created, CreatedBy, Modified, ModifiedBy, PersonTitle, OtherPersonTitle
        /// and RelativeTypeTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var toReturn = NewFormAdditionalDataFields;
                // The additions go to a list copy, and the copy is turned back into the returned
                // array.
                var list = toReturn.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("PersonTitle")) list.Add("PersonTitle");
				if (!list.Contains("OtherPersonTitle")) list.Add("OtherPersonTitle");
				if (!list.Contains("RelativeTypeTitle")) list.Add("RelativeTypeTitle");
				toReturn = list.ToArray();
				return toReturn;
            }
        }
        public override string NewFormTitle => @"Add relationship with Person ";

        /// <summary>
        /// Fields of the generic new form. Here guardianship is the IsGuardian flag, whereas the
        /// managed forms use the Guardianship radio group.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
			    {
				    FieldConfiguration.Auto("PersonID"),
				    FieldConfiguration.Auto("OtherPersonID"),
				    FieldConfiguration.Auto("RelativeTypeID"),
				    FieldConfiguration.Auto("IsEmergency"),
				    FieldConfiguration.Auto("IsGuardian"),
				    FieldConfiguration.Auto("CanPickup"),
                };
            }
        }

        /// <summary>
        /// Each read builds a new array, so callers such as EditFormAdditionalDataFields cannot
        /// change what later reads return.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] { "PersonJoinID" };

        public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");

        /// <summary>
        /// Takes the base delete action and adds the "Removing..." mask text.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var config = base.Delete;
                config.Mask = "Removing...";
                return config;
            }
        }
        #endregion
    }
}
