/*
 * Configures a create/edit admin screen for punishment types on top of a generic CRUD base view.
 * It sets the grid's label, columns and initial sort, the titles and layouts of the new and edit
 * forms, and the model properties whose attributes drive binding and display. The edit form reuses
 * the new form's fields and data fields, then adds audit fields and a tab of related subviews. The
 * new form's toolbar is rebound so that Enter saves and starts another record instead of saving
 * and closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using SortDirection = Galsanex.Common.Lib.Linq.SortDirection;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class PunishmentTypeView : CrudViewBaseSimple<PunishmentType, PunishmentType.Full, PunishmentType.App, tw_PunishmentType, Guid>
    {
        #region "simple crud parts"
        public override string GridLabelText
        {
            get
            {
                return "Punishment Types";
            }
        }
        public override string EditFormTitle
        {
            get
            {
                return "Edit Punishment Type: {{Title}}";
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Punishment Type";
            }
        }
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList list = new FastColumnList();
                list.Add(nameof(Title), 240);
                // The key column gets width 0, so it is listed among the grid's columns but given
                // no width.
                list.Add(nameof(PunishmentTypeID), 0);
                list.Add(nameof(ClearsViolation), 135);
                return list;
            }
        }
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending };
            }
        }
        #endregion
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's data fields and appends each audit field only if it
                // is absent, so no name is listed twice; for example ["PunishmentTypeID"] becomes
                // ["PunishmentTypeID", "Created", "CreatedBy", "Modified", "ModifiedBy"].
                string[] dataFields = NewFormAdditionalDataFields;
                List<string> list = dataFields.ToList();
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                dataFields = list.ToArray();
                return dataFields;
            }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form begins with the new form's items, using OverrideNewFormItems when
                // it is not null and otherwise the adjusted NewFormFields, and then appends one
                // tab.
                var l = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab spans 95% of the width at a height of 400 and holds two subviews
                // filtered by "FORPUNISHMENTTYPE", plus a modifiable tab keyed by
                // PunishmentTypeID.
                l.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Truancy Rules", typeof(TruancyRuleView), "FORPUNISHMENTTYPE"),
                        SubviewConfiguration.SimpleAsFit("Punishments", typeof(PunishmentView), "FORPUNISHMENTTYPE"),
                        GetModifiableTab(nameof(PunishmentTypeID))
                    }
                });
                return l;
            }
        }

        #region "new layout"
        /// <summary>
        /// The expression body builds a new list on every read.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields =>
            new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto(nameof(Title)),
                FieldConfiguration.Auto(nameof(ClearsViolation))
            };
        #endregion
        public override string[] NewFormAdditionalDataFields => new string[] { nameof(PunishmentTypeID) };
        /// <summary>
        /// The rename must come first: the third step looks up "SaveNewAndNew", which exists only
        /// after "SaveNewAndContinue" has been renamed. ENTER is then taken off save-and-close and
        /// given to save-and-new.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            layout.TopToolbar.ChangeBy("SaveNewAndClose", x =>
            {
                x.ENTER = false;
                return x;
            });
            layout.TopToolbar.ChangeBy("SaveNewAndNew", x =>
            {
                x.ENTER = true;
                return x;
            });
            return layout;
        }

        #region "Model properties"
        /// <summary>
        /// On a new record the key is filled by the NewValue special value; it is required but
        /// hidden and disabled, so users never edit it.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewValue), IsRequired, NiceName("Punishment Type"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid PunishmentTypeID { get; set; }
        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public virtual string Title { get; set; }
        /// <summary>
        /// New records default to true, and the grid shows the value as "Yes", "No" or "unknown".
        /// </summary>
        [NiceName("Clears Violation"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual Boolean ClearsViolation { get; set; }
        /// <summary>
        /// The four audit properties are disabled and appear only in the edit form's data fields,
        /// not in the new form's.
        /// </summary>
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual DateTime? Created { get; set; }
        [IsRequired, NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid CreatedBy { get; set; }
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual DateTime? Modified { get; set; }
        [IsRequired, NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid ModifiedBy { get; set; }
        #endregion
    }
}
