/*
 * Builds the grid, new, edit and delete configurations that DonationView uses when donations are
 * listed under a parent record: a meta data group, a solicitor person, an initial thank-you or a
 * recurring donation template. Each property hands a base configuration (Grid, GridForm, New,
 * NewForm, Edit, EditForm or Delete) to RunAdjustment and then changes the result through chained
 * Do calls. The pieces are linked only by matching strings. A state's LayoutCommand equals the
 * LayoutCommand set on its form, and the renamed menu and toolbar entries equal the names of the
 * Delete... action properties. Because every property is an expression-bodied getter, the whole
 * chain runs again on each read.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationView :
        CrudViewBaseSimple<Donation, Donation.Full, Donation.App, Data.tw_Donation, Guid>
    {

        #region Layouts

        #region Relationships

        #region MetaDataGroupID

        /// <summary>
        /// Grid layout for donations under a meta data group. Inside the grid it drops the
        /// MetaDataGroupTitle column, points the context menu's Delete entry at
        /// DeleteForMetaDataGroup and makes a double-click run EditParentDynamic. AdjustGridSort
        /// runs only when GridForm supplied no InitialSort, so an existing sort is kept.
        /// BottomToolbar may be null, which is why it is reached through ?. here. Focus is chosen
        /// last, so it reflects the item list after all the changes above.
        /// </summary>
        public virtual LayoutConfiguration ForMetaDataGroupForm =>
            RunAdjustment(GridForm)
                .Do(_ => _.LayoutCommand = "FORMETADATAGROUPFORM")
                .Do(_ => _.Items.ChangeBy(a => a is GridConfiguration, a => ((GridConfiguration) a)
                    .Do(c => c.ColumnSetup.RemoveBy("MetaDataGroupTitle"))
                    .Do(c => c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        // Points the entry at the DeleteForMetaDataGroup property by name and
                        // titles it Remove, matching that action's label. ChangeBy receives the
                        // same entry object back as its replacement.
                        x.PropertyName = "DeleteForMetaDataGroup";
                        x.Title = "Remove";
                        return x;
                    }))
                    .Do(c => c.DoubleClickPropertyName = "EditParentDynamic")))
                .Do(_ => { if (_.InitialSort == null) AdjustGridSort(_); })
                .Do(_ => _.TopToolbar.ChangePropertyName("Delete", "DeleteForMetaDataGroup"))
                .Do(_ => _.Label = LabelConfiguration.TextOnly("Donations"))
                .Do(_ => _.BottomToolbar?.RemoveBy("Tree"))
                .Do(_ => _.FocusPropertyName = FirstFocusableField(_.Items));

        /// <summary>
        /// Header that NewForMetaDataGroupForm puts first. The with block reads Title from the
        /// __view context, so the parent's title shows in bold.
        /// </summary>
        [TemplateField] public string NewForMetaDataGroupTemplate =>
                "<div class='tw-info-header'>Add Donation to Meta Data Group <b>" +
                "{{#with __view}}{{Title}}{{/with}}" +
                "</b></div>";

        /// <summary>
        /// The command NEWFORMETADATAGROUP opens the layout whose LayoutCommand is
        /// NEWFORMETADATAGROUPFORM, which is NewForMetaDataGroupForm below. The label has no text,
        /// only the add-new icon.
        /// </summary>
        public virtual StateConfiguration NewForMetaDataGroup =>
            RunAdjustment(New)
                .Do(_ => _.Command = "NEWFORMETADATAGROUP")
                .Do(_ => _.LayoutCommand = "NEWFORMETADATAGROUPFORM")
                .Do(_ => _.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"));

        /// <summary>
        /// The header template goes in at index 0 and DonationID is then replaced in place by a
        /// vbox fieldset, so the header stays first. The toolbar's SaveNewAndContinue becomes
        /// SaveNewAndNew, and the Enter key is bound to that same name. Focus is picked only after
        /// every item change.
        /// </summary>
        public virtual LayoutConfiguration NewForMetaDataGroupForm =>
            RunAdjustment(NewForm)
                .Do(_ => new ParameterMap("DonationTitle", "DonationTitle"))
                .Do(_ => _.LayoutCommand = "NEWFORMETADATAGROUPFORM")
                .Do(_ => _.Items.RemoveBy("MetaDataGroupID"))
                .Do(_ => _.Label.Text = "Add Donation to Meta Data Group")
                .Do(_ => _.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMetaDataGroupTemplate")))
                .Do(_ => _.Items.ReplaceBy(x => x.PropertyName == "DonationID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                    Layout = FieldSetLayout.vbox,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                        }
                }))
                .Do(_ => _.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew"))
                .Do(_ => _.TopToolbar.SetEnter("SaveNewAndNew"))
                .Do(_ => _.FocusPropertyName = FirstFocusableField(_.Items));

        /// <summary>
        /// The command EDITFORMETADATAGROUP pairs with the EDITFORMETADATAGROUPFORM layout below.
        /// The label is icon-only.
        /// </summary>
        public virtual StateConfiguration EditForMetaDataGroup =>
            RunAdjustment(Edit)
                .Do(_ => _.Command = "EDITFORMETADATAGROUP")
                .Do(_ => _.LayoutCommand = "EDITFORMETADATAGROUPFORM")
                .Do(_ => _.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"));

        /// <summary>
        /// Edit layout without the MetaDataGroupID field. Here focus is set by MarkFirstFocusField
        /// on the items, not by assigning FocusPropertyName as the grid and new forms do.
        /// </summary>
        public virtual LayoutConfiguration EditForMetaDataGroupForm =>
            RunAdjustment(EditForm)
                .Do(_ => _.LayoutCommand = "EDITFORMETADATAGROUPFORM")
                .Do(_ => _.Items.RemoveBy("MetaDataGroupID"))
                .Do(_ => MarkFirstFocusField(_.Items))
            ;

        /// <summary>
        /// The grid's context menu entry and top toolbar button reach this action through its
        /// property name, so renaming the property breaks both links.
        /// </summary>
        public virtual ActionConfiguration DeleteForMetaDataGroup =>
            RunAdjustment(Delete)
                .Do(_ => _.Command = "DELETEFORMETADATAGROUP")
                .Do(_ => _.Label.Text = "Remove");


        #endregion

        #region SolicitorPersonID

        /// <summary>
        /// Grid state for one solicitor person's donations. Rows come from GetBySolicitorPersonID
        /// on Donation.App, and OperatingOnTypeMatchPropertyName ties the parent to the
        /// SolicitorPersonID property. The LayoutCommand FORPERSONFORM selects ForPersonForm.
        /// </summary>
        public virtual StateConfiguration ForPerson =>
            RunAdjustment(Grid)
                .Do(_ => _.Command = "FORPERSON")
                .Do(_ => _.LayoutCommand = "FORPERSONFORM")
                .Do(_ => _.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetBySolicitorPersonID"))
                .Do(_ => _.OperatingOnTypeMatchPropertyName = "SolicitorPersonID");

        /// <summary>
        /// Built like ForMetaDataGroupForm, but it removes the SolicitorPersonTitle column and
        /// sends deletes to DeleteForPerson.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm =>
            RunAdjustment(GridForm)
                .Do(_ => _.LayoutCommand = "FORPERSONFORM")
                .Do(_ => _.Items.ChangeBy(a => a is GridConfiguration, a => ((GridConfiguration) a)
                    .Do(c => c.ColumnSetup.RemoveBy("SolicitorPersonTitle"))
                    .Do(c => c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        // Must equal the DeleteForPerson property name; the Remove title matches
                        // that action's label.
                        x.PropertyName = "DeleteForPerson";
                        x.Title = "Remove";
                        return x;
                    }))
                    .Do(c => c.DoubleClickPropertyName = "EditParentDynamic")))
                .Do(_ => { if (_.InitialSort == null) AdjustGridSort(_); })
                .Do(_ => _.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson"))
                .Do(_ => _.Label = LabelConfiguration.TextOnly("Donations"))
                .Do(_ => _.BottomToolbar?.RemoveBy("Tree"))
                .Do(_ => _.FocusPropertyName = FirstFocusableField(_.Items));

        /// <summary>
        /// Header that NewForPersonForm inserts at index 0, wrapped in the tw-info-header div.
        /// </summary>
        [TemplateField] public string NewForPersonTemplate =>
                "<div class='tw-info-header'>Add Donation to Person <b>" +
                "{{#with __view}}{{null}}{{/with}}" +
                "</b></div>";

        /// <summary>
        /// Pairs with NewForPersonForm through the NEWFORPERSONFORM layout command.
        /// </summary>
        public virtual StateConfiguration NewForPerson =>
            RunAdjustment(New)
                .Do(_ => _.Command = "NEWFORPERSON")
                .Do(_ => _.LayoutCommand = "NEWFORPERSONFORM")
                .Do(_ => _.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"));

        /// <summary>
        /// Same steps as NewForMetaDataGroupForm, with SolicitorPersonID removed instead. The
        /// header template still ends up first, and focus is computed last.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm =>
            RunAdjustment(NewForm)
                .Do(_ => new ParameterMap("DonationTitle", "DonationTitle"))
                .Do(_ => _.LayoutCommand = "NEWFORPERSONFORM")
                .Do(_ => _.Items.RemoveBy("SolicitorPersonID"))
                .Do(_ => _.Label.Text = "Add Donation to Person")
                .Do(_ => _.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate")))
                .Do(_ => _.Items.ReplaceBy(x => x.PropertyName == "DonationID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                    Layout = FieldSetLayout.vbox,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                        }
                }))
                .Do(_ => _.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew"))
                .Do(_ => _.TopToolbar.SetEnter("SaveNewAndNew"))
                .Do(_ => _.FocusPropertyName = FirstFocusableField(_.Items));

        /// <summary>
        /// Pairs with EditForPersonForm through the EDITFORPERSONFORM layout command.
        /// </summary>
        public virtual StateConfiguration EditForPerson =>
            RunAdjustment(Edit)
                .Do(_ => _.Command = "EDITFORPERSON")
                .Do(_ => _.LayoutCommand = "EDITFORPERSONFORM")
                .Do(_ => _.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"));

        /// <summary>
        /// Edit layout without SolicitorPersonID. Focus is marked on the remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm =>
            RunAdjustment(EditForm)
                .Do(_ => _.LayoutCommand = "EDITFORPERSONFORM")
                .Do(_ => _.Items.RemoveBy("SolicitorPersonID"))
                .Do(_ => MarkFirstFocusField(_.Items))
            ;

        /// <summary>
        /// The target of the renamed Delete entries in ForPersonForm. Its label matches their
        /// Remove title.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson =>
            RunAdjustment(Delete)
                .Do(_ => _.Command = "DELETEFORPERSON")
                .Do(_ => _.Label.Text = "Remove");


        #endregion

        #region InitialThankYouID

        /// <summary>
        /// Grid state for donations linked through InitialThankYouID. Rows come from
        /// GetByInitialThankYouID on Donation.App, and the LayoutCommand FORTHANKYOUFORM selects
        /// ForThankYouForm.
        /// </summary>
        public virtual StateConfiguration ForThankYou =>
            RunAdjustment(Grid)
                .Do(_ => _.Command = "FORTHANKYOU")
                .Do(_ => _.LayoutCommand = "FORTHANKYOUFORM")
                .Do(_ => _.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByInitialThankYouID"))
                .Do(_ => _.OperatingOnTypeMatchPropertyName = "InitialThankYouID");

        /// <summary>
        /// Same shape as the other relationship grids. It drops InitialThankYouTitle, routes
        /// deletes to DeleteForThankYou and applies a sort only when none is set.
        /// </summary>
        public virtual LayoutConfiguration ForThankYouForm =>
            RunAdjustment(GridForm)
                .Do(_ => _.LayoutCommand = "FORTHANKYOUFORM")
                .Do(_ => _.Items.ChangeBy(a => a is GridConfiguration, a => ((GridConfiguration) a)
                    .Do(c => c.ColumnSetup.RemoveBy("InitialThankYouTitle"))
                    .Do(c => c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        // Must equal the DeleteForThankYou property name so the menu entry reaches
                        // that action.
                        x.PropertyName = "DeleteForThankYou";
                        x.Title = "Remove";
                        return x;
                    }))
                    .Do(c => c.DoubleClickPropertyName = "EditParentDynamic")))
                .Do(_ => { if (_.InitialSort == null) AdjustGridSort(_); })
                .Do(_ => _.TopToolbar.ChangePropertyName("Delete", "DeleteForThankYou"))
                .Do(_ => _.Label = LabelConfiguration.TextOnly("Donations"))
                .Do(_ => _.BottomToolbar?.RemoveBy("Tree"))
                .Do(_ => _.FocusPropertyName = FirstFocusableField(_.Items));

        /// <summary>
        /// Header shown first in NewForThankYouForm. It takes the parent's Title from __view.
        /// </summary>
        [TemplateField] public string NewForThankYouTemplate =>
                "<div class='tw-info-header'>Add Donation to Thank You <b>" +
                "{{#with __view}}{{Title}}{{/with}}" +
                "</b></div>";

        /// <summary>
        /// Pairs with NewForThankYouForm through the NEWFORTHANKYOUFORM layout command.
        /// </summary>
        public virtual StateConfiguration NewForThankYou =>
            RunAdjustment(New)
                .Do(_ => _.Command = "NEWFORTHANKYOU")
                .Do(_ => _.LayoutCommand = "NEWFORTHANKYOUFORM")
                .Do(_ => _.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"));

        /// <summary>
        /// Same steps as the other new forms, with InitialThankYouID removed. DonationID is boxed
        /// in a vbox fieldset sized Anchor95, and Enter triggers SaveNewAndNew.
        /// </summary>
        public virtual LayoutConfiguration NewForThankYouForm =>
            RunAdjustment(NewForm)
                .Do(_ => new ParameterMap("DonationTitle", "DonationTitle"))
                .Do(_ => _.LayoutCommand = "NEWFORTHANKYOUFORM")
                .Do(_ => _.Items.RemoveBy("InitialThankYouID"))
                .Do(_ => _.Label.Text = "Add Donation to Thank You")
                .Do(_ => _.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForThankYouTemplate")))
                .Do(_ => _.Items.ReplaceBy(x => x.PropertyName == "DonationID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                    Layout = FieldSetLayout.vbox,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                        }
                }))
                .Do(_ => _.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew"))
                .Do(_ => _.TopToolbar.SetEnter("SaveNewAndNew"))
                .Do(_ => _.FocusPropertyName = FirstFocusableField(_.Items));

        /// <summary>
        /// Pairs with EditForThankYouForm through the EDITFORTHANKYOUFORM layout command.
        /// </summary>
        public virtual StateConfiguration EditForThankYou =>
            RunAdjustment(Edit)
                .Do(_ => _.Command = "EDITFORTHANKYOU")
                .Do(_ => _.LayoutCommand = "EDITFORTHANKYOUFORM")
                .Do(_ => _.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"));

        /// <summary>
        /// Edit layout without InitialThankYouID. Focus is marked on the remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForThankYouForm =>
            RunAdjustment(EditForm)
                .Do(_ => _.LayoutCommand = "EDITFORTHANKYOUFORM")
                .Do(_ => _.Items.RemoveBy("InitialThankYouID"))
                .Do(_ => MarkFirstFocusField(_.Items))
            ;

        /// <summary>
        /// The target of the renamed Delete entries in ForThankYouForm, under the command
        /// DELETEFORTHANKYOU.
        /// </summary>
        public virtual ActionConfiguration DeleteForThankYou =>
            RunAdjustment(Delete)
                .Do(_ => _.Command = "DELETEFORTHANKYOU")
                .Do(_ => _.Label.Text = "Remove");


        #endregion

        #region DonationRecurTemplateID

        /// <summary>
        /// Grid state for donations of one recurring template. Rows come from
        /// GetByDonationRecurTemplateID on Donation.App and are matched on DonationRecurTemplateID,
        /// with the layout command FORDONATIONRECURTEMPLATEFORM.
        /// </summary>
        public virtual StateConfiguration ForDonationRecurTemplate =>
            RunAdjustment(Grid)
                .Do(_ => _.Command = "FORDONATIONRECURTEMPLATE")
                .Do(_ => _.LayoutCommand = "FORDONATIONRECURTEMPLATEFORM")
                .Do(_ => _.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByDonationRecurTemplateID"))
                .Do(_ => _.OperatingOnTypeMatchPropertyName = "DonationRecurTemplateID");

        #endregion

        #endregion
        #endregion

    }

}
