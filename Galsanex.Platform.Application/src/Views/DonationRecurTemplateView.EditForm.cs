/*
 * Builds the admin edit form for a recurring gift and defines how a new one is created and saved.
 * AdjustEditForm takes the layout it is given, adds extra data fields to it and replaces its items
 * with a fixed tree. That tree holds form fields, collapsible fieldsets, two boxes that embed
 * other views, and a tab strip of related-record subviews that each view picks by a string key.
 * NewMethodConfiguration names the factory for a blank record. SaveNewMethodConfiguration returns
 * a lambda that fills a RecurringGiftShape from the posted values and creates the gift, and only
 * after a successful create does it link donor profile members.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Admin CRUD view for a recurring gift, keyed by a Guid. It supplies the edit layout and how
    /// new records are built and saved.
    /// </summary>
    public partial class DonationRecurTemplateView : CrudViewBaseSimple<DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, tw_DonationRecurTemplate, Guid>
    {
        #region Extra
        #endregion
        #region Cruds
        #endregion
        #region AddedByTrackingData
        #endregion
        #region Layouts
        /// <summary>
        /// The layout passed in is changed in place. Its Items list is replaced outright, so any
        /// items it already held are discarded, and only the five named fields are added to
        /// DataFields. In the first row, GivingName and DonateAnonymously get sizes 8 and 4. The
        /// custom-form fieldset tests MetaDataGroupID with PropertyEquals against null, while its
        /// subview uses ContainerIsNull. The fieldset's parameter map renames
        /// DonationRecurTemplateID to ParentID and SystemClassID to ParentSystemClassID. The Custom
        /// Form Fields tab passes the same four names as a flat string array instead.
        /// </summary>
        public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustEditForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
        {
            // The layout below uses fields the base list does not hold, so they are added here.
            // OfflinePaymentInfo is removed, and the layout never places it.
            layout.DataFields = layout.DataFields
                                .AddTo("ParentTitle")
                                .AddTo("ParentSystemClassTitle")
                                .AddTo("DonorSearchName")
                                .AddTo("PaymentModeChoice")
                                .AddTo("SendRecurringGiftThankYou")
                                .RemoveBy(x => x == "OfflinePaymentInfo");
            // Sets a fixed text caption, so the title stays the same whatever record is open.
            layout.Label = LabelConfiguration.TextOnly("Edit Recurring Gift");
            // Top row: gift fields on the left, status and donor profile on the right. Below it
            // come notes, tracking data, then the related-record tabs.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                new FH(new FFH()
                {
                    new ContainerConfiguration()
                    {
                        // The custom form fieldset and its subview both react to MetaDataGroupID,
                        // so showing them depends on that value.
                        ContainerType = ContainerType.FullFloatingLeft,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH()
                            {
                                { FieldConfiguration.Auto("GivingName"), 8 },
                                { FieldConfiguration.CheckBox("DonateAnonymously"), 4 }
                            }),
                            FieldConfiguration.Auto("DonationCampaignID"),
                            FieldConfiguration.Auto("DonationAppealID"),
                            FieldConfiguration.Auto("FundID"),
                            FieldConfiguration.Auto("SendRecurringGiftThankYou"),
                            new FieldSetConfiguration()
                            {
                                Label = LabelConfiguration.TextOnly("Additional Donation Information"),
                                Collapsible = true, Collapsed = false,
                                Items = new List<LayoutFieldConfiguration>() 
                                {
                                    SubviewConfiguration.Simple("null",typeof(MetaDataGroupDynamicForm),"GRID")
                                    .WithDataAwareness(new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = "MetaDataGroupID",
                                            Type= DataAwareChangeTypeEnum.ContainerIsNull
                                        })
                                    .WithPropertyName("MetaDatas")
                                    .WithMap(new ParameterMap("DonationRecurTemplateID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
                                },
                                DataAwareness = new DataAwareChangeConfiguration()
                                    {
                                        PropertyName = "MetaDataGroupID",
                                        Value = null,
                                        Type = DataAwareChangeTypeEnum.PropertyEquals
                                    }
                            }
                        }
                    },
                    new ContainerConfiguration() 
                    {
                        ContainerType = ContainerType.FullFloatingLeft,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new BoxFormConfiguration()
                            {
                                // The status box reuses this same view class under the STATUS key.
                                Label = LabelConfiguration.TextOnly("Recurring Gift Information"),
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    SubviewConfiguration.Simple("null",typeof(DonationRecurTemplateView),"STATUS")
                                }
                            },new BoxFormConfiguration()
                            {
                                Label = LabelConfiguration.TextOnly("Donor Profile Information"),
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    SubviewConfiguration.Simple("null",typeof(DonationAdminEditView),"DONORPROFILEFORRECUR")
                                }
                            }
                        }
                    }
                }),
                new FieldSetConfiguration()
                {
                     Label = LabelConfiguration.TextOnly("Notes, Solicitor, In Memory, and In Honor"),
                     Collapsed = false, Collapsible = true,
                     Items = new List<LayoutFieldConfiguration>()
                     {
                         new Fast.Horizontal(new Fast.Fields.Horizontal(){"InMemoryOf","InHonorOf"}),
                         FieldConfiguration.Auto("SolicitorPersonID"),
                         FieldConfiguration.TextArea("PersonalizedNote","Personal Note")
                         .WithQuickTip("Use this space to save a personal note for the donor. This personal note will be saved so you can insert it later into communications with the donor. For example, when you write an email to a donor, you can insert the saved personal note into the email by using the {{PersonalizedNote}} marker. This personal note can also be exported to a spreadsheet along with all your other donor data by using the Export Wizard."),
                         FieldConfiguration.TextArea("DonorsNote","Note from Donor (Private)")
                         .WithQuickTip("Use this field to store any notes that the donor himself or herself made about this donation. These are notes that come directly from the donor, specifically. These notes will be visible only in the JalmeVo admin."),
                         FieldConfiguration.TextArea("Note","Internal Notes (Private)")
                         .WithQuickTip("Use this space to store any internal notes you would like to make about this donation. These notes will be visible only in the JalmeVo admin.")
                     }
                },
                
                ContainerConfiguration.Fieldset("Tracking Data",new FieldSetConfiguration()
                {
                    Collapsed = true, Collapsible = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("TrackingData")
                        .WithQuickTip("This field stores any information you collect via query strings in your embedded donation form (e.g., <iframe src=\"http://yourschool.schoolportal.example/embed/forms/donation?data1=value&data2=value\"). Contact JalmeVo for more information.")
                    }
                }),
                new TabConfiguration()
                {
                    Size=SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Donations",typeof(DonationView),"FORDONATIONRECURTEMPLATE"),
                        SubviewConfiguration.SimpleAsFit("Change Log",typeof(SimpleLogView),"MAIN").WithMap(new ParameterMap("DonationRecurTemplateID","ParentID")),
                        SubviewConfiguration.SimpleAsFit("Donation Subscriptions",typeof(PaymentSubscriptionView),"FORPARENT").WithMap(new ParameterMap("DonationRecurTemplateID","ParentID")),
                        SubviewConfiguration.SimpleAsFit("Offline Recurrences",typeof(DonationRecurTemplateScheduleView),"FORDONATIONRECURTEMPLATE"),
                        SubviewConfiguration.SimpleAsFit("Custom Form Fields",typeof(MetaDataValueView),"FORPARENT").WithMap(new string[]{"DonationRecurTemplateID","ParentID","SystemClassID","ParentSystemClassID"}),
                        GetModifiableTab("DonationRecurTemplateID")
                    }
                }
            };
            // The returned object is the same instance that was passed in. A caller that keeps its
            // own reference therefore sees these changes too.
            return layout;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Points new-record creation at DonationRecurTemplate.App by method name only, with no
        /// parameter types. The Grid method in the nested NiceView instead passes an explicit
        /// signature to GetMethod.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            // Each read builds a new MethodConfiguration object, so no configuration is cached or
            // shared between reads.
            get
            {
                // The factory is found by name as a string, so renaming NewFull on
                // DonationRecurTemplate.App is not caught at compile time.
                return MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "NewFull");
            }
        }
        
        /// <summary>
        /// Each read of this property builds a new lambda. The lambda keeps no state between calls,
        /// so every save starts from nothing.
        /// </summary>
        public override MethodConfiguration SaveNewMethodConfiguration
        {
            // The lambda's only input is p. The shape and result are locals, so two saves running
            // at once share nothing through this view.
            get
            {
                // The posted values p are used twice: once to fill the gift shape and again to
                // link profile members.
                return MethodConfiguration.LambdaMethod(p =>
                    {
                        // A new shape is made on every call, so values from an earlier save cannot
                        // leak into this one.
                        var shape = new RecurringGiftShape();
                        // The donor-profile step below reads shape.DonorProfileID, so linking
                        // profile members depends on this call having set that value from p. p is
                        // then passed on as a whole, and the member step can read more keys from
                        // it than the shape holds.
                        shape.ApplyDictionary(p);
                        // The gift is created first. If this fails, no profile members are added
                        // and the failure is returned as is.
                        var result = DonationRecurTemplate.App.CreateNew(shape);
                        // The member step runs only after CreateNew reports success. When it does
                        // run, += merges its outcome into the creation result. For example, if
                        // creation succeeds but adding members reports a problem, the merged
                        // result carries that problem, while the gift just created stays in place
                        // here.
                        if (result.WasSuccessful)
                        {
                            // This uses the DonorProfileID read from the posted values, not the
                            // view's own property. The result is combined with the creation
                            // result, so the caller sees the outcome of both steps.
                            result += DonorProfile.App.AddDonorProfileMembersForUI(shape.DonorProfileID, p);
                        }
                        // Two outcomes are possible here. One is the creation result alone, when
                        // CreateNew did not succeed. The other is the creation result merged with
                        // the member-linking result, when it did.
                        return result;
                    });
            }
        }
        #endregion
    }
}
