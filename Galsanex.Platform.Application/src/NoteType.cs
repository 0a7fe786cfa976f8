/*
 * Maps the note type record onto the tw_NoteType table through attributed properties. It also
 * supplies the data-context, filter-count and security hooks that the base platform object needs.
 * The nested App class adds lookups on top of the generic CRUD logic: finding a default type,
 * replacing one type's ID with another before deleting it, and fetching or creating a type by
 * title. The helpers that query directly each open their own PlatformDataContext through
 * NewDataContext and dispose it when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;

using System.Data.SqlClient;
using System.Transactions;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// This acts as the Actual CRUD for the object.
	/// </summary>
	public partial class NoteType : GalsanexPlatformObject<NoteType, tw_NoteType>, IFilterable
	{
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Note Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid NoteTypeID
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public string Title
		{
			get;
			set;
		}

		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
        public System.Boolean Default
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
		public DateTime Created
		{
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
		public DateTime Modified
		{
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy
		{
			get;
			set;
		}

		public NoteType(){}
		
		public NoteType(tw_NoteType obj) : base(obj){}

		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets a single command run for up to 10 hours.
			return new PlatformDataContext(GetConnectionString()){
				CommandTimeout = 36000
			};
		}

		
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// Each read builds a fresh context, and the caller owns it and must dispose it, as
				// the using blocks here do.
				return new NoteType().GetDataContext() as PlatformDataContext;
			}
		}
		
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			// The ID is placed in FilterID, and the base search query then has that filter
			// applied. Count runs the query as a count against the database rather than loading
			// the rows.
			QueryModifier qm = new QueryModifier(){FilterID = FilterIDOrFilterConditionID};
			using (PlatformDataContext ctx = NewDataContext)
			{
				var query = NoteType.App.search_query(ctx, qm).Apply(ctx, qm);
				return query.Count();
			}
		}

		public override Int32 GetSystemClassId()
		{
			// This always throws, so any caller that asks a note type for its system class id gets
			// an exception.
			throw new Exception("The type NoteType does not have its SystemClassId set!");  // Because we don't have the id, we don't know.
		}

		public override String SecurableName
		{
			get
			{
				return "NoteType"; 
			}
		}

		/// <summary>
		/// This class exposes the methods to act upon the base class.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<NoteType, Galsanex.Platform.Application.Data.tw_NoteType, Full, Guid, NoteType.App> {
		
		    /// <summary>
		    /// This will look for Note Types with a default type. If it does not find one, it will
		    /// use the first NoteType it finds.
		    /// </summary>
		    /// <returns>An id of a Note Type.</returns>
		    public static Guid GetDefaultNoteTypeID() {
                    // Only the PagedData of an unfiltered search is examined. A row with Default
                    // set wins, otherwise the first row is used. For example, rows A (Default
                    // false) and B (Default true) give B, rows A and C with neither set give A,
                    // and no rows at all throws.
                    Guid? DefaultNoteType = null;
                    var all = NoteType.App.Search(null);

                    if (all != null && all.PagedData.Count > 0)
                    {
                        var noteType = all.PagedData.Where(a => a.Default).FirstOrDefault();

                        if (noteType != null)
                            DefaultNoteType = noteType.NoteTypeID;
                        else
                            DefaultNoteType = all.PagedData[0].NoteTypeID;
                    }

                    if (!DefaultNoteType.HasValue)
                        throw new Exception("Please add a Note Type before adding Notes.");

                    return DefaultNoteType.Value;
            }

		    		 public static ValidationResultCollection ReplaceAndDelete(Guid ReplaceID, Guid WithID){
                        using (PlatformDataContext ctx = NewDataContext) {
                            // ReplaceID, WithID and the table-name list are passed to
                            // FindGuid.ReplaceGuid. The note type is deleted, with true as the
                            // second argument, only when that replacement succeeded. Both outcomes
                            // are merged into the returned collection.
                            var FindResultCollection = Common.Lib.Data.FindGuid.ReplaceGuid(ReplaceID, WithID, ctx, new List<String>(new String[]{"tw_NoteType"}));
                            if(FindResultCollection.WasSuccessful)
                                FindResultCollection += GalsanexCrudApplicationLogic<NoteType, Galsanex.Platform.Application.Data.tw_NoteType, Full, Guid, NoteType.App>.Delete(ReplaceID, true);
                            return FindResultCollection;
                        }
                    }

                    public static NoteType GetOrCreate(string Title) {
                    using (PlatformDataContext ctx = NewDataContext)
                    {
                        // Title is matched exactly, and the first match wins when several share
                        // it. When none match, a new record from App.New is given the title and
                        // saved through App.Update, and that saved object is returned. The context
                        // here serves only this lookup.
                        var result = ctx.tw_NoteTypes.Where(x => x.Title == Title).Select(x => new NoteType(x)).FirstOrDefault();

                        if (result != null)
                            return result;

                        result = NoteType.App.New();
                        result.Title = Title;
                        App.Update(result);
                        return result;
                    }
                }		    		
        }

		public class SystemFilters
		{
		}
	 }
}
