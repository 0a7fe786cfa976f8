/*
 * Lets a user upload an Excel file into an import log, propose and save a mapping from the file's
 * column titles to an import type's columns, and download the log rewritten through that mapping
 * as CSV. On the new path, NewForm posts to DoMappedFileUpload. On success it switches to RESOLVE,
 * whose method guesses a target for each incoming title and fills ResolveForm. From that form the
 * user can save the map and its items, or have DownloadMappedFile apply the unsaved edits to the
 * stored log rows and return CSV. On the edit path, DoMappedFileUploadForEdit loads a file into a
 * fresh log and switches to RESOLVEFOREDIT, where ProcessAndDownload applies a stored map. The
 * remaining members build grid and form variants for listing maps under one import log or one
 * import type.
 */
#region IMPORTS
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Platform.Application.ImportColumnMap;
#endregion
namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// CRUD view over ImportColumnMap keyed by Guid. Besides the plain grid and edit forms, it adds
	/// upload, mapping and download states that pass ImportLogID and ImportColumnMapID from one
	/// command to the next in their returned rows.
	/// </summary>
	public class ImportColumnMapView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<ImportColumnMap, ImportColumnMap.Full, ImportColumnMap.App, Galsanex.Platform.Application.Data.tw_ImportColumnMap, Guid>
    {  
		/// <summary>
		/// Bound as a form field on NewForm. The upload actions read the file through
		/// p.GetPostedFile() rather than through this property.
		/// </summary>
		[DataField]
		public System.Web.HttpPostedFile ImportFile
		{
			get; set;
		}

		/// <summary>
		/// Rows edited in ResolveForm's inline list. The save and download methods read them back
		/// from the request as an object array under this name, one element per incoming column.
		/// </summary>
		[DataField]
		public List<ImportColumnMapItem.Full> Items
		{
			get; set;
		}

		/// <summary>
		/// Picklist of target column names, filled from ImportColumnNamesPickList in select mode.
		/// It is one of ResolveForm's data fields.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(ImportColumnNamesPickList), Mode = PicklistMode.Select)]
		public string MapToColumnName
		{
			get; set;
		}

		/// <summary>
		/// State entered after DoMappedFileUploadForEdit succeeds. It only echoes both IDs back, so
		/// that ResolveForEditForm can hand them to ProcessAndDownload. An ID absent from the
		/// request comes back as null.
		/// </summary>
		public StateConfiguration ResolveForEdit => new StateConfiguration
		{
			Command = "RESOLVEFOREDIT",
			LayoutCommand = "RESOLVEFOREDITFORM",
			Label = LabelConfiguration.TextAndIcon("Upload to Map...", "tw-icon-viewlatest"),
			Method = MethodConfiguration.LambdaMethod(	p =>
			{
				Guid? importLogID = p.GetValueOr<Guid?>("ImportLogID", null);
				Guid? importColumnMapID = p.GetValueOr<Guid?>("ImportColumnMapID", null);

				return new List<object>()
				{
					new
					{
						ImportLogID = importLogID,
						ImportColumnMapID = importColumnMapID
					}
				};
			})
		};

		/// <summary>
		/// State entered after DoMappedFileUpload succeeds. It proposes a target column for every
		/// incoming title of the log, and ResolveForm shows the result.
		/// </summary>
		public StateConfiguration Resolve => new StateConfiguration
		{
			Command = "RESOLVE",
			LayoutCommand = "RESOLVEFORM",
			Method = MethodConfiguration.LambdaMethod(	p =>
			{
				// ImportLogID is required here, since reading .Value on a null Nullable throws
				// before any lookup.
				Guid? importLogID = p.GetValueOr<Guid?>("ImportLogID", null);

				var importLog = ImportLog.App.Get(importLogID.Value);
				var importType= ImportType.App.Get(importLog.ImportTypeID);
				// columns are the target names known for the import type's code. titles come from
				// ImportColumnMap.App.GetColumnsFor for this log and are treated below as the
				// incoming column names.
				List<string> columns = ImportType.App.GetColumnsFor(importType.Code);
				List<string> titles = ImportColumnMap.App.GetColumnsFor(importLogID.Value);
				Dictionary<string, string> transformMap = ImportType.App.GetTransformMap(importType.Code);

				// Declared with the base item type but filled with ImportColumnMapItem.Full
				// instances, so the form receives the Full shape with IncomingColumnName,
				// InputTypeCode and MapToColumnName.
				List<ImportColumnMapItem> items = new List<ImportColumnMapItem>();

				foreach (string title in titles)
				{
					ImportColumnMapItem.Full item = new ImportColumnMapItem.Full()
					{
						IncomingColumnName = title,
						InputTypeCode = importType.Code
					};

					// An exact, case-sensitive hit maps the title to itself. For example, "Email"
					// among the columns maps "Email" to "Email", while "email" would fall through
					// to the transform map.
					if (columns.Contains(title))
					{
						item.MapToColumnName = title;
					}
					else
					{
						// Each transform entry is target name to prefix, and a title matches when
						// it starts with the prefix, ignoring case. Entries are tried in
						// dictionary enumeration order, and the first match wins. With an entry
						// "FirstName" to "first", the title "First Name (given)" maps to
						// "FirstName". An empty prefix matches every title. A title with no match
						// keeps MapToColumnName unset, which ResolveForm marks with the empty-map
						// class.
						if (transformMap != null)
						{
							foreach (string key in transformMap.Keys)
							{
								string match = transformMap[key];

								if (title.ToLower().StartsWith(match.ToLower()))
								{
									item.MapToColumnName = key;
									break;
								}
							}
						}
					}

					items.Add(item);
				}

				// Returns a single row carrying the log ID and the proposed items for ResolveForm.
				return new List<object>()
				{
					new
					{
						ImportLogID = importLogID,
						Items = items
					}
				};
			})
		};

		/// <summary>
		/// Starts from the base save action, requires a selection (auto-selecting the first row),
		/// and sets Dirty to null instead of keeping the base value.
		/// </summary>
		public override ActionConfiguration Save
		{
			get
			{
				var save = base.Save;
				save.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				save.Dirty = null;
				return save;
			}
		}

		/// <summary>
		/// Saves a mapping from ResolveForm. It finds the map by ImportColumnMapID or creates one
		/// tied to the log, then writes every posted item against that map in posted order.
		/// </summary>
		public override MethodConfiguration SaveMethodConfiguration => 
			MethodConfiguration.LambdaMethod(p =>
			{
				object[] items = p.GetValueOr<object[]>(nameof(Items), null);
				Guid? importColumnMapID = p.GetValueOr<Guid?>(nameof(ImportColumnMapID), null);
				Guid? importLogID = p.GetValueOr<Guid?>(nameof(ImportLogID), null);
				string title = p.GetValueOr<string>(nameof(Title), null);

				// The title is checked before any lookup, so a missing title stops the save before
				// anything is written.
				if (string.IsNullOrEmpty(title)) throw new Exception("Please provide a title!");

				// ImportColumnMapID must be present. When no stored map has that ID (as with the
				// fresh ID from the New state), a map is created instead. The title is only
				// applied to a newly created map, not to an existing one.
				var mapping = ImportColumnMap.App.Get(importColumnMapID.Value);
				if (mapping == null)
				{
					var log = ImportLog.App.Get(importLogID.Value);

					mapping = ImportColumnMap.App.New();

					mapping.ImportLogID = importLogID.Value;
					// The import type is taken from the log rather than from the request, so the
					// map always matches the type the file was loaded with.
					mapping.ImportTypeID = log.ImportTypeID;
					mapping.Title = title;

					ImportColumnMap.App.Update(mapping);

					// Replaces the request's ID with the stored map's ID, so the items below point
					// at the map that was actually saved.
					importColumnMapID = mapping.ImportColumnMapID;
				}
											
				// Items get Order 0, 10, 20, … in the order they were posted.
				int order = 0;

				// save the items
				foreach (object itemAsObject in items)
				{
					var itemAsParameterDictionary = new ParameterDictionary(itemAsObject);
					// The item ID is read from the key "ImportColumnMapItem", defaulting to a
					// fresh Guid. If no stored item has that ID, a new item is created rather than
					// updated.
					var importColumnMapItemID = itemAsParameterDictionary.GetValueOr("ImportColumnMapItem", Guid.NewGuid());

					var newItem = ImportColumnMapItem.App.Get(importColumnMapItemID);

					if(newItem == null) newItem = ImportColumnMapItem.App.New();

					newItem.ImportColumnMapID = importColumnMapID.Value;
					newItem.IncomingColumnName = itemAsParameterDictionary.GetValueOr(nameof(ImportColumnMapItem.Full.IncomingColumnName), "");
					newItem.MapToColumnName = itemAsParameterDictionary.GetValueOr(nameof(ImportColumnMapItem.Full.MapToColumnName), "");
					// Transformation is cleared on every saved item, whatever the form held.
					newItem.Transformation = "";
					newItem.Order = order * 10;

					// Ensures an item coming from New() without an ID still gets a non-empty key
					// before Update.
					if (newItem.ImportColumnMapItemID == Guid.Empty) newItem.ImportColumnMapItemID = Guid.NewGuid();

					ImportColumnMapItem.App.Update(newItem);
					order++;
				}

				return ValidationResultCollection.Success;
			});

		/// <summary>
		/// Button on NewForm. It loads the posted Excel file into the log named by ImportLogID,
		/// using the chosen import type, then switches to RESOLVE. ImportTypeID is required,
		/// because .Value is read on it.
		/// </summary>
		public ActionConfiguration DoMappedFileUpload => new ActionConfiguration
		{
			Command = "DOMAPPEDFILEUPLOAD",
			Label = LabelConfiguration.TextAndIcon("Load File", "tw-icon-save"),
			OnSuccessChangeToCommand = "RESOLVE",
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			Method = MethodConfiguration.LambdaMethod(	p =>
			{
				Guid? importLogID = p.GetValueOr<Guid?>("ImportLogID", null);
				Guid? importTypeID = p.GetValueOr<Guid?>("ImportTypeID", null);
				System.Web.HttpPostedFile file = p.GetPostedFile();

				ValidationResultCollection validations = ImportHelper.PutModernExcelFileIntoImportLog(file, Galsanex.Platform.Application.ImportType.App.Get(importTypeID.Value), importLogID);

				ParameterDictionary data = validations.Data as ParameterDictionary;

				// Without a log ID, or when the upload failed, there is nothing to resolve, so the
				// validation results are returned instead.
				if (importLogID.HasValue && validations.WasSuccessful)
				{
					return new List<object>()
					{
						new { ImportLogID = importLogID }
					};
				}
				else return validations;
			})
		};

		/// <summary>
		/// Upload for the edit path. Unlike DoMappedFileUpload, it ignores any posted ImportLogID
		/// and generates a new one, so each upload lands in a fresh log. The map ID is passed
		/// through unchanged to RESOLVEFOREDIT.
		/// </summary>
		public ActionConfiguration DoMappedFileUploadForEdit => new ActionConfiguration
		{
			Command = "DOMAPPEDFILEUPLOADFOREDIT",
			Label = LabelConfiguration.TextAndIcon("Load File", "tw-icon-save"),
			OnSuccessChangeToCommand = "RESOLVEFOREDIT",
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			Method = MethodConfiguration.LambdaMethod(	p =>
			{
				Guid importLogID = Guid.NewGuid();
				Guid? importTypeID = p.GetValueOr<Guid?>("ImportTypeID", null);
				Guid? importColumnMapID = p.GetValueOr<Guid?>("ImportColumnMapID", null);
				System.Web.HttpPostedFile file = p.GetPostedFile();
				

				ValidationResultCollection validations = ImportHelper.PutModernExcelFileIntoImportLog(file, ImportType.App.Get(importTypeID.Value), importLogID);

				ParameterDictionary data = validations.Data as ParameterDictionary;				

				// On failure the validation results are returned in place of the ID row.
				if (!validations.WasSuccessful) return validations;

				return new List<object>()
				{
					new
					{
						ImportLogID = importLogID,
						ImportColumnMapID = importColumnMapID
					}
				};
			})
		}; 


		/// <summary>
		/// Applies the stored map to the log and returns CSV text. GetDownloadData web-encodes the
		/// first string of the result list and returns null when the list is empty or not a
		/// List&lt;string&gt;. Both IDs must be present.
		/// </summary>
		public ActionConfiguration ProcessAndDownload => new ActionConfiguration
		{
			Command = "PROCESSANDDOWNLOAD",
			Label = LabelConfiguration.TextAndIcon("Map and Download", "tw-icon-copy"),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			DownloadFilename = "Mapped File.csv",
			GetDownloadData = result =>
			{
				var list = result.List as List<string>;
				if (list != null && list.Count > 0) return WebHelper.EncodeForWeb(list[0]);
				else return null;
			},
			IsFileDownload = true,
			Method = MethodConfiguration.LambdaMethod(p =>
			{
				Guid? importLogID = p.GetValueOr<Guid?>("ImportLogID", null);
				Guid? importColumnMapID = p.GetValueOr<Guid?>("ImportColumnMapID", null);

				return ImportColumnMap.App.ApplyMapToImportLogAndReturnAsCSV(importColumnMapID.Value, importLogID.Value);
			})
		};

		/// <summary>
		/// Applies the unsaved mappings posted from ResolveForm to the log's stored rows,
		/// overwriting each row's RowData, then returns the whole log as CSV. The stored log is
		/// changed even though the map itself is not saved.
		/// </summary>
		public ActionConfiguration DownloadMappedFile => new ActionConfiguration
		{
			Command = "DOWNLOADMAPPEDFILE",
			Label = LabelConfiguration.TextAndIcon("Download Mapped", "tw-icon-copy"),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			DownloadFilename = "Mapped File.csv",
			GetDownloadData = result =>
			{
				var list = result.List as List<string>;
				if (list != null && list.Count > 0) return WebHelper.EncodeForWeb(list[0]);
				else return null;
			},
			IsFileDownload = true,
			Method = MethodConfiguration.LambdaMethod(	p =>
			{
				object[] items = p.GetValueOr<object[]>(nameof(Items), null);
				Guid? importLogID = p.GetValueOr<Guid?>(nameof(ImportLogID), null);
				ImportLog log = ImportLog.App.Get(importLogID.Value);
				ImportType type = ImportType.App.Get(log.ImportTypeID);
				PagedResult<ImportLogLineItem.Full> lines = ImportLogLineItem.App.GetByImportLogID(importLogID.Value, null);
				ImportLogLineItem firstRow = ImportLogLineItem.App.GetFirstRow(importLogID.Value);
				FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();

				Dictionary<string, ImportColumnMapItem> editedItems = new Dictionary<string, ImportColumnMapItem>();

				// Builds a lookup from incoming column name to posted item. If two items share an
				// incoming name, the later one replaces the earlier.
				foreach (object itemAsObject in items)
				{
					ImportColumnMapItem item = new ImportColumnMapItem();
					ParameterDictionary itemAsDictionary = new ParameterDictionary(itemAsObject);

					item.ApplyDictionary(itemAsDictionary);

					string incomingColumnName = item.IncomingColumnName;
					editedItems[incomingColumnName] = item;
				}

				
				var result = ValidationResultCollection.Success;
				var importColumns = serializer.Deserialize<ParameterDictionary>(firstRow.RowData);

				foreach (ImportLogLineItem.Full line in lines)
				{
					ParameterDictionary dictionary = serializer.Deserialize<ParameterDictionary>(line.RowData);
					ParameterDictionary newDictionary = new ParameterDictionary();

					// Only a mapping that starts with "*" changes a row. Its value goes to
					// ImportType.App.ApplyTransform together with the type code, the map name, the
					// key and the whole row, and the returned keys are merged into the new row in
					// place of the original key. A transform returning null or no keys drops that
					// column from the row. A key with no mapping, an empty mapping or a plain
					// mapping such as "Email" keeps its name, and its value passes through
					// GeneralImports.ScrubValue.
					foreach (string key in dictionary.Keys)
					{
						if (editedItems.ContainsKey(key) && !string.IsNullOrEmpty(editedItems[key].MapToColumnName))
						{
							var map = editedItems[key].MapToColumnName;
							if (map.StartsWith("*"))
							{
								var transformResult = ImportType.App.ApplyTransform(type.Code, map, Convert.ToString(dictionary[key]), key, dictionary);
								if (transformResult != null && transformResult.Keys.Count > 0) newDictionary.ApplyDictionary(transformResult);
								continue;
							}
						}

						string newValueToPutInDictionaryWithSameKeyAsOld = GeneralImports.ScrubValue(dictionary[key]);

						newDictionary[key] = newValueToPutInDictionaryWithSameKeyAsOld;
					}

					// Each rewritten row is saved before the next one is read, so GetAsCSV below
					// reads the updated rows.
					line.RowData = serializer.Serialize(newDictionary);
					result += ImportLogLineItem.App.Update(line);
				}

				return ImportLog.App.GetAsCSV(importLogID.Value);
			})
		};

		// RESOLVEFOREDITFORM ---------------------
		public LayoutConfiguration ResolveForEditForm => new FormConfiguration
		{
			LayoutCommand = "RESOLVEFOREDITFORM",
			Label = LabelConfiguration.TextOnly("Download Mapped File"),
			DataFields = new List<string> { nameof(ImportLogID), nameof(ImportColumnMapID) },
			TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
			Items = new List<LayoutFieldConfiguration>
			{
				FieldConfiguration.Button(nameof(ImportColumnMapView.ProcessAndDownload))
			}
		};
		
		// RESOLVEFORM -------------------------------
		public LayoutConfiguration ResolveForm => new FormConfiguration
		{
			LayoutCommand = "RESOLVEFORM",
			Label = LabelConfiguration.TextOnly("Set Column Mappings"),
			DataFields = new List<string> { "Items", nameof(ImportLogID), nameof(ImportColumnMapID), nameof(MapToColumnName), nameof(Title) },
			TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
			Items = new List<LayoutFieldConfiguration>
			{ 
				new InlineListConfiguration
				{
					// One card per item, with the header rendered through the
					// tw-import-log-map-empty class when MapToColumnName is empty, so unmatched
					// columns can be told apart. The edited MapToColumnName and Transformation
					// fields post back inside Items.
					PropertyName = nameof(Items),
					ListItemCssClass = "col-sm-6 col-lg-3 col-xl-2",
					ListItemStyles = new Dictionary<string, string> { { "margin-bottom", "10px" }, { "border-bottom", "solid 1px #999" } }, 
					Items = new List<LayoutFieldConfiguration>
					{ 
						FieldConfiguration.TemplateField("{{#empty MapToColumnName}}<h4 class=\"tw-import-log-map-empty\">{{IncomingColumnName}}:</h4>{{/empty}}{{#notEmpty MapToColumnName}}<h4>{{IncomingColumnName}}:</h4>{{/notEmpty}}"),
						FieldConfiguration.Auto(nameof(ImportColumnMapItem.Full.MapToColumnName)),
						FieldConfiguration.Auto(nameof(ImportColumnMapItem.Full.Transformation)),
					}
				},
				ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Button(nameof(DownloadMappedFile))
				}),
				ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto(nameof(Title)),
					FieldConfiguration.Button("SaveAndClose")
				})
			}
		};
		
		/// <summary>
		/// Reuses the base edit form, passed through ModifyForImport.
		/// </summary>
		public override LayoutConfiguration EditForm => 
			base.EditForm.ModifyForImport();
			
		// NEW
		public override StateConfiguration New => 
			base.New.WithMethod(p =>
			{
				var person = ImportType.App.Predefined.CompanyReconcile;
				person = ImportType.App.Predefined.PersonReconcile;
				person = ImportType.App.Predefined.TADSReconcile;
				person = ImportType.App.Predefined.DonationImport;

				// Hands out fresh IDs for both the log and the map, so the upload writes to a new
				// log and the later save creates a new map under the returned map ID if none
				// exists.
				return new List<object> { new { ImportLogID = Guid.NewGuid(), ImportColumnMapID = Guid.NewGuid() } };
			});

		// NEWFORM
		public override LayoutConfiguration NewForm => new FormConfiguration
		{
			LayoutCommand = "NEWFORM",
			Label = LabelConfiguration.TextOnly("Upload and Map a File"),
			DataFields = new List<string> { "ImportFile", nameof(ImportColumnMapID), nameof(ImportTypeID), nameof(ImportLogID) },
			Items = new List<LayoutFieldConfiguration>
			{
				FieldConfiguration.Auto(nameof(ImportTypeID)),
				FieldConfiguration.FileUpload(nameof(ImportFile)),
				FieldConfiguration.Button(nameof(ImportColumnMapView.DoMappedFileUpload))
			}
		};
    #region Propeties
		#region Columns

		/// <summary>
		/// Primary key, filled with a new sequential Guid on create and kept hidden and disabled in
		/// forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewSequentialGuid)]
		[IsRequired]
		[NiceName("Import Column Map")]
		[Sortable]
		[DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid ImportColumnMapID { get; set; }

		/// <summary>
		/// Required, limited to 100 characters and defaulting to empty. The save method separately
		/// refuses an empty title.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField, DoNotEncode, Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string Title { get; set; }

		/// <summary>
		/// Foreign key to ImportType, chosen in a popup picklist. Its Title is exposed through
		/// ImportTypeTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(ImportType.ImportTypePickList), Mode = PicklistMode.Popup)]
		[ForeignKey(typeof(ImportType), "Title", nameof(ImportTypeTitle),"Import Type")]
		[IsRequired]
		[NiceName("Import Type")]
		[Sortable]
		[DataField, DoNotEncode]
		public virtual Guid ImportTypeID { get; set; }

		/// <summary>
		/// Display-only title joined from ImportType, listed in the grid and in the edit form's
		/// extra data fields.
		/// </summary>
		[DataField, Sortable, Searchable]
		[NiceName("Import Type")]
		public string ImportTypeTitle { get; set; }

		/// <summary>
		/// Foreign key to ImportLog, chosen in a popup picklist. The log's Filename is exposed
		/// through ImportLogTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(ImportLog.ImportLogPickList), Mode = PicklistMode.Popup)]
		[ForeignKey(typeof(ImportLog), "Filename", nameof(ImportLogTitle), "Import Log")]
		[IsRequired]
		[NiceName("Import Log")]
		[Sortable]
		[DataField, DoNotEncode]
		public virtual Guid ImportLogID { get; set; }

		[DataField, Sortable, Searchable]
		[NiceName("Import Log")]
		public string ImportLogTitle { get; set; }

		[NiceName("Notes")]
		[DataField, DoNotEncode, Searchable]
		[IsTextArea]
		[NewValue("")]
		public virtual string Notes { get; set; }

		/// <summary>
		/// Created and Modified default to local now on a new record and are disabled in forms.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField, DoNotEncode, Disabled]
		[NewValue(NewValue.SpecialValue.LocalNow)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField, DoNotEncode, Disabled]
		[NewValue(NewValue.SpecialValue.LocalNow)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		#endregion Columns

#region CallsAndForms

		/// <summary>
		/// Grid of maps belonging to one import log, loaded by App.GetByImportLogID with
		/// ImportLogID as the operating key.
		/// </summary>
		public virtual StateConfiguration ForImportLog => RunAdjustment(Grid).WithCommand("FORIMPORTLOG", "FORIMPORTLOGFORM")
			.WithMethod(App.GetByImportLogID)
			.OperatingOn(nameof(ImportLogID));

		/// <summary>
		/// Grid form for the per-log list. It drops the redundant ImportLogTitle column and renames
		/// Delete to Remove. Double-click, the Edit context entry and the toolbar New/Delete
		/// buttons are rerouted to the ForImportLog states.
		/// </summary>
		public virtual LayoutConfiguration ForImportLogForm => RunAdjustment(GridForm)
			.WithLayoutCommand("FORIMPORTLOGFORM")
			.ChangingChildrenBy(
				a => a is GridConfiguration,
				a => ((GridConfiguration)a).RemovingColumn("ImportLogTitle")
									.RemovingContextMenu("Delete", x =>
									{
										x.PropertyName = "DeleteForImportLog";
										x.Title = "Remove";
									})
									.WithDoubleClick("EditForImportLog")
									.InsertingContextMenuAfter("Edit", new ContextMenuConfiguration { PropertyName = "EditForImportLog", Title = "Edit " })
									.ChangingContextMenu(x => x.PropertyName == "Edit", x => x.WithTitle("Edit Relationship to "))
                )
			.ChangingTopToolbarPropertyName("New", "NewForImportLog")
			.Tee(AdjustGridSort)
			.ChangingTopToolbarPropertyName("Delete", "DeleteForImportLog")
			.WithLabel(LabelConfiguration.TextOnly("Import Column Maps"))
			.InsertPagerOnButton("FilterTree", "Tree")
			.Tee(f => f.FocusPropertyName = FirstFocusableField(f.Items));
		
		/// <summary>
		/// Header naming the parent log by its Filename, taken from the enclosing view's data.
		/// </summary>
		[TemplateField]
		public string NewForImportLogTemplate => "<div class='tw-info-header'>Add Import Column Map to Import Log <b>{{#with __view}}{{Filename}}{{/with}}</b></div>";

		public virtual StateConfiguration NewForImportLog => RunAdjustment(New).WithCommand("NEWFORIMPORTLOG", "NEWFORIMPORTLOGFORM")
			.WithButtonIcon(ButtonIconType.New);

		/// <summary>
		/// New form under one import log, built from the upload NewForm. ImportLogID is removed
		/// because the parent supplies it, and the map picker is wrapped in a fieldset. Enter
		/// triggers SaveNewAndNew.
		/// </summary>
		public virtual LayoutConfiguration NewForImportLogForm => RunAdjustment(NewForm)
			.LinkingUpTitle("ImportColumnMapTitle", "ImportColumnMapTitle")
			.WithLayoutCommand("NEWFORIMPORTLOGFORM")
			.RemovingField("ImportLogID")
			.WithLabel("Add Import Column Map to Import Log")
			.InsertingItemAt(0, FieldConfiguration.TemplateField(nameof(NewForImportLogTemplate)))
			.ReplacingItemBy(x => x.PropertyName == nameof(ImportColumnMapID), new FieldSetConfiguration
			{
				Label = LabelConfiguration.TextOnly("Find an existing Import Column Map or create a new one..."),
				Layout = FieldSetLayout.Block,
				Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto(nameof(ImportColumnMapID)).WithSize(SizeConfiguration.Anchor95),
				}
			})
			.ChangingTopToolbarPropertyName("SaveNewAndContinue", "SaveNewAndNew")
			.SettingEnterTo("SaveNewAndNew")
			.Tee(f => f.FocusPropertyName = FirstFocusableField(f.Items));

		public virtual StateConfiguration EditForImportLog => RunAdjustment(Edit).WithCommand("EDITFORIMPORTLOG", "EDITFORIMPORTLOGFORM")
			.WithButtonIcon(ButtonIconType.Edit);

		/// <summary>
		/// Edit form under one import log, with ImportLogID removed and the first field focused.
		/// </summary>
		public virtual LayoutConfiguration EditForImportLogForm => RunAdjustment(EditForm)
			.WithLayoutCommand("EDITFORIMPORTLOGFORM")
			.RemovingField("ImportLogID")
			.Tee(b => MarkFirstFocusField(b.Items));
		
		/// <summary>
		/// Delete scoped to the per-log list and labelled Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForImportLog => RunAdjustment(Delete).WithCommand("DELETEFORIMPORTLOG")
			.WithText("Remove");

		/// <summary>
		/// Per-import-type counterpart of ForImportLog, loaded by App.GetByImportTypeID with
		/// ImportTypeID as the operating key.
		/// </summary>
		public virtual StateConfiguration ForImportType => RunAdjustment(Grid).WithCommand("FORIMPORTTYPE", "FORIMPORTTYPEFORM")
			.WithMethod(App.GetByImportTypeID)
			.OperatingOn(nameof(ImportTypeID));

		/// <summary>
		/// Same grid adjustments as ForImportLogForm, with ImportTypeTitle removed and the actions
		/// rerouted to the ForImportType states.
		/// </summary>
		public virtual LayoutConfiguration ForImportTypeForm => RunAdjustment(GridForm)
			.WithLayoutCommand("FORIMPORTTYPEFORM")
			.ChangingChildrenBy(
				a => a is GridConfiguration,
				a => ((GridConfiguration)a).RemovingColumn("ImportTypeTitle")
									.RemovingContextMenu("Delete", x =>
									{
										x.PropertyName = "DeleteForImportType";
										x.Title = "Remove";
									})
									.WithDoubleClick("EditForImportType")
									.InsertingContextMenuAfter("Edit", new ContextMenuConfiguration { PropertyName = "EditForImportType", Title = "Edit " })
									.ChangingContextMenu(x => x.PropertyName == "Edit", x => x.WithTitle("Edit Relationship to "))
                )
			.ChangingTopToolbarPropertyName("New", "NewForImportType")
			.Tee(AdjustGridSort)
			.ChangingTopToolbarPropertyName("Delete", "DeleteForImportType")
			.WithLabel(LabelConfiguration.TextOnly("Import Column Maps"))
			.InsertPagerOnButton("FilterTree", "Tree")
			.Tee(f => f.FocusPropertyName = FirstFocusableField(f.Items));
		
		[TemplateField]
		public string NewForImportTypeTemplate => "<div class='tw-info-header'>Add Import Column Map to Import Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		public virtual StateConfiguration NewForImportType => RunAdjustment(New).WithCommand("NEWFORIMPORTTYPE", "NEWFORIMPORTTYPEFORM")
			.WithButtonIcon(ButtonIconType.New);

		/// <summary>
		/// New form under one import type, built the same way as NewForImportLogForm but with
		/// ImportTypeID removed.
		/// </summary>
		public virtual LayoutConfiguration NewForImportTypeForm => RunAdjustment(NewForm)
			.LinkingUpTitle("ImportColumnMapTitle", "ImportColumnMapTitle")
			.WithLayoutCommand("NEWFORIMPORTTYPEFORM")
			.RemovingField("ImportTypeID")
			.WithLabel("Add Import Column Map to Import Type")
			.InsertingItemAt(0, FieldConfiguration.TemplateField(nameof(NewForImportTypeTemplate)))
			.ReplacingItemBy(x => x.PropertyName == nameof(ImportColumnMapID), new FieldSetConfiguration
			{
				Label = LabelConfiguration.TextOnly("Find an existing Import Column Map or create a new one..."),
				Layout = FieldSetLayout.Block,
				Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto(nameof(ImportColumnMapID)).WithSize(SizeConfiguration.Anchor95),
				}
			})
			.ChangingTopToolbarPropertyName("SaveNewAndContinue", "SaveNewAndNew")
			.SettingEnterTo("SaveNewAndNew")
			.Tee(f => f.FocusPropertyName = FirstFocusableField(f.Items));

		public virtual StateConfiguration EditForImportType => RunAdjustment(Edit).WithCommand("EDITFORIMPORTTYPE", "EDITFORIMPORTTYPEFORM")
			.WithButtonIcon(ButtonIconType.Edit);

		/// <summary>
		/// Edit form under one import type, with ImportTypeID removed.
		/// </summary>
		public virtual LayoutConfiguration EditForImportTypeForm => RunAdjustment(EditForm)
			.WithLayoutCommand("EDITFORIMPORTTYPEFORM")
			.RemovingField("ImportTypeID")
			.Tee(b => MarkFirstFocusField(b.Items));
		
		public virtual ActionConfiguration DeleteForImportType => RunAdjustment(Delete).WithCommand("DELETEFORIMPORTTYPE")
			.WithText("Remove");
#endregion

#region Grid and Form Info
/// <summary>
/// Titles and notes get widths. The ID columns are listed with width 0, alongside their title
/// columns.
/// </summary>
public override List<GridColumnConfiguration> GridColumns => 
			new FastColumnList
			{
				{ "Title", 240 },
				{ "ImportColumnMapID", 0 },
				{ "ImportTypeTitle", 120 },
				{ "ImportTypeID", 0 },
				{ "ImportLogTitle", 120 },
				{ "ImportLogID", 0 },
				{ "Notes", 120 },
			};

		public override string GridLabelText => "Import Column Maps";

		public override SortBy GridInitialSort => new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending };

		public override string EditFormTitle => "Edit Import Column Map: {{Title}}";
		
		/// <summary>
		/// Builds the edit fields from the new-form fields, or from OverrideNewFormItems when set,
		/// then adds a tab. The tab holds the items subview opened with FORIMPORTCOLUMNMAP and the
		/// base modifiable tab keyed by ImportColumnMapID.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Import Column Map Items", typeof(ImportColumnMapItemView), "FORIMPORTCOLUMNMAP"),
						CrudViewBase<ImportColumnMap, ImportColumnMap.Full, ImportColumnMap.App, Data.tw_ImportColumnMap>.GetModifiableTab(nameof(ImportColumnMapID)),
					}
				});
				return fields;
			}
		}

		/// <summary>
		/// Adds the audit fields and both joined titles to the new-form data fields. AddingUnique
		/// keeps a name from appearing twice.
		/// </summary>
		public override string[] EditFormAdditionalDataFields => 
			NewFormAdditionalDataFields.ToList<string>()
			.AddingUnique("Created", "CreatedBy", "Modified", "ModifiedBy", "ImportTypeTitle", "ImportLogTitle")
			.ToArray();

		public override string NewFormTitle => "Add Import Column Map";

		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
		{
			FieldConfiguration.Auto(nameof(Title)),
			FieldConfiguration.Auto(nameof(ImportTypeID)),
			FieldConfiguration.Auto(nameof(ImportLogID)),
			FieldConfiguration.Auto(nameof(Notes)),
		};

		/// <summary>
		/// The new form carries the map's ID as data even though it shows no field for it.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new string[]
		{
			"ImportColumnMapID"
		};

		#endregion Grid and Form Info
  #endregion
    }//::Class
}//::Namespace
