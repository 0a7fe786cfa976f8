/*
 * Configures the new-person form for PersonView and a nested MergeView that takes a user through
 * finding and merging duplicate Person records. The Possibles state loads candidate pairs from
 * Person.App.GetPossibleDuplicatesList into the PossiblesForm grid, where each row holds one
 * person to keep (PersonID) and one to delete (OtherPersonID). StepOneForDups renames those two
 * columns to KeepPersonID and DeletePersonID and opens StepOneForm, which shows both people side
 * by side. That form's Merge button calls Person.App.Merge and, on success, switches to StepTwo,
 * which looks up both names for display. BulkMerge and MarkNotDup act directly on the selected
 * grid rows and skip the preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class PersonView : CrudViewBaseSimple<Person, Person.Full, Person.App, tw_Person, Guid>
    {
        /// <summary>
        /// Fields shown on the form for creating a person, in this order. Each entry names its
        /// property through a lambda, so the list stops compiling if one of those properties is
        /// removed or renamed.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields 
        {
            get 
            {
                return new List<LayoutFieldConfiguration>() { 
					FieldConfiguration.Auto(() => Firstname), FieldConfiguration.Auto(() => MiddleName), FieldConfiguration.Auto(() => Lastname), FieldConfiguration.Auto(() => NamePrefix), FieldConfiguration.Auto(() => NameSuffix), FieldConfiguration.Auto(() => Nickname), FieldConfiguration.Auto(() => Title), FieldConfiguration.Auto(() => BodyHTML), FieldConfiguration.Auto(() => Website), FieldConfiguration.Auto(() => Company), FieldConfiguration.Auto(() => Gender), FieldConfiguration.Auto(() => DateOfBirth), FieldConfiguration.Auto(() => Ethnicity), FieldConfiguration.Auto(() => HeardAboutID), FieldConfiguration.Auto(() => HeardAboutOther), FieldConfiguration.Auto(() => HeardAboutDate), FieldConfiguration.Auto(() => MetaDataGroupID), FieldConfiguration.Auto(() => Deceased), FieldConfiguration.Auto(() => MaritalStatus), FieldConfiguration.Auto(() => DoNotSolicit), FieldConfiguration.Auto(() => Active), FieldConfiguration.Auto(() => MaidenName), FieldConfiguration.Auto(() => HideFromPublicDirectories), };
            }
        }

        /// <summary>
        /// Extra values carried with the new-person form besides its visible fields. They are named
        /// by plain strings, so the compiler does not check them against any property.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "PersonID", "ParentView", "SystemClassID" };
            }
        }

        /// <summary>
        /// Parameterless constructor. MergeView's Delete action creates a PersonView with it only
        /// to read DeleteMethodConfiguration.
        /// </summary>
        public PersonView()
        {
        }

        public partial class MergeView : ViewConfiguration
        {
            /// <summary>The name of the property the expression reads: GetProperty(() => Title) gives "Title".</summary>
            string GetProperty<T>(System.Linq.Expressions.Expression<Func<T>> property) => ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name;
            /// <summary>
            /// Overload that names a property of another view type. StepOneForm uses it to get
            /// PersonView's PersonID as the target key of each quick-view subview map.
            /// </summary>
            string GetProperty<TView, TValue>(System.Linq.Expressions.Expression<Func<TView, TValue>> property) => Galsanex.Common.Lib.Extension.PropertyName(property);

            // Fields
            [DataField]
            [NiceName("Delete Person")]
            public Guid DeletePersonID { get; set; }

            /// <summary>
            /// Display name built in StepTwo from first name, a space and last name. It stays empty
            /// when the ID is absent or no person is found.
            /// </summary>
            [DataField]
            public string DeletePersonTitle { get; set; }

            /// <summary>
            /// Bound to the Compare Length picklist in PossiblesForm's top toolbar. It is nullable,
            /// so it may hold no choice.
            /// </summary>
            [DataField]
            [NiceName("Compare Number of Characters")]
            public int? CompareLength { get; set; }

            /// <summary>
            /// Target of StepOneForDups' mapping from a grid row's PersonID. Merge reads it as the
            /// person who survives.
            /// </summary>
            [DataField]
            [NiceName("Keep Person")]
            public Guid KeepPersonID { get; set; }

            /// <summary>
            /// Counterpart of DeletePersonTitle for the kept person, built the same way in StepTwo.
            /// </summary>
            [DataField]
            public string KeepPersonTitle { get; set; }

            [DataField]
            public List<FindGuid> Found { get; set; }

            /// <summary>
            /// Key of the person to keep in the duplicates grid. StepOneForDups maps it to
            /// KeepPersonID, BulkMerge keeps this person, and MarkNotDup passes it as the parent
            /// ID.
            /// </summary>
            [DataField]
            public Guid PersonID { get; set; }

            [DataField]
            [NiceName("Person to Keep")]
            [Sortable]
            [Searchable]
            public string PersonTitle { get; set; }

            /// <summary>
            /// Other half of a duplicate pair. StepOneForDups maps it to DeletePersonID, and
            /// BulkMerge merges it away and then deletes it.
            /// </summary>
            [DataField]
            public Guid OtherPersonID { get; set; }

            [DataField]
            [NiceName("Person to Delete")]
            [Sortable]
            [Searchable]
            public string OtherPersonTitle { get; set; }

            /// <summary>
            /// Always Person's system class ID, recomputed from a new Person on every read. The
            /// empty setter discards anything assigned, so a write never changes the value.
            /// </summary>
            [DataField]
            public int SystemClassID
            {
                get
                {
                    return new Person().GetSystemClassId();
                }
                set { }
            }
            #region States

            /// <summary>
            /// Entry state of the merge flow. It names GetPossibleDuplicatesList on Person.App as a
            /// string, so renaming that method is not caught by the compiler. Its rows are shown by
            /// PossiblesForm, which has the matching POSSIBLESFORM layout command.
            /// </summary>
            public StateConfiguration Possibles
            {
                get
                {
                    var state = new StateConfiguration()
                    {
                        Command = "POSSIBLES",
                        LayoutCommand = "POSSIBLESFORM",
                        OperatingOnTypes = new List<Type>() { typeof(Person) },
                        Label = LabelConfiguration.TextOnly("Person Duplicates Search"),
                        Method = MethodConfiguration.MethodInvoke(typeof(Person.App), "GetPossibleDuplicatesList"),
                    };

                    return state;
                }
            }

            public StateConfiguration StepOneForDups
            {
                get
                {
                    // Starts from StepOne's state. StepOne's getter builds a new
                    // StateConfiguration on every read, so the changes below leave StepOne itself
                    // unchanged. LayoutCommand is not overridden, so this state still opens
                    // STEPONEFORM.
                    var state = StepOne;
                    state.Command = "STEPONEFORDUPS";
                    // Requires a selected grid row, whose PersonID and OtherPersonID feed the
                    // parameter map below.
                    state.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    // The selected row's PersonID (Person to Keep) is passed on as KeepPersonID and its
                    // OtherPersonID (Person to Delete) as DeletePersonID, as Bulk Merge keeps the row's PersonID.
                    state.ParameterMapping = new ParameterMap() { { this.GetProperty(() => PersonID), this.GetProperty(() => KeepPersonID) }, { this.GetProperty(() => OtherPersonID), this.GetProperty(() => DeletePersonID) } };
                    state.Label = LabelConfiguration.TextAndIcon("Merge Preview", "tw-icon-search");
                    return state;
                }
            }

            /// <summary>
            /// Plain preview state on STEPONEFORM. StepOneForDups copies and adjusts it.
            /// </summary>
            public StateConfiguration StepOne
            {
                get
                {
                    var state = new StateConfiguration()
                    {
                        Command = "STEPONE",
                        LayoutCommand = "STEPONEFORM",
                        Method = MethodConfiguration.LambdaMethod(vars =>
                        {
                            // Loads no data of its own. The form's DeletePersonID and KeepPersonID
                            // arrive as parameters, such as those mapped by StepOneForDups.
                            return null;
                        })
                    };

                    return state;
                }
            }

            public StateConfiguration StepTwo
            {
                get
                {
                    var state = new StateConfiguration()
                    {
                        Command = "STEPTWO",
                        LayoutCommand = "STEPTWOFORM",
                        Label = LabelConfiguration.TextOnly("Finished Merging..."),
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Entered after a successful Merge. Each ID is read as a nullable
                            // Guid, so a missing parameter yields null rather than an error. The
                            // title then stays empty, as it also does when Person.App.Get returns
                            // null.
                            var dupId = p.GetValueOr<Guid?>(GetProperty(() => this.DeletePersonID));
                            var DeletePersonTitle = "";
                            if (dupId.HasValue)
                            {
                                Person person = Person.App.Get(dupId.Value);

                                if (person != null)
                                {
                                    // Example: Firstname "Ann" and Lastname "Lee" give "Ann Lee".
                                    // String concatenation treats null as empty, so a null
                                    // Firstname with "Lee" gives " Lee".
                                    DeletePersonTitle = person.Firstname + " " + person.Lastname;
                                }
                            }
                            var keepId = p.GetValueOr<Guid?>(GetProperty(() => this.KeepPersonID));
                            var KeepPersonTitle = "";
                            if (keepId.HasValue)
                            {
                                Person person = Person.App.Get(keepId.Value);

                                if (person != null)
                                {
                                    KeepPersonTitle = person.Firstname + " " + person.Lastname;
                                }
                            }
                            // Returns exactly one row whose property names match MergeView's
                            // fields. The IDs are passed on still nullable rather than replaced
                            // with Guid.Empty.
                            return new List<dynamic>
                            {
                                new
                                {
                                    DeletePersonID = dupId,
                                    KeepPersonID = keepId,
                                    DeletePersonTitle = DeletePersonTitle,
                                    KeepPersonTitle = KeepPersonTitle
                                }
                            };
                        })
                    };

                    return state;
                }
            }
            #endregion

            #region Actions
            public ActionConfiguration Merge
            {
                get
                {
                    // Performs the actual merge from StepOneForm's Merge button. It is flagged as
                    // changing Person data, and on success the view switches to the STEPTWO
                    // command.
                    var act = new ActionConfiguration()
                    {
                        Command = "MERGE",
                        Mask = "Merging....",
                        Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        CausesDataChange = true,
                        OperatingOnTypes = new List<Type>() { typeof(Person) },
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            var dupId = p.GetValueOr<Guid?>(GetProperty(() => this.DeletePersonID));
                            var keepId = p.GetValueOr<Guid?>(GetProperty(() => this.KeepPersonID));
                            // The delete ID is checked first, so when both IDs are missing the
                            // message asks for the person to delete. Either exception stops the
                            // action before anything is merged.
                            if (!dupId.HasValue) throw new Exception("Please provide the person to delete's PersonID!");
                            if (!keepId.HasValue) throw new Exception("Please indicate the person to Keep!");

                            // Argument order is (person to delete, person to keep), the same order
                            // BulkMerge uses with OtherPersonID and PersonID. Swapping them would
                            // merge in the wrong direction.
                            var merge = Person.App.Merge(dupId.Value, keepId.Value);

                            return merge;
                        }),
                        OnSuccessChangeToCommand = "STEPTWO"
                    };

                    return act;
                }
            }

            public ActionConfiguration BulkMerge
            {
                get
                {
                    // Merges selected duplicate-pair rows without a preview. Selection allows
                    // several rows, and Refresh reloads the grid afterwards.
                    var act = new ActionConfiguration()
                    {
                        Command = "BULKMERGE",
                        Mask = "Merging....",
                        Label = LabelConfiguration.TextAndIcon("Bulk Merge", "tw-icon-merge"),
                        Refresh = true,
                        Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            var otherPersonID = p.GetValueOr<Guid?>(GetProperty(() => this.OtherPersonID));
                            var personID = p.GetValueOr<Guid?>(GetProperty(() => this.PersonID));
                            // Nothing happens, and no error is raised, when either ID is missing
                            // or either person cannot be loaded. Both people must exist before the
                            // merge is attempted.
                            if (otherPersonID.HasValue && personID.HasValue)
                            {
                                var pBase = Person.App.Get(personID.Value);
                                var otherPersonObj = Person.App.Get(otherPersonID.Value);
                                if (pBase != null && otherPersonObj != null)
                                {
                                    ValidationResultCollection results = Person.App.Merge(otherPersonID.Value, personID.Value);
                                    
                                    // The other person is deleted only after a successful merge.
                                    // The call goes through the generic CRUD Delete on
                                    // GalsanexCrudApplicationLogic, with true as its second
                                    // argument, rather than through Person.App.
                                    if (results.WasSuccessful)
                                    {
                                        if (pBase != null)
                                            results += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Person, Galsanex.Platform.Application.Data.tw_Person, Person.Full, System.Guid, Galsanex.Platform.Application.Person.App>.Delete(otherPersonID.Value, true);
                                    }
                                }
                            }
                            // Returns null whatever happened above. The refresh then reloads the
                            // remaining pairs.
                            return null;
                        })
                    };

                    return act;
                }
            }

            /// <summary>
            /// Generic close action from ActionLibrary. Both forms refer to it as "Close" in their
            /// top toolbars.
            /// </summary>
            public ActionConfiguration Close
            {
                get
                {
                    return ActionLibrary.Close("Close", "Cancel");
                }
            }

            public ActionConfiguration Delete
            {
                get
                {
                    // Deletes the person in DeletePersonID by reusing PersonView's own delete
                    // method. A fresh PersonView supplies DeleteMethodConfiguration, and the
                    // parameter map hands DeletePersonID to it under the name PrimaryKeyID. Close
                    // is set, so the view closes after the delete.
                    var act = new ActionConfiguration()
                    {
                        Command = "DELETE",
                        ResetDirty = true,
                        CausesDataChange = true,
                        OperatingOnTypes = new List<Type>() { typeof(Person) },
                        Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete"),
                        Close = true,
                        Method = (new PersonView()).DeleteMethodConfiguration,
                        ParameterMapping = new ParameterMap() { { "DeletePersonID", "PrimaryKeyID" } }
                    };
                    return act;
                }
            }

            public ActionConfiguration MarkNotDup
            {
                get
                {
                    // Records that the selected pairs are not duplicates. The parameter map passes
                    // SystemClassID on as ParentSystemClassID, though the lambda computes the
                    // class ID again itself.
                    var act = new ActionConfiguration()
                    {
                        Command = "MARKNOTDUP",
                        Label = LabelConfiguration.TextAndIcon("Mark as Not Dup", "tw-icon-edit"),
                        Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                        Mask = "Marking as not dup....",
                        CausesDataChange = true,
                        OperatingOnTypes = new List<Type>() { typeof(Person) },
                        ParameterMapping = new ParameterMap() { { "SystemClassID", "ParentSystemClassID" } },
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            ValidationResultCollection results = ValidationResultCollection.Success;

                            // Two-pass confirmation. With no Confirmed value, the lambda only
                            // returns a Confirmation-level result carrying the question; a later
                            // call with Confirmed true does the marking. Confirmed false falls
                            // through and returns plain Success with nothing marked.
                            if (p.GetValueOr<bool?>("Confirmed") == null)
                            {
                                results += new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to mark the Person as Not a Duplicate?" };
                            }
                            else if (p.GetValueOr<bool?>("Confirmed") == true)
                            {
                                var parentId = p.GetValueOr<Guid?>(GetProperty(() => this.PersonID));
                                // Same value as the SystemClassID property, computed directly from
                                // a new Person.
                                var pscid = (new Person()).GetSystemClassId();
                                var otherPersonID = p.GetValueOr<Guid?>(GetProperty(() => this.OtherPersonID));
                                if (!parentId.HasValue) throw new Exception("Please provide a ParentID!");
                                if (!otherPersonID.HasValue) throw new Exception("Please provide the Other Person's ID!");

                                // PersonID is the parent record, and OtherPersonID is passed still
                                // nullable after the check above. On this branch the Mark result
                                // is returned in place of the Success collection.
                                return NotDuplicate.App.Mark(parentId.Value, pscid, otherPersonID);
                            }

                            return results;
                        })
                    };
                    return act;
                }
            }

            public ViewLinkConfiguration EditPerson
            {
                get
                {
                    // Opens the selected row in NiceView under the EDIT command, launched as a
                    // separate window.
                    var act = new ViewLinkConfiguration()
                    {
                        ViewName = typeof(NiceView),
                        Command = "EDIT",
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                        Launch = LaunchConfiguration.Window
                    };
                    return act;
                }
            }

            #endregion

            #region Layouts

            public LayoutConfiguration PossiblesForm
            {
                get
                {
                    // Grid of duplicate pairs for the Possibles state. DataFields carries both
                    // IDs, both titles and SystemClassID for the row actions, but only the two
                    // titles are shown, as columns 160 wide. Rows start sorted by the person to
                    // keep. The toolbar strings "StepOneForDups", "MarkNotDup" and "BulkMerge"
                    // match this class's action property names, and renaming a property will not
                    // update them. The note explains that each pair appears twice, once from each
                    // direction.
                    var form = new FormConfiguration()
                    {
                        LayoutCommand = "POSSIBLESFORM",
                        ListenForDataChanges = true,
                        Label = LabelConfiguration.TextOnly("Possible Person Duplicates"),
                        DataFields = new List<string>() { this.GetProperty(() => PersonID), this.GetProperty(() => OtherPersonID), this.GetProperty(() => PersonTitle), this.GetProperty(() => OtherPersonTitle), this.GetProperty(() => SystemClassID) },
                        InitialSort = new SortBy() { PropertyName = this.GetProperty(() => PersonTitle) },
                        Items = new List<LayoutFieldConfiguration>() 
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("<p class='tw-assessment-note alert alert-info'><span class='text-danger'>Important:</span> When using the <strong>Merge Preview</strong>, please select only one row at a time. Each individual row is a \"duplicate-pair,\" there are two columns and each column contains one half of the possible duplicate-pair the system found. You can only apply the Merge Preview tool on one row, or duplicate-pair, at a time. Incidentally, the reason you see two rows for each duplicate-pair is because the system is locating the match from both directions (e.g., it first notices that A1 has a possible duplicate, A2, and then it goes from the other direction and finds that A2 has a possible duplicate, A1). If you merge either row of duplicate-pairs, both rows will disappear.<br /><br />If you would like to quickly merge many rows at once, you may use the <strong>Bulk Merge</strong> tool instead. Select as many rows as you'd like and then click Bulk Merge. Keep in mind, though, you will <em>not</em> see a preview for each merge if you use the Bulk Merge option.</p>") }),
                            new GridConfiguration()
                            { 
                                ColumnSetup = new List<GridColumnConfiguration>
                                {
                                    GridColumnConfiguration.Simple(this.GetProperty(() => PersonTitle), 160),
                                    GridColumnConfiguration.Simple(this.GetProperty(() => OtherPersonTitle), 160)
                                }
                            }
                        },
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close"),
                            ToolbarItemConfiguration.Action("StepOneForDups"),
                            ToolbarItemConfiguration.Action("MarkNotDup"),
                            ToolbarItemConfiguration.Action("BulkMerge"),
                            ToolbarItemConfiguration.Search,
                            ToolbarItemConfiguration.Picklist(typeof(CompareLengthPickList), this.GetProperty(() => CompareLength), PrimitiveType.String, "Compare Length", 100, false, true, true, true)
                        },
                        BottomToolbar = new List<ToolbarItemConfiguration>()
                        {
                            PagingConfiguration.DefaultOn
                        }
                    };

                    
                    return form;
                }
            }

            public LayoutConfiguration StepOneForm
            {
                get
                {
                    // Side-by-side preview used by StepOne and StepOneForDups. Each subview embeds
                    // PersonView's QUICKVIEWFOREMBED layout and maps one of the two IDs into
                    // PersonView's PersonID. Each reloads when its ID changes, so editing an ID
                    // field redraws the matching preview. The Merge button is named through
                    // GetProperty, which gives "Merge".
                    var form = new FormConfiguration()
                    {
                        LayoutCommand = "STEPONEFORM",
                        DataFields = new List<string>() { this.GetProperty(() => DeletePersonID), this.GetProperty(() => DeletePersonTitle), this.GetProperty(() => KeepPersonID), this.GetProperty(() => KeepPersonTitle) },
                        IgnoreDirty = true,
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                        Label = LabelConfiguration.TextOnly("Merge People"),
                        Items = new List<LayoutFieldConfiguration>() 
                        { 
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto(this.GetProperty(() => DeletePersonID)).Flex(1),
                                FieldConfiguration.Auto(this.GetProperty(() => KeepPersonID)).Flex(1)
                            }),
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration>
                                {
                                    (SubviewConfiguration.SimpleAsFit("", typeof(PersonView), "QUICKVIEWFOREMBED").WithMap(new ParameterMap(this.GetProperty(() => DeletePersonID), this.GetProperty((PersonView p) => p.PersonID))).WithDataAwareness(new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Reload, PropertyName = this.GetProperty(() => DeletePersonID) })).WithCssClass("tw-merge-delete-person-quickview-wrapper"),
                                    (SubviewConfiguration.SimpleAsFit("", typeof(PersonView), "QUICKVIEWFOREMBED").WithMap(new ParameterMap(this.GetProperty(() => KeepPersonID), this.GetProperty((PersonView p) => p.PersonID))).WithDataAwareness(new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Reload, PropertyName = this.GetProperty(() => KeepPersonID) })).WithCssClass("tw-merge-keep-person-quickview-wrapper")
                                })
                            ,
                            FieldConfiguration.Button(this.GetProperty(() => Merge))
                        }
                    };


                    return form;
                }
            }

            #endregion


        }



    }
}
