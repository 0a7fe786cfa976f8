/*
 * Provides the data operations for document joins: lookups by parent, document or parent class,
 * creating joins, uploads that create a document and attach it to a parent, and saving a document
 * together with its join. Most reads go through Search, which joins each row to its document and
 * hides owner-only documents from everyone but their owner; the GetBy helpers and AddTo build on
 * it. Composite queries join the join search to the document search, so one row holds both.
 * Update(Composite), UpdateComposite, DeleteByParentID and ReconcileSingle run in a read-committed
 * TransactionScope that is completed only when every step succeeds, so a failure rolls back the
 * earlier steps.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.Transactions;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class DocumentJoin 
    {
        
        /// <summary>
        /// CRUD logic for DocumentJoin keyed by Guid. Unqualified calls to Search inside this class
        /// resolve to the Search declared below, which applies the owner-only rule.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<DocumentJoin,
                                                         tw_DocumentJoin,
                                                         Full,
                                                         System.Guid,
                                                         DocumentJoin.App>
        {


            #region Find By Methods

            /// <summary>
            /// Adds a column filter on ParentSystemClassID to the given modifier, or to a new one
            /// when it is null, then runs Search. A modifier passed in is changed in place.
            /// </summary>
            public static PagedResult<Full> GetByParentSystemClassID(Int32 ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier !=null ? modifier : new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));

                return Search(modifier);
            }

            public static DocumentJoin NewWithParentSystemClassID(Int32 ParentSystemClassID)
            {
                DocumentJoin obj = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return obj;
            }
            /// <summary>
            /// Follows the same pattern with a Guid filter on DocumentID.
            /// </summary>
            public static PagedResult<Full> GetByDocumentID(Guid DocumentID, QueryModifier modifier = null)
            {
                modifier = modifier !=null ? modifier : new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("DocumentID", "System.Guid", DocumentID.ToString()));

                return Search(modifier);
            }

            public static DocumentJoin NewWithDocumentID(Guid DocumentID)
            {
                DocumentJoin obj = New(new ParameterDictionary().AddTo("DocumentID", DocumentID));
                return obj;
            }

            #endregion




#region Additional New Methods



            /// <summary>
            /// Starts from the default new join and sets both parent fields. DocumentID is left for
            /// the caller to set before Update.
            /// </summary>
            public static DocumentJoin New(Guid ParentID, Int32 ParentSystemClassID)
            {
                DocumentJoin td = New();
                
                   td.ParentID = ParentID;   
                   td.ParentSystemClassID = ParentSystemClassID;  
                return td;
            }
#endregion






#region Additional GetBy Methods


            /// <summary>
            /// Results pass through Search, so joins whose document is owner-only and owned by
            /// another user are not returned.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier !=null ? modifier : new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));

                return Search(modifier);
            }
			
#endregion



#region Additional Helper Methods


/// <summary>
/// Attaches a document to a parent unless a join for that pair already exists. Only ParentID and
/// DocumentID are compared. For example, a second call with the same document and parent but a
/// different ParentSystemClassID finds the first join and returns success without saving.
/// </summary>
public static ValidationResultCollection AddTo(Guid DocumentID, Guid ParentID, int ParentSystemClassID)

{
           bool FoundMatch = false;
           PagedResult<Full> joins = GetByParentID(ParentID, null);
           // If joins is null, the null-conditional comparison is false, the loop is skipped and a
           // new join is created.
           if (joins?.TotalRecords > 0)
              {
              foreach (var djf in joins)
              {
                if (djf.DocumentID==DocumentID)
                 {
                   FoundMatch = true;
                   break;
                 }
              }
             }
           if (!FoundMatch)
           {
                DocumentJoin nobj = DocumentJoin.App.New(ParentID, ParentSystemClassID);
                nobj.DocumentID = DocumentID;
                return DocumentJoin.App.Update(nobj);
           }
    return ValidationResultCollection.Success;
}
/// <summary>
/// Deletes every join returned for the parent inside one transaction. Results are summed and the
/// loop stops at the first failure. The scope is completed only if every delete succeeded, so one
/// failure undoes the earlier deletes.
/// </summary>
public static ValidationResultCollection DeleteByParentID(Guid ParentID)
{
using (TransactionScope scope = TransactionHelper.NewReadCommitted())
{
ValidationResultCollection result = ValidationResultCollection.Success;
PagedResult<Full> joins = GetByParentID(ParentID, null);
 if (joins != null)
 {
   foreach (Full fc in joins)
   {
      ValidationResultCollection temp_result = DocumentJoin.App.Delete(fc, true);
      result += temp_result;
      if (!temp_result.WasSuccessful)
      {
        break;
      }          
    }     
 }
 
 if(result.WasSuccessful)
 { 
   scope.Complete();
 }
 return result;
}

}

/// <summary>
/// Shows a list of relationships that this document shares to other objects via
/// DocumentJoin
/// </summary>
/// <param name="ParentID">This is the ID of the document's parent.  Used to filter out similar records.</param>
/// <param name="DocumentID">The Document to search by</param>
/// <returns>A list of "ParentIDs" and the "ParentSystemClassID"</returns>
public static List<AlsoUsedBy> GetAlsoUsedBy(Guid ParentID, Guid DocumentID)
{
List<AlsoUsedBy> result = new List<AlsoUsedBy>();
QueryModifier mods = new QueryModifier();
var djs = GetByDocumentID(DocumentID, mods);
foreach (var join in djs)
{
  // Skips joins to the given parent, so only the document's other parents are listed. A parent
  // that appears in several joins is listed once per join.
  if (join.ParentID != ParentID)
  {
    result.Add(new AlsoUsedBy()
    {
      ParentID = join.ParentID,
      ParentSystemClassID = join.ParentSystemClassID,
      ParentTitle = join.ParentTitle,
      ParentSystemClassTitle = join.ParentSystemClassTitle
    });
  }
}
return result;

}
#endregion











#region Additional Methods

/// <summary>
/// Saves the document first and the join only if that worked. For example, if the document fails
/// validation, the join is never attempted and the uncompleted scope rolls back.
/// </summary>
public static ValidationResultCollection Update(Composite comp)
{
using (TransactionScope scope = TransactionHelper.NewReadCommitted())
{
  ValidationResultCollection final_result = ValidationResultCollection.Success;
  final_result += Document.App.Update(comp.Target);
  if (final_result.WasSuccessful)
  {
    final_result += DocumentJoin.App.Update(comp.Join);
  }
  if (final_result.WasSuccessful)
  {
    scope.Complete();
  }
  return final_result;
}
}

/// <summary>
/// Adds the parent filter after the composite query is built, then lets Apply page and sort with
/// the same modifier.
/// </summary>
public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
{
using (PlatformDataContext ctx = NewDataContext)
{
var query = search_query_composite(ctx, modifier).
    Where(s => s.ParentID == ParentID);
return query.Apply(ctx, modifier);
}
}
/// <summary>
/// Inner join: a join whose DocumentID has no row in the document search is dropped. The same
/// modifier goes to both search queries. It uses search_query rather than Search, so the owner-only
/// rule is not applied here.
/// </summary>
public static System.Linq.IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, Galsanex.Common.Lib.QueryModifier modifier = null)
{
var obj_q = App.search_query(ctx, modifier);
var t_q = Document.App.search_query(ctx, modifier);
var result =
                      from obj in obj_q
                      join t in t_q on obj.DocumentID equals t.DocumentID
                      select new Composite()
                      {
                           DocumentJoinID = obj.DocumentJoinID,
                           DocumentID = obj.DocumentID,
                           ParentID = obj.ParentID,
                           ParentSystemClassID = obj.ParentSystemClassID,
                           Created = obj.Created,
                           CreatedBy = obj.CreatedBy,
                           Modified = obj.Modified,
                           ModifiedBy = obj.ModifiedBy,

DocumentTypeID = t.DocumentTypeID,
OwnerUserID= t.OwnerUserID,
Title = t.Title,
Filename = t.Filename,
Extension = t.Extension,
Path = t.Path,
IsPublic = t.IsPublic,
PublicCode = t.PublicCode,
Internal = t.Internal,
Private = t.Private,
OwnerOnly = t.OwnerOnly,
Active= t.Active,
DocumentTemplateID = t.DocumentTemplateID,
ParentSystemClassTitle = obj.ParentSystemClassTitle,
DocumentTitle = obj.DocumentTitle,
DocumentTypeTitle = t.DocumentTypeTitle,
OwnerUserTitle = t.OwnerUserTitle,
ParentTitle = obj.ParentTitle
                      };
          return result;
}
/// <summary>
/// Returns the composite for one document under one parent, or null when none matches. Both filters
/// travel on the modifier instead of a Where clause.
/// </summary>
public static Composite Get(Guid DocumentID, Guid ParentID)
{
QueryModifier mods = new QueryModifier();
mods.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
mods.AddColumnFilter(new ColumnFilter("DocumentID", "System.Guid", DocumentID.ToString()));
using (PlatformDataContext ctx = NewDataContext)
{
var query = search_query_composite(ctx, mods)
             .Select(s => s);
return query.Apply(ctx, mods).FirstOrDefault();
}
}
/// <summary>
/// Builds a document and a join whose DocumentID already points at the new document's id, so
/// Update(Composite) can later save both.
/// </summary>
public static Composite NewComposite(Guid ParentID, Int32 ParentSystemClassID)
{
Document t = Document.App.New();
DocumentJoin joiner = DocumentJoin.App.New(ParentID, ParentSystemClassID);
joiner.DocumentID = t.DocumentID;
Composite com = new Composite(t, joiner);

return com;
}
public static Composite NewComposite(Guid ParentID, Int32 ParentSystemClassID, string From)
{
Composite com = NewComposite(ParentID, ParentSystemClassID);

// When CreateOn yields an ExpandsTrait for the new document, the From value is expanded into a
// dictionary and applied to the composite. Otherwise the composite is returned as built.
var identifier = TraitAttribute.CreateOn<ExpandsTrait, Document>(com.Target);
if (identifier != null)
{
  com.ApplyDictionary(identifier.Expand(From));
}
return com;
}

/// <summary>
/// Copies the flat composite values onto fresh Document and DocumentJoin objects, saves the
/// document and then the join, and commits only when both succeed.
/// </summary>
public static ValidationResultCollection UpdateComposite(Composite obj)
{
using (TransactionScope scope = TransactionHelper.NewReadCommitted())
{
Document tn = new Document();
tn.CopyProperties(obj);
DocumentJoin nobj = new DocumentJoin();
nobj.CopyProperties(obj);
ValidationResultCollection result = ValidationResultCollection.Success;

try
{
result += Document.App.Update(tn);
}
catch(FoundSimilar fs)
{
nobj.DocumentID = fs.SimilarObject.GetValue<Guid>("DocumentID");
}
 if (result.WasSuccessful)
 {
 result += DocumentJoin.App.Update(nobj);
 }
 
 if(result.WasSuccessful)
 { 
   scope.Complete();
 }
 return result;
}
}
#endregion

#region Support Methods

/// <summary>
/// Adds a selection named Filename that reads the linked document row's filename.
/// </summary>
public override
  Dictionary<string, System.Linq.Expressions.Expression<Func<tw_DocumentJoin, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
{
var result = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_DocumentJoin, object>>>();
result.Add("Filename", dj => dj.tw_Document.Filename);
return result;
}



#endregion

public static ValidationResultCollection UploadNewFileForGradebookEntry(ParameterDictionary Parameters)
{
// Any DocumentTypeID the caller supplied is replaced with the type whose code is ASSIGNMENT, which
// is created if it does not exist.
DocumentType FileType = DocumentType.App.GetOrCreateByCode("ASSIGNMENT");
Parameters["DocumentTypeID"] = FileType.DocumentTypeID;
return UploadNewFile(Parameters);
}


/// <summary>
/// Matches joins whose parent is the lead itself, or any application, inquiry or contract whose
/// LeadID is that lead. It uses search_query directly, so the owner-only rule in Search does not
/// apply.
/// </summary>
public static PagedResult<Full> GetForLead(Guid ParentID, QueryModifier modifier = null)
{

using (PlatformDataContext ctx = NewDataContext)
{
var query = search_query(ctx, modifier)
             .Where(dj => dj.ParentID == ParentID || ctx.tw_LeadApplications.Where(x => x.LeadID == ParentID).Select(x => x.LeadApplicationID).Contains(dj.ParentID)
                    || ctx.tw_LeadInquiries.Where(x => x.LeadID == ParentID).Select(x => x.LeadInquiryID).Contains(dj.ParentID)
                    || ctx.tw_LeadContracts.Where(x => x.LeadID == ParentID).Select(x => x.LeadContractID).Contains(dj.ParentID));

return query.Apply(ctx, modifier);
}
}

/// <summary>
/// Checks the file, ParentID, ParentSystemClassID and DocumentTypeID, collecting a message for
/// every missing item before returning. For example, a request with no file and no type gets two
/// messages. The join is saved only after the document upload succeeds.
/// </summary>
public static ValidationResultCollection UploadNewFile(ParameterDictionary Parameters)
{
ValidationResultCollection result = ValidationResultCollection.Success;
var file = Parameters.GetPostedFile();
if (file == null) result.AddResult("File", "Please provide a file.");
var ParentID = Parameters.GetValueOr("ParentID", (Guid?)null);
if (ParentID == null)
 result.AddResult("ParentID", "A ParentID was not provided.  This is required when uploading to a parent object.");
var ParentSystemClassID = Parameters.GetValueOr("ParentSystemClassID", (int?)null);
if (ParentSystemClassID == null)
 result.AddResult("ParentSystemClassID", "A ParentSystemClassID was not provided.  This is required when uploading to a parent object.");
var DocumentTypeID = Parameters.GetValueOr("DocumentTypeID",  (Guid?)null);
if (DocumentTypeID == null)
 result.AddResult("DocumentTypeID", "Please indicate a Document Type.");
if (!result.WasSuccessful) return result;


bool ownerOnly = Parameters.GetValueOr("OwnerOnly", false);
var meta = DocumentsTrait.GetMetaDataFor(ParentSystemClassID.Value, Parameters);
// Title defaults to the uploaded file's name. The early return ensures file is not null here.
string Title = Parameters.GetValueOr("Title", file.FileName);
// The id is generated here so the same value is used for both the document and the join.
var DocumentID = Guid.NewGuid();
result += Document.App.UploadNewFile(DocumentID, Title, DocumentTypeID.Value, IsPrivate: false, Internal: false, IsPublic: false,
                                     OwnerOnly: ownerOnly, File: file, MetaData: meta);
if (result.WasSuccessful)
{
DocumentJoin join = App.New();
join.DocumentID = DocumentID;
join.ParentID = ParentID.Value;
join.ParentSystemClassID = ParentSystemClassID.Value;
result += DocumentJoin.App.Update(join);
}
return result;
}

/// <summary>
/// Unpaged and built on search_query, so owner-only documents are included. ToList runs the query
/// before the context is disposed.
/// </summary>
public static List<Full> GetAllForParent(Guid ParentID)
{
using (PlatformDataContext ctx = NewDataContext)
{
return (from dj in App.search_query(ctx, null)
                     where dj.ParentID == ParentID 
                     select dj).ToList();
}
}

/// <summary>
/// Little bit more complex because need to apply a OwnerOnly condition.
/// </summary>
public static PagedResult<Full> Search(QueryModifier modifier = null)
{
using (PlatformDataContext ctx = NewDataContext)
{
var userid = PermissionHelper.CurrentUserID;
// A row passes when its document is not owner-only or its OwnerUserID equals the current user. For
// example, an owner-only document owned by someone else is dropped.
var query = (from dj in search_query(ctx, modifier)
            join d in ctx.tw_Documents on 
            dj.DocumentID equals d.DocumentID
            select new // anonymous new for the join
            {
              dj,
              d
            })
            .Where(x => !x.d.OwnerOnly ||
               (x.d.OwnerOnly && x.d.OwnerUserID == userid)
                  );
            // Projects into Full, taking OwnerOnly from the document row and all other values from
            // the join row.
            var q2 = (from x in query
                      select new Full()
                       {
                         DocumentID = x.dj.DocumentID,
                         DocumentJoinID = x.dj.DocumentJoinID,
                         DocumentTitle = x.dj.DocumentTitle,
                         ParentTitle = x.dj.ParentTitle,
                         ParentSystemClassTitle = x.dj.ParentSystemClassTitle,
                         ParentID = x.dj.ParentID,
                         ParentSystemClassID = x.dj.ParentSystemClassID,
                         Created = x.dj.Created,
                         CreatedBy = x.dj.CreatedBy,
                         Modified = x.dj.Modified,
                         ModifiedBy = x.dj.ModifiedBy,
                         OwnerOnly = x.d.OwnerOnly                         
                      });
            
return q2.Apply(ctx, modifier);
}
}


/// <summary>
/// Keeps one document per parent and document type. An existing document found by GetUniqueForJoin
/// is re-uploaded under its id; otherwise a new id is used. A join is added only when none exists
/// for that document and parent, and all steps share one transaction.
/// </summary>
public static ValidationResultCollection
              ReconcileSingle(Guid ParentID, int ParentSystemClassID, 
              Guid DocumentTypeID, HttpPostedFile PostedFile,
              string Title)
{
using (TransactionScope scope = TransactionHelper.NewReadCommitted())
{
Document doc =  Document.App.GetUniqueForJoin(ParentID, DocumentTypeID);
Guid doc_id = (doc == null) ? Guid.NewGuid() : doc.DocumentID;
ValidationResultCollection result = Document.App.UploadPrivateDocument(doc_id,
                                                                       DocumentTypeID,
                                                                       Title,
                                                                       PostedFile);
// now that we have the document (new or existing) we will either
// link this document to the join (if it's not present) or 
// update it via the upload
if (result.WasSuccessful)
{
DocumentJoin.Composite join = DocumentJoin.App.Get(doc_id, ParentID);
if (join == null)
{
DocumentJoin new_join = DocumentJoin.App.NewWithDocumentID(doc_id);
   new_join.ParentID = ParentID;
   new_join.ParentSystemClassID = ParentSystemClassID;
   result += DocumentJoin.App.Update(new_join);
}
}
if(result.WasSuccessful)
{
                scope.Complete();  
}
return result;                  
                  }
}
}
  }


}
