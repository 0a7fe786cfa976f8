/*
 * Merges two records of one lookup kind, such as address, email, note or phone number types, or
 * how-heard-about entries. The user picks the kind, the record to keep and the record to merge
 * away. Two embedded ITEMLIST subviews, each fed one of those IDs, show the records tied to each
 * side. DoMerge then hands the pair to the matching ReplaceAndDelete. Both ItemList and DoMerge
 * branch on the same five TypeToMerge strings, and those keys must stay identical in both
 * switches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using UValidation = Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public class TypesUtilityView : ViewConfiguration
    {
        #region ----------- PROPERTIES ---------

        /// <summary>
        /// The value is a type key compared exactly, case included, against the case labels in
        /// ItemList and DoMerge.
        /// </summary>
        [DataField, NiceName("Choose a type to merge"), MergeTypesPickList]
        public string TypeToMerge { get; set; }

        /// <summary>
        /// DynamicPropertyName ties this picklist to TypeToMerge, so the choices offered depend on
        /// the kind selected; DeleteID below is set up the same way.
        /// </summary>
        [DataField, NiceName("Keep this One"),
            PicklistField(PicklistName = typeof(TypesMergeItemsPickList), Mode = PicklistMode.Single, DynamicPropertyName = "TypeToMerge")]
        public Guid KeepID { get; set; }

        [DataField, 
            NiceName("Merge and Delete this One"),
            PicklistField(PicklistName = typeof(TypesMergeItemsPickList), Mode = PicklistMode.Single, DynamicPropertyName = "TypeToMerge")]
        public Guid DeleteID { get; set; }

        [DataField, NiceName("Title")]
        public string Title { get; set; }

        [DataField, NiceName("Type")]
        public string ItemType { get; set; }

        [DataField]
        public string UserName { get; set; }

        #endregion  //END PROPERTIES

        #region ----------- STATES -----------

        /// <summary>
        /// Row shape for the ITEMLIST grid. Its property names must match the Title and ItemType
        /// data fields and the grid columns of ItemListForm.
        /// </summary>
        public class Item
        {
            public Item(string Title, string ItemType)
            {
                this.Title = Title;
                this.ItemType = ItemType;
            }

            public string Title { get; set; }
            public string ItemType { get; set; }

        }

        public StateConfiguration TypeMerges
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "TYPEMERGES";
                state.LayoutCommand = "TYPEMERGESFORM";
                state.Label = LabelConfiguration.TextOnly("Type Merge Utilities");
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // The one row returned carries the current user's name into the UserName data
                    // field listed on the merge form.
                    return new List<object> {new { UserName = PermissionHelper.CurrentUserName } };
                });
                 return state;
            }
        }

        public StateConfiguration ItemList
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "ITEMLIST";
                state.LayoutCommand = "ITEMLISTFORM";
                state.Label = LabelConfiguration.TextOnly("");
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {

                    // ID arrives through the ParameterMap on each subview, which renames KeepID or
                    // DeleteID to "ID".
                    string typeToMerge = p.GetValueOr<String>("TypeToMerge", null);
                    Guid? ID = p.GetValueOr<Guid?>("ID", null);

                    List<Item> items = new List<Item>();
                    // The total starts at 0, so a missing type, a missing ID or an unknown key
                    // returns an empty page with TotalRecords 0.
                    int? total = 0;

                    // The request's query modifiers are passed unchanged to whichever fetch runs
                    // below.
                    var mods = p.GetQueryModifiers();

                    if (!string.IsNullOrEmpty(typeToMerge) && ID.HasValue)
                    {
                        switch (typeToMerge)
                        {
                            case "AddressType":
                                var addresseTypes = AddressJoin.App.GetByAddressTypeID(ID.Value, mods);
                                // The total comes from the fetch result, not from items.Count.
                                // OrderBy runs on the returned collection, so the sort applies
                                // only within the records that fetch returned.
                                total = addresseTypes.TotalRecords;
                                foreach (var item in addresseTypes.OrderBy(x=> x.AddressTitle))
                                {
                                    items.Add(new Item(item.AddressTitle, "Address"));
                                }

                                break;
                            case "EmailType":

                                var emailTypes = EmailAddress.App.GetByEmailTypeID(ID.Value, mods);
                                total = emailTypes.TotalRecords;
                                foreach (var item in emailTypes.OrderBy(x=> x.Email))
                                {
                                    items.Add(new Item(item.Email, "Email Address"));
                                }

                                break;
                            case "HeardAbout":
                                var inquiries = Inquiry.App.GetByHeardAboutID(ID.Value, mods);
                                total = inquiries.TotalRecords;
                                foreach (var item in inquiries.OrderBy(x=> x.DateOfInquiry))
                                {
                                    // "{0:g}" gives the general short date and time, followed by a
                                    // comma, the first name and the last name.
                                    items.Add(new Item(string.Format("{0:g}, {1} {2}", item.DateOfInquiry, item.Firstname, item.Lastname), "Inquiry"));
                                }

                                break;
                            case "NoteType":
                                var notes = Note.App.GetByNoteTypeID(ID.Value, mods);
                                total = notes.TotalRecords;
                                // Notes are listed newest first, unlike the other kinds, which are
                                // sorted ascending.
                                foreach (var item in notes.OrderByDescending(x=> x.Created))
                                {
                                    // Note text is passed through AbbreviateContent with 50 and
                                    // ".." as arguments.
                                    items.Add(new Item(Common.Lib.Helpers.TextHelper.AbbreviateContent(item.NoteText, 50, ".."), "Note"));
                                }

                                break;
                            case "PhoneNumberType":
                                var phoneNumbers = PhoneNumberJoin.App.GetByPhoneNumberTypeID(ID.Value, mods);
                                total = phoneNumbers.TotalRecords;
                                foreach (var item in phoneNumbers.OrderBy(x=> x.PhoneNumberTitle))
                                {
                                    items.Add(new Item(item.PhoneNumberTitle, "Phone Number"));
                                }

                                break;
                            default:

                                break;
                        }
                    }
                    // The fetched total is returned alongside the rows, so paging reflects every
                    // matching record and not just this batch.
                    return new PagedResult<Item> { PagedData = items, TotalRecords = total };
                });

                return state;
            }
        }



        #endregion

        #region ---------- ACTIONS -----------

        public ActionConfiguration DoMerge
        {
            get
            {
                ActionConfiguration action = new ActionConfiguration();
                action.Command = "DOMERGE";
                action.Label = LabelConfiguration.TextAndIcon("Merge and Delete", "tw-icon-merge");
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // The action closes the view after running and resets the dirty state.
                action.Close = true;
                action.ResetDirty = true;

                action.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    string typeToMerge = p.GetValueOr<String>("TypeToMerge", null);
                    Guid? keep = p.GetValueOr<Guid?>("KeepID", null);
                    Guid? delete = p.GetValueOr<Guid?>("DeleteID", null);

                    // Each missing input stops the merge with an exception whose message names
                    // what to fill in; no merge call is made in those cases.
                    if (string.IsNullOrEmpty(typeToMerge))
                        throw new Exception("Please indicate the type of things to merge!");

                    if (!keep.HasValue)
                        throw new Exception("Please select the Type to keep!");

                    if (! delete.HasValue)
                        throw new Exception("Please select the Type to merge and delete");
                    
                     // Results starts as Success, and += folds in the outcome of the one
                     // ReplaceAndDelete call.
                     UValidation.ValidationResultCollection results = UValidation.ValidationResultCollection.Success;

                    switch (typeToMerge)
                    {
                        case "AddressType":
                            // The argument order is the record to delete first and the record to
                            // keep second, the same in every case.
                            results += AddressType.App.ReplaceAndDelete(delete.Value, keep.Value);
                            break;
                        case "EmailType":
                            results += EmailType.App.ReplaceAndDelete(delete.Value, keep.Value);
                            break;
                        case "HeardAbout":
                            results += HeardAbout.App.ReplaceAndDelete(delete.Value, keep.Value);
                            break;
                        case "NoteType":
                            results += NoteType.App.ReplaceAndDelete(delete.Value, keep.Value);
                            break;
                        case "PhoneNumberType":
                            results += PhoneNumberType.App.ReplaceAndDelete(delete.Value, keep.Value);
                            break;
                        // No call is made for any other key, and results stays at its Success
                        // starting value.
                        default:
                            
                            break;
                    }

                    // The fixed message is written only on success; otherwise the collection is
                    // returned with its message unchanged.
                    if(results.WasSuccessful)
                        results.Message = "The types were merged successfully!";

                    return results;
                });

                return action;
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        #endregion

        #region ---------- FORMS ---------
        

        public LayoutConfiguration TypeMergesForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "TYPEMERGESFORM";
                form.Label = LabelConfiguration.TextOnly("Type Merge Utility");
                // Only these four fields are bound; Title and ItemType belong to the ITEMLIST
                // subviews.
                form.DataFields = new List<string> { "UserName", "DeleteID", "KeepID", "TypeToMerge" };
                form.TopToolbar = new List<ToolbarItemConfiguration>
                {
                     ToolbarItemConfiguration.Action("Close")

                };
                // The layout is instruction text, the type picker, the keep and delete pickers
                // side by side, then the two record lists side by side and the merge button.
                form.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("Select a Type to merge and then select one to keep and one to merge and delete."),

                    FieldConfiguration.Auto("TypeToMerge"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>{FieldConfiguration.Auto("KeepID"), FieldConfiguration.Auto("DeleteID") }),
                    
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                        new List<LayoutFieldConfiguration> {
                        SubviewConfiguration.SimpleAsFit("Keep tied to:", typeof(TypesUtilityView), "ITEMLIST")
                                .WithMap(new ParameterMap("KeepID", "ID"))
                                .WithDataAwareness(new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.RefreshProperty, PropertyName = "KeepID" }),

                        SubviewConfiguration.SimpleAsFit("Merge and Delete tied to:", typeof(TypesUtilityView), "ITEMLIST")
                                .WithMap(new ParameterMap("DeleteID", "ID"))
                                .WithDataAwareness(new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.RefreshProperty, PropertyName = "DeleteID" })
                        }),
                        FieldConfiguration.Button("DoMerge"),

                };

                return form;
            }
        }

        /// <summary>
        /// Layout for the ITEMLIST state, paired by the shared ITEMLISTFORM string. Its columns
        /// bind to the Item properties returned there.
        /// </summary>
        public LayoutConfiguration ItemListForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "ITEMLISTFORM";
                form.DataFields = new List<string> { "Title", "ItemType" };
                form.Items = new List<LayoutFieldConfiguration>
                {
                    new GridConfiguration
                    {
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("Title", 300),
                            GridColumnConfiguration.Simple("ItemType", 300),
                        }
                    }
                };
                // The paging toolbar works with the TotalRecords value set in ItemList.
                form.BottomToolbar = new List<ToolbarItemConfiguration>
                {
                      PagingConfiguration.DefaultOn
                };

                return form;
            }
        }




        #endregion
    }
}
