/*
 * Defines the admin CRUD view for payment plan policy records: the attribute-tagged fields, the
 * grid columns and toolbar, the new and edit forms, and three custom actions. The forms build on
 * each other. NewFormFields lists the inputs, AdjustNewForm swaps the fee inputs for two-decimal
 * number fields and drops the parent picker, and AdjustEditForm reuses that result before
 * re-adding the parent picker with a title template. The test bench works as a loop: TestBench
 * opens TestBenchForm seeded with today's date, and its button runs RunTimelineMath, which writes
 * OutputDate back into the form.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The five generic arguments tie this view to the PaymentPlanPolicy record, its Full and App
    /// types, the tw_PaymentPlanPolicy data row, and a Guid key, matching PaymentPlanPolicyID
    /// below.
    /// </summary>
    public class PaymentPlanPolicyView : CrudViewBaseSimple<PaymentPlanPolicy
                                                             , PaymentPlanPolicy.Full
                                                             , PaymentPlanPolicy.App
                                                             , Data.tw_PaymentPlanPolicy
                                                             , System.Guid>
    {


        #region 'Content'
        /// <summary>
        /// Has no NewValue, picklist or foreign-key metadata like the stored fields below. It
        /// appears only as the first, zero-width entry in AdjustGridColumns.
        /// </summary>
        [DataField]
        [NiceName("Has Parent?")]
        public bool HasParent { get; set; }

        /// <summary>
        /// Opens the test bench. LayoutCommand must equal the LayoutCommand declared in
        /// TestBenchForm, and Command must equal the "TestBench" toolbar item added in
        /// AdjustGridForm.
        /// </summary>
        public StateConfiguration TestBench
        {
            get
            {
                var action = new StateConfiguration()
                {
                    Command = "TestBench",
                    LayoutCommand = "TestBenchForm",
                    Label = LabelConfiguration.TextAndIcon("Test Bench", "tw-icon-wrench"),
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // The returned Year, Month and Day names match the form's DataFields, so
                        // the bench opens prefilled with the current UTC date rather than empty
                        // boxes.
                        var now = System.DateTime.UtcNow;
                        return new { Year = now.Year, Month = now.Month, Day = now.Day };
                    })
                };

                return action;
            }
        }

        /// <summary>
        /// The record-level copy itself is done by a method looked up by the string "Copy" on
        /// PaymentPlanPolicy.App. Renaming that method without updating the string breaks this
        /// action.
        /// </summary>
        public ActionConfiguration Copy
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "Copy",
                    Label = LabelConfiguration.TextAndIconAndQtip("Copy", "tw-icon-copy", "Copy Selected Event"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.MethodInvoke(typeof(PaymentPlanPolicy.App), "Copy"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(PaymentPlanPolicy) }
                };

                return action;
            }
        }

        /// <summary>
        /// Wired to the Button inside TestBenchForm by the command name "RunTimelineMath".
        /// ApplyParametersOnReturn lists "OutputDate" so the value placed in results.Data is
        /// written back into the open form.
        /// </summary>
        public ActionConfiguration RunTimelineMath
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "RunTimelineMath",
                    Label = LabelConfiguration.TextAndIcon("Run", "tw-icon-go"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ApplyParametersOnReturn = new List<string>(
                                                            new string[] { "OutputDate" }),
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts from the shared Success collection and only attaches Data. No
                        // validation failure is ever added, so the caller always sees success
                        // unless the date construction throws.
                        Common.Lib.Validation.ValidationResultCollection results = Common.Lib.Validation.ValidationResultCollection.Success;

                        // Missing parameters fall back to 2020-01-01. An impossible date such as
                        // Month 13 or Day 31 in February makes the DateTime constructor below
                        // throw ArgumentOutOfRangeException.
                        int year = p.GetValueOr<int>("Year", 2020);
                        int month = p.GetValueOr<int>("Month", 1);
                        int day = p.GetValueOr<int>("Day", 1);
                        // Defaults to "Daily" when the form sends no CollectionTimeline. The value
                        // is otherwise used as given, so it must be one the GetNextCollectionDate
                        // logic understands.
                        var collectionTimeline = p.GetValueOr<string>("CollectionTimeline", "Daily");
                        // A throwaway policy object with only CollectionTimeline set. It is never
                        // saved, so running the bench does not touch stored records despite
                        // CausesDataChange.
                        var paymentPlanPolicy = new PaymentPlanPolicy.Full();
                        paymentPlanPolicy.CollectionTimeline = collectionTimeline;

                        // For example, with the defaults the call receives a "Daily" policy and
                        // 2020-01-01, and whatever date it returns becomes OutputDate.
                        var nextInvoiceDate = PaymentPlanPolicy.App.GetNextCollectionDate(paymentPlanPolicy, new System.DateTime(year, month, day));
                        // The anonymous property name must stay "OutputDate", because both
                        // ApplyParametersOnReturn and the form's {{OutputDate}} template look it
                        // up by that string.
                        results.Data = new { OutputDate = nextInvoiceDate };

                        return results;
                        
                    })
                };

                return action;
            }
        }

        /// <summary>
        /// The layout behind the test bench. DataFields must include every name the bench reads or
        /// writes (OutputDate, Year, Month, Day), and ListenForDataChanges lets the result label
        /// refresh after RunTimelineMath returns.
        /// </summary>
        public LayoutConfiguration TestBenchForm
        {
            get
            {
                FormConfiguration formConfiguration = new FormConfiguration()
                {
                    LayoutCommand = "TestBenchForm",
                    Label = LabelConfiguration.TextOnly("'Measure Once, Cut Twice' -Ghandi"),
                    DataFields = new List<string>(new string[] { "OutputDate", "Year", "Month", "Day" }),
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>(new ToolbarItemConfiguration[] { ToolbarItemConfiguration.Action("Close") }),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FieldSetConfiguration()
                        {
                            // Fixed open, so the inputs and the Run button are always visible.
                            Collapsed = false,
                            Collapsible = false,
                            Label = LabelConfiguration.TextOnly("Check Collection Timeline Math"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto("CollectionTimeline"),
                                new FH(new FFH()
                                {
                                    FieldConfiguration.TextBox("Year", "Year"),
                                    FieldConfiguration.TextBox("Month", "Month"),
                                    FieldConfiguration.TextBox("Day", "Day"),
                                    FieldConfiguration.Button("RunTimelineMath")
                                }),
                                FieldConfiguration.TemplateField("{{OutputDate}}")
                                .WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "OutputDate",
                                    Type = DataAwareChangeTypeEnum.Label
                                })
                            },
                        }
                    }
                };

                return formConfiguration;
            }
        }

        /// <summary>
        /// Copy is offered to every user. The Test Bench button is added only when PermissionHelper
        /// reports a JalmeVo admin.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {


            
            // Copy is added before Test Bench, so it appears first whenever both are present.
            layout.TopToolbar.Add(Common.Admin.Views.ToolbarItemConfiguration.Action("Copy"));

            // This check runs each time the grid form is adjusted, so the Test Bench button
            // follows the current user's permission rather than a cached value.
            if (Common.Lib.PermissionHelper.CurrentUserIsJalmeVoAdmin())
            {
                layout.TopToolbar.Add(
                        Common.Admin.Views.ToolbarItemConfiguration.Action("TestBench")
                        .WithLabel(Common.Admin.Views.LabelConfiguration.TextAndIcon("<em>Test Bench</em>", "tw-icon-wrench"))
                        );

            }
            
            return layout;
        }

        /// <summary>
        /// The incoming Columns list is discarded and replaced by this fixed set. The list is
        /// shorter than, and differs from, the one in the GridColumns property below.
        /// </summary>
        public override List<Common.Admin.Views.GridColumnConfiguration> AdjustGridColumns
            (List<Common.Admin.Views.GridColumnConfiguration> Columns)
        {
            Columns = new List<Common.Admin.Views.GridColumnConfiguration>() {
                     Common.Admin.Views.GridColumnConfiguration.Simple("HasParent", 0),
 Common.Admin.Views.GridColumnConfiguration.Simple("Title", 100),
 Common.Admin.Views.GridColumnConfiguration.Simple("PaymentPlanPolicyID", 0),
 Common.Admin.Views.GridColumnConfiguration.Simple("AllowOffline", 50),
 Common.Admin.Views.GridColumnConfiguration.Simple("AllowACH", 50),
 Common.Admin.Views.GridColumnConfiguration.Simple("AllowCreditCard", 50),
 Common.Admin.Views.GridColumnConfiguration.Simple("RequirePaymentMethodInPlace", 50),
 Common.Admin.Views.GridColumnConfiguration.Simple("Default", 100),
 Common.Admin.Views.GridColumnConfiguration.Simple("Active", 100),
                }; return Columns;
        }

        /// <summary>
        /// Running AdjustNewForm first gives the edit form the same two-decimal fee inputs. The
        /// parent picker removed there is then re-inserted here, so a parent policy can be chosen
        /// only when editing.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout = AdjustNewForm(layout);
            // AdjustNewForm has already removed this field. Repeating the removal ensures the
            // insert below does not leave two copies.
            layout.Items.RemoveBy("ParentPaymentPlanPolicyID");
            // The anchor "CollectionTransactionPercentage" must still exist in the layout. The
            // {{ParentPaymentPlanPolicyTitle}} template depends on that title being loaded, which
            // EditFormAdditionalDataFields arranges.
            layout.Items.InsertAfter("CollectionTransactionPercentage", Common.Admin.Views.FieldConfiguration.Auto("ParentPaymentPlanPolicyID")
                .WithTemplate("{{ParentPaymentPlanPolicyTitle}}")
                .WithDataAwareness(new Common.Admin.Views.DataAwareChangeConfiguration()
                {
                    PropertyName = "ParentPaymentPlanPolicyID",
                    Type = Common.Admin.Views.DataAwareChangeTypeEnum.List,
                    Value = null,
                }));
            return layout;
        }

        /// <summary>
        /// Builds the record a new form starts from. The default from App.New() is adjusted so that
        /// every fee field begins at zero.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    // The eight fee properties carry no NewValue attribute, and the four
                    // percentages are nullable. The assignments below therefore give the new form
                    // 0 instead of null or an unset value.
                    PaymentPlanPolicy newRecord = PaymentPlanPolicy.App.New();
                    // Flat fees use decimal literals. The percentage lines assign int 0, which
                    // converts implicitly to decimal?.
                    newRecord.OfflineFlatFee = 0m;
                    newRecord.OfflinePercentage = 0;
                    newRecord.CreditCardFlatFee = 0m;
                    newRecord.CreditCardPercentage = 0;
                    newRecord.ACHFlatFee = 0m;
                    newRecord.ACHPercentage = 0;
                    newRecord.CollectionTransactionFlatFee = 0m;
                    newRecord.CollectionTransactionPercentage = 0;
                    return newRecord;

                });
            }
        }
        /// <summary>
        /// Mutates the passed layout in place and returns it. Each ReplaceBy key must match a name
        /// in NewFormFields, or that field keeps its default input.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // The parent link is kept off the new form. AdjustEditForm puts it back for existing
            // records.
            layout.Items.RemoveBy("ParentPaymentPlanPolicyID");

            // All eight fee inputs share the same settings: negatives and decimals allowed,
            // rounded to two decimal places. Flat and percentage fees are therefore entered the
            // same way.
            layout.Items.ReplaceBy("OfflineFlatFee",
                Common.Admin.Views.FieldConfiguration.NumberField("OfflineFlatFee", "Offline Flat Fee", new NumberFieldConfiguration()
                {
                    AllowNegatives = true,
                    AllowDecimals = true,
                    DecimalPrecision = 2
                }));

            layout.Items.ReplaceBy("OfflinePercentage",
                Common.Admin.Views.FieldConfiguration.NumberField("OfflinePercentage", "Offline Percentage Fee", new NumberFieldConfiguration()
                {
                    AllowNegatives = true,
                    AllowDecimals = true,
                    DecimalPrecision = 2
                }));

            layout.Items.ReplaceBy("CreditCardFlatFee",
                Common.Admin.Views.FieldConfiguration.NumberField("CreditCardFlatFee", "Credit Card Flat Fee", new NumberFieldConfiguration()
                {
                    AllowNegatives = true,
                    AllowDecimals = true,
                    DecimalPrecision = 2
                }));

            layout.Items.ReplaceBy("CreditCardPercentage",
                Common.Admin.Views.FieldConfiguration.NumberField("CreditCardPercentage", "Credit Card Percentage Fee", new NumberFieldConfiguration()
                {
                    AllowNegatives = true,
                    AllowDecimals = true,
                    DecimalPrecision = 2
                }));

            layout.Items.ReplaceBy("ACHFlatFee",
                Common.Admin.Views.FieldConfiguration.NumberField("ACHFlatFee", "ACH Flat Fee", new NumberFieldConfiguration()
                {
                    AllowNegatives = true,
                    AllowDecimals = true,
                    DecimalPrecision = 2
                }));
            layout.Items.ReplaceBy("ACHPercentage",
                Common.Admin.Views.FieldConfiguration.NumberField("ACHPercentage", "ACH Percentage Fee", new NumberFieldConfiguration()
                {
                    AllowNegatives = true,
                    AllowDecimals = true,
                    DecimalPrecision = 2
                }));


            layout.Items.ReplaceBy("CollectionTransactionFlatFee",
                Common.Admin.Views.FieldConfiguration.NumberField("CollectionTransactionFlatFee", "Collection Transaction Flat Fee", new NumberFieldConfiguration()
                {
                    AllowNegatives = true,
                    AllowDecimals = true,
                    DecimalPrecision = 2
                }));
            layout.Items.ReplaceBy("CollectionTransactionPercentage",
                Common.Admin.Views.FieldConfiguration.NumberField("CollectionTransactionPercentage", "Collection Transaction Percentage Fee", new NumberFieldConfiguration()
                {
                    AllowNegatives = true,
                    AllowDecimals = true,
                    DecimalPrecision = 2
                }));


            return layout;
        }

        #endregion

        #region 'Values'
        /// <summary>
        /// A new Guid is generated for each new record. The key stays hidden and disabled, and it
        /// reaches the form only through NewFormAdditionalDataFields.
        /// </summary>
        [PrimaryKey]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Payment Plan Policy")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid PaymentPlanPolicyID { get; set; }

        /// <summary>
        /// Capped at 150 characters. Title is the display text both foreign keys below pull into
        /// their *Title properties, and the grid sorts by it initially.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(150)]
        [NewValue("")]
        public virtual System.String Title { get; set; }

        [IsRequired]
        [NiceName("Allow Offline")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean AllowOffline { get; set; }

        [IsRequired]
        [NiceName("AllowACH")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean AllowACH { get; set; }

        [IsRequired]
        [NiceName("Allow Credit Card")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean AllowCreditCard { get; set; }

        /// <summary>
        /// The shown label reads "Require Immediate Full Payment", but like the other flags here it
        /// defaults to true for new records.
        /// </summary>
        [IsRequired]
        [NiceName("Require Immediate Full Payment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean RequireImmediateFullPayment { get; set; }

        [IsRequired]
        [NiceName("Require Payment Method In Place")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean RequirePaymentMethodInPlace { get; set; }

        /// <summary>
        /// The only boolean in this group without IsRequired, and the only one that defaults to
        /// false.
        /// </summary>
        [NiceName("Require Backup Payment Method In Place")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual System.Boolean RequireBackupPaymentMethodInPlace { get; set; }

        /// <summary>
        /// The flat fees are non-nullable decimals, while the matching percentages are decimal?
        /// even though they are marked IsRequired.
        /// </summary>
        [IsRequired]
        [NiceName("Offline Flat Fee")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Decimal OfflineFlatFee { get; set; }

        [IsRequired]
        [NiceName("Offline Percentage")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Decimal? OfflinePercentage { get; set; }

        [IsRequired]
        [NiceName("Credit Card Flat Fee")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Decimal CreditCardFlatFee { get; set; }

        [IsRequired]
        [NiceName("Credit Card Percentage")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Decimal? CreditCardPercentage { get; set; }

        [IsRequired]
        [NiceName("ACH Flat Fee")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Decimal ACHFlatFee { get; set; }

        [IsRequired]
        [NiceName("ACH Percentage")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Decimal? ACHPercentage { get; set; }

        [NiceName("Fee Note Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        [IsHtmlEditor]
        public virtual System.String FeeNotePublic { get; set; }

        [NiceName("Fee Note Internal")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual System.String FeeNoteInternal { get; set; }

        /// <summary>
        /// SelectOnly mode is combined with AllowNew, and the EmptyText invites typing a new name.
        /// Values are capped at 50 characters.
        /// </summary>
        [IsRequired]
        [NiceName("Default Terms")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicyDefaultTermsPickList)
    , Mode = Common.Admin.Views.PicklistMode.SelectOnly
    , AllowNew = true
    , EmptyText = "Type a new name or select from list"
    , Tooltip = "List of Default Terms"
    )]
        public virtual System.String DefaultTerms { get; set; }

        [NiceName("Default Invoice Memo")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual System.String DefaultInvoiceMemo { get; set; }

        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual System.Boolean Default { get; set; }

        /// <summary>
        /// The display strings are HTML spans. DoNotEncode lets the markup render as styled text
        /// instead of showing literal tags.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean Active { get; set; }

        [IsRequired]
        [NiceName("Is System")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean IsSystem { get; set; }

        [PicklistField(PicklistName = typeof(PaymentPlanPolicyCollectionCodePickList)
        , Mode = Common.Admin.Views.PicklistMode.SelectOnly
        )]
        [IsRequired]
        [NiceName("Collection Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual System.String CollectionCode { get; set; }

        [PicklistField(PicklistName = typeof(PaymentPlanPolicyCollectionTimelinePickList)
        , Mode = Common.Admin.Views.PicklistMode.SelectOnly
        )]
        [IsRequired]
        [NiceName("Collection Timeline")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual System.String CollectionTimeline { get; set; }

        [PicklistField(PicklistName = typeof(PaymentPlanPolicyCollectionPerPickList)
        , Mode = Common.Admin.Views.PicklistMode.SelectOnly
        )]
        [IsRequired]
        [NiceName("Collection Per")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual System.String CollectionPer { get; set; }

        [IsRequired]
        [NiceName("Collection Transaction Flat Fee")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Decimal CollectionTransactionFlatFee { get; set; }

        [IsRequired]
        [NiceName("Collection Transaction Percentage")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Decimal? CollectionTransactionPercentage { get; set; }

        /// <summary>
        /// A self-reference to another policy. The foreign key copies the parent's Title into
        /// ParentPaymentPlanPolicyTitle, and a null value means the policy has no parent.
        /// </summary>
        [ForeignKey(typeof(PaymentPlanPolicy)
        , "Title"
        , "ParentPaymentPlanPolicyTitle"
        , "Parent Payment Plan Policy"
        )]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicyParentPickList)
        , Mode = Common.Admin.Views.PicklistMode.SelectOnly
        )]
        [NiceName("Parent Payment Plan Policy")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid? ParentPaymentPlanPolicyID { get; set; }

        /// <summary>
        /// Filled through the foreign key above rather than entered directly. It is listed in
        /// EditFormAdditionalDataFields so the edit form's template can show it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Parent Payment Plan Policy")]
        public System.String ParentPaymentPlanPolicyTitle { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on a new record and are disabled,
        /// so users cannot edit them in the forms.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// A second self-reference, filled like the parent link. Its picklist type is nested in
        /// PaymentPlanPolicy rather than being a standalone picklist class.
        /// </summary>
        [ForeignKey(typeof(PaymentPlanPolicy)
        , "Title"
        , "SecondaryPaymentPlanPolicyTitle"
        , "Secondary Payment Plan Policy"
        )]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicy.PaymentPlanPolicyPickList)
        , Mode = Common.Admin.Views.PicklistMode.SelectOnly
        )]
        [NiceName("Secondary Payment Plan Policy")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid? SecondaryPaymentPlanPolicyID { get; set; }

        /// <summary>
        /// Loaded for the edit form through EditFormAdditionalDataFields, the same way as the
        /// parent title.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Secondary Payment Plan Policy")]
        public System.String SecondaryPaymentPlanPolicyTitle { get; set; }

        /// <summary>
        /// Maps each property name to a pixel width. PaymentPlanPolicyID is given width 0. The two
        /// policy links are shown by their ID columns, not their title columns.
        /// </summary>
        public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
        {
            get
            {
                
                
                Common.Admin.Views.FastColumnList builder = new Common.Admin.Views.FastColumnList()
                {
                        { "Title", 240},
                        { "PaymentPlanPolicyID", 0},
                        { "AllowOffline", 108},
                        { "AllowACH", 72},
                        { "AllowCreditCard", 135},
                        { "RequireImmediateFullPayment", 243},
                        { "RequirePaymentMethodInPlace", 243},
                        { "RequireBackupPaymentMethodInPlace", 297},
                        { "OfflineFlatFee", 120},
                        { "OfflinePercentage", 120},
                        { "CreditCardFlatFee", 120},
                        { "CreditCardPercentage", 120},
                        { "ACHFlatFee", 120},
                        { "ACHPercentage", 120},
                        { "FeeNotePublic", 120},
                        { "FeeNoteInternal", 120},
                        { "DefaultTerms", 120},
                        { "DefaultInvoiceMemo", 120},
                        { "Default", 63},
                        { "Active", 54},
                        { "IsSystem", 72},
                        { "CollectionCode", 120},
                        { "CollectionTimeline", 120},
                        { "CollectionPer", 120},
                        { "CollectionTransactionFlatFee", 120},
                        { "CollectionTransactionPercentage", 120},
                        { "ParentPaymentPlanPolicyID", 120},
                        { "SecondaryPaymentPlanPolicyID", 120}
                };
                    
                
                return builder;
            }
        }


        public override string GridLabelText => "Payment Plan Policies";

        /// <summary>
        /// Rows are first ordered by Title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = "Title", Direction = SortDirection.ASC };

        /// <summary>
        /// Extends the base toolbar rather than replacing it, so any tools the base class adds are
        /// kept.
        /// </summary>
        public override List<Common.Admin.Views.ToolbarItemConfiguration> GridTopToolbar()
        {
            var ret = base.GridTopToolbar();

            // Places an Active-status filter after the item the predicate matches. Its default
            // value is the string "true", so the grid opens filtered on active records.
            ret.InsertAfter(t => t.Type == ToolbarItemType.Tool,
                 Common.Admin.Views.ToolbarItemConfiguration.Picklist(typeof(Common.Admin.Views.ActiveColumnFilter)
                , "Active"
                , PrimitiveType.BooleanCombo
                , "By Active Status", 120
                , false, true, false, true, "true"
                )
            );

            return ret;
        }

        /// <summary>
        /// {{Title}} is a placeholder filled from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Payment Plan Policy: {{Title}}";
            }
        }

        /// <summary>
        /// The edit form is the new form's field list plus a tab of related data, so any field
        /// added to NewFormFields also shows up when editing.
        /// </summary>
        public override System.Collections.Generic.List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
               // An override list, when set, takes precedence. Otherwise the new-form fields are
               // passed through AdjustNewFormItems before the tab is appended.
               List<LayoutFieldConfiguration> fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(NewFormFields);

                // Each subview receives the "FORPAYMENTPLANPOLICY" key so it lists records related
                // to this policy. GetModifiableTab is keyed on the primary key name.
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        Common.Admin.Views.SubviewConfiguration.SimpleAsFit("Lead Contract Payment Schedules", typeof(LeadContractPaymentScheduleView), "FORPAYMENTPLANPOLICY"),
                        Common.Admin.Views.SubviewConfiguration.SimpleAsFit("Payment Plans", typeof(PaymentPlanView), "FORPAYMENTPLANPOLICY"),
                        GetModifiableTab("PaymentPlanPolicyID")
                    }
                });

                return fields;
            }
        }

        /// <summary>
        /// Extra fields loaded for editing beyond those on the form. With the current new-form list
        /// the result has seven names: PaymentPlanPolicyID, Created, CreatedBy, Modified,
        /// ModifiedBy, ParentPaymentPlanPolicyTitle and SecondaryPaymentPlanPolicyTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copying into a List lets names be appended without changing the array the
                // NewFormAdditionalDataFields getter returned.
                string[] dataFields = this.NewFormAdditionalDataFields;
                List<string> fields = dataFields.ToList<string>();

                // Each Contains check prevents a duplicate entry if the new-form list ever starts
                // including the same name.
                if (!fields.Contains(nameof(Created)))
                    fields.Add(nameof(Created));



                if (!fields.Contains(nameof(CreatedBy)))
                    fields.Add(nameof(CreatedBy));



                if (!fields.Contains(nameof(Modified)))
                    fields.Add(nameof(Modified));



                if (!fields.Contains(nameof(ModifiedBy)))
                    fields.Add(nameof(ModifiedBy));



                if (!fields.Contains(nameof(ParentPaymentPlanPolicyTitle)))
                    fields.Add(nameof(ParentPaymentPlanPolicyTitle));

                if (!fields.Contains(nameof(SecondaryPaymentPlanPolicyTitle)))
                    fields.Add(nameof(SecondaryPaymentPlanPolicyTitle));



                // Converted back to an array because the overridden property returns string[].
                dataFields = fields.ToArray();
                return dataFields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Payment Plan Policy";
            }
        }

        /// <summary>
        /// Returns a fresh list on each call, with 27 auto-typed fields in form order.
        /// AdjustNewForm and AdjustEditForm then rework parts of it by name.
        /// </summary>
        public override System.Collections.Generic.List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // ParentPaymentPlanPolicyID is listed here but removed again by AdjustNewForm. Its
                // position here does not decide where it appears when editing.
                return new List<LayoutFieldConfiguration>() {
    FieldConfiguration.Auto("Title"),
    FieldConfiguration.Auto("AllowOffline"),
    FieldConfiguration.Auto("AllowACH"),
    FieldConfiguration.Auto("AllowCreditCard"),
    FieldConfiguration.Auto("RequireImmediateFullPayment"),
    FieldConfiguration.Auto("RequirePaymentMethodInPlace"),
    FieldConfiguration.Auto("RequireBackupPaymentMethodInPlace"),
    FieldConfiguration.Auto("OfflineFlatFee"),
    FieldConfiguration.Auto("OfflinePercentage"),
    FieldConfiguration.Auto("CreditCardFlatFee"),
    FieldConfiguration.Auto("CreditCardPercentage"),
    FieldConfiguration.Auto("ACHFlatFee"),
    FieldConfiguration.Auto("ACHPercentage"),
    FieldConfiguration.Auto("FeeNotePublic"),
    FieldConfiguration.Auto("FeeNoteInternal"),
    FieldConfiguration.Auto("DefaultTerms"),
    FieldConfiguration.Auto("DefaultInvoiceMemo"),
    FieldConfiguration.Auto("Default"),
    FieldConfiguration.Auto("Active"),
    FieldConfiguration.Auto("IsSystem"),
    FieldConfiguration.Auto("CollectionCode"),
    FieldConfiguration.Auto("CollectionTimeline"),
    FieldConfiguration.Auto("CollectionPer"),
    FieldConfiguration.Auto("CollectionTransactionFlatFee"),
    FieldConfiguration.Auto("CollectionTransactionPercentage"),
    FieldConfiguration.Auto("ParentPaymentPlanPolicyID"),
    FieldConfiguration.Auto("SecondaryPaymentPlanPolicyID"),

    };
            }
        }

        /// <summary>
        /// The primary key has no visible field, so it is carried as an extra data field. The edit
        /// form's list is built from this one.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "PaymentPlanPolicyID"
            };
            }
        }

        #endregion

    }


}
