/*
 * Holds the data fields and screen setup for a lead's contact households, both for editing them
 * and for showing them. The data fields hold every value for a household and a guardian.
 * HouseholdsForm lays these fields out, shows or hides groups of them from the Choice radios, and
 * attaches four reactions that read a picked person's details from Person.App and
 * LeadJoinPerson.App. Save builds a new PublicLeadContactShape from the posted parameters and
 * passes it to Lead.App.UpdatePublicLeadContactShape. The quick view layouts replace the form's
 * items with one HTML template and differ only in their layout command and toolbar. Each state
 * pairs a command with a layout command and a loader method on Lead.App, and the derived getters
 * build on a new Households or Save object each time they are read.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Horizontal = Galsanex.Common.Admin.Views.Fast.Horizontal;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// View configuration for a lead's contact households: a primary and a secondary household,
    /// each with an address and up to two guardians. Each address and person can either be picked
    /// from existing records through the AddressID/PersonID picklists or typed in as new. The
    /// Household1/Household2 and Guardian1/Guardian2 groups are parallel copies, so a change to one
    /// group's attributes, layout or reaction generally has a matching place in the other three.
    /// </summary>
    public class PublicLeadContactView : ViewConfiguration
    {
        /// <summary>
        /// The lead these households belong to. Each guardian reaction returns null before any
        /// lookup when this is missing. It is also half of the key used to find the stored
        /// lead-to-person relationship.
        /// </summary>
        [DataField]
        public Guid LeadID { get; set; }

        /// <summary>
        /// Set when an existing address is picked. QuickViewTemplate decides between "None" and the
        /// address display from this ID alone, so a household with address text but no ID shows as
        /// "None" there.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicLeadContactHouseholdsPickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Existing Household Address")]
        public Guid? Household1AddressID { get; set; }

        /// <summary>
        /// A change here fires the H1G1_ChoiceChange reaction in HouseholdsForm, which fills
        /// gender, relationship and the two flags from stored records. Shown only while
        /// Household1Guardian1Choice is "Existing".
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicLeadContactPersonsPickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Existing Person")]
        public Guid? Household1Guardian1PersonID { get; set; }

        /// <summary>
        /// Triggers H1G2_ChoiceChange. See Household1Guardian1PersonID for the behaviour.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicLeadContactPersonsPickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Existing Person")]
        public Guid? Household1Guardian2PersonID { get; set; }

        /// <summary>
        /// Secondary counterpart of Household1AddressID. QuickViewTemplate also reads it to choose
        /// between "None" and the address.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicLeadContactHouseholdsPickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Existing Household Address")]
        public Guid? Household2AddressID { get; set; }

        /// <summary>
        /// Triggers H2G1_ChoiceChange. See Household1Guardian1PersonID for the behaviour.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicLeadContactPersonsPickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Existing Person")]
        public Guid? Household2Guardian1PersonID { get; set; }

        /// <summary>
        /// Triggers H2G2_ChoiceChange. See Household1Guardian1PersonID for the behaviour.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicLeadContactPersonsPickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Existing Person")]
        public Guid? Household2Guardian2PersonID { get; set; }

        //
        // Household 1
        //
        [DataField]
        [LeadContactHouseholdChoicePickList]
        public string Household1Choice { get; set; }

        /// <summary>
        /// Entered only inside the "New Address Information" fieldset, which shows while
        /// Household1Choice equals "New". QuickViewTemplate prints it at the start of the primary
        /// address heading, but only when Household1AddressID is set. A typed address with no ID
        /// never reaches that heading.
        /// </summary>
        [DataField]
        [NiceName("Address Line 1")]
        public string Household1Address1 { get; set; }

        /// <summary>
        /// Optional second line. The template prints it, followed by one space, only inside a
        /// notEmpty block. An empty value therefore adds no extra text before the line break.
        /// </summary>
        [DataField]
        [NiceName("Address Line 2")]
        public string Household1Address2 { get; set; }

        /// <summary>
        /// Has flex weight 30 in the City/Region/PostalCode row. The template writes it followed by
        /// a comma and a space, then the region. A blank city still prints the comma before the
        /// state.
        /// </summary>
        [DataField]
        [NiceName("City")]
        public string Household1City { get; set; }

        /// <summary>
        /// The state list depends on the chosen country. DynamicPropertyName names the field to
        /// watch, and ParameterMapJSON renames it for the picklist. A value in
        /// Household1CountryCode therefore reaches WorldRegionPickList as its CountryCode
        /// parameter. AllowNew lets a region that is not in that list be typed in.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.Dynamic, AllowNew = true, DynamicPropertyName = "Household1CountryCode", ParameterMapJSON = "{ \"Household1CountryCode\":\"CountryCode\" }")]
        [NiceName("State")]
        public string Household1Region { get; set; }

        /// <summary>
        /// A free-text field with no picklist or format rule in this view. It shares a row with
        /// City and Region at weight 15. In the template it follows the region, separated by one
        /// space.
        /// </summary>
        [DataField]
        [NiceName("Zip Code")]
        public string Household1PostalCode { get; set; }

        /// <summary>
        /// Drives the Household1Region list through the mapping on that field, so changing the
        /// country changes which states are offered.
        /// </summary>
        [DataField]
        [WorldCountryPickList]
        [NiceName("Country")]
        public string Household1CountryCode { get; set; }

        //
        // Guardians on Household 1
        //
        [DataField]
        [LeadContactPersonChoicePickList]
        public string Household1Guardian1Choice { get; set; }

        /// <summary>
        /// Only editable in New mode, together with the last name. QuickViewTemplate tests this
        /// field alone to decide whether to draw the whole guardian block. A guardian with a last
        /// name but an empty first name does not appear in the quick view.
        /// </summary>
        [DataField]
        [NiceName("First Name")]
        public string Household1Guardian1Firstname { get; set; }

        /// <summary>
        /// Shown next to the first name in New mode. The template prints it after the first name
        /// inside the h3 heading but never tests it, so an empty last name leaves only the first
        /// name.
        /// </summary>
        [DataField]
        [NiceName("Last Name")]
        public string Household1Guardian1Lastname { get; set; }

        /// <summary>
        /// Also the input that filters the relationship list below. The gender radio group is shown
        /// only for new people. For an existing person, this value comes from the reaction instead.
        /// </summary>
        [DataField]
        [NiceName("Gender")]
        public string Household1Guardian1Gender { get; set; }

        /// <summary>
        /// Editable only in New mode, in the same row as the phone. None of the reactions return a
        /// value for it, and QuickViewTemplate does not display it.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        public string Household1Guardian1Email { get; set; }

        /// <summary>
        /// Has the same New-only visibility as the email. No format rule is applied to it in this
        /// view, and the quick view template does not show it.
        /// </summary>
        [DataField]
        [NiceName("Phone Number")]
        public string Household1Guardian1Phone { get; set; }

        /// <summary>
        /// Relationship choices are filtered by this guardian's gender: ParameterMapJSON hands
        /// Household1Guardian1Gender to RelativeTypePickList as Gender. When the reaction returns a
        /// null gender, this filter input is null as well.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "Household1Guardian1Gender", ParameterMapJSON = "{\"Household1Guardian1Gender\":\"Gender\"}")]
        [NiceName("Relation to Student (e.g., this person is 'x' of student where 'x' is mother, uncle, etc.)")]
        public Guid? Household1Guardian1RelativeTypeID { get; set; }

        /// <summary>
        /// A plain bool, so it reads false until set. The reaction sets it to true for an existing
        /// person who has no stored link to this lead.
        /// </summary>
        [DataField]
        [NiceName("Is Legal Guardian")]
        public bool Household1Guardian1IsGuardian { get; set; }

        /// <summary>
        /// Same defaulting as Household1Guardian1IsGuardian. The reaction sets this to true when no
        /// stored link is found.
        /// </summary>
        [DataField]
        [NiceName("Receive Lead Communications")]
        public bool Household1Guardian1ReceiveCommunication { get; set; }

        /// <summary>
        /// The radio that switches the second primary guardian between its PersonID picklist
        /// ("Existing") and its entry fields ("New"). H1G2_ChoiceChange reads it and compares it
        /// with "Existing".
        /// </summary>
        [DataField]
        [LeadContactPersonChoicePickList]
        public string Household1Guardian2Choice { get; set; }

        /// <summary>
        /// Decides whether QuickViewTemplate draws the second primary guardian's block, in the same
        /// way Household1Guardian1Firstname does for the first guardian. It is editable only in New
        /// mode.
        /// </summary>
        [DataField]
        [NiceName("First Name")]
        public string Household1Guardian2Firstname { get; set; }

        /// <summary>
        /// Printed after the first name in the second guardian's heading. It is editable only while
        /// Household1Guardian2Choice is "New".
        /// </summary>
        [DataField]
        [NiceName("Last Name")]
        public string Household1Guardian2Lastname { get; set; }

        /// <summary>
        /// The filter input for Household1Guardian2RelativeTypeID's relationship list, through that
        /// field's ParameterMapJSON. For an existing person, H1G2_ChoiceChange returns this gender.
        /// The gender radio group is shown only in New mode.
        /// </summary>
        [DataField]
        [NiceName("Gender")]
        public string Household1Guardian2Gender { get; set; }

        /// <summary>
        /// Email for the second primary guardian. It is shown only in New mode, no reaction returns
        /// it, and it is absent from QuickViewTemplate.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        public string Household1Guardian2Email { get; set; }

        /// <summary>
        /// Phone for the second primary guardian. It has the same New-only visibility as the email
        /// and is not shown in the quick view.
        /// </summary>
        [DataField]
        [NiceName("Phone Number")]
        public string Household1Guardian2Phone { get; set; }

        /// <summary>
        /// The relationship of the second primary guardian to the student. The field has no data
        /// awareness, so it shows in both Existing and New modes. Its list is refiltered whenever
        /// Household1Guardian2Gender changes.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "Household1Guardian2Gender", ParameterMapJSON = "{\"Household1Guardian2Gender\":\"Gender\"}")]
        [NiceName("Relation to Student (e.g., this person is 'x' of student where 'x' is mother, uncle, etc.)")]
        public Guid? Household1Guardian2RelativeTypeID { get; set; }

        /// <summary>
        /// A bool, so it reads false until something sets it. H1G2_ChoiceChange returns true for it
        /// when the picked person has no join row for this lead. The template turns true into "Yes"
        /// and false into "No".
        /// </summary>
        [DataField]
        [NiceName("Is Legal Guardian")]
        public bool Household1Guardian2IsGuardian { get; set; }

        /// <summary>
        /// Also starts at false. H1G2_ChoiceChange returns true for it in the no-join-row fallback.
        /// In the quick view it renders as "Receive Communications: Yes" or "No".
        /// </summary>
        [DataField]
        [NiceName("Receive Lead Communications")]
        public bool Household1Guardian2ReceiveCommunication { get; set; }

        //
        // Household 2
        //
        [DataField]
        [LeadContactHouseholdChoicePickList]
        public string Household2Choice { get; set; }

        /// <summary>
        /// Filled in only when Household2Choice is "New". QuickViewTemplate prints it under
        /// Secondary Household only when Household2AddressID is set, so the ID controls the
        /// display, not this text.
        /// </summary>
        [DataField]
        [NiceName("Address Line 1")]
        public string Household2Address1 { get; set; }

        /// <summary>
        /// Optional. Like Household1Address2, the template prints it with a trailing space only
        /// when it is not empty.
        /// </summary>
        [DataField]
        [NiceName("Address Line 2")]
        public string Household2Address2 { get; set; }

        /// <summary>
        /// Has flex weight 30 in the secondary City/Region/PostalCode row, which is half of the 60
        /// total. The template follows it with a comma.
        /// </summary>
        [DataField]
        [NiceName("City")]
        public string Household2City { get; set; }

        /// <summary>
        /// Secondary copy of Household1Region. Its state list follows Household2CountryCode through
        /// the same parameter mapping.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.Dynamic, AllowNew = true, DynamicPropertyName = "Household2CountryCode", ParameterMapJSON = "{ \"Household2CountryCode\":\"CountryCode\" }")]
        [NiceName("State")]
        public string Household2Region { get; set; }

        /// <summary>
        /// Has flex weight 15 in the same row, one quarter of that row. It is plain text with no
        /// format rule here.
        /// </summary>
        [DataField]
        [NiceName("Zip Code")]
        public string Household2PostalCode { get; set; }

        /// <summary>
        /// Household2Region watches this field by name through DynamicPropertyName, so choosing a
        /// country here refilters the secondary state list. It comes first in the secondary "New
        /// Address Information" block.
        /// </summary>
        [DataField]
        [WorldCountryPickList]
        [NiceName("Country")]
        public string Household2CountryCode { get; set; }

        /// <summary>
        /// H2G1_ChoiceChange compares this value with "Existing". Its radio sits inside the
        /// "Guardians in this Household" container, which is hidden while Household2Choice equals
        /// "None".
        /// </summary>
        [DataField]
        [LeadContactPersonChoicePickList]
        public string Household2Guardian1Choice { get; set; }

        /// <summary>
        /// Decides whether QuickViewTemplate draws the first secondary guardian. A guardian with an
        /// empty first name is skipped there even if other fields are filled.
        /// </summary>
        [DataField]
        [NiceName("First Name")]
        public string Household2Guardian1Firstname { get; set; }

        /// <summary>
        /// Printed after the first name in the first secondary guardian's heading. The template
        /// never tests it.
        /// </summary>
        [DataField]
        [NiceName("Last Name")]
        public string Household2Guardian1Lastname { get; set; }

        /// <summary>
        /// The filter input for Household2Guardian1RelativeTypeID's list, and the Gender value that
        /// H2G1_ChoiceChange returns for a linked existing person. Its radio is visible only in New
        /// mode.
        /// </summary>
        [DataField]
        [NiceName("Gender")]
        public string Household2Guardian1Gender { get; set; }

        /// <summary>
        /// Entered only in New mode. No reaction returns it, and the quick view does not show it.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        public string Household2Guardian1Email { get; set; }

        /// <summary>
        /// Has the same New-only visibility as the email next to it. It is not part of
        /// QuickViewTemplate.
        /// </summary>
        [DataField]
        [NiceName("Phone Number")]
        public string Household2Guardian1Phone { get; set; }

        /// <summary>
        /// Filtered by Household2Guardian1Gender, mapped to the picklist's Gender parameter.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "Household2Guardian1Gender", ParameterMapJSON = "{\"Household2Guardian1Gender\":\"Gender\"}")]
        [NiceName("Relation to Student (e.g., this person is 'x' of student where 'x' is mother, uncle, etc.)")]
        public Guid? Household2Guardian1RelativeTypeID { get; set; }

        /// <summary>
        /// Starts false. H2G1_ChoiceChange returns true for it when no join row links the picked
        /// person to this lead. The template shows "Yes" or "No".
        /// </summary>
        [DataField]
        [NiceName("Is Legal Guardian")]
        public bool Household2Guardian1IsGuardian { get; set; }

        /// <summary>
        /// Starts false. It is set to true by the H2G1_ChoiceChange fallback, and the quick view
        /// prints it as "Yes" or "No".
        /// </summary>
        [DataField]
        [NiceName("Receive Lead Communications")]
        public bool Household2Guardian1ReceiveCommunication { get; set; }

        /// <summary>
        /// Switches the second secondary guardian between picklist and entry fields.
        /// H2G2_ChoiceChange tests it against "Existing", and the whole group hides when
        /// Household2Choice is "None".
        /// </summary>
        [DataField]
        [LeadContactPersonChoicePickList]
        public string Household2Guardian2Choice { get; set; }

        /// <summary>
        /// Controls whether the second secondary guardian appears in QuickViewTemplate. It is
        /// editable only when Household2Guardian2Choice is "New".
        /// </summary>
        [DataField]
        [NiceName("First Name")]
        public string Household2Guardian2Firstname { get; set; }

        /// <summary>
        /// Printed after the first name in that guardian's heading. Nothing tests whether it is
        /// empty.
        /// </summary>
        [DataField]
        [NiceName("Last Name")]
        public string Household2Guardian2Lastname { get; set; }

        /// <summary>
        /// Feeds Household2Guardian2RelativeTypeID's gender filter. For an existing person,
        /// H2G2_ChoiceChange returns a value for it. The radio group shows only in New mode.
        /// </summary>
        [DataField]
        [NiceName("Gender")]
        public string Household2Guardian2Gender { get; set; }

        /// <summary>
        /// Editable only in New mode. No reaction returns it, and the quick view does not display
        /// it.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        public string Household2Guardian2Email { get; set; }

        /// <summary>
        /// Has the same New-only visibility as the email. It is not shown by QuickViewTemplate.
        /// </summary>
        [DataField]
        [NiceName("Phone Number")]
        public string Household2Guardian2Phone { get; set; }

        /// <summary>
        /// Filtered by Household2Guardian2Gender, mapped to the picklist's Gender parameter.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "Household2Guardian2Gender", ParameterMapJSON = "{\"Household2Guardian2Gender\":\"Gender\"}")]
        [NiceName("Relation to Student (e.g., this person is 'x' of student where 'x' is mother, uncle, etc.)")]
        public Guid? Household2Guardian2RelativeTypeID { get; set; }

        /// <summary>
        /// Starts false. The H2G2_ChoiceChange fallback returns true for it, and the template
        /// renders "Yes" or "No".
        /// </summary>
        [DataField]
        [NiceName("Is Legal Guardian")]
        public bool Household2Guardian2IsGuardian { get; set; }

        /// <summary>
        /// Starts false. H2G2_ChoiceChange returns true for it when no join row is found, and the
        /// quick view prints it as "Yes" or "No".
        /// </summary>
        [DataField]
        [NiceName("Receive Lead Communications")]
        public bool Household2Guardian2ReceiveCommunication { get; set; }

        /// <summary>
        /// Base state that opens HOUSEHOLDSFORM for editing. The getter builds a new
        /// StateConfiguration on every read. That is what lets QuickView and QuickViewWithGuess
        /// take it and overwrite fields without changing what Households itself returns.
        /// </summary>
        public StateConfiguration Households
        {
            get
            {
                // Command, LayoutCommand and the loader name are plain strings, not nameof
                // references. HOUSEHOLDSFORM must equal HouseholdsForm's LayoutCommand, and
                // GetPublicLeadContactShapeNoAddresses must still exist on Lead.App after any
                // rename, or this state loses its link.
                var p = new StateConfiguration
                {
                    Command = "HOUSEHOLDS",
                    LayoutCommand = "HOUSEHOLDSFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetPublicLeadContactShapeNoAddresses"),
                    Label = LabelConfiguration.TextAndIcon("Make Changes", "tw-icon-edit")
                };

                return p;
            }
        }

        /// <summary>
        /// The read-only view state. QuickViewEmbed and QuickViewWithEdit both start from this
        /// getter, so any change made here also reaches them unless they overwrite the same field
        /// afterwards.
        /// </summary>
        public StateConfiguration QuickView
        {
            get
            {
                // A fresh copy of the Households state. Only the label, command pair, target type
                // and loading method are replaced below.
                var p = Households;
                // Replaces the "Make Changes" label and edit icon that come from Households.
                p.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
                // QUICKVIEW and QUICKVIEWFORM form the pair that matches the LayoutCommand set in
                // QuickViewForm.
                p.Command = "QUICKVIEW";
                p.LayoutCommand = "QUICKVIEWFORM";
                // Households leaves OperatingOnTypes unset. Every quick view state, including
                // QuickViewEmbed and QuickViewWithEdit built from this one, applies to
                // PublicLeadContactView.
                p.OperatingOnTypes = new List<Type> { typeof(PublicLeadContactView) };
                // The quick views load through GetPublicLeadContactShapeNoGuessing. The edit state
                // uses GetPublicLeadContactShapeNoAddresses instead.
                p.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetPublicLeadContactShapeNoGuessing");

                return p;
            }
        }

        /// <summary>
        /// Built from Households, not from QuickView. It therefore sets the label and
        /// OperatingOnTypes itself, and later changes to QuickView do not reach it.
        /// </summary>
        public StateConfiguration QuickViewWithGuess
        {
            get
            {
                // A fresh Households state. Nothing that QuickView sets applies here, and Command,
                // LayoutCommand, OperatingOnTypes and Method are all overwritten below.
                var p = Households;
                p.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
                p.Command = "QUICKVIEWWITHGUESS";
                // QUICKVIEWWITHGUESSFORM is the LayoutCommand that QuickViewWithGuessForm sets, so
                // the two strings have to change together.
                p.LayoutCommand = "QUICKVIEWWITHGUESSFORM";
                // Repeated here because this state does not derive from QuickView. Leaving it out
                // would keep the OperatingOnTypes that Households leaves unset.
                p.OperatingOnTypes = new List<Type> { typeof(PublicLeadContactView) };
                // Differs from QuickView only in its command pair and in loading through
                // GetPublicLeadContactShapeWithSetFirstTime.
                p.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetPublicLeadContactShapeWithSetFirstTime");

                return p;
            }
        }


        /// <summary>
        /// The embedded variant. It pairs with QuickViewEmbedForm, which has no toolbar, and keeps
        /// QuickView's GetPublicLeadContactShapeNoGuessing loader.
        /// </summary>
        public StateConfiguration QuickViewEmbed
        {
            get
            {
                // Inherits QuickView's label, target type and loader, and changes only the command
                // pair. QUICKVIEWEMBEDFORM is the LayoutCommand that QuickViewEmbedForm sets.
                var p = QuickView;
                p.Command = "QUICKVIEWEMBED";
                p.LayoutCommand = "QUICKVIEWEMBEDFORM";
                return p;
            }
        }

        /// <summary>
        /// Pairs with QuickViewWithEditForm, whose toolbar holds the "Households" action that opens
        /// the edit form. The data still loads through QuickView's loader.
        /// </summary>
        public StateConfiguration QuickViewWithEdit
        {
            get
            {
                // Inherits everything else from QuickView. QUICKVIEWWITHEDITFORM is the
                // LayoutCommand that QuickViewWithEditForm sets.
                var p = QuickView;
                p.Command = "QUICKVIEWWITHEDIT";
                p.LayoutCommand = "QUICKVIEWWITHEDITFORM";
                return p;
            }
        }

        /// <summary>
        /// HouseholdsForm's toolbar lists SaveAndClose, not Save. SaveAndClose reuses this whole
        /// configuration, including the "Save and Close" label, so a change here shows in both.
        /// </summary>
        public ActionConfiguration Save
        {
            get
            {
                // Writes the whole form back through the lead's update call. A selected record is
                // required, and the first one is selected automatically. CausesDataChange pairs
                // with ListenForDataChanges on QuickViewForm.
                var p = new ActionConfiguration
                {
                    Command = "SAVE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    ResetDirty = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(PublicLeadContactView) },
                    Method = MethodConfiguration.LambdaMethod((parameters) =>
                    {
                        // Each save starts from an empty shape filled only from the posted
                        // parameters. Nothing from the shape that was loaded for display is
                        // reused.
                        var shape = new PublicLeadContactShape();
                        // The shape starts new, so any member that ApplyDictionary does not set
                        // from the posted parameters keeps whatever a new PublicLeadContactShape
                        // holds. The parameters come from the form that posts them.
                        shape.ApplyDictionary(parameters);
                        // The value returned by UpdatePublicLeadContactShape becomes the lambda's
                        // result. Nothing here catches an exception it throws.
                        return Lead.App.UpdatePublicLeadContactShape(shape);
                    })
                };
                return p;
            }
        }

        /// <summary>
        /// The action behind the edit form's save button. Only Command and Close differ from Save.
        /// Selection, label, ResetDirty, CausesDataChange, OperatingOnTypes and the save lambda all
        /// carry over unchanged.
        /// </summary>
        public ActionConfiguration SaveAndClose
        {
            get
            {
                // Save builds a new ActionConfiguration on every read, so setting Close here
                // leaves Save itself unchanged.
                var p = Save;
                // A distinct command, so this copy is not matched as SAVE.
                p.Command = "SAVEANDCLOSE";
                p.Close = true;
                return p;
            }
        }

        /// <summary>
        /// Listed in HouseholdsForm's toolbar next to SaveAndClose, and alone in QuickViewForm's
        /// toolbar. QuickViewEmbedForm removes it, and the WithEdit and WithGuess forms replace it
        /// with "Households".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                // Referenced by the name "Close" from the HouseholdsForm and QuickViewForm
                // toolbars.
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// QuickViewForm renders this through TemplateField(nameof(QuickViewTemplate)), so renaming
        /// the property keeps that link. The property names written inside the text itself are not
        /// checked by the compiler.
        /// </summary>
        [TemplateField]
        public string QuickViewTemplate
        {
            get
            {
                // A verbatim string, so each doubled quote becomes one quote in the output:
                // class=""row"" renders as class="row". Every {{...}} tag names a property of this
                // view as text, so renaming a property means editing it here too. The guardian
                // blocks sit inside the notEmpty AddressID block, so a household without an
                // AddressID hides its guardians as well. Email, phone and relationship are never
                // printed. For example, Address1 "Line A" with an empty Address2 gives "Line A
                // <br/>", and with Address2 "Line B" it gives "Line A Line B <br/>".
                return @"
                    <div class=""row"">
                        <div class=""widget-box tw-box-form col-sm-6 col-xs-12"">
                            <div class=""widget-header widget-header-flat ""><h4>Primary Household</h4></div>
                            <div class=""widget-body"">
                                <div class=""widget-main"">
                            {{#empty Household1AddressID}}
                                <p>None</p>
                            {{/empty}}
                            {{#notEmpty Household1AddressID}}
                                <h4>{{Household1Address1}} {{#notEmpty Household1Address2}}{{Household1Address2}} {{/notEmpty}}<br/>{{Household1City}}, {{Household1Region}} {{Household1PostalCode}} {{Household1CountryCode}}</h4>
                                <div>
                                {{#notEmpty Household1Guardian1Firstname}}
                                    <div>
                                        <h3>{{Household1Guardian1Firstname}} {{Household1Guardian1Lastname}}</h3>
                                        Gender: {{Household1Guardian1Gender}}<br />
                                        Legal Guardian: {{#if Household1Guardian1IsGuardian}}Yes{{else}}No{{/if}}<br />
                                        Receive Communications: {{#if Household1Guardian1ReceiveCommunication}}Yes{{else}}No{{/if}}<br />
                                    </div>
                                {{/notEmpty}}
                                {{#notEmpty Household1Guardian2Firstname}}
                                    <div>
                                        <h3>{{Household1Guardian2Firstname}} {{Household1Guardian2Lastname}}</h3>
                                        Gender: {{Household1Guardian2Gender}}<br />
                                        Legal Guardian: {{#if Household1Guardian2IsGuardian}}Yes{{else}}No{{/if}}<br />
                                        Receive Communications: {{#if Household1Guardian2ReceiveCommunication}}Yes{{else}}No{{/if}}<br />
                                    </div>
                                {{/notEmpty}}
                                </div>
                            {{/notEmpty}}
                                </div>
                            </div>
                        </div>

                        <div class=""widget-box tw-box-form col-sm-6 col-xs-12"">
                            <div class=""widget-header widget-header-flat ""><h4>Secondary Household</h4></div>
                            <div class=""widget-body"">
                                <div class=""widget-main"">
                            {{#empty Household2AddressID}}
                                <p>None</p>
                            {{/empty}}
                            {{#notEmpty Household2AddressID}}
                                <h4>{{Household2Address1}} {{#notEmpty Household2Address2}}{{Household2Address2}} {{/notEmpty}}<br/>{{Household2City}}, {{Household2Region}} {{Household2PostalCode}} {{Household2CountryCode}}</h4>
                                <div>
                                {{#notEmpty Household2Guardian1Firstname}}
                                    <div>
                                        <h3>{{Household2Guardian1Firstname}} {{Household2Guardian1Lastname}}</h3>
                                        Gender: {{Household2Guardian1Gender}}<br />
                                        Legal Guardian: {{#if Household2Guardian1IsGuardian}}Yes{{else}}No{{/if}}<br />
                                        Receive Communications: {{#if Household2Guardian1ReceiveCommunication}}Yes{{else}}No{{/if}}<br />
                                    </div>
                                {{/notEmpty}}
                                {{#notEmpty Household2Guardian2Firstname}}
                                    <div>
                                        <h3>{{Household2Guardian2Firstname}} {{Household2Guardian2Lastname}}</h3>
                                        Gender: {{Household2Guardian2Gender}}<br />
                                        Legal Guardian: {{#if Household2Guardian2IsGuardian}}Yes{{else}}No{{/if}}<br />
                                        Receive Communications: {{#if Household2Guardian2ReceiveCommunication}}Yes{{else}}No{{/if}}<br />
                                    </div>
                                {{/notEmpty}}
                                </div>
                            {{/notEmpty}}
                                </div>
                            </div>
                        </div>
                    </div>";
            }
        }

        /// <summary>
        /// The base layout for every quick view. The embed, with-edit and with-guess forms start
        /// from this getter and change only LayoutCommand and TopToolbar.
        /// </summary>
        public LayoutConfiguration QuickViewForm
        {
            get
            {
                // Starts from HouseholdsForm passed through RunAdjustment, so anything not
                // overwritten below is whatever that returns. Items is replaced by the template
                // alone, so none of the edit fields render here.
                var p = RunAdjustment(HouseholdsForm);
                // Matches the LayoutCommand set by the QuickView state, replacing HouseholdsForm's
                // HOUSEHOLDSFORM.
                p.LayoutCommand = "QUICKVIEWFORM";
                // Pairs with CausesDataChange on the Save action.
                p.ListenForDataChanges = true;
                // Only Close is offered. The SaveAndClose entry from the edit form's toolbar is
                // replaced.
                p.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close")
                };
                // Replaces the whole item tree of the edit form with one template field, so the
                // radio groups, fieldsets and picklists are not rendered here.
                p.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField(nameof(QuickViewTemplate))
                };
                return p;
            }
        }

        /// <summary>
        /// Used inside another page, where the quick view needs no toolbar of its own.
        /// </summary>
        public LayoutConfiguration QuickViewEmbedForm
        {
            get
            {
                // Same layout as QuickViewForm under the embed command. Setting TopToolbar to null
                // removes the Close button entirely.
                var p = QuickViewForm;
                // Matches the QuickViewEmbed state's LayoutCommand.
                p.LayoutCommand = "QUICKVIEWEMBEDFORM";
                p.TopToolbar = null;
                return p;
            }
        }

        /// <summary>
        /// A quick view with one toolbar button that switches to the editable HouseholdsForm.
        /// </summary>
        public LayoutConfiguration QuickViewWithEditForm
        {
            get
            {
                var p = QuickViewForm;
                // Matches the QuickViewWithEdit state's LayoutCommand. The template and
                // ListenForDataChanges come unchanged from QuickViewForm.
                p.LayoutCommand = "QUICKVIEWWITHEDITFORM";
                // "Households" names the Households state property, which opens HOUSEHOLDSFORM for
                // editing. Renaming that property means updating this string.
                p.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Households"),
                };
                return p;
            }
        }


        /// <summary>
        /// Pairs with the QuickViewWithGuess state. That state loads through
        /// GetPublicLeadContactShapeWithSetFirstTime, unlike the other quick views.
        /// </summary>
        public LayoutConfiguration QuickViewWithGuessForm
        {
            get
            {
                // Same toolbar as QuickViewWithEditForm. Only the LayoutCommand differs, to match
                // the QuickViewWithGuess state.
                var p = QuickViewForm;
                // Must equal the LayoutCommand string in the QuickViewWithGuess state.
                p.LayoutCommand = "QUICKVIEWWITHGUESSFORM";
                p.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Households"),
                };
                return p;
            }
        }

        /// <summary>
        /// The edit layout that the Households state opens through HOUSEHOLDSFORM. A new
        /// FormConfiguration is built on every read, and QuickViewForm starts from this getter
        /// through RunAdjustment.
        /// </summary>
        public LayoutConfiguration HouseholdsForm
        {
            get
            {
                // The edit form. Each Choice radio drives visibility: "Existing" shows the
                // picklist and "New" shows the entry fields. The secondary household also offers
                // "None". These literals, and the "Existing" test in the reactions, use plain
                // string equality, so they must match the values that
                // LeadContactHouseholdChoicePickList and LeadContactPersonChoicePickList return.
                var p = new FormConfiguration
                {
                    LayoutCommand = "HOUSEHOLDSFORM",
                    DataFields = new List<String>
                    {
                        //
                        // Primary Household and Guardians (Grid Column 1)
                        //
                        nameof(LeadID),
                        nameof(Household1AddressID),
                        nameof(Household1Guardian1PersonID),
                        nameof(Household1Guardian2PersonID),

                        //
                        // Secondary Household and Guardians (Grid Column 2)
                        //
                        nameof(Household2AddressID),
                        nameof(Household2Guardian1PersonID),
                        nameof(Household2Guardian2PersonID),

                        //
                        // Primary Household Fields
                        //
                        nameof(Household1Choice),
                        nameof(Household1Address1),
                        nameof(Household1Address2),
                        nameof(Household1City),
                        nameof(Household1Region),
                        nameof(Household1PostalCode),
                        nameof(Household1CountryCode),

                        //
                        // Household 1 Guardian 1 Fields
                        //
                        nameof(Household1Guardian1Choice),
                        nameof(Household1Guardian1Firstname),
                        nameof(Household1Guardian1Lastname),
                        nameof(Household1Guardian1Gender),
                        nameof(Household1Guardian1RelativeTypeID),
                        nameof(Household1Guardian1IsGuardian),
                        nameof(Household1Guardian1ReceiveCommunication),

                        //
                        // Household 1 Guardian 2 Fields
                        //
                        nameof(Household1Guardian2Choice),
                        nameof(Household1Guardian2Firstname),
                        nameof(Household1Guardian2Lastname),
                        nameof(Household1Guardian2Gender),
                        nameof(Household1Guardian2RelativeTypeID),
                        nameof(Household1Guardian2IsGuardian),
                        nameof(Household1Guardian2ReceiveCommunication),
                        
                        //
                        // Secondary Household Fields
                        //
                        nameof(Household2Choice),
                        nameof(Household2Address1),
                        nameof(Household2Address2),
                        nameof(Household2City),
                        nameof(Household2Region),
                        nameof(Household2PostalCode),
                        nameof(Household2CountryCode),

                        //
                        // Household 2 Guardian 1 Fields
                        //
                        nameof(Household2Guardian1Choice),
                        nameof(Household2Guardian1Firstname),
                        nameof(Household2Guardian1Lastname),
                        nameof(Household2Guardian1Gender),
                        nameof(Household2Guardian1RelativeTypeID),
                        nameof(Household2Guardian1IsGuardian),
                        nameof(Household2Guardian1ReceiveCommunication),

                        //
                        // Household 2 Guardian 2 Fields
                        //
                        nameof(Household2Guardian2Choice),
                        nameof(Household2Guardian2Firstname),
                        nameof(Household2Guardian2Lastname),
                        nameof(Household2Guardian2Gender),
                        nameof(Household2Guardian2RelativeTypeID),
                        nameof(Household2Guardian2IsGuardian),
                        nameof(Household2Guardian2ReceiveCommunication),
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("SaveAndClose"),
                    },
                    Label = LabelConfiguration.TextAndIcon("Manage Households", "tw-icon-household"),
                    Reactions = new List<ReactionConfiguration> 
                    { 
                        //
                        // Reactions for Household 1 Guardian 1
                        //
                        new ReactionConfiguration
                        {
                            // Triggered by Household1Guardian1PersonID, so it runs when the picked
                            // person changes. The choice radio is read only as a condition inside.
                            Trigger = new ReactionTriggerConfiguration(nameof(Household1Guardian1PersonID)),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("H1G1_ChoiceChange", parameters =>
                            {
                                // Without a lead there is no relationship row to look up.
                                var leadID = parameters.GetValueOr<Guid?>(nameof(LeadID), null);   if (!leadID.HasValue) return null;
                                // The comparison below uses C# string equality, which is ordinal
                                // and case-sensitive. A null choice, "New", or "existing" in lower
                                // case all skip to the final return null.
                                var choice = parameters.GetValueOr<String>(nameof(Household1Guardian1Choice), null);
                                // Only existing-person mode returns field values. For "New" or an
                                // unset choice, the method returns null rather than defaults.
                                if (choice == "Existing"){
                                    // Read from the parameters, not taken from the trigger. A
                                    // cleared picklist gives null here and falls through to the
                                    // fallback object.
                                    var personID = parameters.GetValueOr<Guid?>(nameof(Household1Guardian1PersonID), null);
                                    // When no person is picked in Existing mode, the fallback
                                    // object is returned, not null.
                                    if (personID.HasValue){
                                        // Both the person and their join row for this lead must
                                        // exist. The person supplies the gender, and the join
                                        // supplies the relationship and both flags.
                                        var person = Person.App.Get(personID.Value);
                                        // An ID that Person.App.Get cannot resolve gives null
                                        // here, and the code falls through to the fallback.
                                        if (person != null){
                                            // Looked up by lead and person together. A person
                                            // linked to some other lead, but not to this one,
                                            // still finds no row here.
                                            var leadPersonJoin = LeadJoinPerson.App.Get(leadID.Value, personID.Value);
                                            if (leadPersonJoin != null){
                                                // The property names carry no household or guardian
                                                // prefix, so all four reactions return the same
                                                // anonymous shape. The Gender value comes from the
                                                // person record, not from the join row.
                                                return new {
                                                    Gender = person.Gender,
                                                    RelativeTypeID = leadPersonJoin.RelativeTypeID, 
                                                    ReceiveCommunication = leadPersonJoin.ReceiveCommunication, 
                                                    IsGuardian = leadPersonJoin.IsGuardian
                                                };
                                            }
                                        }
                                    }

                                    // Fallback when the choice is "Existing" but nothing usable
                                    // was found: no person picked yet, an unknown ID, or a person
                                    // with no join row for this lead. For example, picking a
                                    // person who exists but was never linked to this lead gives
                                    // Gender null, RelativeTypeID Guid.Empty and both flags true,
                                    // not that person's stored gender.
                                    return new { Gender = (String)null, RelativeTypeID = Guid.Empty, ReceiveCommunication = true, IsGuardian = true };
                                }

                                // Returns null when the choice is not "Existing".
                                return null;
                            }),
                        },

                        //
                        // Reactions for Household 1 Guardian 2
                        //
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration(nameof(Household1Guardian2PersonID)),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("H1G2_ChoiceChange", parameters =>
                            {
                                // Same logic as H1G1_ChoiceChange, reading the Household1Guardian2
                                // fields.
                                var leadID = parameters.GetValueOr<Guid?>(nameof(LeadID), null);   if (!leadID.HasValue) return null;
                                // Reads Household1Guardian2Choice. Reading Guardian1's choice here
                                // would make this reaction follow the wrong radio.
                                var choice = parameters.GetValueOr<String>(nameof(Household1Guardian2Choice), null);
                                if (choice == "Existing"){
                                    var personID = parameters.GetValueOr<Guid?>(nameof(Household1Guardian2PersonID), null);
                                    if (personID.HasValue){
                                        // Looks up the second primary guardian's picked person. A
                                        // null result skips the join lookup.
                                        var person = Person.App.Get(personID.Value);
                                        if (person != null){
                                            // Keyed by this lead and the second guardian's person
                                            // ID.
                                            var leadPersonJoin = LeadJoinPerson.App.Get(leadID.Value, personID.Value);
                                            if (leadPersonJoin != null){
                                                return new {
                                                    Gender = person.Gender,
                                                    RelativeTypeID = leadPersonJoin.RelativeTypeID, 
                                                    ReceiveCommunication = leadPersonJoin.ReceiveCommunication, 
                                                    IsGuardian = leadPersonJoin.IsGuardian
                                                };
                                            }
                                        }
                                    }

                                    // The same fallback as in H1G1: null gender, Guid.Empty
                                    // relationship, and both flags true.
                                    return new { Gender = (String)null, RelativeTypeID = Guid.Empty, ReceiveCommunication = true, IsGuardian = true };
                                }

                                // Returned for any choice other than "Existing".
                                return null;
                            }),
                        },

                        //
                        // Reactions for Household 2 Guardian 1
                        //
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration(nameof(Household2Guardian1PersonID)),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("H2G1_ChoiceChange", parameters =>
                            {
                                // Same logic as H1G1_ChoiceChange, reading the Household2Guardian1
                                // fields.
                                var leadID = parameters.GetValueOr<Guid?>(nameof(LeadID), null);   if (!leadID.HasValue) return null;
                                // Reads the secondary household's first guardian choice. This
                                // radio is inside the container hidden when Household2Choice is
                                // "None", but the reaction does not test Household2Choice.
                                var choice = parameters.GetValueOr<String>(nameof(Household2Guardian1Choice), null);
                                if (choice == "Existing"){
                                    var personID = parameters.GetValueOr<Guid?>(nameof(Household2Guardian1PersonID), null);
                                    if (personID.HasValue){
                                        // The person for the first secondary guardian. An unknown
                                        // ID leads to the fallback below.
                                        var person = Person.App.Get(personID.Value);
                                        if (person != null){
                                            // Needs this lead's ID and the picked person's ID
                                            // together. A missing row leads to the fallback.
                                            var leadPersonJoin = LeadJoinPerson.App.Get(leadID.Value, personID.Value);
                                            if (leadPersonJoin != null){
                                                return new {
                                                    Gender = person.Gender,
                                                    RelativeTypeID = leadPersonJoin.RelativeTypeID, 
                                                    ReceiveCommunication = leadPersonJoin.ReceiveCommunication, 
                                                    IsGuardian = leadPersonJoin.IsGuardian
                                                };
                                            }
                                        }
                                    }

                                    // Gives the same defaults as the other reactions, including
                                    // RelativeTypeID set to Guid.Empty rather than null.
                                    return new { Gender = (String)null, RelativeTypeID = Guid.Empty, ReceiveCommunication = true, IsGuardian = true };
                                }

                                // The non-Existing result.
                                return null;
                            }),
                        },

                        //
                        // Reactions for Household 2 Guardian 2
                        //
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration(nameof(Household2Guardian2PersonID)),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("H2G2_ChoiceChange", parameters =>
                            {
                                // Same logic as H1G1_ChoiceChange, reading the Household2Guardian2
                                // fields.
                                var leadID = parameters.GetValueOr<Guid?>(nameof(LeadID), null);   if (!leadID.HasValue) return null;
                                // The last of the four copies, reading Household2Guardian2Choice
                                // and comparing it with "Existing".
                                var choice = parameters.GetValueOr<String>(nameof(Household2Guardian2Choice), null);
                                if (choice == "Existing"){
                                    var personID = parameters.GetValueOr<Guid?>(nameof(Household2Guardian2PersonID), null);
                                    if (personID.HasValue){
                                        // Looks up the second secondary guardian's person. A null
                                        // result goes to the fallback.
                                        var person = Person.App.Get(personID.Value);
                                        if (person != null){
                                            // Finds the row linking this lead to the picked
                                            // person. Its RelativeTypeID, ReceiveCommunication and
                                            // IsGuardian become the returned values.
                                            var leadPersonJoin = LeadJoinPerson.App.Get(leadID.Value, personID.Value);
                                            if (leadPersonJoin != null){
                                                return new {
                                                    Gender = person.Gender,
                                                    RelativeTypeID = leadPersonJoin.RelativeTypeID, 
                                                    ReceiveCommunication = leadPersonJoin.ReceiveCommunication, 
                                                    IsGuardian = leadPersonJoin.IsGuardian
                                                };
                                            }
                                        }
                                    }

                                    // The no-usable-record result, with both flags true and an
                                    // empty relationship ID.
                                    return new { Gender = (String)null, RelativeTypeID = Guid.Empty, ReceiveCommunication = true, IsGuardian = true };
                                }

                                // Any choice other than "Existing" ends here with null.
                                return null;
                            }),
                        },
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new Horizontal
                        {
                            // Two boxes side by side, primary household first and secondary
                            // second.
                            new BoxFormConfiguration
                            {
                                // The primary household offers only the picklist's own choices,
                                // with no "None", so its guardian fieldsets are always shown.
                                // Country leads each new-address block because the Region list
                                // depends on it. City, Region and PostalCode share a row with flex
                                // weights 30:15:15, so City takes half the row and the other two a
                                // quarter each.
                                Label = LabelConfiguration.TextOnly("Primary Household"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    //
                                    // Household Choice Radio Group
                                    //
                                    new RadioGroupConfiguration{ PropertyName = nameof(Household1Choice), Items = new LeadContactHouseholdChoicePickList().GetItems(null), Label = LabelConfiguration.TextOnly("Choose an existing household or add a new one") },

                                    //
                                    // Household Address Selection if Household Choice == Existing
                                    //
                                    FieldConfiguration.Auto(nameof(Household1AddressID)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "Existing" }),
                                    
                                    //
                                    // Household Address Information if Household Choice == New
                                    //
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("New Address Information"),
                                        DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(Household1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" },
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto(nameof(Household1CountryCode)),
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto(nameof(Household1Address1)),
                                                FieldConfiguration.Auto(nameof(Household1Address2)),
                                            }),
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto(nameof(Household1City)).WithSize(SizeConfiguration.FlexValue(30)),
                                                FieldConfiguration.Auto(nameof(Household1Region)).WithSize(SizeConfiguration.FlexValue(15)),
                                                FieldConfiguration.Auto(nameof(Household1PostalCode)).WithSize(SizeConfiguration.FlexValue(15)),
                                            }),
                                        },
                                    },

                                    //
                                    // Household Guardian 1
                                    //
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("First Guardian at primary household"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            new RadioGroupConfiguration{ PropertyName = nameof(Household1Guardian1Choice), Items = new LeadContactPersonChoicePickList().GetItems(null), Label = LabelConfiguration.TextOnly("Choose an existing or new person") },
                                            FieldConfiguration.TemplateField("<strong style='color: red'>Note:</strong> <strong>Select 'Existing Person' if you want to select a guardian that you have previously listed on another form (e.g., inquiry form, back to school form, etc.). Select 'New Person' ONLY if the guardian you want to add has NEVER been listed before on any other form.</strong>"),
                                            FieldConfiguration.Auto(nameof(Household1Guardian1PersonID)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household1Guardian1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "Existing" }),
                                            new Horizontal{
                                                nameof(Household1Guardian1Firstname), 
                                                nameof(Household1Guardian1Lastname)
                                            }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household1Guardian1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" }),
                                            new Horizontal{
                                                nameof(Household1Guardian1Email),
                                                nameof(Household1Guardian1Phone)
                                            }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household1Guardian1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" }),
                                            new RadioGroupConfiguration{ PropertyName = nameof(Household1Guardian1Gender), Items = new GenderPickList().GetItems(null), Label = LabelConfiguration.TextOnly("Gender"), DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(Household1Guardian1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" } },
                                            FieldConfiguration.Auto(nameof(Household1Guardian1RelativeTypeID)),
                                            new Horizontal
                                            {
                                                nameof(Household1Guardian1IsGuardian),
                                                nameof(Household1Guardian1ReceiveCommunication),
                                            },
                                        },
                                    },

                                    //
                                    // Household Guardian 2
                                    //
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Second Guardian at primary household"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            new RadioGroupConfiguration{ PropertyName = nameof(Household1Guardian2Choice), Items = new LeadContactPersonChoicePickList().GetItems(null), Label = LabelConfiguration.TextOnly("Choose an existing or new person") },
                                            FieldConfiguration.TemplateField("<strong style='color: red'>Note:</strong> <strong>Select 'Existing Person' if you want to select a guardian that you have previously listed on another form (e.g., inquiry form, back to school form, etc.). Select 'New Person' ONLY if the guardian you want to add has NEVER been listed before on any other form.</strong>"),
                                            FieldConfiguration.Auto(nameof(Household1Guardian2PersonID)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household1Guardian2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "Existing" }),
                                            new Horizontal{
                                                nameof(Household1Guardian2Firstname), 
                                                nameof(Household1Guardian2Lastname)
                                            }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household1Guardian2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" }),
                                            new Horizontal{
                                                nameof(Household1Guardian2Email),
                                                nameof(Household1Guardian2Phone)
                                            }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household1Guardian2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" }),
                                            new RadioGroupConfiguration{ PropertyName = nameof(Household1Guardian2Gender), Items = new GenderPickList().GetItems(null), Label = LabelConfiguration.TextOnly("Gender"), DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(Household1Guardian2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" } },
                                            FieldConfiguration.Auto(nameof(Household1Guardian2RelativeTypeID)),
                                            new Horizontal
                                            {
                                                nameof(Household1Guardian2IsGuardian),
                                                nameof(Household1Guardian2ReceiveCommunication),
                                            },
                                        },
                                    },
                                },
                            },
                            new BoxFormConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Secondary Household"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    //
                                    // Household Choice Radio Group
                                    //
                                    new RadioGroupConfiguration{ PropertyName = nameof(Household2Choice), Items = new LeadContactHouseholdChoicePickList().GetItems(null).InsertAt(0, new PickListItem("No additional households", "None")), Label = LabelConfiguration.TextOnly("Choose an existing household or add a new one") },

                                    //
                                    // Household Address Selection if Household Choice == Existing
                                    //
                                    FieldConfiguration.Auto(nameof(Household2AddressID)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "Existing" }),
                                    
                                    //
                                    // Household Address Information if Household Choice == New
                                    //
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("New Address Information"),
                                        DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(Household2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" },
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto(nameof(Household2CountryCode)),
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto(nameof(Household2Address1)),
                                                FieldConfiguration.Auto(nameof(Household2Address2)),
                                            }),
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto(nameof(Household2City)).WithSize(SizeConfiguration.FlexValue(30)),
                                                FieldConfiguration.Auto(nameof(Household2Region)).WithSize(SizeConfiguration.FlexValue(15)),
                                                FieldConfiguration.Auto(nameof(Household2PostalCode)).WithSize(SizeConfiguration.FlexValue(15)),
                                            }),
                                        },
                                    },

                                    //
                                    // Guardians in the secondary household
                                    //
                                    new ContainerConfiguration 
                                    {
                                        ContainerType = ContainerType.Horizontal,
                                        Label = LabelConfiguration.TextOnly("Guardians in this Household"),
                                        DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(Household2Choice), Type = DataAwareChangeTypeEnum.ValueIsNotEqual, Value = "None" },
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            new FieldSetConfiguration
                                            {
                                                // The surrounding container is hidden only when
                                                // Household2Choice equals "None". "None" is the
                                                // option inserted at index 0, ahead of the
                                                // picklist's own items. Any other value, including
                                                // an unset one, shows both secondary guardians.
                                                Label = LabelConfiguration.TextOnly("First Guardian at secondary household"),
                                                Items = new List<LayoutFieldConfiguration>
                                                {
                                                new RadioGroupConfiguration{ PropertyName = nameof(Household2Guardian1Choice), Items = new LeadContactPersonChoicePickList().GetItems(null), Label = LabelConfiguration.TextOnly("Choose an existing or new person") },
                                                FieldConfiguration.TemplateField("<strong style='color: red'>Note:</strong> <strong>Select 'Existing Person' if you want to select a guardian that you have previously listed on another form (e.g., inquiry form, back to school form, etc.). Select 'New Person' ONLY if the guardian you want to add has NEVER been listed before on any other form.</strong>"),
                                                FieldConfiguration.Auto(nameof(Household2Guardian1PersonID)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household2Guardian1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "Existing" }),
                                                new Horizontal{
                                                    nameof(Household2Guardian1Firstname), 
                                                    nameof(Household2Guardian1Lastname)
                                                }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household2Guardian1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" }),
                                                new Horizontal{
                                                    nameof(Household2Guardian1Email),
                                                    nameof(Household2Guardian1Phone)
                                                }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household2Guardian1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" }),
                                                new RadioGroupConfiguration{ PropertyName = nameof(Household2Guardian1Gender), Items = new GenderPickList().GetItems(null), Label = LabelConfiguration.TextOnly("Gender"), DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(Household2Guardian1Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" } },
                                                FieldConfiguration.Auto(nameof(Household2Guardian1RelativeTypeID)),
                                                new Horizontal
                                                {
                                                    nameof(Household2Guardian1IsGuardian),
                                                    nameof(Household2Guardian1ReceiveCommunication),
                                                },
                                                },
                                            },

                                            //
                                            // Household Guardian 2
                                            //
                                            new FieldSetConfiguration
                                            {
                                                Label = LabelConfiguration.TextOnly("Second Guardian at secondary household"),
                                                Items = new List<LayoutFieldConfiguration>
                                                {
                                                    new RadioGroupConfiguration{ PropertyName = nameof(Household2Guardian2Choice), Items = new LeadContactPersonChoicePickList().GetItems(null), Label = LabelConfiguration.TextOnly("Choose an existing or new person") },
                                                    FieldConfiguration.TemplateField("<strong style='color: red'>Note:</strong> <strong>Select 'Existing Person' if you want to select a guardian that you have previously listed on another form (e.g., inquiry form, back to school form, etc.). Select 'New Person' ONLY if the guardian you want to add has NEVER been listed before on any other form.</strong>"),
                                                    FieldConfiguration.Auto(nameof(Household2Guardian2PersonID)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household2Guardian2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "Existing" }),
                                                    new Horizontal{
                                                        nameof(Household2Guardian2Firstname), 
                                                        nameof(Household2Guardian2Lastname)
                                                    }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household2Guardian2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" }),
                                                    new Horizontal{
                                                        nameof(Household2Guardian2Email),
                                                        nameof(Household2Guardian2Phone)
                                                    }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(Household2Guardian2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" }),
                                                    new RadioGroupConfiguration{ PropertyName = nameof(Household2Guardian2Gender), Items = new GenderPickList().GetItems(null), Label = LabelConfiguration.TextOnly("Gender"), DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(Household2Guardian2Choice), Type = DataAwareChangeTypeEnum.ValueIsEqual, Value = "New" } },
                                                    FieldConfiguration.Auto(nameof(Household2Guardian2RelativeTypeID)),
                                                    new Horizontal
                                                    {
                                                        nameof(Household2Guardian2IsGuardian),
                                                        nameof(Household2Guardian2ReceiveCommunication),
                                                    },
                                                },
                                            },
                                        },
                                    },
                                },
                            }
                        },
                    },
                };

                // Returned as a LayoutConfiguration. QuickViewForm passes this object through
                // RunAdjustment and then replaces its LayoutCommand, toolbar and items.
                return p;
            }
        }
    }
}
