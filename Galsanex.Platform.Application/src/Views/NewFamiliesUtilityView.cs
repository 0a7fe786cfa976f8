/*
 * Builds a multi-step screen for tagging the members of households that are new as of an academic
 * year or a term. MAIN fills the form with the academic-year option selected. The MAINFORM layout
 * embeds this same view's CANDIDATES state as a grid, and that grid reloads whenever the period
 * choice or its ID changes. The grid's TagHouseholds action turns the selected rows into a list of
 * address IDs shown on TAGHOUSEHOLDSFORM; when no rows are selected, it uses the whole candidate
 * result instead. FinishTagging then checks the tag choices and passes the IDs to the address
 * tagging call.
 */
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class NewFamiliesUtilityView : ViewConfiguration
    {
        [DataField]
        [NiceName("Academic Year")]
        [SuperTerm.SuperTermPickList]
        public System.Guid? SuperTermID { get; set; }

        [DataField]
        [Term.TermPickList]
        [NiceName("Term")]
        public System.Guid? TermID { get; set; }

        /// <summary>
        /// Holds the radio value "SuperTerm" or "Term". Candidates uses it to pick which of
        /// SuperTermID and TermID is passed on, so the other ID is ignored even if it is filled.
        /// </summary>
        [DataField]
        [NiceName("Find Families New As Of")]
        public string SuperTermOrTerm { get; set; }

        /// <summary>
        /// AllowNew on the picklist lets the user enter a tag name that is not already in the list.
        /// </summary>
        [DataField]
        [NiceName("Tag")]
        [PicklistField(PicklistName = typeof(TagNamePickList), AllowNew = true, Mode = PicklistMode.DROPDOWNLIST)]
        public string TagName { get; set; }

        /// <summary>
        /// The TagHouseholds state sets both tag flags to true; FinishTagging rejects the form when
        /// both are cleared.
        /// </summary>
        [DataField]
        [NiceName("Tag Guardians?")]
        public bool TagGuardians { get; set; }

        [DataField]
        [NiceName("Tag Students?")]
        public bool TagStudents { get; set; }

        [DataField]
        [NiceName("Family Salutation")]
        [Sortable, Searchable]
        public string FamilySalutation { get; set; }

        [DataField]
        [NiceName("Household Greeting")]
        [Sortable, Searchable]
        public string Greeting { get; set; }

        /// <summary>
        /// TagHouseholds fills this with the address IDs of confirmed households, and FinishTagging
        /// receives it unchanged. HouseholdsCount is its length and is used only by the heading
        /// template.
        /// </summary>
        [DataField]
        public System.Collections.Generic.List<System.Guid> AddressIDs { get; set; }

        [DataField]
        public int HouseholdsCount { get; set; }

        /// <summary>
        /// Entry state. Its method returns one row that selects the academic-year option with no
        /// IDs chosen, so the SuperTermID picker is the one shown first.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "MAIN";
                result.LayoutCommand = "MAINFORM";

                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    return new System.Collections.Generic.List<object>()
                    {
                        new
                        {
                            SuperTermID = default(System.Guid?),
                            TermID = default(System.Guid?),
                            SuperTermOrTerm = "SuperTerm"
                        }
                    };
                });

                return result;
            }
        }
        
        public StateConfiguration Candidates
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "CANDIDATES";
                result.LayoutCommand = "CANDIDATESFORM";

                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Without a period choice, no query runs and null is returned, which leaves
                    // the embedded grid empty.
                    var option = p.GetValueOr<string>("SuperTermOrTerm", null);
                    if (string.IsNullOrEmpty(option)) return null;

                    // Query modifiers carried by the request are passed through unchanged to the
                    // lookup.
                    var query = p.GetQueryModifiers();

                    System.Guid? semesterID = default(System.Guid?);
                    System.Guid? termID = default(System.Guid?);

                    // Only the ID that matches the chosen option is read. For example, option
                    // "Term" with a TermID gives semesterID null and termID set, so the lookup
                    // filters by term alone; any other option value leaves both IDs null.
                    if (option == "SuperTerm")
                        semesterID = p.GetValueOr<System.Guid?>("SuperTermID", default(System.Guid?));
                    else if (option == "Term")
                        termID = p.GetValueOr<System.Guid?>("TermID", default(System.Guid?));

                    return Address.App.FindMembersOfNewHouseholdsAsOf(semesterID, termID, query);
                });

                return result;
            }
        }

        /// <summary>
        /// State behind the grid's Tag Families button. It accepts select-all, and its selection
        /// setting requires a selection and allows multiple rows.
        /// </summary>
        public StateConfiguration TagHouseholds
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "TAGHOUSEHOLDS";
                result.LayoutCommand = "TAGHOUSEHOLDSFORM";
                result.Label = LabelConfiguration.TextAndIcon("Tag Families", "tw-icon-mass-tag");

                result.CanAcceptSelectAll = true;
                result.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Each element is expected to carry Confirmed and AddressID values, which are
                    // read through a ParameterDictionary below.
                    var tagHouseholds = p.GetValueOr<object[]>("TagHouseholds", new object[]{});

                    // if tagHouseholds is empty we assume they want to do an "all"
                    if (tagHouseholds == null || tagHouseholds.Count() == 0)
                    {
                        // Reruns the Candidates lambda with the same parameters, so the same
                        // period filter applies. If the result is not a PagedResult of
                        // Address.Full (for example null when no period is chosen), the list stays
                        // empty and the count becomes zero.
                        var paged = this.Candidates.Method.Invoke(p) as PagedResult<Address.Full>;
                        if (paged != null)
                            tagHouseholds = paged.Select(x => new { Confirmed = true, AddressID = x.AddressID }).ToArray();
                    }

                    var members = new System.Collections.Generic.List<System.Guid>();
                    // Only entries whose Confirmed flag is true are kept; an entry without the
                    // flag defaults to false and is skipped. For example, three rows with two
                    // confirmed give two IDs and a HouseholdsCount of 2.
                    foreach (var selected in tagHouseholds)
                    {
                        var selectParams = new ParameterDictionary(selected);
                        var confirmed = selectParams.GetValueOr<bool>("Confirmed", false);
                        var addressID = selectParams.GetValueOr<System.Guid?>("AddressID", default(System.Guid?));

                        if (confirmed)
                            members.Add(addressID.Value);
                    }

                    // The single returned row feeds TAGHOUSEHOLDSFORM, with both tag targets
                    // preselected.
                    return new System.Collections.Generic.List<object>()
                    {
                        new
                        {
                            AddressIDs = members,
                            HouseholdsCount = members.Count,
                            TagGuardians = true,
                            TagStudents = true
                        }
                    };
                });

                return result;
            }
        }

        public ActionConfiguration Close
        {
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }

        /// <summary>
        /// Final action on TAGHOUSEHOLDSFORM; the form closes after it runs.
        /// </summary>
        public ActionConfiguration FinishTagging
        {
            get
            {
                var result = new ActionConfiguration();
                result.Command = "FINISHTAGGING";
                result.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                result.Label = LabelConfiguration.TextAndIcon("Tag Families", "tw-icon-mass-tag");
                result.Close = true;
                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var addressIDs = p.GetValueOr<System.Collections.Generic.List<System.Guid>>("AddressIDs", null);
                    var tagName = p.GetValueOr<string>("TagName", null);
                    var tagGuardians = p.GetValueOr<bool>("TagGuardians", false);
                    var tagStudents = p.GetValueOr<bool>("TagStudents", false);

                    // Starts from a success result and adds one entry per failed check, so a
                    // missing tag and two cleared checkboxes are reported together.
                    var validation = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                    if (string.IsNullOrEmpty(tagName))
                        validation.AddResult("TagName", "Please select a Tag to apply.");

                    if (!tagGuardians && !tagStudents)
                        validation.AddResult("TagGuardians", "Please select at least Tag Guardians or Tag Students!");

                    // Any failure returns the validation results instead of tagging, so only a tag
                    // name plus at least one target reaches the tagging call.
                    if (!validation.WasSuccessful)
                        return validation;

                    return Address.App.TagHouseholdMembers(addressIDs, tagName, tagGuardians, tagStudents);
                });

                return result;
            }
        }

        /// <summary>
        /// Opens the selected row with AddressView's EDIT command; the candidate grid runs this
        /// link on double-click.
        /// </summary>
        public ViewLinkConfiguration EditAddress
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(AddressView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Address", "tw-icon-edit");
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return result;
            }
        }

        /// <summary>
        /// First form shown: the period radio group, the picker that matches it, and the candidate
        /// grid.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                var result = new FormConfiguration();
                result.LayoutCommand = "MAINFORM";
                result.DataFields = new System.Collections.Generic.List<string>
                {
                    "TermID",
                    "SuperTermID",
                    "SuperTermOrTerm"
                };
                result.IgnoreDirty = true;
                result.Label = LabelConfiguration.TextOnly("Tag New Families");
                result.TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close")
                };

                // The data-aware settings show SuperTermID only while the radio is "SuperTerm" and
                // TermID only while it is "Term". They also refresh the embedded CANDIDATES
                // subview whenever any of the three listed properties changes.
                result.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.RadioGroup("SuperTermOrTerm", null, new RadioGroupConfiguration()
                    {
                        Items = new System.Collections.Generic.List<PickListItem>()
                        {
                            new PickListItem("By Academic Year", "SuperTerm"),
                            new PickListItem("By Term", "Term")
                        }
                    }),
                    FieldConfiguration.Auto("SuperTermID").WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "SuperTermOrTerm",
                        Value = "SuperTerm",
                        Type = DataAwareChangeTypeEnum.Show
                    }),
                    FieldConfiguration.Auto("TermID").WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "SuperTermOrTerm",
                        Value = "Term",
                        Type = DataAwareChangeTypeEnum.Show
                    }),
                    SubviewConfiguration.Simple("Family Members", typeof(NewFamiliesUtilityView), "CANDIDATES")
                        .WithPropertyName("Members")
                        .WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "SuperTermID,TermID,SuperTermOrTerm",
                            Type = DataAwareChangeTypeEnum.Refresh
                        })
                };

                // A help button is added only when a feature ID is registered for this view and
                // layout.
                var featureID = Feature.App.GetFeatureIDForViewLayout(typeof(NewFamiliesUtilityView), "MAINFORM");
                if (featureID != null)
                    result.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", featureID)));

                return result;
            }
        }

        /// <summary>
        /// Grid layout for the CANDIDATES state, first sorted by family salutation, with paging on
        /// the bottom toolbar.
        /// </summary>
        public LayoutConfiguration CandidatesForm
        {
            get
            {
                var result = new FormConfiguration();
                result.LayoutCommand = "CANDIDATESFORM";
                result.DataFields = new System.Collections.Generic.List<string>
                {
                    "AddressID",
                    "FamilySalutation",
                    "Greeting"
                };
                result.IgnoreDirty = true;
                result.InitialSort = new SortBy()
                {
                    PropertyName = "FamilySalutation"
                };

                result.TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("TagHouseholds"),
                };
                result.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    new GridConfiguration()
                    {
                        // Double-clicking a row runs the EditAddress link.
                        DoubleClickPropertyName = "EditAddress",
                        ColumnSetup = new System.Collections.Generic.List<GridColumnConfiguration>()
                        {
                            GridColumnConfiguration.Simple("FamilySalutation", 60),
                            GridColumnConfiguration.Simple("Greeting", 60)
                        }
                    }
                };

                result.BottomToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>
                {
                    PagingConfiguration.DefaultOn
                };


                return result;
            }
        }

        /// <summary>
        /// Confirmation form for the chosen households; its heading template inserts
        /// HouseholdsCount.
        /// </summary>
        public LayoutConfiguration TagHouseholdsForm
        {
            get
            {
                var result = new FormConfiguration();
                result.LayoutCommand = "TAGHOUSEHOLDSFORM";
                result.DataFields = new System.Collections.Generic.List<string>
                {
                    "AddressIDs",
                    "HouseholdsCount",
                    "TagName",
                    "TagGuardians",
                    "TagStudents"
                };
                result.Label = LabelConfiguration.TextOnly("Finish Tagging New Families");
                result.IgnoreDirty = true;
                result.TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close")
                };
                // The two tag checkboxes sit side by side, each with width 6.
                result.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("<h2>Tag {{HouseholdsCount}} New Households</h2>"),
                    FieldConfiguration.Auto("TagName"),
                    new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
                    {
                        { "TagGuardians", 6 },
                        { "TagStudents", 6 }
                    }),
                    FieldConfiguration.Button("FinishTagging")
                };

                return result;
            }
        }
    }
}
