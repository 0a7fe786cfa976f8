using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using System.Data.Linq;
using System.Web;
using Galsanex.Platform.Application.ClientSettings;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Crud View for this entity.
    /// </summary>
    public class PicklistView : CrudViewBaseSimple<Picklist, Picklist.Full, Picklist.App, tw_Picklist, Guid>
    {
        /// <summary>
        /// Copy
        /// </summary>
        public ActionConfiguration Copy
        {
            // Each access builds a new configuration object, so changes made to one instance are
            // not kept.
            get
            {
                // The method is bound by its string name on Picklist.App, so renaming that method
                // breaks the action without a compile error.
                return new ActionConfiguration
                {
                    Command = "COPY",
                    Method = MethodConfiguration.MethodInvoke(typeof(Picklist.App), "Copy"),
                    Label = LabelConfiguration.TextAndIcon("Copy Drop-Down List", "tw-icon-copy"),
                    Selection =  SelectionConfiguration.RequiredAndEnableOn(),
                    CausesDataChange = true,
                    Mask = "Copying",
                    OperatingOnTypes = new List<Type>(){typeof(Picklist)},
                    Confirmation = new ConfirmationConfiguration
                    {
                        Title = "Copy Drop-Down List?",
                        Message = "Are you sure you want to copy this Drop-Down List?",
                        Type = ConfirmationType.YesNo,
                    },


                };
            }
        }

        #region GenericViewOverrides

        /// <summary>
        /// Classes deriving from this may customize the default crud grid view by overriding this method.
        /// </summary>
        /// <param name="layout">The Layout Configuration of the Crud Grid Form.</param>
        /// <returns>the altered Layout Configuration of the Crud Grid Form.</returns>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // "Copy" refers to the Copy property above by name, and the button is placed right
            // after the New button.
            layout.TopToolbar.InsertAfter(i => i.PropertyName == "New", ToolbarItemConfiguration.Action("Copy"));
            // This label replaces whatever text the grid layout had on entry, including the value
            // from GridLabelText.
            layout.Label.Text = "Custom Drop-Down Lists";
            return layout;
        }

        /// <summary>
        /// Classes deriving from this may customize the default crud edit view by overriding this method.
        /// </summary>
        /// <param name="layout">The Layout Configuration of the Crud Edit Form.</param>
        /// <returns>the altered Layout Configuration of the Crud Edit Form.</returns>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Label.Text = "Edit Custom Drop-Down List";
            layout.Size = SizeConfiguration.Box(1000, 800);
            // The tab is found by the subview type, so it has to match the PicklistItemView
            // subview added in EditFormFields.
            layout.Items.ChangeTabTitle(typeof(PicklistItemView), "Items in this Custom Drop-Down List");
            return layout;
        }

        /// <summary>
        /// Classes deriving from this may customize the default crud new view by overriding this method.
        /// </summary>
        /// <param name="layout">The Layout Configuration of the Crud New Form.</param>
        /// <returns>the altered Layout Configuration of the Crud New Form.</returns>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Label.Text = "New Custom Drop-Down List";
            return layout;
        }

        #endregion

        #region View Fields

        /// <summary>
        /// PicklistID
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired()]
        [NiceName("Picklist")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public virtual Guid PicklistID { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        [IsRequired()]
        [NiceName("Title")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [StringLength(100)]
        [Searchable()]
        public virtual string Title { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [NiceName("Description")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [StringLength(1000)]
        [Searchable()]
        [NewValue("")]
        [IsTextArea()]
        public virtual string Description { get; set; }

        /// <summary>
        /// Created
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.Full)]
        [NewValue(NewValue.SpecialValue.Today)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// CreatedBy
        /// </summary>
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Modified
        /// </summary>
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.Full)]
        [NewValue(NewValue.SpecialValue.Today)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// ModifiedBy
        /// </summary>
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion
        #region CrudViewProperties

        /// <summary>
        /// The columns displayed in the grid.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList { { nameof(Picklist.Title), 240 }, { nameof(Picklist.PicklistID), 0 }, { nameof(Picklist.Description), 120 } }; } }
        /// <summary>
        /// The Grid Label
        /// </summary>
        public override string GridLabelText { get { return "Picklists"; } }
        /// <summary>
        /// The Initial Sort of the Grid
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = nameof(Picklist.Title), Direction = SortDirection.Asc }; } }
        /// <summary>
        /// The Title of the Edit Form.  Use {{FieldNames}}.
        /// </summary>
        public override string EditFormTitle { get { return "Edit Picklist: {{Title}}"; } }
        /// <summary>
        /// The fields of the Edit Form.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the new-form fields, or from OverrideNewFormItems when
                // that is set. Changes to NewFormFields therefore also show up here, ahead of the
                // items tab.
                return (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields))
                    .And(
                        new TabConfiguration
                        {
                            Size = SizeConfiguration.Anchor95AndHeight(400),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                SubviewConfiguration.SimpleAsFit("Picklist Items", typeof(PicklistItemView), "FORPICKLIST"),
                                GetModifiableTab(nameof(Picklist.PicklistID))
                            }
                        }
                    );
            }
        }
        /// <summary>
        /// Additional Data Fields required by the Edit Form.
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            // The result is the new-form data fields plus the four audit fields, in this order:
            // PicklistID, Created, CreatedBy, Modified, ModifiedBy.
            get {
                // This local variable hides the property of the same name, so reassigning it below
                // changes only the local copy.
                var NewFormAdditionalDataFields = this.NewFormAdditionalDataFields;
                var list = NewFormAdditionalDataFields.ToList();
                // Each Contains check skips a field that the new-form list already carries, so no
                // name appears twice.
                if (!list.Contains(nameof(Picklist.Created))) list.Add(nameof(Picklist.Created));
                if (!list.Contains(nameof(Picklist.CreatedBy))) list.Add(nameof(Picklist.CreatedBy));
                if (!list.Contains(nameof(Picklist.Modified))) list.Add(nameof(Picklist.Modified));
                if (!list.Contains(nameof(Picklist.ModifiedBy))) list.Add(nameof(Picklist.ModifiedBy));
                NewFormAdditionalDataFields = list.ToArray();
                return NewFormAdditionalDataFields;
            }
        }
        /// <summary>
        /// The Title of the New Form.
        /// </summary>
        public override string NewFormTitle { get { return "Add Picklist"; } }
        /// <summary>
        /// The fields of the New Form.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Only Title and Description can be entered. PicklistID, Created and Modified are
                // filled from their NewValue attributes.
                return new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto(nameof(Picklist.Title)),
                    FieldConfiguration.Auto(nameof(Picklist.Description))
                   };
            }
        }
        /// <summary>
        /// Additional Data Fields required by the New Form.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new[] { nameof(Picklist.PicklistID) }; } }
        #endregion
    }
}
