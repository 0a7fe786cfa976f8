/*
 * Runs a staged MailChimp sync for people picked by a bulk action, built as a view of states,
 * actions and forms. PREPARE reads the confirmed rows from the bulk-action property and splits the
 * people by whether they have a default email address. It fills the prepare form, where the user
 * picks a list and either an existing segment or a new segment name. SYNC or ADDALL then ask App
 * for a preview and show it on a review form. PERFORMSYNC or PERFORMADDALL pass the same
 * parameters to App to carry the work out, with data moving between steps through the DataField
 * properties each form lists.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.MailChimp.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Abstract base: each subclass names, through BulkActionPropertyName, the parameter that holds
    /// the bulk-selected rows; all states, actions and layouts are defined here.
    /// </summary>
    public abstract class SyncMailChimpViewBase : ViewConfiguration
    {
        /// <summary>
        /// The chosen list's id; the SegmentId picklist is driven by this value, and the segment
        /// fields on the prepare form are tied to it.
        /// </summary>
        [DataField]
        [NiceName("MailChimp List")]
        [MailChimpListsPickList]
        public string ListId { get; set; }

        /// <summary>
        /// The existing segment, with options loaded for the list in ListId; the state methods read
        /// this parameter back as a nullable int.
        /// </summary>
        [DataField]
        [NiceName("Choose Existing Segment")]
        [PicklistField(PicklistName = typeof(MailChimpSegmentsInListPickList), Mode = PicklistMode.OptionGroups, DynamicPropertyName = "ListId")]
        public string SegmentId { get; set; }

        /// <summary>
        /// A new segment name, used instead of SegmentId; SYNC and ADDALL throw if both this and
        /// SegmentId are given, while an empty string counts as not given.
        /// </summary>
        [DataField]
        [NiceName("Create a New Segment")]
        public string SegmentName { get; set; }

        /// <summary>
        /// Key under which Prepare looks up the selected rows; if the key is absent, Prepare works
        /// on an empty array and returns empty lists.
        /// </summary>
        public abstract string BulkActionPropertyName { get; }

        /// <summary>
        /// People with an email address: Prepare fills it, SYNC echoes it back unchanged, and
        /// ADDALL replaces it with what PrepareAddAll returns.
        /// </summary>
        [DataField]
        public List<ChimpTarget> Targets { get; set; }

        /// <summary>
        /// Count of Targets as built by Prepare, shown in the prepare form's fieldset heading.
        /// </summary>
        [DataField]
        public int TargetCount { get; set; }

        /// <summary>
        /// Holds different sets per step: people without an email address after PREPARE, those
        /// already in the segment after SYNC, and PrepareAddAll's added list after ADDALL.
        /// </summary>
        [DataField]
        public List<ChimpTarget> Misses { get; set; }

        /// <summary>
        /// People PrepareSync marks for removal; only the sync review form shows them.
        /// </summary>
        [DataField] public List<ChimpTarget> Removes { get; set; }
        /// <summary>
        /// Return value of PrepareSync, listed on the sync review form as the addresses to be
        /// added.
        /// </summary>
        [DataField] public List<ChimpTarget> Added { get; set; }
        /// <summary>
        /// People not yet on the list, shown under the opt-in message that depends on SingleOptIn.
        /// </summary>
        [DataField] public List<ChimpTarget> NotInList { get; set; }
        /// <summary>The chosen list's name, which the review headings show.</summary>
        [DataField] public string ListName { get; set; }

        /// <summary>
        /// Count of people Prepare found without a default email address.
        /// </summary>
        [DataField]
        public int MissCount { get; set; }

        /// <summary>
        /// Renders each target as name plus bracketed address, each followed by a comma, so the
        /// last entry also ends in one.
        /// </summary>
        [TemplateField]
        public string TargetsTemplate
        {
            get
            {
                return "{{#each Targets}}{{FirstName}} {{LastName}} [{{EmailAddress}}],{{/each}}";
            }
        }

        /// <summary>
        /// Misses from Prepare have no email address, so only names are rendered.
        /// </summary>
        [TemplateField]
        public string MissTemplate
        {
            get
            {
                return "{{#each Misses}}{{FirstName}} {{LastName}},{{/each}}";
            }
        }

        /// <summary>
        /// First state; it sets no label or selection rule. Its lambda collects person ids from
        /// rows whose Confirmed value is true and that carry a PersonID. A missing Confirmed counts
        /// as false, and a null PersonID is skipped. It then loads those people and splits them on
        /// DefaultEmailAddressTitle.
        /// </summary>
        public StateConfiguration Prepare
        {
            get
            {
                var cfg = new StateConfiguration();

                cfg.Command = "PREPARE";
                cfg.LayoutCommand = "PREPAREFORM";
                cfg.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    //Get our items
                    var items = p.GetValueOr(BulkActionPropertyName, new object[0]);

                    //This will be our list of target person ids
                    var personIds = new List<System.Guid>();

                    //Iterate through them
                    foreach (var item in items)
                    {
                        //Get as a parameter dictionary
                        var ip = new ParameterDictionary(item);

                        //If confirmed
                        if (ip.GetValueOr<bool?>("Confirmed", false) == true)
                        {
                            //Get the id
                            var personId = ip.GetValueOr<System.Guid?>("PersonID", null);

                            //If included
                            if (personId.HasValue)
                            {
                                //Add to our list
                                personIds.Add(personId.Value);
                            }
                        }
                    }

                    //This will be our "good" targets
                    var list = new List<ChimpTarget>();

                    //This will be our "miss" targets
                    var miss = new List<ChimpTarget>();

                    //Now get the person definitions
                    var people = Person.App.SearchContains(personIds, null);

                    //Iterate them
                    foreach (Person.Full person in people)
                    {
                        //If the email address title is not empty
                        if (!string.IsNullOrEmpty(person.DefaultEmailAddressTitle))
                        {
                            //It is a good target
                            list.Add(new ChimpTarget
                            {
                                PersonID = person.PersonID,
                                FirstName = person.Firstname,
                                LastName = person.Lastname,
                                EmailAddress = person.DefaultEmailAddressTitle
                            });
                        }
                        else
                        {
                            //Add it to our list of misses
                            miss.Add(new ChimpTarget
                            {
                                PersonID = person.PersonID,
                                FirstName = person.Firstname,
                                LastName = person.Lastname
                            });
                        }
                    }

                    // One anonymous object whose property names match the prepare form's
                    // DataFields; for example 5 confirmed people found, 2 without an address,
                    // gives TargetCount 3 and MissCount 2.
                    return new List<object> {new {
                        // Sets the list choice to an empty string, so the prepare form opens with
                        // no list picked.
                        ListId = "",
                        Targets = list,
                        TargetCount = list.Count,
                        Misses = miss,
                        MissCount = miss.Count
                    }};
                });

                // The lambda is stored and only runs when the PREPARE command fires.
                return cfg;
            }
        }
        /// <summary>
        /// Preview state reached from the prepare form's Sync button; it computes what a sync would
        /// change without performing it and opens SYNCFORM.
        /// </summary>
        public StateConfiguration Sync
        {
            get
            {
                var cfg = new StateConfiguration();

                cfg.Command = "SYNC";
                cfg.LayoutCommand = "SYNCFORM";
                cfg.Label = LabelConfiguration.TextAndIcon("Sync Users", "tw-icon-refresh");
                // A selection is required, and the first one is selected automatically.
                cfg.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                cfg.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    //Get the parameters
                    var targets = p.GetValueOr<List<ChimpTarget>>("Targets", null);
                    // Missing parameters come back as null rather than throwing.
                    var listId = p.GetValueOr<string>("ListId", null);
                    // Read as a nullable int, so "no segment chosen" is HasValue false.
                    var segId = p.GetValueOr<int?>("SegmentId", null);
                    var segName = p.GetValueOr<string>("SegmentName", null);

                    // Rejects only the case where both a segment id and a non-empty new name are
                    // given; giving neither still reaches PrepareSync.
                    if (segId.HasValue && !string.IsNullOrEmpty(segName))
                        throw new System.Exception("Please choose either an existing Segment or a new one, not both!");

                    // The list is fetched only for its Name, which the review headings show
                    // through ListName.
                    var list = ListManagement.GetList(listId);

                    // Fresh empty lists are handed by ref to PrepareSync, which fills them in
                    // place.
                    var miss = new List<ChimpTarget>();
                    var removes = new List<ChimpTarget>();
                    var notInList = new List<ChimpTarget>();
                    // PrepareSync fills those already in the segment (miss), removes and notInList
                    // through ref. Its return value is the additions.
                    var added = App.PrepareSync(targets, listId, segId, segName, ref miss, ref removes, ref notInList);

                    //Return them back to the form
                    return new List<object> { new
                    {
                        // Targets and the segment choice are echoed back so PERFORMSYNC, reading
                        // the same parameter names, acts on what the review showed.
                        Targets = targets,
                        ListId = listId,
                        SegmentId = segId,
                        SegmentName = segName,
                        Added = added,
                        Removes = removes,
                        Misses = miss,
                        NotInList = notInList,
                        ListName = list.Name
                    } };
                });

                // Like Prepare, nothing runs until the command fires.
                return cfg;
            }

        }
        /// <summary>
        /// Preview state for the AddAll button: it sends the targets through PrepareAddAll instead
        /// of PrepareSync and opens ADDALLFORM.
        /// </summary>
        public StateConfiguration AddAll
        {
            get
            {
                var cfg = new StateConfiguration();

                cfg.Command = "ADDALL";
                cfg.LayoutCommand = "ADDALLFORM";
                cfg.Label = LabelConfiguration.TextAndIcon("Add All Users", "tw-icon-addnew");
                cfg.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                cfg.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    //Get the parameters
                    var targets = p.GetValueOr<List<ChimpTarget>>("Targets", null);
                    var listId = p.GetValueOr<string>("ListId", null);
                    var segId = p.GetValueOr<int?>("SegmentId", null);
                    var segName = p.GetValueOr<string>("SegmentName", null);

                    // Same both-segments rule as SYNC.
                    if (segId.HasValue && !string.IsNullOrEmpty(segName))
                        throw new System.Exception("Please choose either an existing Segment or a new one, not both!");

                    // What PrepareAddAll writes into this list is returned as Misses, which
                    // ADDALLFORM shows under the "already belong" heading.
                    var added = new List<ChimpTarget>();
                    var notInList = new List<ChimpTarget>();
                    // Looked up for its Name only.
                    var list = ListManagement.GetList(listId);
                    // The returned list replaces Targets in the result; ADDALLFORM lists it as the
                    // additions and PERFORMADDALL reads Targets back from the form data.
                    var targs = App.PrepareAddAll(targets, listId, segId, segName, ref added, ref notInList);

                    return new List<object> { new
                    {
                        Targets = targs,
                        ListId = listId,
                        SegmentId = segId,
                        SegmentName = segName,
                        Misses = added,
                        NotInList = notInList,
                        ListName = list.Name
                    } };
                });

                return cfg;
            }

        }
        /// <summary>
        /// Final action on the sync review form: it closes the window and resets the dirty flag,
        /// then returns App.PerformSync's result as is.
        /// </summary>
        public ActionConfiguration PerformSync
        {
            get
            {
                var cfg = new ActionConfiguration();

                cfg.Command = "PERFORMSYNC";
                cfg.Label = LabelConfiguration.TextAndIcon("Confirm & Sync", "tw-icon-cloudupload");
                cfg.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                cfg.Close = true;
                // Set so closing after a completed sync is not treated as unsaved work.
                cfg.ResetDirty = true;

                cfg.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    //Get the parameters
                    var targets = p.GetValueOr<List<ChimpTarget>>("Targets", null);
                    var listId = p.GetValueOr<string>("ListId", null);
                    var segId = p.GetValueOr<int?>("SegmentId", null);
                    var segName = p.GetValueOr<string>("SegmentName", null);

                    // The both-segments check ran in SYNC before this form was shown and is not
                    // repeated here.
                    return App.PerformSync(targets, listId, segId, segName);
                });



                return cfg;
            }
        }
        /// <summary>
        /// Final action on the add-all review form; it shares the label and closing behaviour of
        /// PerformSync but calls App.PerformAddAll.
        /// </summary>
        public ActionConfiguration PerformAddAll
        {
            get
            {
                var cfg = new ActionConfiguration();

                cfg.Command = "PERFORMADDALL";
                cfg.Label = LabelConfiguration.TextAndIcon("Confirm & Sync", "tw-icon-cloudupload");
                cfg.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                cfg.Close = true;
                cfg.ResetDirty = true;

                cfg.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    //Get the parameters
                    var targets = p.GetValueOr<List<ChimpTarget>>("Targets", null);
                    var listId = p.GetValueOr<string>("ListId", null);
                    var segId = p.GetValueOr<int?>("SegmentId", null);
                    var segName = p.GetValueOr<string>("SegmentName", null);

                    // Gets the same four parameters as PerformSync, with Targets being the list
                    // ADDALL put in place.
                    return App.PerformAddAll(targets, listId, segId, segName);
                });



                return cfg;
            }
        }
        /// <summary>
        /// Cancel action; every form's top toolbar refers to it by the property name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Layout for PREPAREFORM, set to ignore the dirty state. It shows the targets fieldset
        /// expanded and the misses fieldset collapsed, then the list picker and the segment choice.
        /// The Sync and AddAll buttons name the state properties above.
        /// </summary>
        public LayoutConfiguration PrepareForm
        {
            get
            {
                var cfg = new FormConfiguration();
                cfg.LayoutCommand = "PREPAREFORM";
                cfg.Label = LabelConfiguration.TextOnly("Prepare to Sync with MailChimp");
                cfg.IgnoreDirty = true;
                // Includes SegmentId and SegmentName beside Prepare's outputs so the user's
                // segment choice travels on to SYNC and ADDALL.
                cfg.DataFields = new List<string> { "ListId", "SegmentId", "SegmentName", "Targets", "Misses", "MissCount", "TargetCount" };
                cfg.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };
                // Order matters only for display: logo, counts and lists, list picker, segment
                // choice, then the two alternative buttons.
                cfg.Items = new List<LayoutFieldConfiguration> {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField("<img src='https://assets.example/Images/mailchimplogo.png' style='width: 75px; height: 75px;' />"),
                    }),
                    new FieldSetConfiguration {
                        Collapsed = false,
                        Label = LabelConfiguration.TextOnly("Number of users that will be synched: {{TargetCount}}"),
                        Items = new List<LayoutFieldConfiguration>(){
                            FieldConfiguration.TemplateField("TargetsTemplate")
                        }
                    },
                    FieldConfiguration.TemplateField("<br/>"),
                    new FieldSetConfiguration {
                         Collapsed = true,
                        Label = LabelConfiguration.TextOnly("Number of users unable to sync due to lack of an email address: {{MissCount}} (Expand to view list)"),
                        Items = new List<LayoutFieldConfiguration>(){
                            FieldConfiguration.TemplateField("MissTemplate")
                        }
                    },
                    FieldConfiguration.Auto("ListId"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                        FieldConfiguration.Auto("SegmentId").Flex(5).WithDataAwareness(new DataAwareChangeConfiguration {PropertyName = "ListId", Value= "null", Type = DataAwareChangeTypeEnum.IsNot}),
                        FieldConfiguration.TemplateField("<h3>Or</h3>").Flex(1),
                        FieldConfiguration.Auto("SegmentName").Flex(6).WithDataAwareness(new DataAwareChangeConfiguration {PropertyName = "ListId", Value= "null", Type = DataAwareChangeTypeEnum.IsNot})
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                        FieldConfiguration.Button("Sync"),
                    }).WithCssClass("tw-mailchimp-confirm-button-wrapper"),
                    FieldConfiguration.TemplateField("<h3>or</h3><br/>"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                        FieldConfiguration.Button("AddAll"),
                    }).WithCssClass("tw-mailchimp-confirm-button-wrapper")
                };

                return cfg;
            }
        }
        /// <summary>
        /// Review layout for SYNCFORM. It lists additions, people not in the list, people already
        /// in the segment and removals. Each block uses an empty section to print "None." when its
        /// list is empty.
        /// </summary>
        public LayoutConfiguration SyncForm
        {
            get
            {
                // Read each time the layout is built; false picks the warning that an opt-in email
                // will be sent, and true picks the message that people are added directly.
                var singleOptin = Galsanex.Common.MailChimp.Lib.General.SingleOptIn();
                var msg = singleOptin == false
                    ? "<h3>Of those added, the following DO NOT BELONG to the List {{ListName}} and WILL BE SENT an Opt-In Email.  They cannot be added to segments until they Opt-In.</h3>"
                    : "<h3>Of those added, the following DO NOT BELONG to the List {{ListName}}.  You have <span style='color: red;'>OPTED OUT</span> of the opt-in email being sent. They will be automatically added to the list and segment.</h3>";
                    

                var cfg = new FormConfiguration();
                cfg.LayoutCommand = "SYNCFORM";
                // Must cover every property the SYNC state returns, including Removes and Added,
                // for the templates below to render them.
                cfg.DataFields = new List<string> { "Targets", "ListId", "SegmentId", "SegmentName", "Misses", "Removes", "Added", "NotInList", "ListName" };
                cfg.Label = LabelConfiguration.TextOnly("Finalize Sync Email Addresses to MailChimp List");
                cfg.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };
                // The segment heading prints SegmentName only, so with an existing segment chosen
                // that part of the heading is empty.
                cfg.Items = new List<LayoutFieldConfiguration> {
                    FieldConfiguration.TemplateField("<h3>The following email addresses will be added to the the List {{ListName}} and segment {{SegmentName}}</h3>"),
                    FieldConfiguration.TemplateField("{{#each Added}}{{EmailAddress}},{{/each}}{{#empty Added}}None.{{/empty}}<br/>"),
                    FieldConfiguration.TemplateField(msg),
                    FieldConfiguration.TemplateField("{{#each NotInList}}{{EmailAddress}}, {{/each}}{{#empty NotInList}}None.{{/empty}}<br/>"),
                    FieldConfiguration.TemplateField("<h3>The following email addresses already belong to the List and Segment</h3>"),
                    FieldConfiguration.TemplateField("{{#each Misses}}{{EmailAddress}}, {{/each}}{{#empty Misses}}None.{{/empty}}<br/>"),
                    FieldConfiguration.TemplateField("<h3>The following email addresses will be removed from List and Segment</h3>"),
                    FieldConfiguration.TemplateField("{{#each Removes}}{{EmailAddress}}, {{/each}}{{#empty Removes}}None.{{/empty}}"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                        FieldConfiguration.Button("PerformSync"),
                    }).WithCssClass("tw-mailchimp-confirm-button-wrapper")
                };

                // The PerformSync button is the only way forward from this form besides Close.
                return cfg;
            }
        }
        /// <summary>
        /// Review layout for ADDALLFORM; same shape as SyncForm without the removals block, and it
        /// lists Targets as the additions.
        /// </summary>
        public LayoutConfiguration AddAllForm
        {
            get
            {
                // Same SingleOptIn switch as SyncForm, chosen when the layout is built.
                var singleOptin = Galsanex.Common.MailChimp.Lib.General.SingleOptIn();
                var msg = singleOptin == false
                    ? "<h3>Of those added, the following DO NOT BELONG to the List {{ListName}} and WILL BE SENT an Opt-In Email.  They cannot be added to segments until they Opt-In.</h3>"
                    : "<h3>Of those added, the following DO NOT BELONG to the List {{ListName}}.  You have <span style='color: red;'>OPTED OUT</span> of the opt-in email being sent. They will be automatically added to the list and segment.</h3>";

                var cfg = new FormConfiguration();
                cfg.LayoutCommand = "ADDALLFORM";
                // Covers what ADDALL returns: Targets, the segment choice, Misses, NotInList and
                // ListName.
                cfg.DataFields = new List<string> { "Targets", "ListId", "SegmentId", "SegmentName", "ListName", "Misses", "NotInList", "ListName" };
                cfg.Label = LabelConfiguration.TextOnly("Finalize Add All Email Addresses to MailChimp List");
                cfg.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };
                cfg.Items = new List<LayoutFieldConfiguration> {
                    FieldConfiguration.TemplateField("<h3>The following email addresses will be added to the the List {{ListName}} and segment {{SegmentName}}</h3>"),
                    FieldConfiguration.TemplateField("{{#each Targets}}{{EmailAddress}}, {{/each}}{{#empty Targets}}None.{{/empty}}<br/>"),
                    FieldConfiguration.TemplateField(msg),
                    FieldConfiguration.TemplateField("{{#each NotInList}}{{EmailAddress}}, {{/each}}{{#empty NotInList}}None.{{/empty}}<br/>"),
                    FieldConfiguration.TemplateField("<h3>The following email addresses already belong to the List and Segment</h3>"),
                    FieldConfiguration.TemplateField("{{#each Misses}}{{EmailAddress}}, {{/each}}{{#empty Misses}}None.{{/empty}}"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                        FieldConfiguration.Button("PerformAddAll"),
                    }).WithCssClass("tw-mailchimp-confirm-button-wrapper")
                };

                // PerformAddAll is the only button; Close cancels.
                return cfg;
            }
        }
    }
}
