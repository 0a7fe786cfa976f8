/*
 * Defines the document type record together with its create, read and update logic, its delete
 * check and a pick list for choosing a type. Properties map to tw_DocumentType columns, and
 * attributes set new-record defaults, required fields and display. The nested App class reads and
 * writes through the shared CRUD base and a PlatformDataContext from NewDataContext. App finds or
 * creates types by a fixed ID or by Code, and lists the types used by public documents under a
 * tag. App.Update also derives Code on creation and keeps it fixed afterwards, CascadingDelete
 * refuses deletion while documents use a type, and DocumentTypePickList fills a picker from a
 * search sorted by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Transactions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The attribute refers to the nested CascadingDelete class below, whose OnBeforeDelete refuses
    /// removal while any document uses the type.
    /// </summary>
    [DocumentType.CascadingDelete]
    public class DocumentType : GalsanexPlatformObject<DocumentType, tw_DocumentType>
    {
        #region Overrides

        /// <summary>
        /// The key gets a fresh Guid on new records, but GetEmailDocumentTypeID replaces it with a
        /// fixed value before the first save.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Document Type"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid DocumentTypeID { get; set; }
        
        /// <summary>
        /// Title is required and capped at 50 characters; App.Update derives Code from it when the
        /// record is new.
        /// </summary>
        [IsRequired]
        [NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable]
        [StringLength(50), NewValue("")]
        public string Title { get; set; }
        
        /// <summary>
        /// Code is the lookup key for GetOrCreateByCode, and App.Update copies the stored Code back
        /// over any incoming change, so it keeps its first value.
        /// </summary>
        [NiceName("Code"), Sortable, DataField, DoNotEncode, Searchable]
        [StringLength(255), NewValue("")]
        public string Code { get; set; }

        /// <summary>
        /// Nullable so the pick list can offer a third Ignore state besides Yes and No; SetPrivate
        /// and SetInternal follow the same pattern, and all start at true.
        /// </summary>
        [NiceName("Set Public"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "Ignore")]
        [NewValue(true)]
        [YesNoIgnorePickList]
        public bool? SetPublic { get; set; }

        [NiceName("Set Private"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "Ignore")]
        [NewValue(true)]
        [YesNoIgnorePickList]
        public bool? SetPrivate { get; set; }

        [NiceName("Set Internal"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "Ignore")]
        [NewValue(true)]
        [YesNoIgnorePickList]
        public bool? SetInternal { get; set; }
        
        /// <summary>
        /// Created and Modified both default to the current time on new records.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// NewDataContext uses this constructor to reach the instance method GetDataContext from
        /// static code.
        /// </summary>
        public DocumentType()
        {
        }

        /// <summary>
        /// The queries in App pass each tw_DocumentType row through this constructor to build the
        /// entity.
        /// </summary>
        public DocumentType(tw_DocumentType obj)
            : base(obj)
        {
        }

        #endregion

        #region Abstract Implementations

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a command run for up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // The as cast yields null if GetDataContext returns some other context type;
                // callers dispose the result with using.
                return new DocumentType().GetDataContext() as PlatformDataContext;
            }
        }

        #endregion

        #region Virtual Implementations

        public override int GetSystemClassId()
        {
            // Every call throws, so nothing can obtain a system class id for this type.
            throw new Exception("The type DocumentType does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "DocumentType"; }
        }

        #endregion 

        #region Business Logic

        public class App : GalsanexCrudApplicationLogic<DocumentType, tw_DocumentType, DocumentType.Full, Guid, DocumentType.App>
        {
            public const string EMAIL_DOCUMENT_TYPE_ID = "FE45A6F1-A4B2-4DF3-BFDB-158AD306F928";
            /// <summary>
            /// Returns the type ID held in EMAIL_DOCUMENT_TYPE_ID, creating that record with Code
            /// and Title EMAILUPLOAD the first time it is missing.
            /// </summary>
            public static Guid GetEmailDocumentTypeID()
            {
                var systemDocTypeID = new Guid("FE45A6F1-A4B2-4DF3-BFDB-158AD306F928");
                var dt = Get(systemDocTypeID);

                if (dt == null)
                {
                    // New fills attribute defaults, including a random key, and the next line
                    // replaces that key so the row is stored under the fixed ID.
                    dt = New();
                    dt.DocumentTypeID = systemDocTypeID;
                    dt.Code = "EMAILUPLOAD";
                    dt.Title = "EMAILUPLOAD";
                    Update(dt);
                    return dt.DocumentTypeID;
                }
                else
                {
                    return dt.DocumentTypeID;
                }
            }
            
            /// <summary>
            /// Returns the types that have at least one public document tagged with TagID, linked
            /// through tw_TagJoins where ParentID is the DocumentID, ordered by Title. The query
            /// runs over tw_DocumentTypes with IN-style filters, so each type appears once however
            /// many documents match.
            /// </summary>
            public static List<DocumentType> GetUniquePublicTypesInUse(Guid TagID)
            {
                using (var ctx = NewDataContext)
                {
                    var query = from dt in ctx.tw_DocumentTypes
                                where (
                                    from x in ctx.tw_Documents
                                    where x.IsPublic
                                    select x.DocumentTypeID
                                ).Contains(dt.DocumentTypeID)
                                 where (
                                 from d2 in ctx.tw_Documents
                                 join tj in ctx.tw_TagJoins on d2.DocumentID equals tj.ParentID
                                 where d2.IsPublic && tj.TagID == TagID
                                 select d2.DocumentTypeID
                                ).Contains(dt.DocumentTypeID)
                                orderby dt.Title
                                select new DocumentType(dt) { Title = dt.Title };

                    return query.ToList();
                }

            }

            /// <summary>
            /// Unlike the public variant, the tag subquery has no IsPublic test, and the two
            /// filters are independent. A type with an untagged public document D1 and a tagged
            /// private document D2 is therefore included.
            /// </summary>
            public static List<DocumentType> GetUniqueEmployeeTypesInUse(Guid TagID)
            {
                using (var ctx = NewDataContext)
                {
                    var query = from dt in ctx.tw_DocumentTypes
                                where (
                                    from x in ctx.tw_Documents
                                    where x.IsPublic
                                    select x.DocumentTypeID
                                ).Contains(dt.DocumentTypeID)
                                where (
                                from d2 in ctx.tw_Documents
                                join tj in ctx.tw_TagJoins on d2.DocumentID equals tj.ParentID
                                where tj.TagID == TagID
                                select d2.DocumentTypeID
                                ).Contains(dt.DocumentTypeID)
                                orderby dt.Title
                                select new DocumentType(dt) { Title = dt.Title };

                    return query.ToList();
                }

            }

            /// <summary>
            /// Looks the type up by an exact Code match. If none exists, it saves a new type whose
            /// Title equals the Code, and throws if that save fails validation.
            /// </summary>
            public static DocumentType GetOrCreateByCode(string Code)
            {
                using (var ctx = NewDataContext)
                {
                    var docType = (from x in ctx.tw_DocumentTypes
                                   where x.Code == Code
                                   select new DocumentType(x)).FirstOrDefault();

                    // already exists, return it
                    if (docType != null)
                        return docType;

                    // The context above is only read from; the new record is saved by Update.
                    docType = New();
                    docType.Code = Code;
                    docType.Title = Code;

                    var vrc = Update(docType);
                    if (vrc.WasSuccessful)
                        return docType;
                    else
                        throw new Exception("Unable to create Document Type: " + Code);

                }
            }

            /// <summary>
            /// Hides the inherited Update to control Code. For an unknown key, Code becomes the
            /// upper-cased Title, so "Invoice" gives "INVOICE" and a missing Title gives an empty
            /// Code. For an existing record, the stored Code overwrites whatever the caller sent.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var dt = Get(PrimaryKeyID);
                if (dt == null)
                    Changes["Code"] = (Changes.GetValueOr("Title", (string)null) ?? "").ToUpper();
                else
                    Changes["Code"] = dt.Code;

                // The base class is named in full so the call reaches the inherited Update instead
                // of recursing into this method.
                return GalsanexCrudApplicationLogic<DocumentType, tw_DocumentType, DocumentType.Full, Guid, DocumentType.App>.Update(PrimaryKeyID, Changes);
            }
        }

        #endregion

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not a DocumentType pass with success; otherwise the check counts
            /// documents of this type and fails when there are any.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var bser = ValidationResultCollection.Success;

                var dt = to_delete as DocumentType;
                if (dt == null)
                    return bser;

                // Complete is called only when the check passes; otherwise disposing the scope
                // ends the transaction without committing.
                using (TransactionScope tran = TransactionHelper.NewReadCommitted())
                {
                    var ConfirmMessage = "";

                    var DocumentList = Document.App.GetByDocumentTypeID(dt.DocumentTypeID);
                    // The count appears in HTML markup, so 3 documents gives "Cannot delete
                    // because <b>3</b> Documents are using this Document Type."
                    if (DocumentList !=null && DocumentList.TotalRecords > 0)
                        bser += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Documents are using this Document Type.", DocumentList.TotalRecords));

                    if (!string.IsNullOrEmpty(ConfirmMessage) && bser.WasSuccessful)
                        bser.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmMessage
                        });

                    if (bser.WasSuccessful)
                        tran.Complete();

                    return bser;
                }
            }
        }

        #region Full Extension
        [XmlType("DocumentTypeFull", Namespace = "https://www.jalmevo.example/schemas/DocumentTypeFull")]
        public class Full : DocumentType, IExtend<DocumentType, DocumentType.Full>
        {
            public Full()
            {
            }

            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }

        #endregion

        #region PickList
        public class DocumentTypePickList : PickList
        {
            /// <summary>
            /// Searches all types and returns one item per type, with Title as text and the ID
            /// string as value. If the search finds nothing, it returns a single "None to display"
            /// placeholder.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret_list = new List<PickListItem>();
                
                // Starts from no modifier and applies Title as the default sort, so items come
                // back alphabetically.
                var qm = QueryModifier.EnsureDefaultSorting(null, "Title");
                var colleges = (PagedResult<DocumentType.Full>)null;
                var continueProc = true;
                // The key is coerced to a ParameterDictionary, but no argument currently changes
                // the search.
                var args = key as ParameterDictionary ?? new ParameterDictionary();
                if (args != null)
                {

                }

                if (continueProc) colleges = Application.DocumentType.App.Search(qm);

                if (colleges == null || colleges.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }
                else
                {
                    foreach (var c in colleges)
                        ret_list.Add(new PickListItem(Convert.ToString(c.Title), Convert.ToString(c.DocumentTypeID)));

                    return ret_list;
                }
            }

            public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
            {
                // View-finder mode pairs with FinderType below, which names the view used to pick
                // a type.
                config.Mode = PicklistMode.UseViewFinder;
                return config; // must return
            }

            /// <summary>
            /// The setter discards assigned values, so the picker always operates on DocumentType.
            /// </summary>
            public override Type OperatingOnType { get => typeof(DocumentType); set { } }

            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.DocumentTypeView); }
            }
        }
        #endregion
    }
}
