/*
 * Defines the screens and commands of an address de-duplication utility. The DUPLICATEADDRESSES
 * state fills a grid of Left/Right address pairs from Address.App.GetPossibleDuplicates. From
 * there a row can go to the ADDRESSMERGE preview, be merged in bulk, or be marked as not a
 * duplicate. The preview copies the row's Left side into the Keep fields and its Right side into
 * the Delete fields. DoAddressMerge then calls Address.App.Merge and switches to
 * AFTERADDRESSMERGE, which hands the kept id on as AddressID. Layouts, toolbars and subviews refer
 * to properties and commands by string name, so a rename must be repeated in every string that
 * uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Properties marked DataField form one shared data shape; each layout below picks the subset
    /// it shows by name in its DataFields list, and each state's Method returns objects whose
    /// property names must match those names.
    /// </summary>
    public class APEUtilityView: ViewConfiguration
    {
        /// <summary>
        /// Picklist the user can change on the merge preview. ParameterMapJSON sends this value to
        /// the picklist as its AddressID, and the title shown comes from KeepAddressTitle.
        /// DoAddressMerge reads it as Guid? and throws when it is absent; the second subview in
        /// ADDRESSMERGEFORM reloads whenever it changes.
        /// </summary>
        [DataField]
        [NiceName("Keep Address")]
        [PicklistField(Mode = PicklistMode.Auto, PicklistName = typeof(Address.AddressPickList), 
            ParameterMapJSON ="{ \"KeepAddressID\": \"AddressID\" }",
            JITDisplayPropertyName = "KeepAddressTitle",
            DisableFinder = true
            )]
        public Guid KeepAddressID
        {
            get;
            set;
        }

        /// <summary>
        /// Filled by the AddressMerge state from the selected row's LeftAddressTitle, and used as
        /// the display text of the KeepAddressID picklist.
        /// </summary>
        [DataField]
        public string KeepAddressTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Address that Address.App.Merge receives as its first argument. It is also mapped to
        /// AddressID for the "transferred" subview, which reloads whenever this value changes.
        /// </summary>
        [DataField]
        [NiceName("Merge and Delete Address")]
        [PicklistField(
            Mode = PicklistMode.Auto,
            PicklistName = typeof(Address.AddressPickList),
            ParameterMapJSON = "{ \"DeleteAddressID\": \"AddressID\" }",
            JITDisplayPropertyName = "DeleteAddressTitle",
            DisableFinder = true
            )]
        public Guid DeleteAddressID
        {
            get;
            set;
        }

        /// <summary>
        /// Filled by AddressMerge from the row's RightAddressTitle, and used as the display text of
        /// the DeleteAddressID picklist.
        /// </summary>
        [DataField]
        public string DeleteAddressTitle
        {
            get;
            set;
        }

        /// <summary>
        /// ParentTitle and ParentSystemClassTitle are the two grid columns of USINGADDRESSLISTFORM.
        /// They are filled from the rows returned by AddressJoin.App.GetByAddressID.
        /// </summary>
        [DataField]
        [NiceName("Title")]
        public string ParentTitle
        {
            get;
            set;
        }

        [DataField]
        [NiceName("Type")]
        public string ParentSystemClassTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Set by the AfterAddressMerge state to the kept address's Guid and listed in
        /// AFTERADDRESSMERGEFORM.
        /// </summary>
        [DataField]
        public string AddressID
        {
            get;
            set;
        }

        [DataField]
        public string AddressTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Filled by AddressMerge from PermissionHelper.CurrentUserName when the preview opens, not
        /// from the selected row.
        /// </summary>
        [DataField]
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Left column of the duplicate grid. Every consumer (AddressMerge, DoAddressMergeBulk,
        /// MarkAddressNotDup) treats the Left side as the address to keep.
        /// </summary>
        [DataField]
        [NiceName("Address to Keep")]
        public String LeftAddressTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Typed Guid. All three consumers read it with GetValueOr&lt;Guid?&gt;, so a missing value
        /// arrives as null, not as an empty Guid.
        /// </summary>
        [DataField]
        public Guid LeftAddressID
        {
            get;
            set;
        }


        /// <summary>
        /// This and the following Left fields carry Searchable and are listed in
        /// DUPLICATEADDRESSESFORM, whose top toolbar includes the Search item. The grid itself
        /// shows only the two title columns.
        /// </summary>
        [DataField]
        [Searchable]
        public String LeftAddress1
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftAddress2
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftCity
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftRegion
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftPostalCode
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftCountryCode
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftSalutationFirstName
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftSalutationLastName
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftFamilySalutation
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String LeftGreeting
        {
            get;
            set;
        }

        //RIGHT SIDE

        [DataField]
        [NiceName("Address to Delete")]
        public String RightAddressTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Typed string, unlike LeftAddressID. Every consumer still reads it with
        /// GetValueOr&lt;Guid?&gt;("RightAddressID").
        /// </summary>
        [DataField]
        public String RightAddressID
        {
            get;
            set;
        }

        /// <summary>
        /// Right-hand counterparts of the Left address and salutation fields, carrying Searchable
        /// and listed in DUPLICATEADDRESSESFORM in the same way.
        /// </summary>
        [DataField]
        [Searchable]
        public String RightAddress1
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightAddress2
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightCity
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightRegion
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightPostalCode
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightCountryCode
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightSalutationFirstName
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightSalutationLastName
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightFamilySalutation
        {
            get;
            set;
        }

        [DataField]
        [Searchable]
        public String RightGreeting
        {
            get;
            set;
        }

        /// <summary>
        /// Computed on every read from a new Address instance. The setter discards incoming values,
        /// so bound data cannot change it. MarkAddressNotDup maps it to ParentSystemClassID through
        /// its ParameterMapping.
        /// </summary>
        [DataField]
        public int AddressSystemClassID
        {
            get
            {
                return new Address().GetSystemClassId();
            }
            set
            {
            }
        }


        /// <summary>
        /// Entry state of the utility. It needs no selection and loads the pair grid by calling the
        /// method named "GetPossibleDuplicates" on Address.App, so that string must track the
        /// method's name. Per the form's note, each pair is listed twice, once from each direction.
        /// </summary>
        public StateConfiguration DuplicateAddresses
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DUPLICATEADDRESSES",
                    LayoutCommand = "DUPLICATEADDRESSESFORM",
                    OperatingOnTypes = new List<Type>() { typeof(Address) },
                    Label = LabelConfiguration.TextOnly("Find Duplicate Addresses"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Address.App), "GetPossibleDuplicates")
                };
            }
        }

        /// <summary>
        /// Opens the merge preview for the selected grid row. It is also the grid's double-click
        /// target, and it needs a selection.
        /// </summary>
        public StateConfiguration AddressMerge
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ADDRESSMERGE",
                    LayoutCommand = "ADDRESSMERGEFORM",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Merge Preview","tw-icon-search"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Returns a single anonymous row whose property names match
                        // ADDRESSMERGEFORM's DataFields. Missing Left or Right values become null
                        // here without an error; the null checks happen later in DoAddressMerge.
                        return new List<object>
                        {
                            new 
                            {
                                KeepAddressID = p.GetValueOr<Guid?>("LeftAddressID", null),
                                KeepAddressTitle = p.GetValueOr<String>("LeftAddressTitle",null),
                                DeleteAddressID = p.GetValueOr<Guid?>("RightAddressID", null),
                                DeleteAddressTitle = p.GetValueOr<String>("RightAddressTitle",null),
                                UserName = PermissionHelper.CurrentUserName
                            }
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Lists what uses a given address through AddressJoin.App.GetByAddressID. It is never a
        /// top-level screen here and is only embedded as a subview, three times across the merge
        /// and after-merge forms, so its label is empty.
        /// </summary>
        public StateConfiguration UsingAddressList
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "USINGADDRESSLIST",
                    LayoutCommand = "USINGADDRESSLISTFORM",
                    Label = LabelConfiguration.TextOnly(""),
                    Method = MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "GetByAddressID")
                };
            }
        }

        /// <summary>
        /// Target of DoAddressMerge's OnSuccessChangeToCommand, reached after a single merge
        /// succeeds.
        /// </summary>
        public StateConfiguration AfterAddressMerge
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "AFTERADDRESSMERGE",
                    LayoutCommand = "AFTERADDRESSMERGEFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Reads the KeepAddressID carried over from the merge form. A null value
                        // throws, because the follow-up view has no address to show without it.
                        Guid? keepAddressID = p.GetValueOr<Guid?>("KeepAddressID", null);
                        if (keepAddressID == null)
                            throw new Exception("A NULL KeepAddressID was provided to AfterAddressMerge!");
                        return new List<object>
                        {
                           new 
                           {
                                // The kept id is renamed to AddressID, one of the two DataFields
                                // of AFTERADDRESSMERGEFORM.
                                AddressID = keepAddressID.Value
                           }
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Performs the single merge from the preview form. It needs a selection and auto-selects
        /// the first item, and it declares a data change on both Address and AddressJoin so that
        /// views listening for changes to those types can refresh.
        /// </summary>
        public ActionConfiguration DoAddressMerge
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOADDRESSMERGE",
                    Label = LabelConfiguration.TextAndIcon("Merge and Delete", "tw-icon-merge"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<Type>() { typeof(Address), typeof(AddressJoin) },
                    OnSuccessChangeToCommand = "AFTERADDRESSMERGE",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Reads the Keep and Delete fields as the user left them on the preview
                        // form, which may differ from the original pair if either picklist was
                        // changed.
                        Guid? keepAddressID = p.GetValueOr<Guid?>("KeepAddressID", null);
                        Guid? deleteAddressID = p.GetValueOr<Guid?>("DeleteAddressID", null);
                        // Both ids must be present before Merge is called. Either missing one
                        // throws, and the exception text is what the user sees.
                        if (keepAddressID == null)
                            throw new Exception("Please select the Type to keep!");
                        if (deleteAddressID == null)
                            throw new Exception("Please select the Type to merge and delete");
                        // The argument order is delete first, keep second. With a row from the
                        // grid, DeleteAddressID holds the Right address and KeepAddressID the Left
                        // one.
                        return Address.App.Merge(deleteAddressID.Value, keepAddressID.Value);
                    })
                };
            }
        }

        /// <summary>
        /// Merges without a preview: it reads LeftAddressID and RightAddressID straight from the
        /// grid row and allows multi-select. A confirmation dialog is shown first, and there is no
        /// OnSuccessChangeToCommand, so the user stays on the grid, which has ListenForDataChanges
        /// set.
        /// </summary>
        public ActionConfiguration DoAddressMergeBulk
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOADDRESSMERGEBULK",
                    Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    OperatingOnTypes = new List<Type>() { typeof(Address), typeof(AddressJoin) },
                    CausesDataChange = true,
                    Confirmation = new ConfirmationConfiguration()
                    {
                        Title = "Confirm",
                        Message = "Are you sure you want to merge these addresses?"
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Same checks and the same Merge(delete, keep) call as DoAddressMerge, but
                        // keyed on the Left/Right fields, so Left is always kept and Right always
                        // deleted.
                        Guid? keepAddressID = p.GetValueOr<Guid?>("LeftAddressID", null);
                        Guid? deleteAddressID = p.GetValueOr<Guid?>("RightAddressID", null);
                        if (keepAddressID == null)
                            throw new Exception("Please select the Type to keep!");
                        if (deleteAddressID == null)
                            throw new Exception("Please select the Type to merge and delete");
                        return Address.App.Merge(deleteAddressID.Value, keepAddressID.Value);
                    })
                };
            }
        }

        /// <summary>
        /// Records a pair as not a duplicate using a two-pass confirmation, controlled by the
        /// "Confirmed" parameter.
        /// </summary>
        public ActionConfiguration MarkAddressNotDup
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "MARKADDRESSNOTDUP",
                    Label = LabelConfiguration.TextAndIcon("Mark as Not Dup", "tw-icon-remove"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    OperatingOnTypes = new List<Type>() { typeof(Address) },
                    Mask = "Marking as not dup....",
                    CausesDataChange = true,
                    ParameterMapping = new ParameterMap("AddressSystemClassID","ParentSystemClassID"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts as Success, so any path that never adds a result reports success
                        // without doing anything.
                        ValidationResultCollection vrc = ValidationResultCollection.Success;
                        var confirmed = p.GetValueOr<bool?>("Confirmed", null);
                        // First pass: with no Confirmed value, it adds a Question-level result and
                        // returns without writing anything. Confirmed is expected on a second
                        // call.
                        if (!confirmed.HasValue)
                        {
                            vrc += new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to mark the Address as Not a Duplicate?" };
                        }
                        else
                        {
                            // When Confirmed is false, nothing is marked and the Success
                            // collection is returned.
                            if (confirmed.Value == true)
                            {
                                Guid? origParentID = p.GetValueOr<Guid?>("LeftAddressID", null);
                                // The class id is computed here from a new Address, the same way
                                // AddressSystemClassID computes it, rather than read from the
                                // mapped ParentSystemClassID parameter.
                                int origParentSystemClassID = new Address().GetSystemClassId();
                                Guid? otherParentID = p.GetValueOr<Guid?>("RightAddressID", null);
                                if (origParentID == null)
                                    throw new Exception("Please provide a ParentID!");
                                if (otherParentID == null)
                                    throw new Exception("Please provide the Other AddressID!");
                                // The Left address is passed with its class id as the original
                                // parent. The Right id is passed still as Guid?, after the null
                                // check above.
                                return NotDuplicate.App.Mark(origParentID.Value, origParentSystemClassID, otherParentID);
                            }
                        }
                        return vrc;
                    })
                };
            }
        }

        /// <summary>
        /// Shared Close action, labelled "Close" with the alternate label "Cancel". Toolbars refer
        /// to it by the property name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Opens AddressView's EDIT command inline for the selected item, auto-selecting the first.
        /// It appears on the after-merge toolbar to edit the kept address.
        /// </summary>
        public ViewLinkConfiguration EditAddress
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AddressView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Address","tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Inline
                };
            }
        }

        /// <summary>
        /// Main screen. Its DataFields must cover every name the grid and the actions read from a
        /// row, including AddressSystemClassID for MarkAddressNotDup's mapping. The toolbar Action
        /// strings must match the property names of the actions above. The CompareLength picklist
        /// is an integer-valued toolbar picklist; double-clicking a row runs AddressMerge.
        /// </summary>
        public LayoutConfiguration DuplicateAddressesForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DUPLICATEADDRESSESFORM",
                    DataFields = new List<string>()
                    {
                        "LeftAddressID"
                        ,"LeftAddressTitle"
                        ,"LeftAddress1"
                        ,"LeftAddress2"
                        ,"LeftCity"
                        ,"LeftRegion"
                        ,"LeftPostalCode"
                        ,"LeftCountryCode"
                        ,"LeftSalutationFirstName"
                        ,"LeftSalutationLastName"
                        ,"LeftFamilySalutation"
                        ,"LeftGreeting"
                        ,"RightAddressID"
                        ,"RightAddressTitle"
                        ,"RightAddress1"
                        ,"RightAddress2"
                        ,"RightCity"
                        ,"RightRegion"
                        ,"RightPostalCode"
                        ,"RightCountryCode"
                        ,"RightSalutationFirstName"
                        ,"RightSalutationLastName"
                        ,"RightFamilySalutation"
                        ,"RightGreeting"
                        ,"UserName"
                        ,"AddressSystemClassID"
                    },
                    Label = LabelConfiguration.TextOnly("Find Possible Duplicate Addresses"),
                    ListenForDataChanges = true,                                        
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                         ToolbarItemConfiguration.Action("Close"),
                         ToolbarItemConfiguration.Action("AddressMerge"),
                         ToolbarItemConfiguration.Action("MarkAddressNotDup"),
                         ToolbarItemConfiguration.Search,
                         ToolbarItemConfiguration.Action("DoAddressMergeBulk"),
                         ToolbarItemConfiguration.Picklist(typeof(CompareLengthPickList), "CompareLength", 
                         PrimitiveType.PrimitiveInteger,"Compare Length",200,false,true,true,true,null)
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("<p class='tw-assessment-note alert alert-info'><span class='text-danger'>Important:</span> When using the <strong>Merge Preview</strong>, please select only one row at a time. Each individual row is a \"duplicate-pair,\" there are two columns and each column contains one half of the possible duplicate-pair the system found. You can only apply the Merge Preview tool on one row, or duplicate-pair, at a time. Incidentally, the reason you see two rows for each duplicate-pair is because the system is locating the match from both directions (e.g., it first notices that A1 has a possible duplicate, A2, and then it goes from the other direction and finds that A2 has a possible duplicate, A1). If you merge either row of duplicate-pairs, both rows will disappear.<br /><br />If you would like to quickly merge many rows at once, you may use the <strong>Bulk Merge</strong> tool instead. Select as many rows as you'd like and then click Bulk Merge. Keep in mind, though, you will <em>not</em> see a preview for each merge if you use the Bulk Merge option.</p>")
                        }),
                        new GridConfiguration
                        {
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("LeftAddressTitle",400),
                                GridColumnConfiguration.Simple("RightAddressTitle",400)
                            },
                            DoubleClickPropertyName = "AddressMerge"
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }

        /// <summary>
        /// Preview form. Two picklists let the user re-pick either address. Each subview is fed its
        /// own id mapped to AddressID and reloads when that id changes, so it shows residents on
        /// both sides before the merge. The merge itself runs only from the DoAddressMerge button.
        /// </summary>
        public LayoutConfiguration AddressMergeForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "ADDRESSMERGEFORM",
                    Label = LabelConfiguration.TextOnly("Address Merge Utility"),
                    DataFields = new List<string>()
                    {
                        "KeepAddressID"
                        ,"KeepAddressTitle"
                        ,"DeleteAddressID"
                        ,"DeleteAddressTitle"
                         ,"UserName"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("DeleteAddressID"),
                            FieldConfiguration.Auto("KeepAddressID")
                        }),

                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Resident(s) that will be transferred to Keep Address:", typeof(APEUtilityView), "USINGADDRESSLIST").WithMap(
                                new ParameterMap("DeleteAddressID","AddressID")
                            ).WithDataAwareness(new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.PropertyValue,  PropertyName = "DeleteAddressID" }),
                            SubviewConfiguration.SimpleAsFit("Resident(s) currently living at Keep Address:", typeof(APEUtilityView), "USINGADDRESSLIST").WithMap(
                                new ParameterMap("KeepAddressID","AddressID")
                             ).WithDataAwareness(new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.PropertyValue,  PropertyName = "KeepAddressID" })
                        }).WithCssClass("tw-address-merge-form-better-ui"),
                        FieldConfiguration.Button("DoAddressMerge")
                    }
                };
            }
        }

        /// <summary>
        /// Layout for the USINGADDRESSLIST state. It is shown inside the subviews of the merge and
        /// after-merge forms rather than on its own.
        /// </summary>
        public LayoutConfiguration ItemListForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "USINGADDRESSLISTFORM",
                    DataFields = new List<string>()
                    {
                        "ParentTitle","ParentSystemClassTitle"
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Column names must match ParentTitle and ParentSystemClassTitle, the
                            // only DataFields of this layout.
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("ParentTitle",300),
                                GridColumnConfiguration.Simple("ParentSystemClassTitle",300)
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }

        /// <summary>
        /// Shown after a successful merge, with AddressID set to the kept address. It offers Close
        /// and EditAddress. Its USINGADDRESSLIST subview is declared without a parameter map or
        /// data awareness, unlike the two subviews in ADDRESSMERGEFORM.
        /// </summary>
        public LayoutConfiguration AfterAddressMergeForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "AFTERADDRESSMERGEFORM",
                    CssClass = "tw-address-merge-form-better-ui",
                    DataFields = new List<string>()
                    {
                        "AddressID",
                        "AddressTitle"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("EditAddress")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {

                        SubviewConfiguration.SimpleAsFit("Resident(s) now living at Keep Address:", typeof(APEUtilityView), "USINGADDRESSLIST")
                    }
                };
            }
        }
    }
}
