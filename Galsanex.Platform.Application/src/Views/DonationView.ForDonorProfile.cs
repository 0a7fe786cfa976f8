/*
 * Builds the screen configurations for listing, adding, editing and removing donations under a
 * parent record: a donation template giving level, a donor profile, a fund or a metadata group.
 * Each parent group starts from a base Grid, GridForm, New, NewForm, Edit, EditForm or Delete
 * configuration passed through RunAdjustment. It then rewrites the command strings, drops the
 * parent's key field or title column, and reroutes Delete to a parent-specific "Remove" action.
 * State configurations reach their layouts through LayoutCommand strings, so each state's
 * LayoutCommand must equal the LayoutCommand its form sets, for example NEWFORFUND and
 * NEWFORFUNDFORM.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationView : CrudViewBaseSimple<Donation, Donation.Full, Donation.App, tw_Donation, Guid>
    {
        #region ForDonationTemplateGivingLevel Configurations

        /// <summary>
        /// Grid layout for donations under a donation template giving level. The
        /// DonationTemplateGivingLevelTitle column is removed because every row in this view has
        /// the same parent, and both Delete entry points are redirected to
        /// DeleteForDonationTemplateGivingLevel.
        /// </summary>
        public virtual LayoutConfiguration ForDonationTemplateGivingLevelForm
        {
            get
            {
                var val = RunAdjustment(GridForm);
                val.LayoutCommand = "FORDONATIONTEMPLATEGIVINGLEVELFORM";
                // ChangeBy only touches items that pass the GridConfiguration test, so the "as"
                // cast below cannot give null; the lambda returns the same grid object as the
                // replacement item.
                val.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("DonationTemplateGivingLevelTitle");
                    // The context-menu entry's PropertyName must equal the name of the
                    // DeleteForDonationTemplateGivingLevel property below, or the menu item would
                    // not reach that action.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForDonationTemplateGivingLevel";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-clicking a row goes to EditParentDynamic instead of whatever the base
                    // grid used.
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid;
                });
                // AdjustGridSort runs only when the base layout set no InitialSort, so an existing
                // sort is kept as is.
                if (val.InitialSort == null)
                    AdjustGridSort(val);
                // The top toolbar gets the same rename as the context menu, so both routes trigger
                // the same parent-specific action.
                val.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationTemplateGivingLevel");
                val.Label = LabelConfiguration.TextOnly("Donations");
                // BottomToolbar can be null here; the guard skips removing the "Tree" button in
                // that case.
                if (val.BottomToolbar != null)
                    val.BottomToolbar.RemoveBy("Tree");
                // Focus is worked out after every item change, so it reflects the final item list,
                // not the base one.
                val.FocusPropertyName = FirstFocusableField(val.Items);
                return val;
            }
        }

        [TemplateField]
        public string NewForDonationTemplateGivingLevelTemplate
        {
            get
            {
                // In an interpolated verbatim string each {{{{ becomes {{ and each }}}} becomes
                // }}, so the output holds {{#with __view}}{{Title}}{{/with}}: a template block
                // that reads Title from __view.
                return $@"<div class='tw-info-header'>Add Donation to Donation Template Giving Level <b>{{{{#with __view}}}}{{{{Title}}}}{{{{/with}}}}</b></div>";
            }
        }
        /// <summary>
        /// Its LayoutCommand must match the one set in NewForDonationTemplateGivingLevelForm below.
        /// </summary>
        public virtual StateConfiguration NewForDonationTemplateGivingLevel
        {
            get
            {
                var val = RunAdjustment(New);
                val.Command = "NEWFORDONATIONTEMPLATEGIVINGLEVEL";
                val.LayoutCommand = "NEWFORDONATIONTEMPLATEGIVINGLEVELFORM";
                // A null text with an icon class gives an icon-only label.
                val.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return val;
            }
        }
        public virtual LayoutConfiguration NewForDonationTemplateGivingLevelForm
        {
            get
            {
                var val = RunAdjustment(NewForm);
                val.LayoutCommand = "NEWFORDONATIONTEMPLATEGIVINGLEVELFORM";
                // The parent ID field is dropped from the new form; the header template inserted
                // next names the parent instead.
                val.Items.RemoveBy(nameof(DonationTemplateGivingLevelID));
                val.Label.Text = "Add Donation to Donation Template Giving Level";
                // Inserting at index 0 after the removal places the header ahead of every
                // remaining field.
                val.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForDonationTemplateGivingLevelTemplate)));
                // The DonationID field is wrapped in a column fieldset at Anchor95 width under a
                // "Find an existing Donation..." label; if no item matches, nothing is replaced.
                val.Items.ReplaceBy(x => x.PropertyName == nameof(DonationID), new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                    Layout = FieldSetLayout.Column,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(DonationID)).WithSize(SizeConfiguration.Anchor95)
                        }
                });
                // Save-and-continue is swapped for save-and-new, and Enter is bound to that same
                // SaveNewAndNew action.
                val.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                val.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                // Computed after the header insert and fieldset swap; the template field comes
                // first, so FirstFocusableField decides whether it counts.
                val.FocusPropertyName = FirstFocusableField(val.Items);
                return val;
            }
        }
        public virtual StateConfiguration EditForDonationTemplateGivingLevel
        {
            get
            {
                var val = RunAdjustment(Edit);
                val.Command = "EDITFORDONATIONTEMPLATEGIVINGLEVEL";
                val.LayoutCommand = "EDITFORDONATIONTEMPLATEGIVINGLEVELFORM";
                val.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return val;
            }
        }
        public virtual LayoutConfiguration EditForDonationTemplateGivingLevelForm
        {
            get
            {
                // The edit form removes the parent ID field but sets focus through
                // MarkFirstFocusField on the items, not through FocusPropertyName as the grid and
                // new forms do.
                var val = RunAdjustment(EditForm);
                val.LayoutCommand = "EDITFORDONATIONTEMPLATEGIVINGLEVELFORM";
                val.Items.RemoveBy(nameof(DonationTemplateGivingLevelID));
                MarkFirstFocusField(val.Items);
                return val;
            }
        }
        /// <summary>
        /// This property's name is what the grid form's context menu and top toolbar point at; the
        /// label text becomes "Remove" to match the menu title.
        /// </summary>
        public virtual ActionConfiguration DeleteForDonationTemplateGivingLevel
        {
            get
            {
                var val = RunAdjustment(Delete);
                val.Command = "DELETEFORDONATIONTEMPLATEGIVINGLEVEL";
                val.Label.Text = "Remove";
                return val;
            }
        }
        #endregion

        #region ForDonorProfile Configurations

        /// <summary>
        /// List state for donations of one donor profile. Its rows come from Donation.App's
        /// GetByDonorProfileID, named by string, so renaming that method breaks this at run time,
        /// not at compile time.
        /// </summary>
        public virtual StateConfiguration ForDonorProfile
        {
            get
            {
                var val = RunAdjustment(Grid);
                val.Command = "FORDONORPROFILE";
                val.LayoutCommand = "FORDONORPROFILEFORM";
                val.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByDonorProfileID");
                // nameof ties the match property to DonorProfileID, so renaming that property
                // updates this value as well.
                val.OperatingOnTypeMatchPropertyName = nameof(DonorProfileID);
                return val;
            }
        }

        /// <summary>
        /// Same reshaping as the template giving level grid, but it removes the DonorProfileTitle
        /// column and redirects Delete to DeleteForDonorProfile.
        /// </summary>
        public virtual LayoutConfiguration ForDonorProfileForm
        {
            get
            {
                var val = RunAdjustment(GridForm);
                val.LayoutCommand = "FORDONORPROFILEFORM";
                val.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("DonorProfileTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForDonorProfile";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid;
                });
                if (val.InitialSort == null)
                    AdjustGridSort(val);
                val.TopToolbar.ChangePropertyName("Delete", "DeleteForDonorProfile");
                val.Label = LabelConfiguration.TextOnly("Donations");
                if (val.BottomToolbar != null)
                    val.BottomToolbar.RemoveBy("Tree");
                val.FocusPropertyName = FirstFocusableField(val.Items);
                return val;
            }
        }

        [TemplateField]
        public string NewForDonorProfileTemplate
        {
            get
            {
                // Unlike the other headers, this one reads CalculatedGivingName from __view; the
                // quadruple braces unescape to the same {{#with __view}} block form.
                return $@"<div class='tw-info-header'>Add Donation to Donor Profile <b>{{{{#with __view}}}}{{{{CalculatedGivingName}}}}{{{{/with}}}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForDonorProfile
        {
            get
            {
                var val = RunAdjustment(New);
                val.Command = "NEWFORDONORPROFILE";
                val.LayoutCommand = "NEWFORDONORPROFILEFORM";
                val.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return val;
            }
        }
        /// <summary>
        /// Same steps as the template giving level new form, but it removes DonorProfileID and
        /// inserts NewForDonorProfileTemplate as the header.
        /// </summary>
        public virtual LayoutConfiguration NewForDonorProfileForm
        {
            get
            {
                var val = RunAdjustment(NewForm);
                val.LayoutCommand = "NEWFORDONORPROFILEFORM";
                val.Items.RemoveBy(nameof(DonorProfileID));
                val.Label.Text = "Add Donation to Donor Profile";
                val.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForDonorProfileTemplate)));
                // The same fieldset replacement as the other new forms; each form builds its own
                // instance, so no fieldset object is shared between forms.
                val.Items.ReplaceBy(x => x.PropertyName == nameof(DonationID), new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                    Layout = FieldSetLayout.Column,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(DonationID)).WithSize(SizeConfiguration.Anchor95)
                        }
                });
                val.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                val.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                val.FocusPropertyName = FirstFocusableField(val.Items);
                return val;
            }
        }
        public virtual StateConfiguration EditForDonorProfile
        {
            get
            {
                var val = RunAdjustment(Edit);
                val.Command = "EDITFORDONORPROFILE";
                val.LayoutCommand = "EDITFORDONORPROFILEFORM";
                val.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return val;
            }
        }
        public virtual LayoutConfiguration EditForDonorProfileForm
        {
            get
            {
                // Removes DonorProfileID from the edit form; its LayoutCommand
                // EDITFORDONORPROFILEFORM must match EditForDonorProfile's.
                var val = RunAdjustment(EditForm);
                val.LayoutCommand = "EDITFORDONORPROFILEFORM";
                val.Items.RemoveBy(nameof(DonorProfileID));
                MarkFirstFocusField(val.Items);
                return val;
            }
        }
        /// <summary>
        /// Targeted by the renamed Delete entries in ForDonorProfileForm, so its property name and
        /// the "DeleteForDonorProfile" strings there must stay equal.
        /// </summary>
        public virtual ActionConfiguration DeleteForDonorProfile
        {
            get
            {
                var val = RunAdjustment(Delete);
                val.Command = "DELETEFORDONORPROFILE";
                val.Label.Text = "Remove";
                return val;
            }
        }
        #endregion

        #region ForFund Configurations

        /// <summary>
        /// List state for donations of one fund, loaded through Donation.App's GetByFundID by name
        /// and matched on FundID.
        /// </summary>
        public virtual StateConfiguration ForFund
        {
            get
            {
                var val = RunAdjustment(Grid);
                val.Command = "FORFUND";
                val.LayoutCommand = "FORFUNDFORM";
                val.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByFundID");
                val.OperatingOnTypeMatchPropertyName = nameof(FundID);
                return val;
            }
        }

        /// <summary>
        /// Fund version of the grid layout: it removes the FundTitle column and redirects both
        /// Delete entries to DeleteForFund.
        /// </summary>
        public virtual LayoutConfiguration ForFundForm
        {
            get
            {
                var val = RunAdjustment(GridForm);
                val.LayoutCommand = "FORFUNDFORM";
                val.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("FundTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForFund";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid;
                });
                if (val.InitialSort == null)
                    AdjustGridSort(val);
                val.TopToolbar.ChangePropertyName("Delete", "DeleteForFund");
                val.Label = LabelConfiguration.TextOnly("Donations");
                if (val.BottomToolbar != null)
                    val.BottomToolbar.RemoveBy("Tree");
                val.FocusPropertyName = FirstFocusableField(val.Items);
                return val;
            }
        }

        [TemplateField]
        public string NewForFundTemplate
        {
            get
            {
                // Fund header; it renders {{#with __view}}{{Title}}{{/with}} after the brace
                // escapes collapse.
                return $@"<div class='tw-info-header'>Add Donation to Fund <b>{{{{#with __view}}}}{{{{Title}}}}{{{{/with}}}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForFund
        {
            get
            {
                var val = RunAdjustment(New);
                val.Command = "NEWFORFUND";
                val.LayoutCommand = "NEWFORFUNDFORM";
                val.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return val;
            }
        }
        /// <summary>
        /// Drops FundID, puts the fund header first, wraps DonationID in the search fieldset, and
        /// binds Enter to SaveNewAndNew, in the same order as the other new forms.
        /// </summary>
        public virtual LayoutConfiguration NewForFundForm
        {
            get
            {
                var val = RunAdjustment(NewForm);
                val.LayoutCommand = "NEWFORFUNDFORM";
                val.Items.RemoveBy(nameof(FundID));
                val.Label.Text = "Add Donation to Fund";
                val.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForFundTemplate)));
                val.Items.ReplaceBy(x => x.PropertyName == nameof(DonationID), new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                    Layout = FieldSetLayout.Column,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(DonationID)).WithSize(SizeConfiguration.Anchor95)
                        }
                });
                // The button rename comes before SetEnter, so Enter binds to the button name that
                // now exists on the toolbar.
                val.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                val.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                val.FocusPropertyName = FirstFocusableField(val.Items);
                return val;
            }
        }
        public virtual StateConfiguration EditForFund
        {
            get
            {
                var val = RunAdjustment(Edit);
                val.Command = "EDITFORFUND";
                val.LayoutCommand = "EDITFORFUNDFORM";
                val.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return val;
            }
        }
        /// <summary>
        /// Removes FundID from the edit form and marks the first focus field on what remains.
        /// </summary>
        public virtual LayoutConfiguration EditForFundForm
        {
            get
            {
                var val = RunAdjustment(EditForm);
                val.LayoutCommand = "EDITFORFUNDFORM";
                val.Items.RemoveBy(nameof(FundID));
                MarkFirstFocusField(val.Items);
                return val;
            }
        }
        /// <summary>
        /// Command DELETEFORFUND; the grid form's context menu and toolbar refer to this property
        /// by the string "DeleteForFund".
        /// </summary>
        public virtual ActionConfiguration DeleteForFund
        {
            get
            {
                var val = RunAdjustment(Delete);
                val.Command = "DELETEFORFUND";
                val.Label.Text = "Remove";
                return val;
            }
        }
        #endregion

        #region ForMetaDataGroup Configurations

        /// <summary>
        /// List state for donations in one metadata group, loaded through Donation.App's
        /// GetByMetaDataGroupID and matched on MetaDataGroupID; it points at the layout command
        /// FORMETADATAGROUPFORM.
        /// </summary>
        public virtual StateConfiguration ForMetaDataGroup
        {
            get
            {
                var val = RunAdjustment(Grid);
                val.Command = "FORMETADATAGROUP";
                val.LayoutCommand = "FORMETADATAGROUPFORM";
                val.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByMetaDataGroupID");
                val.OperatingOnTypeMatchPropertyName = nameof(MetaDataGroupID);
                return val;
            }
        }

        #endregion
    }

}
