/*
 * Defines a document template record whose attributes describe its key, default values, display
 * labels, length limits and picklist/foreign-key links. Its nested App class supplies data access,
 * including a query for templates not yet joined to a given parent. CascadingDelete runs before a
 * template is deleted: it either warns how many DocumentTemplateJoin rows depend on it or, once
 * confirmed, deletes them inside a read-committed transaction. Full adds the document type title
 * for display, and the picklist builds its labels from Full records.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using System.Web.Caching;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using _tw = Galsanex.Platform.Application;
using _twd = Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Data;
using _win = Galsanex.Platform.Application.Views;
using System.Transactions;

namespace Galsanex.Platform.Application
{
	#region Core Class
	[DocumentTemplate.CascadingDelete]
	public class DocumentTemplate : GalsanexPlatformObject<DocumentTemplate, _twd.tw_DocumentTemplate>
	{
		#region Properties
		/// <summary>
		/// A new record gets a fresh Guid as its key by default.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Document Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid DocumentTemplateID { get; set; }

		/// <summary>
		/// Links to DocumentType, whose Title is surfaced as DocumentTypeTitle, the property that
		/// Full declares.
		/// </summary>
		[IsRequired]
		[NiceName("Document Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(DocumentType.DocumentTypePickList), Mode = PicklistMode.SistirPicklist)]
		[ForeignKey(typeof(DocumentType), "Title", "DocumentTypeTitle", "Document Type")]
		public Guid DocumentTypeID { get; set; }
		
		[NiceName("Upload Prompt")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(500)]
		[NewValue("")]
		[IsTextArea]
		public string UploadPrompt { get; set; }
		
		[IsRequired]
		[NiceName("Default Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(1024)]
		[NewValue("")]
		public string DefaultTitle { get; set; }
		
		[IsRequired]
		[NiceName("Title Is Editable")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool TitleIsEditable { get; set; }
		
		[NiceName("Filename Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string FilenameOverride { get; set; }
		
		/// <summary>
		/// The Active and Inactive display strings carry HTML span markup rather than plain text.
		/// </summary>
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public bool Active { get; set; }
		
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Created { get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Nullable<Guid> CreatedBy { get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Nullable<Guid> ModifiedBy { get; set; }

		#endregion
		#region Constructors
		public DocumentTemplate()
			: base() { }

		public DocumentTemplate(_twd.tw_DocumentTemplate obj)
			: base(obj) { }
		#endregion

		#region Database Methods
		public override System.Data.Linq.DataContext GetDataContext() => new _twd.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		#endregion

		/// <summary>
		/// Each access builds a new context from a throwaway instance, so callers own and must
		/// dispose it, as GetNotInParent does with its using block.
		/// </summary>
		protected static _twd.PlatformDataContext NewDataContext
		{
			get { return new DocumentTemplate().GetDataContext() as _twd.PlatformDataContext; }
		}

		#region Application Code

		/// <summary>
		/// Callers asking for a system class id get an exception instead of a number.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type DocumentTemplate does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "DocumentTemplate"; }
		}

        public class App : GalsanexCrudApplicationLogic<DocumentTemplate, _twd.tw_DocumentTemplate, DocumentTemplate.Full, Guid, App>
        {
            public static PagedResult<DocumentTemplate.Full> GetNotInParent(Guid ParentID, QueryModifier modifier = null)
            {
                using (var dc = NewDataContext)
                {
                    var table = DocumentTemplateJoin.App.table(dc);
                    // Keeps only templates whose ID is absent from the join rows with this
                    // ParentID; for example, a template joined to parent P is dropped for P but
                    // still listed for parent Q.
                    var rv = search_query(dc, modifier).Where(a => !table.Where(b => b.ParentID == ParentID).Select(b => b.DocumentTemplateID).Contains(a.DocumentTemplateID));

                    // The modifier is applied after the exclusion filter, so it only sees
                    // templates not already under the parent.
                    return rv.Apply(dc, modifier);
                }
            }
        }
		

		public class SystemFilters
		{
			public SystemFilters() { }
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;

				// Any object that is not a DocumentTemplate passes through with a successful
				// result and no changes.
				if (!(to_delete is DocumentTemplate obj)) return vrc;

				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					string warning = String.Empty;
					int num_rows_to_be_modified = 0;

					var data_DocumentTemplateJoin = DocumentTemplateJoin.App.GetByDocumentTemplateID(obj.DocumentTemplateID);

                    // The null-conditional check treats a missing result the same as zero joins,
                    // so nothing is deleted or warned about.
                    if (data_DocumentTemplateJoin?.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            // Results accumulate in vrc, and the loop stops at the first failed
                            // delete; the scope is then left incomplete, so disposing it rolls
                            // back the deletes already made.
                            foreach (var record in data_DocumentTemplateJoin)
                            {
                                vrc += DocumentTemplateJoin.App.Delete(record.DocumentTemplateJoinID, true);

                                if (!vrc.WasSuccessful)
                                    return vrc;
                            }
                        }
                        else
                        {
                            // Without confirmation nothing is deleted; with 3 joins the warning
                            // reads "<b>3</b> Document Template Joins will also be deleted.<br/>".
                            num_rows_to_be_modified = data_DocumentTemplateJoin.TotalRecords.GetValueOrDefault();

                            if (num_rows_to_be_modified > 0)
                                warning += $"<b>{num_rows_to_be_modified}</b> Document Template Joins will also be deleted.<br/>";
                        }
                    }

                    // A warning only exists on the unconfirmed path, where it is wrapped in a
                    // Question-level result headed by the confirmation prompt.
                    if (!String.IsNullOrEmpty(warning) && vrc.WasSuccessful)
						vrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });

					// The transaction commits only when every step succeeded.
					if (vrc.WasSuccessful) ts.Complete();
					return vrc;
				}
			}
		}
		#endregion

		#region Full Class
		[XmlType("DocumentTemplateFull", Namespace = "https://www.jalmevo.example/schemas/DocumentTemplateFull")]
		public class Full : DocumentTemplate, IExtend<DocumentTemplate, DocumentTemplate.Full>
		{
			public Full() : base() { }

			/// <summary>
			/// Wraps the single source in an array so both constructors share
			/// ApplicationCommon.Apply to fill this instance.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
		
			public string DocumentTypeTitle { get; set; }
		}
		#endregion

		#region Picklist Class
		public class DocumentTemplatePickList : PickList
		{
			/// <summary>
			/// The key argument is not used, and every template returned by App.Search becomes an
			/// item.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var rv = new List<PickListItem>();
				PagedResult<Full> data_DocumentTemplate = null;

	            if (true)
					data_DocumentTemplate = App.Search();

				if (data_DocumentTemplate == null || data_DocumentTemplate.TotalRecords == 0)
				{
					// On an empty or null search this returns one placeholder item that has no
					// value.
					return new List<PickListItem> { new PickListItem("None to display") };
				}
				else
				{
					foreach (var obj in data_DocumentTemplate)
					{
						rv.Add(new PickListItem(BuildTitle(obj), obj.DocumentTemplateID.ToString()));
					}

					return rv;
				}
			}

			/// <summary>
			/// For a type titled "Invoice" and a default title "Q1", this gives "Type: Invoice.
			/// Default Title: Q1".
			/// </summary>
			public static string BuildTitle(Full obj)
			{
				string build = string.Format("Type: {0}. Default Title: {1}", obj.DocumentTypeTitle, obj.DefaultTitle);
				return build;
			}

			public override System.Type OperatingOnType
			{
				get
				{
					return typeof(DocumentTemplate);
				}

				// Assigned values are ignored, so the getter keeps returning DocumentTemplate.
				set
				{
					// do nothing
				}
			}
			/// <summary>
			/// Names the view type used as the finder for this picklist.
			/// </summary>
			public override System.Type FinderType
			{
				get
				{
					return typeof(_win.DocumentTemplateView);
				}
			}
		}
		#endregion
	}
	#endregion
}
