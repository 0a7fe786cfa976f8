/*
 * Maps the join record that ties a document to a parent record, and supplies the types built
 * around it. DocumentJoin carries the stored columns. Full extends it with display titles plus the
 * document's filename and owner-only flag. Composite extends Full with the joined document's
 * columns and keeps both the Document and the DocumentJoin so they can be saved together.
 * CascadingDelete runs before a join is deleted, and DocumentJoinPickList turns search results
 * into pick list items keyed by the join id.
 */
using System;
using System.Collections.Generic;

using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [DocumentJoin.CascadingDelete]
    public partial class DocumentJoin : GalsanexPlatformObject<DocumentJoin, tw_DocumentJoin>
    {

        /// <summary>
        /// Each call builds a fresh context on the configured connection. The command timeout of
        /// 36000 is in seconds, so a query may run for up to ten hours before it is cancelled.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            PlatformDataContext ctx = new PlatformDataContext(GetConnectionString());
            ctx.CommandTimeout = 36000;
            return ctx;
        }
        
        /// <summary>
        /// Returns a new context on every read, so each caller owns it and must dispose it, as the
        /// using blocks in App do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new DocumentJoin().GetDataContext() as PlatformDataContext; }
        }
        
        public DocumentJoin() {
        }
        public DocumentJoin(tw_DocumentJoin obj) : base(obj)
        {
        }
        
        /// <summary>
        /// The key is filled with a new domain object id when a record is created, and the
        /// attributes keep it hidden and read-only in forms.
        /// </summary>
        [PrimaryKey] [NewValue(NewValue.SpecialValue.NewDomainObject)] [IsRequired] [Sortable] [DataField] [DoNotEncode] [Hidden, Disabled] [NiceName("Document Join")]
        public System.Guid DocumentJoinID {get; set;}
        
        [PicklistField(PicklistName=typeof(Document.DocumentPickList), Mode=PicklistMode.Choose)] [ForeignKey(typeof(Document), "Title", "DocumentTitle", "Document")] [IsRequired] [Sortable] [DataField] [DoNotEncode] [NiceName("Document")]
        public System.Guid DocumentID {get; set;}
        
        /// <summary>
        /// Unlike DocumentID, this has no ForeignKey or picklist attribute, so forms work with the
        /// raw id. GetForLead shows it can hold ids from different tables, and ParentSystemClassID
        /// records the class.
        /// </summary>
        [IsRequired] [Sortable] [DataField] [DoNotEncode] [NiceName("Parent")]
        public System.Guid ParentID {get; set;}
        
        [PicklistField(PicklistName=typeof(SystemClass.SystemClassPickList), Mode=PicklistMode.Choose)] [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Tied To")] [IsRequired] [Sortable] [DataField] [DoNotEncode] [NiceName("Tied To")]
        public int ParentSystemClassID {get; set;}
        
        /// <summary>
        /// Created and Modified both default to the current time for new records and are disabled
        /// in forms.
        /// </summary>
        [NewValue(NewValue.SpecialValue.Now)] [IsRequired] [Sortable] [DataField] [DoNotEncode] [Disabled] [NiceName("Created")]
        public System.DateTime Created {get; set;}
        
        [Sortable] [DataField] [DoNotEncode] [Disabled] [NiceName("Created By")]
        public System.Nullable<System.Guid> CreatedBy {get; set;}
        
        [NewValue(NewValue.SpecialValue.Now)] [IsRequired] [Sortable] [DataField] [DoNotEncode] [Disabled] [NiceName("Modified")]
        public System.DateTime Modified {get; set;}
        
        [Sortable] [DataField] [DoNotEncode] [Disabled] [NiceName("Modified By")]
        public System.Nullable<System.Guid> ModifiedBy {get; set;}
        
        /// <summary>
        /// Always throws, so any code that asks this type for its system class id fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type DocumentJoin does not have its SystemClassId set!");
        }
        public override string SecurableName
        {
          get
          {
              return "DocumentJoin";
          }
        }

        public class SystemFilters
        {
        }

        /// <summary>
        /// Flattens one join and its document into one serializable row. search_query_composite
        /// fills the flat properties, and the constructors also keep the two records in Target and
        /// Join for saving.
        /// </summary>
        [XmlType("DocumentComposite", Namespace="https://www.schemas.example/schemas/DocumentComposite")]
        public class Composite : Full, IComposite<Document, DocumentJoin>
        {
          public Composite() {}

          /// <summary>
          /// Takes raw table rows and passes both to ApplicationCommon.Apply for this instance,
          /// then wraps each row in its domain object.
          /// </summary>
          public Composite(tw_Document obj, tw_DocumentJoin join)
          {
              ApplicationCommon.Apply(this, new object[] { obj, join });
              Target = new Document(obj);
              Join = new DocumentJoin(join);
          }

          /// <summary>
          /// Works like the row-based constructor but keeps the given objects themselves. Because
          /// they are references, changes made through Target and Join reach the caller's
          /// instances.
          /// </summary>
          public Composite(Document obj, DocumentJoin join)
          {
              ApplicationCommon.Apply(this, new object[] { obj, join });
              Target = obj;
              Join = join;
          }
        
          public Document Target {get; set;}
          public DocumentJoin Join {get; set;}

          /// <summary>
          /// These copy the document's columns. Update(Composite) saves Target and Join rather than
          /// these values, while UpdateComposite copies these values onto new objects.
          /// </summary>
          public System.Guid DocumentTypeID {get; set;}
          public System.Nullable<System.Guid> OwnerUserID {get; set;}
          public string Title {get; set;}
          public string Filename {get; set;}
          public string Extension {get; set;}
          public string Path {get; set;}
          public bool IsPublic {get; set;}
          public string PublicCode {get; set;}
          public bool Internal {get; set;}
          public bool Private {get; set;}
          public bool OwnerOnly {get; set;}
          public bool Active {get; set;}
          public System.Nullable<System.Guid> DocumentTemplateID {get; set;}

          public string DocumentTypeTitle {get; set;}
          public string OwnerUserTitle {get; set;}


        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
          /// <summary>
          /// Returns success at once when the object is not a DocumentJoin. For a join it opens a
          /// read-committed scope and completes it only while the result is still successful. A
          /// confirmation message is added only if cascade_entries holds text and nothing has
          /// failed.
          /// </summary>
          public override Galsanex.Common.Lib.Validation.ValidationResultCollection
OnBeforeDelete(object to_delete, bool Confirmed,  System.Data.Linq.DataContext ctx)
          {
            var result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
            var dj = to_delete as DocumentJoin;
            if (dj == null) return result;
            using (System.Transactions.TransactionScope scope = TransactionHelper.NewReadCommitted())
            {
              string cascade_entries = "";
              
              if (!string.IsNullOrEmpty(cascade_entries) && result.WasSuccessful)
                result.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { ResultWarningLevel=Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirmation, 
                         Message=$"Are you sure you want to delete this record?<br/><br/>{cascade_entries}"});  
             if (result.WasSuccessful)
             { 
               scope.Complete();
             }
              return result;
            }
          }
        }

        
           /// <summary>
           /// The join row extended with the titles resolved for its foreign keys, and with the
           /// document's Filename and OwnerOnly flag. App.Search projects its results into this
           /// type.
           /// </summary>
           [XmlType("DocumentJoinFull", Namespace="https://www.schemas.example/schemas/DocumentJoinFull")]
           public class Full: DocumentJoin, IExtend<DocumentJoin, Full>
           {
                  public Full() { }
                  /// <summary>
                  /// Both constructors hand their source values to ApplicationCommon.Apply for this
                  /// instance. The array form passes several sources at once.
                  /// </summary>
                  public Full(object obj)
                  {
                      ApplicationCommon.Apply(this, new object[] { obj });
                  }
                  public Full(object[] args)
                  {
                      ApplicationCommon.Apply(this, args);
                  }
                  
            [DataField] [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }
            [DataField] [NiceName("Document")]
            public string DocumentTitle { get; set; }
            [DataField] [NiceName("Parent")]
            public string ParentTitle { get; set; }
            /// <summary>
            /// Filename and OwnerOnly carry no DataField attribute. Search sets OwnerOnly from the
            /// document row, and AdditionalSelections exposes the document's filename under the key
            /// Filename.
            /// </summary>
            public String Filename { get; set; }
            public bool OwnerOnly {get; set;}
                           

            
         }

        public class DocumentJoinPickList : PickList
        {
            /// <summary>
            /// Builds items from DocumentJoin.App.Search, so the owner-only rule applies, sorted by
            /// DocumentJoinID unless the modifier says otherwise. A DocumentJoinID entry in a
            /// ParameterDictionary key narrows the search to that id. A key of any other type is
            /// replaced by an empty dictionary.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var result = new List<PickListItem>();
                QueryModifier modifier =
                               QueryModifier.EnsureDefaultSorting(null, "DocumentJoinID");
                            
                PagedResult<DocumentJoin.Full> records = null;
                bool exec_search = true;
                ParameterDictionary Parameters = key as ParameterDictionary ?? new ParameterDictionary();
                if (Parameters != null)
                {
                if (Parameters.ContainsKey("DocumentJoinID")) 
                { 
                object param_value = Parameters["DocumentJoinID"];

                if (param_value != null)
                   modifier.AddSearch("DocumentJoinID", param_value.ToString());
                }
                }
                if (exec_search)
                   records = DocumentJoin.App.Search(modifier);
                           
                if (records == null || records.TotalRecords==0)
                {
                    
          
                    // With no records, one placeholder item with a null value is returned instead
                    // of an empty list. For example, a search for an unknown id yields a single
                    // None to display entry.
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                
                
                // Both the text and the value of each item are the join id as a string.
                foreach(var item in records) result.Add(new PickListItem(Convert.ToString(item.DocumentJoinID), Convert.ToString(item.DocumentJoinID)));
                return result;
            }
            public override System.Type OperatingOnType { get { return typeof(DocumentJoin); } set { } }
            /// <summary>
            /// Points lookups at the DocumentJoin view used to choose records.
            /// </summary>
            public override System.Type FinderType { get { return typeof(Platform.Application.Views.DocumentJoinView); } }
        }
    }
}
