/*
 * Maintains the catalogue of import outcome kinds, each with a title, a code, success and
 * action-required flags, and creation and modification stamps. App.GetOrCreate finds a type by its
 * code or saves a new one, and Predefined.Success uses it to supply the standard success type.
 * Before a type is deleted, the nested CascadingDelete asks for confirmation when import log line
 * items refer to it. Once confirmed, it deletes those items inside a transaction. A pick list
 * offers types labelled by title, optionally narrowed to one ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Attaches the nested CascadingDelete handler defined below to this type.
    /// </summary>
    [ImportResultType.CascadingDelete]
	public class ImportResultType : GalsanexPlatformObject<ImportResultType, Platform.Application.Data.tw_ImportResultType>
	{
		[PrimaryKey]		
		[NewValue(NewValue.SpecialValue.NewUniqueIdentifier)]
		[NiceName("Import Result Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[IsRequired]
		[Hidden]
		[Disabled]
		public Guid ImportResultTypeID {get; set;}
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[NewValue("")]
		[IsRequired]
		[Searchable]
		public string Title {get; set;}
		/// <summary>
		/// Code is the key GetOrCreate searches on; Title plays no part in that lookup.
		/// </summary>
		[NiceName("Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[NewValue("")]
		[IsRequired]
		[Searchable]
		public string Code {get; set;}
		/// <summary>
		/// Both flags default to true for new records through NewValue, though GetOrCreate sets
		/// them from its arguments.
		/// </summary>
		[NiceName("Was Successful")]
		[Sortable]
		[DataField]		
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		[IsRequired]
		public bool WasSuccessful {get; set;}
		[NiceName("Requires Action")]
		[Sortable]
		[DataField]		
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		[IsRequired]
		public bool RequiresAction {get; set;}
		[NiceName("Created")]
		[Sortable]
		[DataField]		
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.NewDateTime)]
		[IsRequired]
		[Disabled]
		public DateTime Created {get; set;}
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Nullable<System.Guid> CreatedBy {get; set;}
		[NiceName("Modified")]
		[Sortable]
		[DataField]		
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.NewDateTime)]
		[IsRequired]
		[Disabled]
		public DateTime Modified {get; set;}
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Nullable<System.Guid> ModifiedBy {get; set;}
				
		// Constructors
		public ImportResultType()
		{}
		public ImportResultType(Platform.Application.Data.tw_ImportResultType obj) : base(obj) {}

		public override System.Data.Linq.DataContext GetDataContext()
		{
            return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 3600*10 };
		}
        protected static new Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
        {
            get { return new ImportResultType().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext; }
        }
		public override int GetSystemClassId()
		{
			throw new Exception("The type ImportResultType does not have its SystemClassId set!");
		}
	
		public override string SecurableName
		{
			get
			{
				return "ImportResultType";
			}
		}
		public class App : GalsanexCrudApplicationLogic<ImportResultType, global::Galsanex.Platform.Application.Data.tw_ImportResultType, Full, Guid, App>
		{
			//static methods go here			
			public static ImportResultType GetOrCreate(string Title, string Code, bool WasSuccessful, bool RequiresAction)
            {
				ImportResultType irt;
                using (global::Galsanex.Platform.Application.Data.PlatformDataContext dc = NewDataContext)
                {
                    irt = dc.tw_ImportResultTypes.Where(x => x.Code == Code).Select(x => new ImportResultType(x)).FirstOrDefault();
                    if (irt != null)
                        return irt;

                    // When no row matches, a new record is filled from the arguments, saved
                    // through Update and returned.
                    irt = App.New();
                    irt.Title = Title;
                    irt.Code = Code;
                    irt.WasSuccessful = WasSuccessful;
                    irt.RequiresAction = RequiresAction;
                    App.Update(irt);
                }
                return irt;
            }

			public App()
			{ }
            public class Predefined
            {
                /// <summary>
                /// Each read of Success repeats the code lookup; the first use creates the SUCCESS
                /// row with WasSuccessful true and RequiresAction false.
                /// </summary>
                public static ImportResultType Success
                {
                    get
                    {
                        return App.GetOrCreate("Success", "SUCCESS", true, false);
                    }
                }
            }
		}
		
		public class SystemFilters
		{
		}

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not an ImportResultType pass straight through with a success
            /// result.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection vr = ValidationResultCollection.Success;
                ImportResultType irt = to_delete as ImportResultType;
                if (irt == null)
                    return vr;
                // The scope completes only if the result is still successful, so confirmed
                // line-item deletions roll back when any of them fails.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {

                    string message = "";
                    int numb = 0;

                    //check for relationship to other tables
                    PagedResult<ImportLogLineItem.Full> rows = ImportLogLineItem.App.GetByImportResultTypeID(irt.ImportResultTypeID, null);
                    if (rows != null && rows.TotalRecords > 0)
                    {
                        // With confirmation, each referencing line item is deleted and its result
                        // is added to vr. Without it, nothing is deleted and only the count is
                        // collected. For example, 3 rows give "<b>3</b> Import Log Line Items will
                        // also be deleted.<br/>".
                        if (Confirmed)
                        {
                            foreach (ImportLogLineItem.Full f in rows)
                                vr += ImportLogLineItem.App.Delete(f.ImportLogLineItemID, true);
                        }
                        else
                        {
                            numb = rows.TotalRecords.GetValueOrDefault();
                            if (numb > 0)
                                message += string.Format("<b>{0}</b> Import Log Line Items will also be deleted.<br/>", numb);
                        }
                    }

                    // A Failure-level result carrying the question makes an unconfirmed delete
                    // report failure, so the caller must repeat the call with Confirmed set. With
                    // no referencing items, the message stays empty and success is returned.
                    if (!string.IsNullOrEmpty(message) && vr.WasSuccessful)
                        vr.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Failure, Message = "Are you sure you want to delete this record?<br/><br/>" + message });

                    if (vr.WasSuccessful)
                        ts.Complete();

                    return vr;
                }
            }
        }

		[XmlType(TypeName = "ImportResultTypeFull", Namespace = "https://www.schemas.example/schemas/ImportResultTypeFull")]
		public class Full : ImportResultType, IExtend<ImportResultType, Full>
		{			
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
		}
		
		public class ImportResultTypePickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{								
				List<PickListItem> items = new List<PickListItem>();
				QueryModifier qm = Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Title");				
				PagedResult<ImportResultType.Full> objlist = null;
				bool load_data = true;
								
				ParameterDictionary keyvals = key as ParameterDictionary;								
				if (keyvals == null)
            		keyvals = new ParameterDictionary();
    			if (keyvals != null)
    			{	
					// A parameter dictionary holding a non-null ImportResultTypeID narrows the
					// search to that ID; any other key lists all types, sorted by Title by
					// default.
					if (keyvals.ContainsKey("ImportResultTypeID"))
					{
						object o = keyvals["ImportResultTypeID"];
						if (o != null)
							qm.AddSearch("ImportResultTypeID", o.ToString());
					}
				}

    			if (load_data)
					objlist = App.Search(qm);
								       

            	// An empty result yields one "None to display" item with a null value rather than
            	// an empty list.
            	if (objlist == null || objlist.TotalRecords == 0)            	
					return new List<PickListItem>()
					{
						new PickListItem("None to display", null),
					};
            
				foreach (ImportResultType.Full o in objlist)
				{
					items.Add(new PickListItem(Convert.ToString(o.Title), Convert.ToString(o.ImportResultTypeID) ));		
				}
				return items;
			}
			public override System.Type OperatingOnType
			{
				// The setter discards its value, so the reported type is always ImportResultType.
				set { }
				get
				{
					return typeof(ImportResultType);
				}
			}

            public override Type FinderType
            {
                get
                {
                    return typeof(global::Galsanex.Platform.Application.Views.ImportResultTypeView);
                }
            }
		}		
	}
}
