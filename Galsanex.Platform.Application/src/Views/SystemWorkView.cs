/*
 * Configures the admin CRUD screen for system work records, which are tasks that name a method to
 * run on a schedule. The first partial class builds on the generated defaults in the second. It
 * adds a read-only task description derived from the stored method name. It also adds a toolbar
 * action that runs all system work through SystemWork.App.SystemWorkManualRun. The grid swaps the
 * raw TaskMethod column for that description and drops the scheduling columns. The edit form
 * reuses the new-form fields and data fields and appends the audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
	public partial class SystemWorkView : CrudViewBaseSimple<SystemWork, SystemWork.Full, SystemWork.App, tw_SystemWork, Guid>
	{	
		[DataField]
		[NiceName("Task Description")]
		public string TaskDescription { 
			// The value is worked out on each read from the row's TaskMethod value in the
			// transform object. That name is resolved to a method through
			// SystemWork.App.GetTaskMethod, and the method's name is returned as a nice property
			// name.
			get
			{
			    var methodName = GetFromTransformObject<string>("TaskMethod");
				var method = SystemWork.App.GetTaskMethod(methodName);
				return method.Name.GetNicePropertyName();
			}
			// Assignments are discarded, so the description can only come from TaskMethod.
			set{}
		}



		public ActionConfiguration KickOfSystemWork
		{
			// The toolbar entry added in GridForm refers to this action by the same
			// "KickOfSystemWork" string that is set as its Command here.
			get
			{
				var rValue = new ActionConfiguration();
				rValue.Command = "KickOfSystemWork";
				rValue.Label = LabelConfiguration.TextAndIcon("Run All System Work" , "tw-icon-advanced");
				rValue.Method = MethodConfiguration.MethodInvoke(typeof(SystemWork.App) , nameof(SystemWork.App.SystemWorkManualRun));
				return rValue;
			}
		}

		public override LayoutConfiguration GridForm
		{
            get
            {
               var rValue = base.GridForm;
               // TaskDescription is not a stored column, so it is added to the data fields to be
               // carried with each row for the grid column that replaces TaskMethod.
               rValue.DataFields.Add("TaskDescription");
               var grid = rValue.Items.GetFirstGrid();
               // The five scheduling and manual columns are removed by property name. The
               // TaskMethod column is then replaced in place by a 300-wide TaskDescription column.
               grid.ColumnSetup.RemoveBy("StartDateTime").RemoveBy("EndDateTime").RemoveBy("RunAtTime").RemoveBy("RunOn").RemoveBy("Manual")
                   .ReplaceBy<GridColumnConfiguration>(x => x.PropertyName == "TaskMethod", GridColumnConfiguration.Simple("TaskDescription", 300));
               var toolbarItems = rValue.TopToolbar;
               toolbarItems.Add(ToolbarItemConfiguration.Action("KickOfSystemWork"));
               return rValue;
            }
		}

        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                // Whatever the base returns is passed through unchanged. EditFormFields only falls
                // back to AdjustNewFormItems(NewFormFields) when this is null.
                return base.OverrideNewFormItems;
            }
        }
	}

    public partial class SystemWorkView : CrudViewBaseSimple<SystemWork, SystemWork.Full, SystemWork.App, tw_SystemWork, Guid>
	{

		/// <summary>
		/// A new Guid is generated for each new record. The key stays hidden and disabled, and
		/// GridColumns gives it width 0.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("System Work")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid SystemWorkID { get; set; }

		/// <summary>
		/// The value is picked from SystemWorkMethodPickList and is later resolved by
		/// TaskDescription, so it must name a method that GetTaskMethod can find.
		/// </summary>
		[IsRequired]
		[NiceName("Task Method")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		[SystemWorkMethodPickList]
		public virtual string TaskMethod { get; set; }

		[NiceName("Last Run Date Time")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ManagedDateTime]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Default)]
		public virtual DateTime? LastRunDateTime { get; set; }

		[NiceName("Next Run Date Time")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ManagedDateTime]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Default)]
		public virtual DateTime? NextRunDateTime { get; set; }

		[IsRequired]
		[NiceName("Run Interval Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[SystemWorkIntervalTypePickList]
		public virtual string RunIntervalType { get; set; }

		[NiceName("Run On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int? RunOn { get; set; }

		[IsRequired]
		[NiceName("Run At Time")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int RunAtTime { get; set; }

		[NiceName("Start Date Time")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ManagedDateTime]
		public virtual DateTime? StartDateTime { get; set; }

		[NiceName("End Date Time")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ManagedDateTime]
		public virtual DateTime? EndDateTime { get; set; }

		/// <summary>
		/// New records start with Manual false and Active true.
		/// </summary>
		[IsRequired]
		[NiceName("Manual")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool Manual { get; set; }

		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active { get; set; }

		/// <summary>
		/// Created and Modified default to the current time and are disabled. They are not in
		/// NewFormFields and reach the edit form only through EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.WithSeconds)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.WithSeconds)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Widths are in the same units as the 300 used in GridForm. Widths of 54 are used
				// for the two boolean columns.
				var fastColumns = new FastColumnList();
				fastColumns.Add(nameof(SystemWorkID), 0);
				fastColumns.Add(nameof(TaskMethod) , 120);
				fastColumns.Add(nameof(LastRunDateTime), 120);
				fastColumns.Add(nameof(NextRunDateTime), 120);
				fastColumns.Add(nameof(RunIntervalType), 120);
				fastColumns.Add(nameof(RunOn), 120);
				fastColumns.Add(nameof(RunAtTime), 120);
				fastColumns.Add(nameof(StartDateTime), 120);
				fastColumns.Add(nameof(EndDateTime), 120);
				fastColumns.Add(nameof(Manual), 54);
				fastColumns.Add(nameof(Active), 54);
				
				return fastColumns;
			}
		}

		public override string GridLabelText 
		{
			get
			{
				return "System Works";
			}
		}

		/// <summary>
		/// Rows first load sorted by the raw TaskMethod name, not by the displayed description.
		/// </summary>
		public override SortBy GridInitialSort 
		{
			get
			{
				return new SortBy()
				{
					PropertyName = "TaskMethod",
					Direction = SortDirection.Ascending
				};
			}
		}

		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var rValue = base.GridTopToolbar();
			// An Active filter picklist backed by ActiveColumnFilter is inserted after the spacer
			// item. It is typed as Boolean and given the string "true" as its last argument.
			rValue.InsertAfter(t => t.Type == ToolbarItemType.Spacer, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter),nameof(Active) , PrimitiveType.Boolean , null, 120, false, false, false, true, "true"));
			return rValue;
		}

		public override string EditFormTitle 
		{
			get
			{
				return "Edit System Work";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields 
		{
			get
			{
				// The edit form fields are the new-form fields, or the override if one is set,
				// plus a modifiable fieldset keyed on SystemWorkID.
				var rValue = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				rValue.Add(GetModifiableFieldset(nameof(SystemWorkID)));
				return rValue;
			}
		}

		public override string[] EditFormAdditionalDataFields 
		{
			get
			{
				// This starts from the new-form data fields, which hold only SystemWorkID. Each
				// audit field is appended only when it is absent, so there are no duplicates. With
				// the current lists the result is SystemWorkID, Created, CreatedBy, Modified and
				// ModifiedBy.
				var rValue = NewFormAdditionalDataFields;
				var fieldsetList = rValue.ToList();
			    if (!fieldsetList.Contains(nameof(Created)))
			    {
			        fieldsetList.Add(nameof(Created));
			    }
			    if (!fieldsetList.Contains(nameof(CreatedBy)))
			    {
			        fieldsetList.Add(nameof(CreatedBy));
			    }
			    if (!fieldsetList.Contains(nameof(Modified)))
			    {
			        fieldsetList.Add(nameof(Modified));
			    }
			    if (!fieldsetList.Contains(nameof(ModifiedBy)))
			    {
			        fieldsetList.Add(nameof(ModifiedBy));
			    }
                rValue = fieldsetList.ToArray();
				return rValue;
			}
		}

		public override string NewFormTitle 
		{
			get
			{
				return "Add System Work";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields 
		{
			get
			{
				// There are ten editable fields in declaration order. The key and the audit fields
				// are left out.
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto(nameof(TaskMethod)),
					FieldConfiguration.Auto(nameof(LastRunDateTime)),
					FieldConfiguration.Auto(nameof(NextRunDateTime)),
					FieldConfiguration.Auto(nameof(RunIntervalType)),
					FieldConfiguration.Auto(nameof(RunOn)),
					FieldConfiguration.Auto(nameof(RunAtTime)),
					FieldConfiguration.Auto(nameof(StartDateTime)),
					FieldConfiguration.Auto(nameof(EndDateTime)),
					FieldConfiguration.Auto(nameof(Manual)),
					FieldConfiguration.Auto(nameof(Active))
				};
			}
		}

		/// <summary>
		/// The key is sent as a data field rather than shown as an input, so it travels with the
		/// form.
		/// </summary>
		public override string[] NewFormAdditionalDataFields 
		{
			get
			{
				return new string[]
				{
					nameof(SystemWorkID)
				};
			}
		}

	}
}
