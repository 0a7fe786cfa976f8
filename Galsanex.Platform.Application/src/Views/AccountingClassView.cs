/*
 * Configures the screens for accounting classes: the grid, the new and edit forms, and a flow that
 * imports classes from QuickBooks Online. In that flow, the QuickBooksOnlineSync state opens
 * QuickBooksOnlineSyncForm. That form embeds this same view under the QBOCLASSES command. The
 * QBOCLASSES state lists QuickBooks Online classes and filters them against existing
 * QUICKBOOKS_ONLINE mappings. The user ticks rows in the QBOCLASSESFORM grid, and the QBOCreate
 * button reads those rows back through the QBOClasses property and creates classes from the ticked
 * ones. The edit form reuses the new-form fields and adds a tab of related subviews, and its load
 * method copies HierarchyTitle from the request onto the loaded record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;
namespace Galsanex.Platform.Application.Views
{
	public class AccountingClassView : CrudViewBaseSimple<AccountingClass, AccountingClass.Full, AccountingClass.App, Data.tw_AccountingClass, System.Guid>
	{
        /// <summary>
        /// Not one of the stored columns declared further down. HierarchyTitle is added to the
        /// grid, edit and new data fields, and EditMethodConfiguration copies it from the incoming
        /// parameters onto the record it loads.
        /// </summary>
        [DataField]
        [NiceName("Class Name")]
        public string HierarchyTitle { get; set; }

        [DataField]
        public string QbExternalTitle { get; set; }

        [DataField]
        public string QbExternalDescription { get; set; }

        [DataField]
        public string QbExternalvalue { get; set; }

        /// <summary>
        /// Entry state for the import flow, which opens the QuickBooksOnlineSyncForm layout. Its
        /// method returns only an anonymous object with aui set and fetches no data; the class list
        /// is loaded by the QBOCLASSES subview.
        /// </summary>
        public StateConfiguration QuickBooksOnlineSync
        {
            get
            {
                var x = new StateConfiguration();
                x.Command = "QuickBooksOnlineSync";
                x.LayoutCommand = "QuickBooksOnlineSyncForm";
                x.Label = LabelConfiguration.TextAndIcon("Sync Accounting Classes", "tw-icon-refresh");
                x.Method = MethodConfiguration.LambdaMethod(p => new
                {
                    aui = true,

                });
                return x;
            }
        }

        public StateConfiguration QBOClasses
        {
            get
            {
                var x = new StateConfiguration();
                x.Command = "QBOCLASSES";
                x.LayoutCommand = "QBOCLASSESFORM";
                x.Label = LabelConfiguration.TextAndIcon("QuickBooks Online Accounting Classes", "tw-icon-money");
                // Supplies the rows for the QBOCLASSESFORM grid. They are the QuickBooks Online
                // classes, filtered against the external values already present in
                // QUICKBOOKS_ONLINE mappings.
                x.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    List<QBOAccountingClass> classes = QBOAccountingClass.GetAllAccountingClasses();
                    List<AccountingClass.ApiResult> existing = AccountingClass.App.SearchApi(null, "QUICKBOOKS_ONLINE", true, null).PagedData;
                    // The projection of existing mapping values is rebuilt inside the lambda for
                    // every class. With 50 classes and 200 mappings this is up to 10,000 string
                    // comparisons.
                    var pulledUndone = classes.RemoveBy(c => existing.Select(y => y.MappingExternalValue).Contains(c.QbExternalValue));
                    return pulledUndone;
                });
                return x;
            }
        }

        public ActionConfiguration QBOCreate
        {
            get
            {
                var x = new ActionConfiguration();
                x.Command = "QBOCREATE";
                x.Label = LabelConfiguration.TextAndIcon("Create Accounting Classes", "tw-icon-check");
                // A selection is required and the first row is selected automatically, so the
                // button can run without the user clicking a row first.
                x.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // Marked as changing data. The QBOCLASSESFORM grid sets ListenForDataChanges, so
                // it can respond after a create.
                x.CausesDataChange = true;
                x.OperatingOnTypes = new List<Type>()
                {
                    typeof(AccountingClass),
                };
                x.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var result = ValidationResultCollection.Success;

                    // "QBOClasses" matches the WithPropertyName given to the class subview in
                    // QuickBooksOnlineSyncForm. Changing either name without the other leaves the
                    // list null.
                    var list = p.GetValueAsListOrNullNoArrayList<QBOAccountingClass>("QBOClasses");
                    // A null or empty list gives the "Please select Classes to map" message. A
                    // non-empty list where no row has Include set gives "Please select items to
                    // map". In both cases CreateFromQuickBooksOnline is not called.
                    if(list != null && list.Count > 0)
                    {
                        // Include is the property written by the grid's bulk checkbox. For
                        // example, of three rows with one ticked, only that one row is passed on.
                        var listPulled = list.Where(c => c.Include).ToList();
                        if (listPulled.Count > 0)
                            result += AccountingClass.App.CreateFromQuickBooksOnline(listPulled);
                        else
                            result.AddResult(String.Empty, "Please select items to map");
                    } else
                    {
                        result.AddResult(String.Empty, "Please select Classes to map");
                    }
                    
                    return result;
                });
                return x;
            }
        }

        /// <summary>
        /// Hosts the import flow. It shows the Class Name field, a field set holding the create
        /// button, and a subview of this view bound to QBOClasses. IgnoreDirty is set on this form.
        /// </summary>
        public LayoutConfiguration QuickBooksOnlineSyncForm
        {
            get
            {
                var b = new FormConfiguration();
                b.LayoutCommand = "QuickBooksOnlineSyncForm";
                b.Label = LabelConfiguration.TextOnly("Create Accounting Classes from QuickBooks Online Accounting Classes");
                b.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close"),
                };

                // Both names must be data fields so that their values travel with the form and
                // reach the QBOCreate method.
                b.DataFields = new List<string>
                {
                    "HierarchyTitle",
                "QBOClasses"
                };
                b.IgnoreDirty = true;


                b.Items = new List<LayoutFieldConfiguration>();

                b.Items.Add(FieldConfiguration.Auto("HierarchyTitle"));


                b.Items.Add(new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Select QuickBooks Online Accounting Classes you wish to bring into JalmeVo, then click 'Create Accounting Classes' "),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Button("QBOCreate"),
                    },
                });

                // Reuses AccountingClassView with the QBOCLASSES command. This embedded grid is
                // where the selectable QuickBooks Online rows appear.
                b.Items.Add(SubviewConfiguration.SimpleAsFit("Quickbook Online Accounting Classes", typeof(AccountingClassView), "QBOCLASSES")
                    .WithPropertyName("QBOClasses"));


                return b;
            }
        }

        /// <summary>
        /// Grid layout for the QBOCLASSES state. IncludeBulkCheckAsPropertyName adds a check column
        /// that writes Include on each row, and QBOCreate filters on that value.
        /// </summary>
        public LayoutConfiguration QBOClassesForm
        {
            get
            {
                var b = new FormConfiguration();
                b.LayoutCommand = "QBOCLASSESFORM";
                b.DataFields = new List<string>
                    {
                   "QbExternalValue",
                   "QbExternalTitle",
                   "QbExternalTitleFull",
                   "QbExternalDescription",
                    "Include",
                    };
                b.IgnoreDirty = true;
                b.ListenForDataChanges = true;


                b.Items = new List<LayoutFieldConfiguration> {
                    new GridConfiguration
                    {
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("QbExternalTitle", 200),
                            GridColumnConfiguration.Simple("QbExternalDescription", 100),
                            GridColumnConfiguration.Simple("QbExternalValue", 100),
                           
                        },
                        IncludeBulkCheckAsPropertyName="Include",
                    },
                };


                return b;
            }
        }

        /// <summary>
        /// Grid rows come from AccountingClass.App.GetForGrid. The method is named by a string, so
        /// renaming it is not caught by the compiler.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(AccountingClass.App), "GetForGrid");
            }
        }

        /// <summary>
        /// TitleFull is removed first and then reinserted right after Title with width 300, so it
        /// appears only once. For example, Title, AccountingClassID, …, TitleFull becomes Title,
        /// TitleFull, AccountingClassID, … Title and the parent title are then set to width 0
        /// because TitleFull already carries both.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            Columns.RemoveBy("TitleFull");
            Columns.InsertAfter(x => x.PropertyName == "Title", GridColumnConfiguration.Simple("TitleFull", 300));
            Columns.ChangeWidth("ParentAccountingClassTitle", 0); // parent is title of Parent within TitleFull
            Columns.ChangeWidth("Title", 0); // Title is included in TitleFull
            return Columns;
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Adds a parent picklist to the grid toolbar that works on ParentAccountingClassID as
            // a Guid. HierarchyTitle is also added so the grid form carries it.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(AccountingClassParentPickList), "ParentAccountingClassID", PrimitiveType.Guid, "Parent", 100, true));
            layout.DataFields.Add("HierarchyTitle");
            return layout;
        }

        
        

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p =>
                {
                    // If AccountingClassID is absent, the default null makes .Value throw
                    // InvalidOperationException before GetFull is reached.
                    var a = AccountingClass.App.GetFull(p.GetValueOr<Guid?>("AccountingClassID", null).Value);
                    a.HierarchyTitle = p.GetValueOr<string>("HierarchyTitle", null);
                    return a;
                });
            }
        }

        /// <summary>
        /// Adds HierarchyTitle, titles the form with TitleFull, and drops the TitleFull field from
        /// the layout. Admins alone get an extra subview.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {

            layout.DataFields.Add("HierarchyTitle");


            layout.Label = LabelConfiguration.TextOnly("Edit Accounting Class: {{TitleFull}}");

            layout.Items.RemoveBy("TitleFull");

            // Only JalmeVo admins see the integration mapping subview.
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
            {
                var t = layout.Items.GetFirstTabs();
                if (t != null)
                {
                    // The map is inserted one position before the last tab item. With the three
                    // items built in EditFormFields, Count - 1 is 2, so Integration Map lands
                    // before the GetModifiableTab entry. AccountingClassID is mapped to the
                    // subview's ParentID. If GetFirstTabs returns null, nothing is added.
                    t.Items.InsertAt(t.Items.Count - 1, SubviewConfiguration.SimpleAsFit("<em>Integration Map</em>", typeof(IntegrationMappingView), "FORPARENT")
                    .WithMap( "AccountingClassID", "ParentID"));
                }
            }
            return layout;
        }

        public override List<string> AdjustNewFormDataFields(List<string> DataFields)
        {
            DataFields.Add("HierarchyTitle");
            return DataFields;
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // NewFormFields lists TitleFull, but this removes it from the new form's items. The
            // edit form also removes it.
            layout.Items.RemoveBy("TitleFull");
            return layout;
        }
	
		/// <summary>
		/// Primary key, filled with a new Guid for new records. It is hidden and disabled, so users
		/// never type it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Accounting Class")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid AccountingClassID { get; set; }
		
		
		
		/// <summary>
		/// Edited through an autocomplete parent picklist. The ForeignKey attribute ties it to
		/// AccountingClass Title, shown as ParentAccountingClassTitle.
		/// </summary>
		[PicklistField(PicklistName=typeof(AccountingClassParentPickList), Mode=PicklistMode.AutoComplete)]
		[ForeignKey(typeof(AccountingClass), "Title", "ParentAccountingClassTitle", "Parent Accounting Class")]
		[NiceName("Parent Accounting Class")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid? ParentAccountingClassID  { get; set; }
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Parent Accounting Class")]
		public string ParentAccountingClassTitle { get; set; }
		
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string Title  { get; set; }
		
		[NiceName("Description")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(1000)]
		[NewValue("")]
		public virtual string Description  { get; set; }
		
		[IsRequired]
		[NiceName("Active")]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active  { get; set; }
		
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created  { get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy  { get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified  { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy  { get; set; }
		
		/// <summary>
		/// Required, up to 500 characters. The grid treats it as holding both the parent's title
		/// and this class's own Title.
		/// </summary>
		[IsRequired]
		[NiceName("Title Full")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(500)]
		[NewValue("")]
		public virtual string TitleFull  { get; set; }
		
		[NiceName("Accounting Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(500)]
		[NewValue("")]
		public virtual string AccountingTitle  { get; set; }
	
        /// <summary>
        /// The ID columns get width 0, and AdjustGridColumns later reorders this list and zeroes
        /// Title and the parent title.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var f = new FastColumnList();
                f.Add("Title", 240);

                f.Add("AccountingClassID", 0);


                f.Add("ParentAccountingClassTitle", 120);

                f.Add("ParentAccountingClassID", 0);


                f.Add("Description", 120);

                f.Add("Active", 54);

                f.Add("TitleFull", 120);

                f.Add("AccountingTitle", 120);
                
                return f;
            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Accounting Classes";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "Title",
                    Direction = Common.Lib.Linq.SortDirection.Ascending,
                };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var s = base.GridTopToolbar();
            // The active-status filter is placed directly after the search box in the base
            // toolbar.
            s.InsertAfter(t => t.Type == ToolbarItemType.Search, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.String, "By Active Status", 120, false, true, false, true, "true"));
            return s;
        }
	
        public override string EditFormTitle
        {
            get
            {
                return "Edit Accounting Class: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the new form's items: OverrideNewFormItems when set,
                // otherwise the adjusted NewFormFields. The edit and new forms therefore share
                // their field set.
                var f1 = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));

                // f2 is the same list object as f1, not a copy, so the tab below is appended to
                // that list itself.
                var f2 = f1;
                
                // The tab holds the invoice line items and the accounting items that use this
                // class as their default, linked by mapping AccountingClassID to
                // DefaultAccountingClassID. It also holds the modifiable tab.
                var f = new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        
                        SubviewConfiguration.SimpleAsFit("Invoice Line Items", typeof(InvoiceLineItemView), "FORACCOUNTINGCLASS"),
                        SubviewConfiguration.SimpleAsFit("Accounting Items using for Default Accounting Class", typeof(AccountingItemView), "FORACCOUNTINGCLASS")
                        .WithMap("AccountingClassID", "DefaultAccountingClassID"),
                        GetModifiableTab("AccountingClassID"),
                    },
                };
                f2.Add(f);

                return f2;
            }
        }

        /// <summary>
        /// Takes the new form's extra fields and appends the audit fields and
        /// ParentAccountingClassTitle, each only when missing, so no name is added twice. Starting
        /// from {"AccountingClassID"}, this yields six entries.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var result = NewFormAdditionalDataFields;
                var left = result.ToList();
                if (!left.Contains("Created"))
                    left.Add("Created");
                if (!left.Contains("CreatedBy"))
                    left.Add("CreatedBy");
                if (!left.Contains("Modified"))
                    left.Add("Modified");
                if (!left.Contains("ModifiedBy"))
                    left.Add("ModifiedBy");
                if (!left.Contains("ParentAccountingClassTitle"))
                    left.Add("ParentAccountingClassTitle");

                result = left.ToArray();
                return result;       
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Accounting Class";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ParentAccountingClassID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("Active"),
                    FieldConfiguration.Auto("TitleFull"),
                    FieldConfiguration.Auto("AccountingTitle"),
                };
            }
        }

        /// <summary>
        /// Only the key travels as an extra field on the new form. The edit form builds on this
        /// array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]
                {
                    "AccountingClassID",
                };
            }
        }      
	}
}
