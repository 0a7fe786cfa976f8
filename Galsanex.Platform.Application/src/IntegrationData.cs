/*
 * Stores integration data as key/value records, each placed in a namespace, attached to a parent
 * object (a GUID plus a system class id) and tied to an IntegrationSyncLog row. The nested App
 * class holds static create, search, update and delete helpers, and it runs multi-step writes
 * inside read-committed transactions that commit only when every step succeeds. Full adds the sync
 * log and parent titles to the base record, and Composite adds a Target/Join pair of records that
 * share one IntegrationDataID. The Canvas lookups join records to sync logs by integration code
 * and match the namespace against a Canvas SDK model type's full name, with the key "id".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
   /// <summary>
   /// Registers the nested CascadingDelete class below, whose OnBeforeDelete runs before a record
   /// of this type is deleted.
   /// </summary>
   [IntegrationData.CascadingDelete]
   public class IntegrationData : GalsanexPlatformObject<IntegrationData, tw_IntegrationData>
   {

      #region Properties

      /// <summary>
      /// Primary key, filled with a fresh GUID when a new object is created; it is hidden and
      /// disabled, so users never edit it.
      /// </summary>
      [PrimaryKey]
      [NewValue(NewValue.SpecialValue.NewGuid)]
      [IsRequired]
      [NiceName("Integration Data")]
      [Sortable]
      [DataField]
      [DoNotEncode]
          [Hidden]
          [Disabled]
      public Guid IntegrationDataID { get; set; }


      /// <summary>
      /// Foreign key to IntegrationSyncLog, picked from IntegrationSyncLogPickList in foreign-key
      /// mode.
      /// </summary>
      [PicklistField(PicklistName = typeof(IntegrationSyncLog.IntegrationSyncLogPickList),Mode=PicklistMode.ForeignKeyMode)]
      [ForeignKey(typeof(IntegrationSyncLog), "IntegrationCode", "IntegrationSyncLogTitle", "Integration Sync Log")]
      [IsRequired]
      [NiceName("Integration Sync Log")]
      [Sortable()]
      [DataField]
      [DoNotEncode]
      public Guid IntegrationSyncLogID { get; set; }


      /// <summary>
      /// ParentID and ParentSystemClassID together name the owning object, so one table can hold
      /// data for several kinds of parent, such as courses and students in the Canvas lookups
      /// below.
      /// </summary>
      [IsRequired]
      [NiceName("Parent")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      public Guid ParentID { get; set; }

      [IsRequired]
      [NiceName("Type of Parent")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      public int ParentSystemClassID { get; set; }

      /// <summary>
      /// Namespace and Key start as empty strings; the Canvas lookups store a model type's full
      /// name here and the key "id".
      /// </summary>
      [IsRequired]
      [NiceName("Namespace")]
      [Sortable]
      [StringLength(255)]
      [NewValue("")]
      [Searchable]
      [DataField]
      [DoNotEncode]
      public string Namespace { get; set; }

      [IsRequired]
      [NiceName("Key")]
      [Sortable]
      [StringLength(512)]
      [NewValue("")]
      [Searchable]
      [DataField]
      [DoNotEncode]
      public string Key { get; set; }

      /// <summary>
      /// Value is free text, so numeric ids come back as strings and need converting, as
      /// GetCanvasCourseIDFromCourseID does.
      /// </summary>
      [IsRequired]
      [NiceName("Value")]
      [Searchable]
      [IsTextArea]
      [NewValue("")]
      [DataField]
      [DoNotEncode]
      public string Value { get; set; }

      [IsRequired]
      [NiceName("Type")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      public int Type { get; set; }

      [NiceName("External Timestamp")]
      [Sortable]
      [StringLength(150)]
      [NewValue("")]
      [Searchable]
      [DataField]
      [DoNotEncode]
      public string ExternalTimestamp { get; set; }

      /// <summary>
      /// Nullable, unlike Type, so a record need not carry an external timestamp kind.
      /// </summary>
      [NiceName("External Timestamp Type")]
      [Sortable]
      [DataField]
      [DoNotEncode]
      public int? ExternalTimestampType { get; set; }

      /// <summary>
      /// Created and Modified default to the current time when a new object is created, and users
      /// cannot edit them.
      /// </summary>
      [IsRequired]
      [NiceName("Created")]
      [Sortable()]
      [DataField]
      [DoNotEncode]
      [Disabled]
      [NewValue(NewValue.SpecialValue.Now)]
      public DateTime Created { get; set; }

      [NiceName("Created By")]
      [Sortable()]
      [DataField]
      [DoNotEncode]
      [Disabled]
      public Guid? CreatedBy { get; set; }

      [IsRequired]
      [NiceName("Modified")]
      [Sortable()]
      [DataField]
      [DoNotEncode]
      [Disabled]
      [NewValue(NewValue.SpecialValue.Now)]
      public DateTime Modified { get; set; }

      [NiceName("Modified By")]
      [Sortable()]
      [DataField]
      [DoNotEncode]
      [Disabled]
      public Guid? ModifiedBy { get; set; }

      #endregion

      #region Methods

      public IntegrationData() : base() { }
      public IntegrationData(tw_IntegrationData obj) : base(obj) { }
      public override System.Data.Linq.DataContext GetDataContext()
      {
         // LINQ to SQL measures CommandTimeout in seconds, so 36000 lets one command run for up to
         // ten hours.
         return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
      }
      protected static PlatformDataContext NewDataContext
      {
         // Each read builds a new context from a throwaway instance, so callers own it and dispose
         // it with using, as the queries below do.
         get { return new IntegrationData().GetDataContext() as PlatformDataContext; }
      }

      /// <summary>
      /// Always throws, so any code that asks an IntegrationData for its system class id fails at
      /// run time.
      /// </summary>
      public override int GetSystemClassId()
      {
         throw new Exception("The type IntegrationData does not have its SystemClassId set!");
      }

      public override string SecurableName
      {
         get { return "IntegrationData"; }
      }

      #endregion

      #region Application Logic


      public class App : GalsanexCrudApplicationLogic<IntegrationData, tw_IntegrationData, IntegrationData.Full, Guid, IntegrationData.App>
      {
         /// <summary>
         /// Compared with IntegrationSyncLog.IntegrationCode to keep the Canvas lookups to Canvas
         /// sync logs.
         /// </summary>
         public const string CANVAS_INTEGRATION_CODE = "CANVAS";

         /// <summary>
         /// Adds the filter to the modifier that was passed in, so a caller who reuses one modifier
         /// across calls collects filters; with none passed, a new modifier is used.
         /// </summary>
         public static PagedResult<IntegrationData.Full> GetByIntegrationSyncLogID(Guid IntegrationSyncLogID, QueryModifier modifier = null)
         {
            modifier = modifier ?? new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("IntegrationSyncLogID", "System.Guid", IntegrationSyncLogID.ToString()));
            return GalsanexCrudApplicationLogicBase<IntegrationData, tw_IntegrationData, IntegrationData.Full, IntegrationData.App>.Search(modifier);
         }
         public static IntegrationData NewWithIntegrationSyncLogID(Guid IntegrationSyncLogID)
         {
            // Creates an unsaved record whose IntegrationSyncLogID is filled from the parameter
            // dictionary.
            IntegrationData obj = GalsanexCrudApplicationLogicBase<IntegrationData, tw_IntegrationData, IntegrationData.Full, IntegrationData.App>.New(new ParameterDictionary().AddTo("IntegrationSyncLogID", IntegrationSyncLogID));
            return obj;
         }
         /// <summary>
         /// Sets the parent pair on a new record but does not save it; call Update to save it.
         /// </summary>
         public static IntegrationData New(Guid ParentID, int ParentSystemClassID)
         {
            IntegrationData obj = GalsanexCrudApplicationLogicBase<IntegrationData,tw_IntegrationData, IntegrationData.Full, IntegrationData.App>.New();
            obj.ParentID = ParentID;
            obj.ParentSystemClassID = ParentSystemClassID;
            return obj;
         }
         public static PagedResult<IntegrationData.Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
         {
            modifier = modifier ?? new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
            return GalsanexCrudApplicationLogicBase<IntegrationData, tw_IntegrationData, IntegrationData.Full, IntegrationData.App>.Search(modifier);
         }
         /// <summary>
         /// Checks the records returned for the parent for one with this IntegrationDataID; if none
         /// matches, it creates a record with that id and parent and saves it, so calling it twice
         /// with the same ids saves at most one record.
         /// </summary>
         public static ValidationResultCollection AddTo(Guid IntegrationDataID, Guid ParentID, int ParentSystemClassID)
         {
            bool found = false;
            var existing = GetByParentID(ParentID, null);
            if (existing != null && existing.TotalRecords > 0)
            {
               foreach (var record in existing)
               {
                  if (record.IntegrationDataID == IntegrationDataID)
                  {
                     found = true;
                     break;
                  }
               }
            }
            if (!found)
            {
               IntegrationData obj = App.New(ParentID, ParentSystemClassID);
               obj.IntegrationDataID = IntegrationDataID;
               return App.Update(obj);
            }
            return ValidationResultCollection.Success;
         }

         /// <summary>
         /// Deletes each record of the parent inside one transaction and stops at the first
         /// failure; the scope completes only when every delete succeeded, so a failure leaves the
         /// earlier deletes uncommitted.
         /// </summary>
         public static ValidationResultCollection DeleteByParentID(Guid ParentID)
         {
            using (var scope = TransactionHelper.NewReadCommitted())
            {
               ValidationResultCollection vrc = ValidationResultCollection.Success;

               var existing = GetByParentID(ParentID, null);
               if (existing != null)
               {
                  foreach (Full obj in existing)
                  {
                     var vr = App.Delete(obj, true);
                     vrc += vr;
                     if (!vr.WasSuccessful)
                     {
                        break;
                     }
                  }
               }
               if (vrc.WasSuccessful) scope.Complete();
               return vrc;
            }
         }

         // Update
         public static ValidationResultCollection Update(IntegrationData.Composite comp)
         {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            using (var scope = TransactionHelper.NewReadCommitted())
            {
               vrc += App.Update(comp.Target);
               if (vrc.WasSuccessful)
               {
                  vrc += App.Update(comp.Join);
               }
               if (vrc.WasSuccessful) scope.Complete();
            }
            return vrc;
         }
         // Searches
         public static PagedResult<IntegrationData.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
         {
            using (PlatformDataContext ctx = NewDataContext)
            {
               var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
               return query.Apply(ctx, modifier);
            }
         }

         // Shared Query
         public static IQueryable<IntegrationData.Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
         {
            IQueryable<Full> obj = search_query(ctx, modifier);
            IQueryable<Full> join = search_query(ctx, modifier);
            var query = from obj_obj in obj
                                    join obj_join in @join on
                                               obj_obj.IntegrationDataID equals obj_join.IntegrationDataID
                                    select new IntegrationData.Composite()
                                    {
                                       IntegrationDataID = obj_obj.IntegrationDataID,
                                       IntegrationSyncLogID = obj_obj.IntegrationSyncLogID,
                                       ParentID = obj_obj.ParentID,
                                       ParentSystemClassID = obj_obj.ParentSystemClassID,
                                       Namespace = obj_obj.Namespace,
                                       Key = obj_obj.Key,
                                       Value = obj_obj.Value,
                                       Type = obj_obj.Type,
                                       ExternalTimestamp = obj_obj.ExternalTimestamp, 
                                       ExternalTimestampType = obj_obj.ExternalTimestampType,
                                       Created = obj_obj.Created,
                                       CreatedBy = obj_obj.CreatedBy,
                                       Modified = obj_obj.Modified,
                                       ModifiedBy = obj_obj.ModifiedBy,
                                       IntegrationSyncLogTitle = obj_obj.IntegrationSyncLogTitle,
                                       ParentTitle = obj_obj.ParentTitle
                                    };
            return query;
         }

          // Gets
         public static IntegrationData.Composite Get(Guid IntegrationDataID, Guid ParentID)
         {
            var modifier = new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
            modifier.AddColumnFilter(new ColumnFilter("IntegrationDataID", "System.Guid", IntegrationDataID.ToString()));
            using(PlatformDataContext ctx = NewDataContext)
            {
               // FirstOrDefault gives null when no record matches both filters.
               var query = search_query_composite(ctx, modifier).Select(s => s);
               var rec = query.Apply(ctx, modifier).FirstOrDefault();
               return rec;
            }
         }
         // Composite Support
         public static IntegrationData.Composite NewComposite(Guid ParentID, int ParentSystemClassID)
         {
            IntegrationData obj = GalsanexCrudApplicationLogicBase<IntegrationData, tw_IntegrationData, IntegrationData.Full, IntegrationData.App>.New();
            IntegrationData join = IntegrationData.App.New(ParentID, ParentSystemClassID);
            join.IntegrationDataID = obj.IntegrationDataID;
            IntegrationData.Composite comp = new IntegrationData.Composite(obj, join);
            return comp;
         }
         /// <summary>
         /// After building the pair, it passes From to the ExpandsTrait that is created on Target,
         /// if there is one, and copies the dictionary it returns onto the composite's fields.
         /// </summary>
         public static IntegrationData.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
         {
            Composite comp = NewComposite(ParentID, ParentSystemClassID);
            ExpandsTrait expand_trait = TraitAttribute.CreateOn<ExpandsTrait, IntegrationData>(comp.Target);
            if (expand_trait != null) comp.ApplyDictionary(expand_trait.Expand(From));
            return comp;
         }
         /// <summary>
         /// Copies the composite's values into two new instances, one to save as Target and one as
         /// Join, inside a single transaction.
         /// </summary>
         public static ValidationResultCollection UpdateComposite(Composite obj)
         {
            using (var scope = TransactionHelper.NewReadCommitted())
            {
               var _Target = new IntegrationData();
               _Target.CopyProperties(obj);
               var _Join = new IntegrationData();
               _Join.CopyProperties(obj);
               var vrc = ValidationResultCollection.Success;

               // When saving Target throws FoundSimilar, the error is not added to vrc; Join is
               // pointed at the similar record's IntegrationDataID and is still saved.
               try
               {
                  vrc += App.Update(_Target);
               }
               catch (FoundSimilar fs)
               {
                  _Join.IntegrationDataID = fs.SimilarObject.GetValue<Guid>("IntegrationDataID");
               }
               // Join is saved only while vrc is successful, and the scope completes only if that
               // save also succeeds.
               if (vrc.WasSuccessful) vrc += App.Update(_Join);
               if (vrc.WasSuccessful) scope.Complete();
               return vrc;
            }
         }

         /// <summary>
         /// Looks up the course's Canvas id by the Course model namespace and key "id" under a
         /// Canvas sync log; with several matches the query gives no order, so which one comes back
         /// is not defined.
         /// </summary>
         public static int GetCanvasCourseIDFromCourseID(Guid CourseID)
         {
            
            using (PlatformDataContext ctx = NewDataContext)
            {
               var result = "";
               var full = (from id in ctx.tw_IntegrationDatas
                                  join isl in ctx.tw_IntegrationSyncLogs on id.IntegrationSyncLogID equals isl.IntegrationSyncLogID
                                  where id.ParentID == CourseID && 
                                     isl.IntegrationCode == CANVAS_INTEGRATION_CODE &&
                                     id.Namespace == typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName &&
                                     id.Key == "id"
                                  select new IntegrationData.Full(id)).FirstOrDefault();
               // With no match, result is null and Convert.ToInt32 returns 0; a value that is not
               // a whole number makes Convert.ToInt32 throw a FormatException.
               result = full == null ? null : full.Value;
               return Convert.ToInt32(result);
            }
         }

         /// <summary>
         /// Unlike the course lookup, this returns the whole record, or null when none matches, so
         /// callers read Value themselves.
         /// </summary>
         public static IntegrationData.Full GetCanvasUserIDFromStudentID(Guid StudentID)
         {
            using (PlatformDataContext ctx = NewDataContext)
            {
               var result = from id in ctx.tw_IntegrationDatas
                            join isl in ctx.tw_IntegrationSyncLogs on id.IntegrationSyncLogID equals isl.IntegrationSyncLogID
                            where id.ParentID == StudentID &&
                               isl.IntegrationCode == CANVAS_INTEGRATION_CODE &&
                               id.Namespace == typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName &&
                               id.Key == "id"
                            select new IntegrationData.Full(id);
               return result.FirstOrDefault();
            }
         }

         /// <summary>
         /// Returns up to two kinds of rows in one query: the course's Canvas id record, which must
         /// have Course's system class id, and the student's Canvas user id record, which must have
         /// Student's. An empty list means neither was found.
         /// </summary>
         public static List<IntegrationData.Full> GetForCanvasSummary(Guid StudentID, Guid CourseID)
         {
            using (PlatformDataContext ctx = NewDataContext)
            {
               var result = from id in ctx.tw_IntegrationDatas
                            join isl in ctx.tw_IntegrationSyncLogs on id.IntegrationSyncLogID equals isl.IntegrationSyncLogID
                            where isl.IntegrationCode == CANVAS_INTEGRATION_CODE &&
                               id.Key == "id" &&
                               (
                                    (id.Namespace == typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName && id.ParentSystemClassID == new Course().GetSystemClassId() && id.ParentID == CourseID) ||
                                    (id.Namespace == typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName && id.ParentSystemClassID == new Student().GetSystemClassId() && id.ParentID == StudentID)
                               )
                            select new IntegrationData.Full(id);

               return result.ToList();
            }
         }

         /// <summary>
         /// All three strings must match exactly; the query is not limited to Canvas, and every
         /// match is returned as a list.
         /// </summary>
         public static List<IntegrationData.Full> GetByNamespaceKey(string IntegrationCode, string Namespace, string Key)
         {
            using (PlatformDataContext ctx = NewDataContext)
            {
               var result = from id in ctx.tw_IntegrationDatas
                            join isl in ctx.tw_IntegrationSyncLogs on id.IntegrationSyncLogID equals isl.IntegrationSyncLogID
                            where isl.IntegrationCode == IntegrationCode &&
                               id.Namespace == Namespace &&
                               id.Key == Key
                            select new IntegrationData.Full(id);

               return result.ToList();
            }
         }


      }

      #endregion

      #region Data Structures

      /// <summary>
      /// Sets the XML type name and namespace used when a composite is serialized.
      /// </summary>
      [XmlType("IntegrationDataComposite", Namespace = "https://schemas.school-records.example/schemas/IntegrationDataComposite")]
      public class Composite : Full, IComposite<IntegrationData, IntegrationData>
      {
         public Composite() : base() { }
         /// <summary>
         /// Fills this object's fields from the raw rows, then wraps each row in an IntegrationData
         /// for Target and Join.
         /// </summary>
         public Composite(tw_IntegrationData obj, tw_IntegrationData join)
         {
            ApplicationCommon.Apply(this, obj, join);
            Target = new IntegrationData(obj);
            Join = new IntegrationData(join);
         }
         /// <summary>
         /// Uses the given objects themselves as Target and Join, so later changes to them show
         /// through the composite.
         /// </summary>
         public Composite(IntegrationData obj, IntegrationData join)
         {
            ApplicationCommon.Apply(this, obj, join);
            Target = obj;
            Join = join;
         }
         public IntegrationData Target { get; set; }
         public IntegrationData Join { get; set; }

         public string IntegrationSyncLogTitle { get; set; }
      }

      [XmlType("IntegrationDataFull", Namespace = "https://schemas.school-records.example/schemas/IntegrationDataFull")]
      public class Full : IntegrationData, IExtend<IntegrationData, IntegrationData.Full>
      {
         public Full() : base() { }
         /// <summary>
         /// Copies matching values from any object, such as a tw_IntegrationData row, which is how
         /// the Canvas queries build Full results.
         /// </summary>
         public Full(object obj) { ApplicationCommon.Apply(this, obj); }
         public Full(object[] args) { ApplicationCommon.Apply(this, args); }

         /// <summary>
         /// The two titles are display fields filled by queries and are not stored on the base
         /// record.
         /// </summary>
         [DataField]
         [NiceName("Integration Sync Log")]
         public string IntegrationSyncLogTitle { get; set; }
         [DataField]
         [NiceName("Parent")]
         public string ParentTitle { get; set; }
      }

      public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
      {
         /// <summary>
         /// Anything that is not an IntegrationData returns success at once, so the delete goes
         /// ahead.
         /// </summary>
         public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
         {
            var vrc = ValidationResultCollection.Success;
            IntegrationData obj = to_delete as IntegrationData;
            if (obj == null) return vrc;
            using (var scope = TransactionHelper.NewReadCommitted())
            {
               string message = "";
               if (!string.IsNullOrEmpty(message) && vrc.WasSuccessful) vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Medium, Message = "Are you sure you want to delete this record?<br/><br/>" + message });
               if (vrc.WasSuccessful) scope.Complete();
               return vrc;
            }
         }
      }

      public class SystemFilters
      {
      }

      public class IntegrationDataPickList : PickList
      {
         /// <summary>
         /// Numeric codes for the value kinds TEXT through GUID, exposed as public constants for
         /// callers.
         /// </summary>
         public const int TEXT = 1;
         public const int DATETIME = 2;
         public const int DECIMAL = 3;
         public const int INTEGER = 4;
         public const int BOOLEAN = 5;
         public const int GUID = 6;
         public override List<PickListItem> GetItems(object key)
         {
            var _key = key as ParameterDictionary;
            return null;
         }

         /// <summary>
         /// The setter ignores its value, so OperatingOnType always reports IntegrationData.
         /// </summary>
         public override Type OperatingOnType
         {
            get
            {
               return typeof(IntegrationData);
            }
            set { }
         }
         /// <summary>
         /// Names the view type that the pick list uses to find records.
         /// </summary>
         public override Type FinderType
         {
            get { return typeof(Views.IntegrationDataView); }
         }
      }

      #endregion


   }
}
