using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
	{		
    public partial class FamilyView : CrudViewBaseSimple<Family, Family.Full, Family.App, tw_Family, System.Guid>
		{ 

		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewIdentifierIfDefined)]
		[IsRequired]
		[NiceName("Family")]
		[Sortable()]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled()]
		public virtual System.Guid FamilyID { get; set; }

		[IsRequired]
		[NiceName("Family Name Calculated")]
		[Sortable()]
		[DataField]
		[Searchable]
		[StringLength(255)]
		public virtual string FamilyNameCalculated { get; set; }

		[IsRequired]
		[NiceName("Family Greeting Primary Calculated")]
		[Sortable()]
		[DataField]
		[Searchable]
		[StringLength(255)]
		public virtual string FamilyGreetingPrimaryCalculated { get; set; }

		[IsRequired]
		[NiceName("Family Greeting All Calculated")]
		[Sortable()]
		[DataField]
		[Searchable]
		[StringLength(255)]
		public virtual string FamilyGreetingAllCalculated { get; set; }

		[NiceName("Family Name Override")]
		[Sortable()]
		[DataField]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public virtual string FamilyNameOverride { get; set; }

		[NiceName("Family Greeting Primary Override")]
		[Sortable()]
		[DataField]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public virtual string FamilyGreetingPrimaryOverride { get; set; }

		[NiceName("Family Greeting All Override")]
		[Sortable()]
		[DataField]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public virtual string FamilyGreetingAllOverride { get; set; }

		[IsRequired]
		[NiceName("Active")]
		[Sortable()]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable()]
		[DataField]
		[DoNotEncode]
    	[Disabled()]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField]
		[DoNotEncode]
    	[Disabled()]
		public virtual System.Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable()]
		[DataField]
		[DoNotEncode]
    	[Disabled()]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField]
		[DoNotEncode]
    	[Disabled()]
		public virtual System.Guid? ModifiedBy { get; set; }

		[IsRequired]
		[NiceName("Account")]
		[Sortable()]
		[DataField]
		[Searchable]
		[StringLength(500)]
		public virtual string AccountTitle { get; set; }

		[IsRequired]
		[NiceName("Is Client")]
		[Sortable()]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual bool IsClient { get; set; }


		public override List<GridColumnConfiguration> GridColumns 
			{ 
			get { 
				FastColumnList retlist = new FastColumnList();
				retlist.Add("FamilyID",0);
				retlist.Add("FamilyNameCalculated",120);
				retlist.Add("FamilyGreetingPrimaryCalculated",120);
				retlist.Add("FamilyGreetingAllCalculated",120);
				retlist.Add("FamilyNameOverride",120);
				retlist.Add("FamilyGreetingPrimaryOverride",120);
				retlist.Add("FamilyGreetingAllOverride",120);
				retlist.Add("Active",54);
				retlist.Add("AccountTitle",120);
				retlist.Add("IsClient",72);
				return retlist;
				} 
			}

		public override string GridLabelText 
			{ 
			get { 
					return "Families";
				} 
			}

		public override SortBy GridInitialSort
			{
			get {
				return new SortBy { PropertyName = "FamilyNameCalculated", Direction = SortDirection.Ascending };
				}
			}

		public override List<ToolbarItemConfiguration> GridTopToolbar() {
			List<ToolbarItemConfiguration> retval = base.GridTopToolbar();
			retval.InsertAfter(t => t.Type == ToolbarItemType.Toolbar, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, InitialValue:"true"));
			return retval;
			}

		public override string EditFormTitle { get { return "Edit Family"; } 	}

		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(new TabConfiguration {
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
						{
							SubviewConfiguration.SimpleAsFit("Family Members", typeof(FamilyMemberView),"FORFAMILY"),
							SubviewConfiguration.SimpleAsFit("Payment Plans", typeof(PaymentPlanView),"FORFAMILY"),
							SubviewConfiguration.SimpleAsFit("Invoices", typeof(InvoiceView),"FORFAMILY"),
							GetModifiableTab("FamilyID")
						}
					});
				return fields;
				} 
			}

		public override string[] EditFormAdditionalDataFields
			{
			get {
				var r = NewFormAdditionalDataFields;
				var l = r.ToList();
				if(!l.Contains("Created")) l.Add("Created");
				if(!l.Contains("CreatedBy")) l.Add("CreatedBy");
				if(!l.Contains("Modified")) l.Add("Modified");
				if(!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
				r = l.ToArray();
				return r;
				}
			}

	public override string NewFormTitle { get { return "Add Family"; }	}

	public override List<LayoutFieldConfiguration> NewFormFields { get { 
			return new List<LayoutFieldConfiguration> 
				{
				FieldConfiguration.Auto("FamilyNameCalculated"),
				FieldConfiguration.Auto("FamilyGreetingPrimaryCalculated"),
				FieldConfiguration.Auto("FamilyGreetingAllCalculated"),
				FieldConfiguration.Auto("FamilyNameOverride"),
				FieldConfiguration.Auto("FamilyGreetingPrimaryOverride"),
				FieldConfiguration.Auto("FamilyGreetingAllOverride"),
				FieldConfiguration.Auto("Active"),
				FieldConfiguration.Auto("AccountTitle"),
				FieldConfiguration.Auto("IsClient")
				};
			} 
		}

    public override string[] NewFormAdditionalDataFields { get { return new string [] 
			{
			"FamilyID",
			}; 
		}
		}

		}		
	}
