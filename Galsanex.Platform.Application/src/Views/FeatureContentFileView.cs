/*
 * Configures an admin CRUD view for content-file records that belong to a parent record. It adds
 * parent-scoped grid and new-form states, and a save action that stores an uploaded file along
 * with the record. Each custom state names a layout command that one of the layout properties
 * below sets, so FORPARENT shows FORPARENTFORM and NEWFORPARENT shows NEWFORPARENTFORM. The new
 * form puts an upload field first and swaps its toolbar saves for the upload-aware actions. The
 * edit form reuses the new-form fields and data fields and adds the audit columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{	
	public class FeatureContentFileView : CrudViewBaseSimple<FeatureContentFile, FeatureContentFile.Full, FeatureContentFile.App, tw_FeatureContentFile, Guid>
	{
		/// <summary>
		/// Bound from the "UploadedFile" field that AdjustNewFormItems inserts, so the property
		/// name and that field name must match.
		/// </summary>
		[DataField]
		public HttpPostedFile UploadedFile { get; set; }

		#region Custom State Configurations

		/// <summary>
		/// Lists the records for one parent through FeatureContentFile.App's GetByParent. The
		/// method is named by a string, so the compiler will not catch a rename.
		/// </summary>
		public StateConfiguration ForParent
		{
			get
			{
				return new StateConfiguration
				{
					Command = "FORPARENT",
					LayoutCommand = "FORPARENTFORM",
					Method = MethodConfiguration
						.MethodInvoke(typeof(FeatureContentFile.App), "GetByParent")
				};
			}
		}

		/// <summary>
		/// Opens a blank record for a parent through the App-side "NewForParent" method and shows
		/// the NEWFORPARENTFORM layout.
		/// </summary>
		public StateConfiguration NewForParent
		{
			get
			{
				return new StateConfiguration
				{
					Command = "NEWFORPARENT",
					LayoutCommand = "NEWFORPARENTFORM",
					Method = MethodConfiguration
						.MethodInvoke(typeof(FeatureContentFile.App), "NewForParent")
				};
			}
		}

		#endregion

		#region Custom Action Configurations

		/// <summary>
		/// Adds Feature to the types the base save operates on, so Feature is marked as affected
		/// too.
		/// </summary>
		public override ActionConfiguration Save
		{
			get
			{				
				var action = base.Save;
				action.OperatingOnTypes.AddTo(typeof(Feature));
				return action;
			}
		}

		/// <summary>
		/// Creates OperatingOnMap when the base leaves it null, so the Add below has a map, then
		/// maps this record's ParentID to FeatureID.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				var action = base.Delete;
				action.OperatingOnTypes.Add(typeof(Feature));
				action.OperatingOnMap = action.OperatingOnMap ?? new ParameterMap();
				action.OperatingOnMap.Add("ParentID", "FeatureID");
				return action;
			}
		}

		/// <summary>
		/// Starts from SaveAndClose and replaces its method. The lambda reads the posted file and
		/// the record id from the request parameters.
		/// </summary>
		public ActionConfiguration SaveWithUpload
		{
			get
			{				
				var action = RunAdjustment(SaveAndClose);

				action.Command = "SAVEWITHUPLOAD";
				action.Method = MethodConfiguration.LambdaMethod(p =>
									{
										var file = p.GetPostedFile();
										var featureContentFileID = p.GetValueOr<Guid?>("FeatureContentFileID");
										// The id comes from the FeatureContentFileID data field.
										// Without it the lambda throws before
										// FeatureContentFile.App.SaveWithUpload runs.
										if (!featureContentFileID.HasValue) throw new Exception("FeatureContentFileID was null so I cannot save this file!");
										return FeatureContentFile.App.SaveWithUpload(featureContentFileID.Value, p, file);
									});

				return action;
			}
		}

		public ActionConfiguration SaveWithUploadAndNew
		{
			get
			{				
				// Keeps SaveWithUpload's lambda and changes only the command, the label and the
				// state shown on success.
				var action = SaveWithUpload;
				action.Command = "SAVEWITHUPLOADANDNEW";
				action.Label = LabelConfiguration.TextAndIcon("Save and Add Another", "tw-icon-saveandnew");
				// Switches to NEWFORPARENT after a successful save, so the user gets a blank form
				// for the same parent.
				action.OnSuccessChangeToCommand = "NEWFORPARENT";
				return action;
			}
		}

		#endregion

		#region Custom Layout Configurations

		/// <summary>
		/// Grid layout for the FORPARENT state. ParentID is dropped as a visible column but added
		/// as a data field, so it still travels with each row.
		/// </summary>
		public LayoutConfiguration ForParentForm
		{
			get
			{
				var layout = RunAdjustment(GridForm);

				layout.LayoutCommand = "FORPARENTFORM";

				var firstGrid = layout.Items.GetFirstGrid();
				// The null check skips the column change when the layout has no grid.
				if (firstGrid != null)
				{
					firstGrid.ColumnSetup.RemoveBy("ParentID");
				}

				layout.DataFields.AddTo("ParentID");
				
				return layout;
			}
		}

		/// <summary>
		/// New-form layout for NEWFORPARENT. The ParentID input is removed, but ParentID stays as a
		/// data field, and focus starts on Location.
		/// </summary>
		public LayoutConfiguration NewForParentForm
		{
			get
			{
				var layout = RunAdjustment(NewForm);

				layout.LayoutCommand = "NEWFORPARENTFORM";

				layout.Items.RemoveBy("ParentID");

				layout.DataFields.AddTo("ParentID");

				layout.FocusPropertyName = "Location";

				return layout;
			}
		}

		#endregion

		#region Custom Layout Control Overrides

		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// Index 0 puts the upload field above every other new-form field.
			return Fields.InsertAt(0, FieldConfiguration.FileUpload("UploadedFile").WithLabel(LabelConfiguration.TextOnly("Upload a File")));
		}

		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			// Replaces the toolbar's SaveNewAndClose entry with SaveWithUpload, removes
			// SaveNewAndContinue, and puts SaveWithUploadAndNew first.
			layout.TopToolbar.ChangePropertyName("SaveNewAndClose", "SaveWithUpload");
			layout.TopToolbar.RemoveBy("SaveNewAndContinue");
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveWithUploadAndNew"));
			layout.TopToolbar.Cleanup();
			return layout;
		}

		#endregion

		#region Tree Node Properties and Adjustments

		public override string TreeNodeTitlePropertyName
		{
			get
			{
				return "Location";
			}
		}

		public override TreeNode AdjustTreeNodeBeforeAdd(TreeNode Node, Type OriginalDataType, ParameterDictionary DataItem, Type SourceView, string StateCommand, string LayoutCommand)
		{
			// Marks every node as a leaf, whatever the data item, so these nodes never expand.
			Node.IsLeaf = true;
			return Node;
		}

		#endregion

		#region Data Model & View Properties

		/// <summary>
		/// New records get a fresh Guid here. The key is hidden and disabled, and it reaches the
		/// save lambda as a data field.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Feature Content File")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid FeatureContentFileID { get; set; }

		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid ParentID { get; set; }

		[IsRequired]
		[NiceName("Location")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(1000)]
		[NewValue("")]
		public virtual string Location { get; set; }

		[NiceName("Thumb Location")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual string ThumbLocation { get; set; }

		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual string Title { get; set; }

		/// <summary>
		/// GridInitialSort sorts the grid ascending by this value.
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual int Order { get; set; }

		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool Default { get; set; }

		/// <summary>
		/// For audit: read-only.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

		/// <summary>
		/// For audit: read-only.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		/// <summary>
		/// For audit: read-only.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Modified { get; set; }

		/// <summary>
		/// For audit: read-only.
		/// </summary>
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		#endregion

		#region Custom Views

		/// <summary>
		/// Columns in display order with their widths. The two id columns have width 0.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList
				{
					{ "Title", 240 },
					{ "FeatureContentFileID", 0 },
					{ "ParentID", 0 },
					{ "ParentTitle", 200 },
					{ "Location", 120 },
					{ "ThumbLocation", 120 },
					{ "Order", 120 },
					{ "Default", 63 }
				};
			}
		}

		public override string GridLabelText
		{
			get { return "Feature Content Files"; }
		}

		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy
				{
					 PropertyName = "Order",
					 Direction = SortDirection.Ascending
				};
			}
		}

		public override string EditFormTitle
		{
			get { return "Edit Feature Content File: {{Title}}"; }
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Uses OverrideNewFormItems when it is set, otherwise the adjusted new-form
				// fields. Either way the edit form gets the upload field, then the modifiable
				// fieldset for the key.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(GetModifiableFieldset("FeatureContentFileID"));
				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Example: the new-form list is ["FeatureContentFileID"], so the edit form gets
				// that plus Created, CreatedBy, Modified and ModifiedBy. The Contains checks keep
				// an audit name from being added twice.
				var fields = NewFormAdditionalDataFields;
				var list = fields.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				fields = list.ToArray();
				return fields;
			}
		}

		public override string NewFormTitle
		{
			get { return "Add Feature Content File"; }
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("ParentID"),
						FieldConfiguration.Auto("Location"),
						FieldConfiguration.Auto("ThumbLocation"),
						FieldConfiguration.Auto("Title"),
						FieldConfiguration.Auto("Order"),
						FieldConfiguration.Auto("Default")
					};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[] { "FeatureContentFileID" };
			}
		}

		#endregion
	}
}
