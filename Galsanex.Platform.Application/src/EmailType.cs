/*
 * Defines the email type record (title, default flag, public flag, audit stamps) and the logic
 * around it. Property attributes describe keys, new-record values and display, while the nested
 * App class runs the queries: finding the default or public types, looking up by title,
 * get-or-create, and replacing one type with another before deleting it. Every query opens its own
 * short-lived data context through NewDataContext. The CascadingDelete class refuses a delete
 * while any email address still uses the type. Full is the search result shape, and
 * EmailTypePickList turns search results into title/ID pick list items.
 */
#pragma warning restore 1591
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Data.Linq;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Security.Cryptography;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The EmailType.CascadingDelete attribute refers to the nested class below, so delete checks
    /// for this type run through it.
    /// </summary>
    [HasDefaultTrait]
    [GenerateNiceView]
	[GenerateOrder("EmailTypeID", "Title", "Default", "IsPublic")]
	[EmailType.CascadingDelete]
	public class EmailType : GalsanexPlatformObject<EmailType, tw_EmailType>, IFilterable
	{
		#region Properties
		
		/// <summary>
		/// A new record gets a fresh Guid as its key, and the field is hidden and read-only in
		/// forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NEW_GUID)]
		[IsRequired]
		[NiceName("Email Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled(true)]
		public Guid EmailTypeID { get; set; }
		
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public string Title { get; set; }
		
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool Default { get; set; }
		
		[NiceName("Is Public")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool IsPublic { get; set; }

		/// <summary>
		/// New records are stamped with the current time, and the field is read-only.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled(true)]
        [NewValue(NewValue.SpecialValue.NOW)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateTime)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled(true)]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled(true)]
        [NewValue(NewValue.SpecialValue.NOW)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateTime)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled(true)]
		public Guid? ModifiedBy { get; set; }

		#endregion

		#region Constructors

		public EmailType(tw_EmailType obj) : base(obj)
		{
		}

		public EmailType()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// CommandTimeout is in seconds, so 36000 lets a command run for up to ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return (new PlatformDataContext(GetConnectionString())
			{
				CommandTimeout = 36000
			});
		}
    /// <summary>
    /// A throwaway EmailType is created so that static code can reach the instance GetDataContext.
    /// Each read returns a new context, which the caller must dispose.
    /// </summary>
    protected static PlatformDataContext NewDataContext
    {
      get { return new EmailType().GetDataContext() as PlatformDataContext; }
    }

    /// <summary>
    /// The ID is set as the modifier's FilterID and the search query is run with it, so the count
    /// is the total number of records the filter matches.
    /// </summary>
    int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
    {
      QueryModifier mod = new QueryModifier();
      mod.FilterID = FilterIDOrFilterConditionID;

      using (PlatformDataContext ctx = NewDataContext)
      {
        IQueryable<Full> query = App.search_query(ctx, mod);
                var result = query.Apply(ctx, mod);

                int count = result.GetTotal();
        return count;
      }
    }
    public override int GetSystemClassId()
    {
      // There is no system class ID for this type, so every call throws.
      throw new Exception("The type EmailType does not have its SystemClassId set!");
    }

    /// <summary>
    /// The secureable object id
    /// </summary>
    public override string SecurableName
    {
      get
      {
        return "EmailType";
      }
    }

        #endregion

		#region Nested class: App

		public class App : GalsanexCrudApplicationLogic<EmailType, tw_EmailType, Full, Guid, App>
		{
			public static EmailType GetDefault()
			{
				using (var ctx = EmailType.NewDataContext)
				{
					// There is no ordering here, so if several rows are flagged Default, which one
					// comes back is not fixed. Null comes back when none is flagged.
					var result = (from t in ctx.tw_EmailTypes where t.Default select new EmailType(t));

					return result.Take(1).FirstOrDefault();
				}
			}

			/// <summary>
			/// Gets a list of the public type objects
			/// </summary>
			/// <returns></returns>
			public static List<Full> GetPublic()
			{
				using (var ctx = NewDataContext)
				{
					// A default type is included even when it is not public. Titles come back in
					// descending order, so "Work" comes before "Home".
					var result = search_query(ctx, null).OrderByDescending(et => et.Title).Where(et => et.IsPublic || et.Default);
					return result.ToList();
				}
			}

			public static EmailType Get(string Title)
			{
				using (var ctx = NewDataContext)
				{
					// Titles are not made unique here. If two rows share a title, the one with the
					// latest Created wins, and null comes back when none matches.
					var result = (from pnt in ctx.tw_EmailTypes 

												where pnt.Title == Title
												orderby pnt.Created descending
												select new EmailType(pnt)
												);
				
					return result.FirstOrDefault();
				}
			}

			public static EmailType GetOrCreateWorkType()
			{
				using (var ctx = NewDataContext)
				{
					// Looks the type up by the fixed title "Work" and saves a new one only when
					// none exists.
					EmailType et = EmailType.App.Get("Work");
					if (et == null)
					{
						et = EmailType.App.New();
						et.Title = "Work";

						Update(et);
					}

					return et;
				}
			}

			public static EmailType GetOrCreate(string Title)
			{
				// A null or empty title returns null without touching the database.
				if (string.IsNullOrEmpty(Title)) return null;

				using (var ctx = NewDataContext)
				{
					EmailType et = App.Get(Title);
					if (et == null)
					{
						et = App.New();
						et.Title = Title;

						ValidationResultCollection validation = App.Update(et);
						// A new type that fails validation gives null, not an unsaved object.
						if (!validation.WasSuccessful) return null;
					}

					return et;
				}
			}

			public static ValidationResultCollection ReplaceAndDelete(Guid ReplaceID, Guid WithID)
			{
				using (var ctx = NewDataContext)
				{

					// Points stored references from ReplaceID to WithID. The list passed in holds
					// only the email type table name.
					ValidationResultCollection results = FindGuid.ReplaceGuid(ReplaceID, WithID, ctx, new List<string> { typeof(tw_EmailType).Name });

					// The delete runs only when the replace succeeded, and its results are merged
					// into the replace results.
					if (results.WasSuccessful) results += EmailType.App.Delete(ReplaceID, true);

					return results;
				}
			}
		}
		#endregion

		#region Nested class: SystemFilters

		public class SystemFilters
		{
    }

    #endregion
        #region Nested class: CascadingDelete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection validationResults = ValidationResultCollection.Success;
                var toDelete = to_delete as EmailType;

                // Anything that is not an EmailType passes without checks.
                if (toDelete == null) return validationResults;



                using (var TS = TransactionHelper.NewReadCommitted())
                {
                    string sMessage = "";
                    // It is important to get everything BEFORE we actually do the delete,
                    //  otherwise we'll get an exception
                    int RecordCount = 0;

                    // Addresses are counted before the delete runs, because fetching them
                    // afterwards would throw.
                    PagedResult<EmailAddress.Full> addr = EmailAddress.App.GetByEmailTypeID(toDelete.EmailTypeID);

                    if (addr != null && addr.TotalRecords > 0)
                    {
                        RecordCount = addr.TotalRecords.Value;
                        // With 3 addresses using the type, this adds an exception result reading
                        // "Cannot delete because <b>3</b> Email Addresses…", which blocks the
                        // delete.
                        if (RecordCount > 0) validationResults += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Email Addresses are using this Email Address Types", addr.TotalRecords));
                    }

                    if (!string.IsNullOrEmpty(sMessage) && validationResults.WasSuccessful) validationResults.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.CONFIRM, Message = "Are you sure you want to delete this record?<br/><br/>" + sMessage });
                    // The transaction commits only when no blocking result was added. Otherwise it
                    // is disposed without completing.
                    if (validationResults.WasSuccessful) TS.Complete();

                    return validationResults;
                }
            }
        }
        #endregion

        #region Nested class: Full

        [XmlType(TypeName = "EmailTypeFull", Namespace = "https://www.jalmevo.com/schemas/EmailTypeFull")]
		public class Full : EmailType, IExtend<EmailType, Full>
		{
			public Full()
			{
			}

			/// <summary>
			/// Required for Cloning capabilities
			/// </summary>
			/// <param name="obj"></param>
			public Full(Object obj)
			{
				// Copies values from another object so that clones can be built.
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

		}
		#endregion

		#region Nested class: EmailTypePickList

		/// <summary>
		/// The PickList for a EmailType
		/// </summary>
		public class EmailTypePickList : PickList
		{
			/// <summary>
			/// The admin read grid finder
			/// </summary>
			public override Type FinderType => typeof(Application.Views.EmailTypeView);

			/// <summary>
			/// Get Items for the pick list.
			/// </summary>
			/// <param name="key"></param>
			/// <returns></returns>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> results = new List<PickListItem>();

				// Items are sorted by Title unless the modifier already carries a sort.
				QueryModifier mod = QueryModifier.EnsureDefaultSorting(null, "Title");

				PagedResult<EmailType.Full> et = null;

				bool Allowed = true;
				// A key that is not a ParameterDictionary becomes an empty dictionary, so kpl is
				// never null.
				var kpl = key as ParameterDictionary ?? new ParameterDictionary();
				if (kpl != null)
				{
                }
                if (Allowed) et = EmailType.App.Search(mod);

                // When nothing is found, a single "None to display" item with no ID is returned
                // instead of an empty list.
                if (et == null || et.TotalRecords == 0)
				{
					return new List<PickListItem> {
						new PickListItem("None to display")
					};
				}

				// Each item shows the title and carries the type's Guid, as a string, for its
				// value.
				foreach (var pt in et) results.Add(new PickListItem(Convert.ToString(pt.Title), Convert.ToString(pt.EmailTypeID)));
				return results;
			}

			/// <summary>
			/// The type of object this is being tied to
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					// Always reports EmailType, whatever was assigned.
					return typeof(EmailType);
				}

				set
				{

				}
			}


		}
		#endregion
	}

}
