/*
 * Configures the admin screens for tags: the main grid and its add/edit forms, a two-tag merge
 * dialog, and a compact list view. TagView is a CRUD view whose attribute-decorated properties
 * describe each tag field. Its overrides shape the grid toolbar, columns and sort, and build the
 * edit form from the new-form fields plus a tab. Its Merge link opens MergeView with the selected
 * row's TagID as the tag to delete. The dialog then runs its STEPONE state to load both tag names,
 * shows STEPONEFORM, and runs Tag.App.Merge from the MERGE action. NiceView repeats the same field
 * set for the compact list and takes its grid label from a TagView instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class TagView
        : Galsanex.Common.Admin.Views.CrudViewBaseSimple<
            Galsanex.Platform.Application.Tag,
            Galsanex.Platform.Application.Tag.Full,
            Galsanex.Platform.Application.Tag.App,
            Galsanex.Platform.Application.Data.tw_Tag,
            System.Guid>
    {
        /// <summary>
        /// Overrides the save method to not return an error when a similar tag is found
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration
        {
            // Builds a new lambda method on every read that wraps the inherited save. A
            // FoundSimilar failure is turned into success, and every other failure is passed on.
            get
            {
                return MethodConfiguration.LambdaMethod
                (
                    p =>
                    {
                        try
                        {
                            // If the inherited method returns something other than a
                            // ValidationResultCollection, the `as` cast yields null and that null
                            // is returned.
                            return base.SaveMethodConfiguration.Invoke(p) as ValidationResultCollection;
                        }
                        catch (Exception exc)
                        {
                            // The exception from GetActualException is tested, not the caught one,
                            // so a FoundSimilar carried inside another exception is still
                            // recognised.
                            Exception inner = exc.GetActualException();

                            if (inner is FoundSimilar)
                                return ValidationResultCollection.Success;
                            
                            // Any other exception goes back to the caller, so real validation and
                            // data errors still surface.
                            throw exc;
                        }
                    }
                );
            }
        }

        public ViewLinkConfiguration Merge
        {
            // The Command "STEPONE" matches MergeView.StepOne's Command. The parameter map copies
            // the selected row's TagID into MergeView.DeleteTagID, so the chosen tag becomes the
            // one removed.
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(MergeView),
                    Command = "STEPONE",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("TagID", "DeleteTagID")
                };
            }
        }

        public override int GridInitialPageSize
        {
            get
            {
                return 50;
            }
        }

        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return
                    new FastColumnList()
                    {
                        { "TagID", 0 },
                        { "Name", 300 },
                        { "Active", 100 }
                    };
            }
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Places the Merge action right after the Delete button; "Merge" is the name of this
            // class's Merge property.
            layout.TopToolbar.InsertAfter("Delete", ToolbarItemConfiguration.Action("Merge"));
            return layout;
        }

        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Name and Active are moved into one horizontal row. IsPublic is not listed, so it
            // stays as a separate field.
            return Fields.MoveIntoHorizontal
            (
                new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
                {
                    {"Name", 3},
                    {"Active", 1}
                }
            );
        }

        public override string IconUrlForTrees
        {
            get
            {
                return "https://static.example/themes/default/objects/tag.png";
            }
        }

        /// <summary>
        /// The key gets a new Guid when a tag is created. It is hidden and disabled, so users never
        /// enter or change it.
        /// </summary>
        [PrimaryKey]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Tag")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid TagID { get; set; }

        /// <summary>
        /// Required, at most 100 characters, unique, and searchable. It also carries
        /// SimilarityCheck, and the save override treats the resulting FoundSimilar as success.
        /// </summary>
        [IsRequired]
        [NiceName("Name")]
        [Sortable]
        [DataField]
        [StringLength(100)]
        [Searchable]
        [Galsanex.Common.Lib.Application.NewValue("")]
        [SimilarityCheck]
        [UniqueValue]
        public virtual string Name { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
        [Galsanex.Common.Lib.Application.NewValue(true)]
        public virtual bool Active { get; set; }

        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [Galsanex.Common.Lib.Application.NewValue(true)]
        public virtual bool IsPublic { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new records and are disabled, so
        /// they are shown but not edited in the forms.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime)]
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
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        public override string GridLabelText
        {
            get
            {
                return "Tags";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Name", Direction = SortDirection.Asc };
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList()
                {
                    { "TagID", 0 },
                    { "Name", 120 },
                    { "Active", 54 }
                };
            }
        }

        /// <summary>
        /// Takes the inherited toolbar and inserts an Active-status picklist right after the first
        /// item whose Type is Refresh.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            List<ToolbarItemConfiguration> result = base.GridTopToolbar();

            // The picklist filters the boolean Active column, includes a false option, and passes
            // the string "true" as its default value.
            result.InsertAfter(
                TI =>
                    TI.Type == ToolbarItemType.Refresh
              , ToolbarItemConfiguration.Picklist(
                        typeof(ActiveColumnFilter), 
                        "Active", //ColumnName
                        PrimitiveType.Boolean, 
                        "By Active Status",
                        120,
                        false, //IsNumeric
                        true, //IsBool
                        false, //OnlyIncludeNotNull
                        true, //HaveFalse
                        "true" //DefaultValue
                    )
            );

            return result;
        }

        public override List<Type> AdditionalSaveOperatingOnTypes
        {
            get
            {
                // A new list is built on each read, so a caller that changes it does not affect
                // later reads.
                List<Type> result = new List<Type>();
                result.Add(typeof(TagJoin));
                
                return result;
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Tag";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the same fields as the add form. That is
                // OverrideNewFormItems when it is set, otherwise NewFormFields run through
                // AdjustNewFormItems, so changes to the add form also show up here.
                List<LayoutFieldConfiguration> result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // Adds a tab below the fields holding two subviews opened with command "FORTAG"
                // (the records using this tag and the tag groups it belongs to), plus the tab from
                // GetModifiableTab keyed on TagID.
                result.Add
                (
                    new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            SubviewConfiguration.SimpleAsFit("Using this Tag", typeof(TagJoinView), "FORTAG"),
                            SubviewConfiguration.SimpleAsFit("Belongs to Tag Groups", typeof(TagGroupJoinTagView), "FORTAG"),
                            GetModifiableTab("TagID")
                        }
                    }
                );

                return result;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Adds the four audit fields to the add form's extra data fields, skipping any
                // already present. With the current NewFormAdditionalDataFields of {"TagID"}, the
                // result is {"TagID", "Created", "CreatedBy", "Modified", "ModifiedBy"}.
                var result = NewFormAdditionalDataFields;
                var list = result.ToList();

                if (!list.Contains(nameof(Created)))
                    list.Add(nameof(Created));

                if (!list.Contains(nameof(CreatedBy)))
                    list.Add(nameof(CreatedBy));

                if (!list.Contains(nameof(Modified)))
                    list.Add(nameof(Modified));

                if (!list.Contains(nameof(ModifiedBy)))
                    list.Add(nameof(ModifiedBy));

                result = list.ToArray();

                return result;
            }
        }
        
        public override string NewFormTitle
        {
            get
            {
                return "Add Tag";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(Name)),
                    FieldConfiguration.Auto(nameof(Active)),
                    FieldConfiguration.Auto(nameof(IsPublic))
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // TagID is sent with the add form even though it has no visible field, so the
                // generated Guid goes along with the save.
                return new string[] { nameof(TagID) };
            }
        }

        /// <summary>
        /// Dialog for merging one tag into another. Its four data fields are exactly the keys
        /// produced by StepOne and listed in StepOneForm.DataFields.
        /// </summary>
        public class MergeView : ViewConfiguration
        {
            [DataField]
            [NiceName("Tag to Delete")]
            public Guid DeleteTagID { get; set; }

            [DataField]
            public string DeleteTagTitle { get; set; }

            [DataField]
            [NiceName("Tag to Keep")]
            public Guid KeepTagID { get; set; }

            [DataField]
            public string KeepTagTitle { get; set; }

            public StateConfiguration StepOne
            {
                get
                {
                    // LayoutCommand "STEPONEFORM" selects the StepOneForm layout below to show the
                    // data this state returns.
                    return new StateConfiguration()
                    {
                        Command = "STEPONE",
                        LayoutCommand = "STEPONEFORM",
                        Method = MethodConfiguration.LambdaMethod
                        (
                            p =>
                            {
                                // nameof here yields "DeleteTagID", the same text as the property
                                // name, so the key matches the value the grid link mapped in.
                                Guid? DeleteTagID = p.GetValueOr<Guid?>(nameof(DeleteTagID));
                                string DeleteTagTitle = "";

                                // With no ID supplied, no lookup is made and the title stays an
                                // empty string; the same applies to the tag to keep below.
                                if (DeleteTagID != null)
                                {
                                    Tag tag = Tag.App.Get((Guid)DeleteTagID);
                                    DeleteTagTitle = tag.IfNotNullGetProperty(m => m.Name);
                                }

                                Guid? KeepTagID = p.GetValueOr<Guid?>(nameof(KeepTagID));
                                string KeepTagTitle = "";

                                if (KeepTagID != null)
                                {
                                    Tag tag = Tag.App.Get((Guid)KeepTagID);
                                    KeepTagTitle = tag.IfNotNullGetProperty(m => m.Name);
                                }
                                
                                // Returns a one-element list whose anonymous object takes its
                                // property names from the locals. This gives exactly DeleteTagID,
                                // KeepTagID, DeleteTagTitle and KeepTagTitle, which fill the form.
                                return new List<object>()
                                {
                                    new
                                    {
                                        DeleteTagID,
                                        KeepTagID,
                                        DeleteTagTitle,
                                        KeepTagTitle
                                    }
                                };
                            }
                        )
                    };
                }
            }

            public ActionConfiguration Merge
            {
                get
                {
                    // Close = true shuts the dialog after the merge runs. CausesDataChange and
                    // OperatingOnTypes declare that Tag data changes.
                    return new ActionConfiguration()
                    {
                        Command = "MERGE",
                        Mask = "Merging....",
                        Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        CausesDataChange = true,
                        OperatingOnTypes = new List<Type>() { typeof(Tag) },
                        Close = true,
                        Method = MethodConfiguration.LambdaMethod
                        (
                            p =>
                            {
                                Guid? DeleteTagID = p.GetValueOr<Guid?>(nameof(DeleteTagID));
                                Guid? KeepTagID = p.GetValueOr<Guid?>(nameof(KeepTagID));

                                // Both IDs are required. A missing one throws an exception with a
                                // user-facing message before Tag.App.Merge is called.
                                if (DeleteTagID == null)
                                    throw new Exception("Please provide the tag to delete's TagID!");

                                if (KeepTagID == null)
                                    throw new Exception("Please indicate the tag to Keep!");

                                // Argument order matters: the first tag is the one to delete and
                                // the second is the one to keep. Swapping them would remove the
                                // wrong tag.
                                return Tag.App.Merge((Guid)DeleteTagID, (Guid)KeepTagID);
                            }
                        )
                    };
                }
            }

            public ActionConfiguration Close
            {
                get
                {
                    // Returns the library's close action with "Close" and "Cancel" as its two text
                    // arguments.
                    return ActionLibrary.Close("Close", "Cancel");
                }
            }

            public LayoutConfiguration StepOneForm
            {
                get
                {
                    // IgnoreDirty is set on this form. The toolbar uses
                    // nameof(ActionLibrary.Close), which is "Close", the same name as this class's
                    // Close property.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "STEPONEFORM",
                        DataFields = new List<string> { "DeleteTagID", "DeleteTagTitle", "KeepTagID", "KeepTagTitle" },
                        IgnoreDirty = true,
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action(nameof(ActionLibrary.Close))
                        },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            ContainerConfiguration.Horizontal
                            (
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto(nameof(DeleteTagID)).Flex(1),
                                    FieldConfiguration.Auto(nameof(KeepTagID)).Flex(1)
                                }
                            ),
                            FieldConfiguration.Button(nameof(Merge))
                        }
                    };
                }
            }

        }

        /// <summary>
        /// Compact list view for tags. It passes its own type as the last generic argument and
        /// repeats TagView's field attributes, so both views agree on defaults and validation.
        /// </summary>
        public class NiceView
            :Galsanex.Common.Admin.Views.NiceCrudViewBase<
                Galsanex.Platform.Application.Tag,
                Galsanex.Platform.Application.Tag.Full,
                Galsanex.Platform.Application.Tag.App,
                Galsanex.Platform.Application.Data.tw_Tag,
                System.Guid,
                Galsanex.Platform.Application.Views.TagView.NiceView>
        {
            public override bool UsePagingOnNiceList
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Same key rules as TagView.TagID: a new Guid on create, hidden and disabled.
            /// </summary>
            [PrimaryKey]
            [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Tag")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid TagID { get; set; }

            /// <summary>
            /// Same rules as TagView.Name: required, at most 100 characters, unique and
            /// similarity-checked. It is also named as both the fast-string target and the title
            /// property below.
            /// </summary>
            [IsRequired]
            [NiceName("Name")]
            [Sortable]
            [DataField]
            [StringLength(100)]
            [Searchable]
            [Galsanex.Common.Lib.Application.NewValue("")]
            [SimilarityCheck]
            [UniqueValue]
            public virtual string Name { get; set; }

            [NiceName("Active")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
            [Galsanex.Common.Lib.Application.NewValue(true)]
            public virtual bool Active { get; set; }

            [NiceName("Is Public")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No")]
            [Galsanex.Common.Lib.Application.NewValue(true)]
            public virtual bool IsPublic { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.Now)]
            [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime)]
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
            [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.Now)]
            [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// The getter builds a new Tag on every read and returns its GetSystemClassId result.
            /// The setter body is empty, so assigned values are not stored.
            /// </summary>
            [DataField]
            public int SystemClassID
            {
                get
                {
                    return new Galsanex.Platform.Application.Tag().GetSystemClassId();
                }
                set
                {

                }
            }
            
            /// <summary>
            /// Text typed into the quick-add box is mapped to Name.
            /// </summary>
            public override string FastStringMapsToPropertyName
            {
                get
                {
                    return "Name";
                }
            }

            public override string TitlePropertyName
            {
                get
                {
                    return "Name";
                }
            }

            /// <summary>
            /// Text passed as the message for an empty quick-add entry.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide a title.";
                }
            }

            public override string QuickSaveMask
            {
                get
                {
                    return "Saving...";
                }
            }

            public override string AddLinkText
            {
                get
                {
                    return "[+] Add new Tag";
                }
            }

            /// <summary>
            /// Names TagView as this view's main view.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(TagView);
                }
            }

            public override LabelConfiguration GridLabel
            {
                get
                {
                    // Reads the label from MainViewObject's grid form, so the compact list shows
                    // the same label as the main view's grid.
                    return MainViewObject.GridForm.Label;
                }
            }
        }
    }
}
