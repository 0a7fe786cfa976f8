/*
 * Sets the grid columns, the edit and new form fields and the extra data fields that the base CRUD
 * view uses for these links. NewFormFields lists the five editable fields. EditFormFields reuses
 * that list, puts a header and two edit buttons on top and takes the two key fields out, so the
 * keys appear only as titles in the header. EditFormAdditionalDataFields extends the data fields
 * of the new form with the audit and title values that the header template reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class UserJoinEmailAccountView
    {
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Each entry gives a property name and a width. The three Guid columns get 0, the
                // title columns 120 each, and the flags 72, 63 and 153.
                var list = new FastColumnList();
                list.Add(nameof(UserJoinEmailAccountID), 0);
                list.Add(nameof(UserTitle), 120);
                list.Add(nameof(UserID), 0);
                list.Add(nameof(EmailAccountTitle), 120);
                list.Add(nameof(EmailAccountID), 0);
                list.Add(nameof(ReadOnly), 72);
                list.Add(nameof(Default), 63);
                list.Add(nameof(CanChangePassword), 153);
                return list;
            }
        }
        public override string GridLabelText { get { return "User Join Email Accounts"; } }
        /// <summary>
        /// Rows start sorted by UserTitle.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = nameof(UserTitle) }; } }
        public override string EditFormTitle { get { return @"Edit " + @" Email Account" + @" to User "; } }

        [TemplateField]
        public string HeaderForEdit { get {
                    // The EmailAccountTitle and UserTitle placeholders are filled from the record,
                    // which is why both names are added in EditFormAdditionalDataFields.
                    return "<div style='padding: 10px;'>"
                          + @"Email Account :&nbsp;&nbsp;<b>" + @"{{EmailAccountTitle}}" + @"</b><br/><br/>" + @"User:&nbsp;&nbsp;<b>" + @"{{UserTitle}}" + @"</b>"
                            + "</div>";
                              } }


        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // When OverrideNewFormItems is not null, it replaces the adjusted NewFormFields as
                // the starting list.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Both inserts use index 0, so the header added next ends up above this button
                // row.
                items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
                new List<LayoutFieldConfiguration>
        {
          FieldConfiguration.Button(nameof( EditForEmailAccountForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
          FieldConfiguration.Button(nameof( EditForUserForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
        })             );
                items.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
                // With NewFormFields as given, the list left after the keys are removed is header,
                // buttons, ReadOnly, Default and CanChangePassword, with the modifiable fieldset
                // appended next.
                items.RemoveBy(nameof(EmailAccountID));
                items.RemoveBy(nameof(UserID));

                // The modifiable fieldset is keyed on UserJoinEmailAccountID.
                items.Add(GetModifiableFieldset(nameof(UserJoinEmailAccount.UserJoinEmailAccountID)));
                
                return items;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get { 
                // The list starts from NewFormAdditionalDataFields, which holds only
                // UserJoinEmailAccountID. The checks add each missing name once, giving seven
                // names: the key, the four audit fields, UserTitle and EmailAccountTitle.
                var fields = NewFormAdditionalDataFields;
                var list = fields.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("UserTitle")) list.Add("UserTitle");
                if (!list.Contains("EmailAccountTitle")) list.Add("EmailAccountTitle");
                fields = list.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle { get { return @"Add " + @" Email Account" + @" to User "; } }


        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                    {
                            FieldConfiguration.Auto(nameof(UserJoinEmailAccount.UserID)),
                            FieldConfiguration.Auto(nameof(UserJoinEmailAccount.EmailAccountID)),
                            FieldConfiguration.Auto(nameof(UserJoinEmailAccount.ReadOnly)),
                            FieldConfiguration.Auto(nameof(UserJoinEmailAccount.Default)),
                            FieldConfiguration.Auto(nameof(UserJoinEmailAccount.CanChangePassword)),
                    };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get { return new string[] { "UserJoinEmailAccountID" }; }
        }

        public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }

        /// <summary>
        /// DeleteForUser and DeleteForEmailAccount both start from this action, which adds the
        /// Removing... mask to the base Delete.
        /// </summary>
        public override ActionConfiguration Delete { get { 
                    var action = base.Delete;
                    action.Mask = "Removing...";
                    return action;
                } }
    }
}
