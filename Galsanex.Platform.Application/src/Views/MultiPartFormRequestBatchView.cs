using System;
using System.Linq;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// CRUD view over multi-page form request batches keyed by a Guid. Besides the standard actions
	/// it adds "ForMultiPartForm" variants, which list, add, edit and remove the batches of one
	/// multi-page form.
	/// </summary>
	public class MultiPartFormRequestBatchView : CrudViewBaseSimple<MultiPartFormRequestBatch, MultiPartFormRequestBatch.Full, MultiPartFormRequestBatch.App, Galsanex.Platform.Application.Data.tw_MultiPartFormRequestBatch, Guid>
	{
	public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			if (layout.Label != null) layout.Label.Text = "Multi-Part Form Request Batches";
			return layout;
		}

		#region Properties

		#region MultiPartFormRequestBatchID
		/// <summary>
		/// Field or View column for MultiPartFormRequestBatchID
		/// </summary>
		[NiceName("Multi-Page Form Request Batch")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[PrimaryKey]
		[Hidden]
		[Disabled]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		public virtual System.Guid MultiPartFormRequestBatchID
		{
			// A new Guid is assigned on creation; the key is hidden and cannot be edited.
			get;
			set;
		}
		#endregion

		#region MultiPartFormID
		/// <summary>
		/// Field or View column for MultiPartFormID
		/// </summary>
		[NiceName("Multi-Page Form")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[ForeignKey(typeof(Galsanex.Platform.Application.MultiPartForm), "Title", "MultiPartFormTitle", "Multi-Page Form")]
		[IsRequired]
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.MultiPartForm.MultiPartFormPickList), Mode = PicklistMode.Search)]
		public virtual System.Guid MultiPartFormID
		{
			get;
			set;
		}
		#endregion

		#region MultiPartFormTitle
		/// <summary>
		/// View column for MultiPartForm
		/// </summary>
		[NiceName("Multi-Page Form")]
		[DataField]
		[Sortable]
		[Searchable]
		public string MultiPartFormTitle
		{
			// Display column paired with the ForeignKey on MultiPartFormID, which names
			// MultiPartForm's Title and this property.
			get;
			set;
		}
		#endregion

		#region MultiPartFormRequestBatchTypeID
		/// <summary>
		/// Field or View column for MultiPartFormRequestBatchTypeID
		/// </summary>
		[NiceName("Multi-Page Form Request Batch Type")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[IsRequired]
		public virtual System.Guid MultiPartFormRequestBatchTypeID
		{
			get;
			set;
		}
		#endregion

		#region Title
		/// <summary>
		/// Field or View column for Title
		/// </summary>
		[NiceName("Title")]
		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[StringLength(100)]
		[IsRequired]
		[NewValue("")]
		public virtual string Title
		{
			get;
			set;
		}
		#endregion

		#region PublicDisplayTitle
		/// <summary>
		/// Field or View column for PublicDisplayTitle
		/// </summary>
		[NiceName("Public Display Title")]
		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[StringLength(100)]
		[NewValue("")]
		public virtual string PublicDisplayTitle
		{
			get;
			set;
		}
		#endregion

		#region IsRequired
		/// <summary>
		/// Field or View column for IsRequired
		/// </summary>
		[NiceName("Is Required")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[IsRequired]
		[NewValue(true)]
		public virtual bool IsRequired
		{
			get;
			set;
		}
		#endregion

		#region DueDate
		/// <summary>
		/// Field or View column for DueDate
		/// </summary>
		[NiceName("Due Date")]
		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[StringLength(50)]
		[NewValue("")]
		public virtual string DueDate
		{
			// Stored as free text of up to 50 characters, so it sorts as text rather than by date.
			get;
			set;
		}
		#endregion

		#region Created
		/// <summary>
		/// Field or View column for Created
		/// </summary>
		[NiceName("Created")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Disabled]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created
		{
			// Set to the current time on creation and not editable here.
			get;
			set;
		}
		#endregion

		#region CreatedBy
		/// <summary>
		/// Field or View column for CreatedBy
		/// </summary>
		[NiceName("Created By")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy
		{
			get;
			set;
		}
		#endregion

		#region Modified
		/// <summary>
		/// Field or View column for Modified
		/// </summary>
		[NiceName("Modified")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Disabled]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified
		{
			get;
			set;
		}
		#endregion

		#region ModifiedBy
		/// <summary>
		/// Field or View column for ModifiedBy
		/// </summary>
		[NiceName("Modified By")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy
		{
			get;
			set;
		}
		#endregion
		#endregion

		#region Actions and Layouts

		#region ForMultiPartForm
		
		/// <summary>
        /// States configuration for ForMultiPartForm action
        /// </summary>
        public virtual StateConfiguration ForMultiPartForm
        {
            get
            {
				// Starts from the Grid state so the general grid settings carry over. Only the
				// command, the loader method and the property used to match the parent form
				// differ.
				StateConfiguration config = this.RunAdjustment(Grid);

				config.Command = "FORMULTIPARTFORM";
				// This must equal the LayoutCommand set in ForMultiPartFormForm, or the state and
				// its layout will not line up.
				config.LayoutCommand = "FORMULTIPARTFORMFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormRequestBatch.App), "GetByMultiPartFormID");
				// Rows are matched to the enclosing form through MultiPartFormID, and
				// GetByMultiPartFormID loads only that form's batches.
				config.OperatingOnTypeMatchPropertyName = "MultiPartFormID";
                return config;
			}
		}
		#endregion

		#region ForMultiPartFormForm
		
		/// <summary>
        /// Layout configuration for ForMultiPartForm action
        /// </summary>
        public virtual LayoutConfiguration ForMultiPartFormForm
        {
            get
            {
				LayoutConfiguration config = this.RunAdjustment(GridForm);
                
				config.LayoutCommand = "FORMULTIPARTFORMFORM";

				// Remove extra columns
				config.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						GridConfiguration grida = a as GridConfiguration;

						// Every row here belongs to the same form, so the form title column would
						// repeat one value.
						grida.ColumnSetup.RemoveBy("MultiPartFormTitle");

						// Make adjustments to the grid context menu
						grida.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
							// Deleting from this grid goes through DeleteForMultiPartForm.
							x.PropertyName = "DeleteForMultiPartForm";
							x.Title = "Remove";
							return x;
						});

						grida.DoubleClickPropertyName = "EditForMultiPartForm";

						// The inserted entry has a different PropertyName, so the retitle below
						// changes only the original Edit entry.
						grida.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
						{
							PropertyName = "EditForMultiPartForm",
							Title = "Edit "
						});

						grida.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
						{
							x.Title = "Edit Relationship to ";
							return x;
						});

						return grida;
					}
				);

				// Make adjustments for toolbar(s)
				config.TopToolbar.ChangePropertyName("New", "NewForMultiPartForm");

				// The default sort is applied only when the base layout did not already supply
				// one.
				if (config.InitialSort == null) AdjustGridSort(config);

				config.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartForm");

				config.Label = LabelConfiguration.TextOnly("Multi Part Form Request Batchs");

				if (config.BottomToolbar != null) config.BottomToolbar.RemoveBy("Tree");

				// Computed after all item changes so focus lands on a field that is still present.
				config.FocusPropertyName = FirstFocusableField(config.Items);

                return config;
			}
		}
		#endregion

		#region NewForMultiPartFormTemplate
		/// <summary>
		/// Template for an informative header when used as a subview, for NewForMultiPartForm
		/// </summary>
		[TemplateField()]
		public string NewForMultiPartFormTemplate
		{
			get
			{
				// The bold title comes from the __view context, not from the batch being added.
				return "<div class='tw-info-header'>Add Multi Part Form Request Batch to Multi Part Form <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		#endregion

		#region NewForMultiPartForm
		
		/// <summary>
        /// States configuration for NewForMultiPartForm action
        /// </summary>
        public virtual StateConfiguration NewForMultiPartForm
        {
            get
            {
				StateConfiguration config = this.RunAdjustment(New);
				config.Command = "NEWFORMULTIPARTFORM";
				// Must match the LayoutCommand of NewForMultiPartFormForm.
				config.LayoutCommand = "NEWFORMULTIPARTFORMFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
			}
		}
		#endregion

		#region NewForMultiPartFormForm
		
		/// <summary>
        /// Layout configuration for NewForMultiPartForm action
        /// </summary>
        public virtual LayoutConfiguration NewForMultiPartFormForm
        {
            get
            {
				LayoutConfiguration config = this.RunAdjustment(NewForm);
				ParameterMap FieldMap = new ParameterMap("MultiPartFormRequestBatchTitle", "MultiPartFormRequestBatchTitle");
                
				config.LayoutCommand = "NEWFORMULTIPARTFORMFORM";
				// The form is fixed by the enclosing view, so it is not offered as an editable
				// field.
				config.Items.RemoveBy("MultiPartFormID");
				config.Label.Text = "Add Multi Part Form Request Batch to Multi Part Form";
				config.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormTemplate"));
				config.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormRequestBatchID", new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Request Batch or create a new one..."),
						Layout = FieldSetLayout.Fieldset95,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("MultiPartFormRequestBatchID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);
				// Enter saves and opens a blank form, so several batches can be added in a row.
				config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				config.TopToolbar.SetEnter("SaveNewAndNew");

				config.FocusPropertyName = FirstFocusableField(config.Items);

                return config;
			}
		}
		#endregion

		#region EditForMultiPartForm
		
		/// <summary>
        /// States configuration for EditForMultiPartForm action
        /// </summary>
        public virtual StateConfiguration EditForMultiPartForm
        {
            get
            {
				StateConfiguration config = this.RunAdjustment(Edit);
                
				config.Command = "EDITFORMULTIPARTFORM";
				// Must match the LayoutCommand of EditForMultiPartFormForm.
				config.LayoutCommand = "EDITFORMULTIPARTFORMFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
			}
		}
		#endregion

		#region EditForMultiPartFormForm
		
		/// <summary>
        /// Layout configuration for EditForMultiPartForm action
        /// </summary>
        public virtual LayoutConfiguration EditForMultiPartFormForm
        {
            get
            {
				LayoutConfiguration config = this.RunAdjustment(EditForm);

				config.LayoutCommand = "EDITFORMULTIPARTFORMFORM";
				// The parent form cannot be changed from inside its own batch list.
				config.Items.RemoveBy("MultiPartFormID");
				MarkFirstFocusField(config.Items);

                return config;
			}
		}
		#endregion

		#region DeleteForMultiPartForm
		/// <summary>
        /// Action configuration for DeleteForMultiPartForm action
        /// </summary>
        public virtual ActionConfiguration DeleteForMultiPartForm
		{
			get
			{
				ActionConfiguration config = this.RunAdjustment(Delete);

				config.Command = "DELETEFORMULTIPARTFORM";
				config.Label.Text = "Remove";
				return config;
			}
                
		}
		#endregion

		#endregion

		#region Grid

		/// <summary>
        /// The columns and sizes that define the appearance of the Grid
        /// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get { 
				FastColumnList cols = new FastColumnList();
				cols.Add("Title", 240);
				// Width 0 keeps the key in the grid data without giving it visible space;
				// MultiPartFormID below is kept the same way.
				cols.Add("MultiPartFormRequestBatchID", 0);
				cols.Add("MultiPartFormTitle", 120);
				cols.Add("MultiPartFormID", 0);
				cols.Add("MultiPartFormRequestBatchTypeID", 120);
				cols.Add("PublicDisplayTitle", 120);
				cols.Add("IsRequired", 90);
				cols.Add("DueDate", 120);
				return cols; 
			}
		}

		/// <summary>
        /// The text to display as the label of the Grid
        /// </summary>
		public override string GridLabelText
		{
			get { return "Multi Part Form Request Batchs"; }
		}

		/// <summary>
        /// Default unmodifiable sort options for the Grid
        /// </summary>
		public override SortBy GridInitialSort
		{
			get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending } ; }
		}
		#endregion

		#region EditForm

		/// <summary>
        /// Template text for the title of the EditForm. Accepts field names within {{}} markup.
        /// </summary>
		public override string EditFormTitle
		{
			get { return "Edit Multi Part Form Request Batch: {{Title}}"; }
		}

		/// <summary>
        /// Arrangement of fields and other controls and options for display in the EditForm
        /// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get {
                List<LayoutFieldConfiguration> items =
                    // OverrideNewFormItems is available so that derivations of this view can preinject subviews that are normally only injected on the edit form, but not the new form
                    this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                // The edit form is the new form's fields plus a tab. The tab holds the batch's
                // requests, filtered by FORMULTIPARTFORMREQUESTBATCH, and the modification details
                // for this record.
                items.Add(
                    new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            SubviewConfiguration.SimpleAsFit("Multi Part Form Requests", typeof(Galsanex.Platform.Application.Views.MultiPartFormRequestView), "FORMULTIPARTFORMREQUESTBATCH"),
                            GetModifiableTab("MultiPartFormRequestBatchID")
                        }
                    }
                );
                return items;
            }
		}
		#endregion

		#region EditFormAdditionalDataFields
		/// <summary>
        /// Fields that are loaded into the EditForm that are not displayed directly on the form
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
			get
			{
				// Each name is added only if it is missing, so derived views that already list it
				// get no duplicates. With the base list ["MultiPartFormRequestBatchID"], the
				// result has six entries.
				string[] fields = this.NewFormAdditionalDataFields;
				List<string> newfields = fields.ToList();
				if (!newfields.Contains("Created"))
					newfields.Add("Created");
				if (!newfields.Contains("CreatedBy"))
					newfields.Add("CreatedBy");
				if (!newfields.Contains("Modified"))
					newfields.Add("Modified");
				if (!newfields.Contains("ModifiedBy"))
					newfields.Add("ModifiedBy");
				// The form title is loaded for display although no field shows it directly.
				if (!newfields.Contains("MultiPartFormTitle"))
					newfields.Add("MultiPartFormTitle");
					
				fields = newfields.ToArray();
                return fields;
			}
        }
		#endregion

		#region NewForm

		/// <summary>
        /// Template text for the title of the NewForm. Accepts field names within {{}} markup for item within View Controller context
        /// </summary>
		public override string NewFormTitle
		{
			get { return "Add Multi Part Form Request Batch"; }
		}

		/// <summary>
        /// Arrangement of fields and other controls and options for display in the NewForm
        /// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get {
				return new List<LayoutFieldConfiguration>
				{ 
					FieldConfiguration.Auto("MultiPartFormID"),
					FieldConfiguration.Auto("MultiPartFormRequestBatchTypeID"),
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("PublicDisplayTitle"),
					FieldConfiguration.Auto("IsRequired"),
					FieldConfiguration.Auto("DueDate")
				}; 
			}
		}
		#endregion

		#region NewFormAdditionalDataFields
		/// <summary>
        /// Fields that are loaded into the NewForm that are not displayed directly on the form
        /// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get { 
				// The key is loaded but not displayed, so a save can identify the record.
				return new string[] { "MultiPartFormRequestBatchID" }; 
			}
		}
		#endregion
	}

}
