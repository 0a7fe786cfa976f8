/*
 * Builds the dynamic custom-form views for metadata group items: grid states that load a group's
 * items for a parent, read-only display formatting, layouts that render them, and a duplicate-key
 * check. Grid is the core state, and every other grid state starts from it. GridNoEmpty and
 * GridPublicOnly change a fresh copy, GridPublicOnlyNoEmpty builds on GridPublicOnly, and
 * GridForMPF wraps an adjusted Grid. The LIST and LISTNOEMPTY layout commands set on those states
 * match the PopulatedList and PopulatedListNoEmpty layouts. Both layouts show the same field set
 * from GetMetaDataItemDatafields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MetaDataGroupDynamicForm : ViewConfiguration
    {
        [NiceName("Meta Data Group Item"), DataField, Hidden]
        public Guid MetaDataGroupItemID { get; set; }

        [NiceName("Custom Form"), DataField, Hidden]
        public Guid MetaDataGroupID { get; set; }

        /// <summary>
        /// Title may hold HTML after read-only formatting, because header and horizontal items put
        /// markup here.
        /// </summary>
        [NiceName("Title"), DataField, Searchable, Sortable, NewValue(""), Length(0, 100, true)]
        public string Title { get; set; }

        [NiceName("Key"), DataField, Searchable, Sortable, NewValue(""), Length(0, 50, true)]
        public string Key { get; set; }

        [NiceName("Type"), DataField, Searchable, Sortable, NewValue(""), Length(0, 50, true)]
        public string Type { get; set; }

        [NiceName("Custom Drop-Down List"), DataField, Length(0, 255, true)]
        public string PickListType { get; set; }

        [NiceName("Is Required"), DataField, Sortable, NewValue(false)]
        public bool IsRequired { get; set; }

        [NiceName("Order"), DataField, Sortable]
        public int Order { get; set; }

        [NiceName("Created"), DataField, Sortable, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), DataField, Disabled]
        public Guid CreatedBy { get; set; }

        [NiceName("Modified"), DataField, Sortable, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), DataField, Disabled]
        public Guid ModifiedBy { get; set; }

        /// <summary>
        /// In read-only grids Value can end up as display text or as an HTML anchor built for url
        /// items, not just the raw stored value.
        /// </summary>
        [DataField, DoNotEncode]
        public object Value { get; set; }

        [DataField, DoNotEncode]
        public string AdditionalText { get; set; }

        [DataField]
        public int Flex { get; set; }

        [DataField]
        public List<PickListItem> PickListItems { get; set; }

        /// <summary>
        /// The original method is captured before Method is replaced, so the new lambda can run its
        /// own setup and then delegate to the normal grid logic.
        /// </summary>
        public StateConfiguration GridForMPF
        {
            get
            {
                // RunAdjustment is applied to a freshly built Grid state, so changing Command and
                // Method here does not touch other states.
                StateConfiguration _state = RunAdjustment(this.Grid);
                MethodConfiguration _method = _state.Method;

                _state.Command = "GRIDFORMPF";
                _state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Both the instance ID and the page item ID are required. A missing one throws
                    // rather than returning an empty grid.
                    Guid? multiPartFormInstanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID");
                    if (!multiPartFormInstanceID.HasValue)
                        throw new Exception("MultiPartFormInstanceID was empty on DynamicMetaDataGroup form GridForMPF");

                    Guid? multiPartFormPageItemID = p.GetValueOr<Guid?>("MultiPartFormPageItemID");
                    if (!multiPartFormPageItemID.HasValue)
                        throw new Exception("MultiPartFormPageItemID was empty on DynamicMetaDataGroup form GridForMPF");

                    // Setting this flag makes the wrapped Grid method keep only items marked
                    // Public.
                    p["IsPublicMetaDataForMPF"] = true;

                    List<MultiPartFormInstanceData> data = MultiPartFormInstanceData.App.GetFor(multiPartFormInstanceID.Value, multiPartFormPageItemID.Value);
                    // Only the instance data entry whose PropertyName is "MetaDatas" is used. With
                    // no data or no such entry, metaData stays null here.
                    MultiPartFormInstanceData metaData = data != null && data.Count > 0 ? data.Where(x => x.PropertyName == "MetaDatas").FirstOrDefault() : null;
                    MultiPartFormPageItem item = MultiPartFormPageItem.App.Get(multiPartFormPageItemID.Value);
                    // The page item's MPF base must resolve to a MetaDataGroupMPFViewBase, because
                    // only that type can supply the parent ID below.
                    if (!(MPFHelper.GetType(item.MPFBaseID) is MetaDataGroupMPFViewBase view))
                        throw new Exception("GRIDFORMPF form can only be used on MetaDataGroupMPFViewBase.  The MPFViewBaseID sent in was not one. (" + item.MPFBaseID + ")");

                    Guid? parentID = null;
                    try
                    {
                        // An empty instance data object stands in when nothing was stored, so
                        // GetParentID always receives a non-null argument.
                        if (metaData == null) metaData = new MultiPartFormInstanceData();
                        SystemClassPair pair = view.GetParentID(metaData, multiPartFormInstanceID.Value);
                        parentID = pair.ParentID;
                        // Guid.Empty is treated the same as no parent.
                        if (parentID == null || parentID == Guid.Empty) parentID = null;
                    }
                    catch { }
                    // When no parent was found, ParentID gets a newly generated Guid rather than
                    // null.
                    p["ParentID"] = parentID ?? Guid.NewGuid();

                    return _method.Invoke(p);
                });
                return _state;
            }
        }

        public StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "GRID",
                    LayoutCommand = "LIST",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        ParameterDictionary MetaDatas = p.GetValueOr<ParameterDictionary>("MetaDatas", null);
                        // ParentID and the MetaDatas dictionary are only passed through to
                        // GetItemsForDisplayForParent.
                        Guid? parentID = p.GetValueOr<Guid?>("ParentID", null);
                        bool IsPublicMetaData = p.GetValueOr<bool>("IsPublicMetaData", false);
                        bool IsPublicMetaDataForMPF = p.GetValueOr<bool>("IsPublicMetaDataForMPF", false);
                        Guid? groupID = p.GetValueOr<Guid?>("MetaDataGroupID", null);

                        // The group is resolved in order. MetaDataGroupID is used when it names an
                        // existing group. Otherwise InquiryTemplateID is tried. TemplateID is
                        // consulted only when InquiryTemplateID is absent. If a lookup finds no
                        // template, groupID keeps its original value, which may be non-null but
                        // unknown.
                        if (groupID == null || MetaDataGroup.App.Get(groupID.Value) == null)
                        {
                            //Try the inquiry template
                            Guid? inquiryTemplateID = p.GetValueOr<Guid?>("InquiryTemplateID");
                            if (inquiryTemplateID != null)
                            {
                                InquiryTemplate template = InquiryTemplate.App.Get(inquiryTemplateID.Value);
                                if (template != null)
                                {
                                    groupID = template.MetaDataGroupID;
                                }
                            }
                            else
                            {
                                //Try to the standard template
                                Guid? templateID = p.GetValueOr<Guid?>("TemplateID");
                                if (templateID != null)
                                {
                                    Template template = Template.App.Get(templateID.Value);
                                    if (template != null)
                                    {
                                        groupID = template.MetaDataGroupID;
                                    }
                                }
                            }

                        }

                        if (groupID != null)
                        {
                            // IsPublic is forwarded to the display query unchanged. GridPublicOnly
                            // sets it to true.
                            List<MetaDataGroupItem.Full> retval = MetaDataGroup.App.GetItemsForDisplayForParent(groupID.Value, parentID, MetaDatas, p.GetValueOr<bool>("IsPublic", false));
                            // Read-only mode converts each item into display form in place.
                            // Input-style values become text, and layout items become HTML
                            // fragments in Title.
                            if (p.GetValueOr<bool>("IsReadOnly", false))
                            {
                                // Items from a begin_horizontal up to its end_horizontal are
                                // marked IsTD.
                                bool isAdjacentAdded = false;

                                // isAdjacentAdded is checked at the end of each pass, after the
                                // type handling. So begin_horizontal itself is marked IsTD, but
                                // end_horizontal is not. For example, [begin_horizontal, A, B,
                                // end_horizontal, C] marks begin, A and B.
                                foreach (var item in retval)
                                {
                                    if (MetaDataTypePickList.IsNonInputType(item.Type))
                                    {
                                        if (item.Type == "header")
                                        {
                                            // A header shows its AdditionalText as an h3 heading
                                            // and carries no value.
                                            item.Title = $"<h3>{item.AdditionalText}</h3>";
                                            item.Value = null;
                                            item.IgnoreValue = true;
                                        }
                                        else if (item.Type == "information")
                                        {
                                            item.Value = null;
                                            item.IgnoreValue = true;
                                        }
                                        else if (item.Type == "begin_horizontal")
                                        {
                                            isAdjacentAdded = true;
                                            item.IgnoreValue = true;
                                            item.Title = "<table><tr>";
                                            item.FormatElement = true;
                                        }
                                        else if (item.Type == "end_horizontal")
                                        {
                                            isAdjacentAdded = false;
                                            item.IgnoreValue = true;
                                            item.Title = "</tr></table>";
                                            item.FormatElement = true;
                                        }
                                    }

                                    // Trailing colons are stripped, so "Name::" becomes "Name".
                                    if (!String.IsNullOrEmpty(item.Title))
                                        item.Title = item.Title.TrimEnd(':');

                                    // This check stands apart from the chain below. The stored key
                                    // is swapped for its pick list Text, and it becomes null when
                                    // no item matches.
                                    if (item.Type == "dropdown")
                                    {
                                        item.Value = item.PickListItems.Where(y => y.Value == (string)item.Value).Select(s => s.Text).FirstOrDefault();
                                    }
                                    if (item.Type == "bool" && item.Value != null)
                                    {
                                        // Only non-null bools are mapped, so true becomes "Yes",
                                        // false becomes "No", and null stays null.
                                        item.Value = ((bool)item.Value) ? "Yes" : "No";
                                    }
                                    else if (item.Type == "string_radio")
                                    {
                                        item.Value = item.PickListItems.Where(y => y.Value == (string)item.Value).Select(s => s.Text).FirstOrDefault();
                                    }
                                    else if (item.Type == "money")
                                    {
                                        // C2 uses the current culture's currency format with two
                                        // decimals. A null value formats to an empty string.
                                        item.Value = string.Format("{0:C2}", item.Value);
                                    }
                                    else if ((item.Type == "datetime") && item.Value != null)
                                    {
                                        // For datetime, date and time, a value that fails to
                                        // convert is left unchanged because the exception is
                                        // swallowed.
                                        try
                                        {
                                            // F gives the culture's full date and long time
                                            // pattern. The date branch below uses the short date
                                            // pattern.
                                            item.Value = string.Format("{0:F}", Convert.ToDateTime(item.Value));
                                        }
                                        catch { }
                                    }
                                    else if ((item.Type == "date") && item.Value != null)
                                    {
                                        try
                                        {
                                            item.Value = string.Format("{0:d}", Convert.ToDateTime(item.Value));
                                        }
                                        catch { }
                                    }
                                    else if ((item.Type == "time") && item.Value != null)
                                    {
                                        try
                                        {
                                            int time = Convert.ToInt32(item.Value);
                                            item.Value = DateTimeHelper.MakeHumanTime(time);
                                        }
                                        catch { }
                                    }
                                    else if (item.Type == "url")
                                    {
                                        try
                                        {
                                            // Leading whitespace is trimmed before the link check.
                                            // The text is HTML-encoded whether or not it becomes a
                                            // link. A null value throws inside the try and is left
                                            // as it was.
                                            string itemLink = item.Value.ToString().TrimStart();
                                            string encodedLink = WebUtility.HtmlEncode(itemLink);
                                            if (IsLinkableUrl(itemLink))
                                                item.Value = String.Format("<a href=\"{0}\" target=\"_blank\" >{0}</a>", encodedLink);
                                            else
                                                item.Value = encodedLink;
                                        }
                                        catch { }
                                    }


                                    if (isAdjacentAdded)
                                        item.IsTD = true;
                                }
                            }

                            // Set by GridForMPF, this flag restricts the result to items flagged
                            // Public.
                            if (IsPublicMetaDataForMPF)
                                retval = retval.Where(x => x.Public).ToList();

                            return retval;
                        }

                        // Returns null only when no group ID could be found in the parameters or
                        // either template.
                        return null;
                    }),
                    AppendResultAsComponents = true
                };
            }
        }

        /// <summary>
        /// Grid builds a new state on each get, so changing Command and LayoutCommand here does not
        /// affect Grid itself.
        /// </summary>
        public StateConfiguration GridNoEmpty
        {
            get
            {
                StateConfiguration _state = this.Grid;
                _state.Command = "GRIDNOEMPTY";
                _state.LayoutCommand = "LISTNOEMPTY";

                return _state;
            }
        }

        public StateConfiguration GridPublicOnly
        {
            get
            {
                StateConfiguration _state = this.Grid;
                _state.Command = "GRIDPUBLICONLY";
                _state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    p["IsPublic"] = true;
                    // Reading Grid here builds a fresh state whose Method is the base grid lambda.
                    // This calls the unfiltered logic rather than this wrapper, and then filters
                    // to Public items.
                    List<MetaDataGroupItem.Full> retval = Grid.Method.Invoke(p) as List<MetaDataGroupItem.Full>;

                    if (retval != null)
                    {
                        return retval.Where(x => x.Public).ToList();
                    }
                    return null;
                });
                return _state;
            }
        }

        public StateConfiguration GridPublicOnlyNoEmpty
        {
            get
            {
                // Starts from the public-only state, so its filtering method is kept and only the
                // command and layout names change.
                StateConfiguration _state = this.GridPublicOnly;
                _state.Command = "GRIDPUBLICONLYNOEMPTY";
                _state.LayoutCommand = "LISTNOEMPTY";

                return _state;
            }
        }

        public LayoutConfiguration PopulatedList
        {
            get
            {
                // LayoutCommand "LIST" pairs this layout with the Grid and GridPublicOnly states.
                return new FormConfiguration
                {
                    LayoutCommand = "LIST",
                    Size = new SizeConfiguration { Anchor = 95, AutoHeight = true },
                    Label = LabelConfiguration.TextOnly("{{Title}}"),
                    Padding = 5,
                    DataFields = GetMetaDataItemDatafields(),
                    EmptyDatasetText = "No additional fields to display.",
                };
            }
        }

        public LayoutConfiguration PopulatedListNoEmpty
        {
            get
            {
                // Pairs with the NOEMPTY states. It hides itself when there is no data, and its
                // empty text is only non-breaking spaces.
                return new FormConfiguration
                {
                    LayoutCommand = "LISTNOEMPTY",
                    Size = new SizeConfiguration { Anchor = 95, AutoHeight = true },
                    Label = LabelConfiguration.TextOnly("{{Title}}"),
                    Padding = 5,
                    DataFields = GetMetaDataItemDatafields(),
                    LabelWidth = 150,
                    EmptyDatasetText = "&nbsp;&nbsp;",
                    HideWhenNoData = true,
                };
            }
        }



        private static bool IsLinkableUrl(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
            return url.IndexOf(':') < 0;
        }

        /// <summary>
        /// The names must match this class's property names, because both list layouts use them as
        /// their data fields.
        /// </summary>
        public static List<string> GetMetaDataItemDatafields()
        {

            return new List<string>
            {
                "MetaDataGroupItemID",
                "Title",
                "Key",
                "Type",
                "PickListType",
                "IsRequired",
                "Order",
                "PickListItems",
                "Value",
                "Flex",
                "AdditionalText"
            };

        }



        /// <summary>
        /// Reports metadata keys that equal a public property name on the parent's runtime type.
        /// Matching is exact and case-sensitive, and each key is listed once. For example, a parent
        /// with a Title property and keys {"Title","Color"} gives a message naming only Title.
        /// </summary>
        public static ValidationResultCollection CheckForDuplicates(Object parent, Dictionary<string, object> metadata)
        {
            // A null parent, null metadata or empty metadata skips the check and returns success.
            if (parent == null || metadata == null || metadata.Count == 0)
                return ValidationResultCollection.Success;

            ValidationResultCollection results = ValidationResultCollection.Success;

            List<string> duplicateKeys = new List<string>();
            foreach(var property in parent.GetType().GetProperties())
            {
                foreach(var mdKey in metadata.Keys)
                {
                    if (mdKey == property.Name && !duplicateKeys.Contains(mdKey))
                        duplicateKeys.Add(mdKey);
                }
            }

            if (duplicateKeys.Count > 0)
                results.AddResult(new ValidationResult()
                {
                    Message = "Template has one or more custom form fields with a key which is the same name as one of the fields in this form.  Please change the following key(s):<br/><br/> " + string.Join(", ", duplicateKeys),
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.AttentionDialog,
                });

            return results;

        }

    }
}
