/*
 * Defines the record that links one health-info entry to one vaccination, along with its create,
 * update, validation, delete, transport and picklist logic. The nested App class adds lookups and
 * presets by either parent key, and exposes person and file columns through AdditionalSelections.
 * App also wraps the generic Update with choice-dependent required-field checks and an optional
 * verification-document upload. Validates checks the order of the date fields, and Full carries
 * the joined display columns. The picklist lists records by VaccinatedDate. GetSystemClassId ties
 * uploaded documents to this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
//// Do Not REMOVE USING and NAMESPACE START
//// Do Not REMOVE USING and NAMESPACE END

namespace Galsanex.Platform.Application
{
	//// Do Not REMOVE ATTRIBUTE START
	//// Do Not REMOVE ATTRIBUTE END
	[Validates]
	[GenerateNiceView]
	[DocumentsTrait]
	[CascadingDelete]
	public class HealthVaccinationJoinHealthInfo : GalsanexPlatformObject<HealthVaccinationJoinHealthInfo, Data.tw_HealthVaccinationJoinHealthInfo>
	{
		/// <summary>
		/// Key is set to a fresh Guid for each new record and kept hidden and disabled in generated
		/// views.
		/// </summary>
		[PrimaryKey]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Health Vaccination Join Health Info")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid HealthVaccinationJoinHealthInfoID { get; set; }

		/// <summary>
		/// Required link to the vaccination; the foreign-key attribute uses the vaccination's Title
		/// to fill Full.HealthVaccinationTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(HealthVaccination.HealthVaccinationPickList), Mode = PicklistMode.Linq)]
		[ForeignKey(typeof(HealthVaccination), "Title", "HealthVaccinationTitle", "Health Vaccination")]
		[IsRequired]
		[NiceName("Health Vaccination")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid HealthVaccinationID { get; set; }

		/// <summary>
		/// Required link to the health-info record; its HealthInsuranceCompany value fills
		/// Full.HealthInfoTitle for display.
		/// </summary>
		[PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.Linq)]
		[ForeignKey(typeof(HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info")]
		[IsRequired]
		[NiceName("Health Info")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid HealthInfoID { get; set; }

		/// <summary>
		/// This date and the others below are stored as strings of up to 50 characters and default
		/// to an empty string. Validates compares VaccinatedDate and ExpirationDate as text.
		/// </summary>
		[NiceName("Vaccinated Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ReadableDateOnlyWithoutDayOfTheWeek)]
		public string VaccinatedDate { get; set; }

		[NiceName("Expiration Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ReadableDateOnlyWithoutDayOfTheWeek)]
		public string ExpirationDate { get; set; }

		/// <summary>
		/// Holds a value from the exemption-type picklist; Update requires it when Choice is
		/// "Exempt" and clears it when Choice is "Vaccinated".
		/// </summary>
		[NiceName("Exemption Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[HealthVaccinationExemptionTypePickList()]
		public string ExemptionType { get; set; }

		[NiceName("Exemption Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public string ExemptionDate { get; set; }

		/// <summary>
		/// Verification marker kept as a managed date string; Update sets it back to null whenever
		/// a new verification document uploads successfully.
		/// </summary>
		[NiceName("Verified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[ManagedDate()]
		[StringLength(50)]
		[NewValue("")]
		public string Verified { get; set; }

		/// <summary>
		/// Created and Modified default to the current time when a record is made through New.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		[NiceName("Notes")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea()]
		[NewValue("")]
		public string Notes { get; set; }
		
		[NiceName("Dose")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string Dose { get; set; }

		/// <summary>
		/// Unlike the other date fields this one is a nullable DateTime, so it has no empty-string
		/// default.
		/// </summary>
		[NiceName("Vaccination Completed Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ReadableDateOnlyWithoutDayOfTheWeek)]
		[ManagedDate()]
		public DateTime? VaccinationCompletedDate { get; set; }


		/// <summary>
		/// Dose picklist whose items are filtered by the row's HealthVaccinationID through
		/// DynamicPropertyName.
		/// </summary>
		[NiceName("Dose Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(HealthVaccinationDosePickList), Mode = PicklistMode.Linq, DynamicPropertyName = "HealthVaccinationID")]
		public int DoseInt { get; set; }

		// Additional Custom Code - This will not be overwritten
		#region More

		public HealthVaccinationJoinHealthInfo()
			: base()
		{

		}

		public HealthVaccinationJoinHealthInfo(Data.tw_HealthVaccinationJoinHealthInfo obj)
			: base(obj)
		{
		}

		/// <summary>
		/// Returns PlatformDataContext for use 
		/// </summary>
		/// <returns></returns>
		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 600 * 60 allows 36,000 seconds (ten hours) per
			// command.
			return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 600 * 60 };
		}

		protected static new PlatformDataContext NewDataContext
		{
			get
			{
				// Builds a throwaway instance only to reach the instance method GetDataContext;
				// the result is a new context on each read.
				return new HealthVaccinationJoinHealthInfo().GetDataContext() as PlatformDataContext;
			}
		}

		/// <summary>
		/// Fixed class id; UploadManagedFileFor passes it so that uploaded documents are attached
		/// to this record type.
		/// </summary>
		public override int GetSystemClassId()
		{
			return 7002;
		}

		public override string SecurableName
		{
			get
			{
				return "HealthVaccinationJoinHealthInfo";
			}
		}
		#endregion

		//// Do Not REMOVE REGION START
		#region App
		//// Do Not REMOVE REGION END
		public class App : GalsanexCrudApplicationLogic<HealthVaccinationJoinHealthInfo, Data.tw_HealthVaccinationJoinHealthInfo, Full, Guid, App>
        {
			#region Methods
			/// <summary>
			/// A null modifier is replaced with a new one. A caller's modifier is changed in place
			/// by the added HealthInfoID filter, so the caller sees that filter on any later reuse.
			/// </summary>
			public static PagedResult<Full> GetByHealthInfoID(Guid HealthInfoID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(
					new ColumnFilter("HealthInfoID", typeof(Guid).ToString(), HealthInfoID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Creates an unsaved record through New, with HealthInfoID preset from the parameter
			/// dictionary.
			/// </summary>
			public static HealthVaccinationJoinHealthInfo NewWithHealthInfoID(Guid HealthInfoID)
			{
				HealthVaccinationJoinHealthInfo model = New(
					new ParameterDictionary()
						.AddTo("HealthInfoID", HealthInfoID));
				return model;
			}

			public static PagedResult<Full> GetByHealthVaccinationID(Guid HealthVaccinationID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(
					new ColumnFilter("HealthVaccinationID", typeof(Guid).ToString(), HealthVaccinationID.ToString()));
				return Search(modifier);
			}

			public static HealthVaccinationJoinHealthInfo NewWithHealthVaccinationID(Guid HealthVaccinationID)
			{
				HealthVaccinationJoinHealthInfo model = New(
					new ParameterDictionary()
						.AddTo("HealthVaccinationID", HealthVaccinationID));
				return model;
			}

			/// <summary>
			/// Keys match Full's PersonID, PersonTitle and HasFile properties. PersonTitle joins
			/// first and last name with one space, e.g. "Ana" and "Ruiz" give "Ana Ruiz". HasFile
			/// is true when at least one document join has this record's key as ParentID and a
			/// document type code of "Health Verification Documentation". The captured Context
			/// keeps that subquery on the same data context.
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_HealthVaccinationJoinHealthInfo, object>>> AdditionalSelections(DataContext Context)
			{
				return new Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_HealthVaccinationJoinHealthInfo, object>>>
				{
					{"PersonID", x => x.tw_HealthInfo.PersonID},
					{"PersonTitle", x => x.tw_HealthInfo.tw_Person.Firstname + " " + x.tw_HealthInfo.tw_Person.Lastname},
					{"HasFile", x => Context.GetTable<Data.tw_DocumentJoin>().Where(dj => dj.ParentID == x.HealthVaccinationJoinHealthInfoID &&
						  dj.tw_Document.tw_DocumentType.Code == "Health Verification Documentation").Count() > 0}
				};
			}
			#endregion

			#region Helpers

			/// <summary>
			/// Returns an unsaved Full preset with HealthInfoID, with PersonTitle copied from the
			/// parent health info. The DoseInt argument is only tested for null; the dose actually
			/// set comes from NextDose. When NextDose returns -1, neither DoseInt nor
			/// HealthVaccinationID is changed from what New produced.
			/// </summary>
			public static Full NewWithPersonIntact(Guid HealthInfoID, int? DoseInt, Guid? HealthVaccinationID)
			{
				Full model = new Full(NewWithHealthInfoID(HealthInfoID));
				HealthInfo.Full hModel = HealthInfo.App.GetFull(HealthInfoID);
				model.PersonTitle = hModel.PersonTitle;
				if (DoseInt != null && HealthVaccinationID != null)
				{
					var nextDose = HealthVaccinationDosePickList.NextDose(HealthInfoID, HealthVaccinationID.Value);
					if (nextDose != -1)
					{
						model.DoseInt = nextDose;
						model.HealthVaccinationID = HealthVaccinationID.Value;
					}
				}

				return model;
			}
			#endregion

			#region Update
			/// <summary>
			/// The checks read only the values in Changes, applied to a fresh instance, not the
			/// stored row. The Choice value decides which checks apply. With any other or missing
			/// Choice, nothing is checked or cleared. All errors found are collected, and the
			/// method returns before saving if any fail.
			/// </summary>
			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				HealthVaccinationJoinHealthInfo thisModel = new HealthVaccinationJoinHealthInfo();
				thisModel.ApplyDictionary(Changes);
				var choice = Changes.GetValueOr<String>("Choice");
				if (choice == "Vaccinated")
				{
					// A missing vaccination skips both the date checks and the dose check.
					var healthVaccination = HealthVaccination.App.Get(thisModel.HealthVaccinationID);
					if (healthVaccination != null)
					{
						if (healthVaccination.RequireExpirationDate && string.IsNullOrEmpty(thisModel.ExpirationDate))
							results.AddResult("ExpirationDate", "The vaccination's Expiration date is required.");
						if (healthVaccination.RequireVaccinatedDate && string.IsNullOrEmpty(thisModel.VaccinatedDate))
							results.AddResult("VaccinatedDate", "The vaccination's Vaccinated date is required.");
					}
					// When doses are required, a DoseInt that is absent or 0 gives the same "Dose
					// is required" error, e.g. RequiredDoses 2 with DoseInt 0 fails.
					if (healthVaccination != null && healthVaccination.RequiredDoses > 0)
					{
						if (Changes.GetValueOr<Int32?>("DoseInt") == null)
							results.AddResult("Dose", "Dose is required");
						else
						{
							if (Changes.GetValueOr<Int32?>("DoseInt") == 0)
								results.AddResult("Dose", "Dose is required");
						}
					}
					// These entries are cleared in the caller's Changes dictionary, so the saved
					// row keeps no exemption data once it is marked vaccinated.
					Changes["ExemptionType"] = null;
					Changes["ExemptionDate"] = null;
				}
				else if (choice == "Exempt")
				{
					if (string.IsNullOrEmpty(thisModel.ExemptionDate))
						results.AddResult("ExemptionDate", "The Exemption Date is required for exemptions.");
					if (string.IsNullOrEmpty(thisModel.ExemptionType))
						results.AddResult("ExemptionType", "The Type of Exemption is required.");
					// The reverse of the vaccinated branch: an exemption drops both vaccination
					// dates from the saved changes.
					Changes["VaccinatedDate"] = null;
					Changes["ExpirationDate"] = null;
				}
				if (!results.WasSuccessful)
					return results;

				// Explicit base-class call, because this static Update hides the generic one with
				// the same signature.
				results += GalsanexCrudApplicationLogic<HealthVaccinationJoinHealthInfo, Data.tw_HealthVaccinationJoinHealthInfo, Full, Guid, App>.Update(PrimaryKeyID, Changes);
				HttpPostedFile file = Changes.GetPostedFile();
				if (file != null)
				{
					results += UploadManagedFileFor(PrimaryKeyID, file);
					// This test also covers the result of the earlier save. The record is reloaded
					// after the upload and Verified is cleared, so a replaced document must be
					// verified again.
					if (results.WasSuccessful)
					{
						var hvjhi = GalsanexCrudApplicationLogic<HealthVaccinationJoinHealthInfo, Data.tw_HealthVaccinationJoinHealthInfo, Full, Guid, App>.Get(PrimaryKeyID);
						// clear verification
						hvjhi.Verified = null;
						GalsanexCrudApplicationLogic<HealthVaccinationJoinHealthInfo, Data.tw_HealthVaccinationJoinHealthInfo, Full, Guid, App>.Update(hvjhi);
					}
				}
				return results;
			}
			#endregion
			/// <summary>
			/// The document type comes from HealthConditionJoinHealthInfo.App, and the title is
			/// always "Verification Document". The document is keyed by the given ID together with
			/// this class's system id.
			/// </summary>
			public static ValidationResultCollection UploadManagedFileFor(Guid HealthConditionJoinHealthInfoID,
				HttpPostedFile PostedFile)
			{
				var documentType = HealthConditionJoinHealthInfo.App.GetHealthInfoDocumentType();
				var title = $"Verification Document";
				return DocumentJoin.App.ReconcileSingle(HealthConditionJoinHealthInfoID, new HealthVaccinationJoinHealthInfo().GetSystemClassId(), documentType.DocumentTypeID, PostedFile, title);
			}

		}

		/// <summary>
		/// Placeholder filter class with only an empty constructor.
		/// </summary>
		public class SystemFilters
        {
            public SystemFilters()
            {

            }
        }
                
		//// Do Not REMOVE REGION START
		#endregion
		//// Do Not REMOVE REGION END

		//// Do Not REMOVE SUB CLASS START
		//// Do Not REMOVE SUB CLASS END

		/// <summary>
		/// Validates 
		/// <see cref="HealthVaccinationJoinHealthInfo"/>
		/// </summary>
		public class Validates : Galsanex.Common.Lib.Application.Validates
		{
			/// <summary>
			/// Runs only when both date strings are non-empty. Because string.Compare orders text,
			/// not parsed dates, the check is valid only for formats that sort in date order. Equal
			/// values give 0 and are rejected, e.g. "2023-05-01" against "2023-05-01".
			/// </summary>
			public override ValidationResultCollection Validate()
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

                // This is the object being validated; it must be a HealthVaccinationJoinHealthInfo
                // or the cast throws.
                HealthVaccinationJoinHealthInfo hvjhi = (HealthVaccinationJoinHealthInfo)This;


				if (!string.IsNullOrEmpty(hvjhi.VaccinatedDate) && !string.IsNullOrEmpty(hvjhi.ExpirationDate))
				{
					int compare = string.Compare(hvjhi.VaccinatedDate, hvjhi.ExpirationDate);
					if (compare >= 0)
						results.AddResult("ExpirationDate", "The vaccination's Expired date must be after its Vaccinated date");
				}

				return results;
			}
		}

		/// <summary>
		/// Cascading Delete definition 
		/// <see cref="HealthVaccinationJoinHealthInfo"/>
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// A null result from the "as" cast, meaning some other type, returns success without
			/// opening a transaction.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				HealthVaccinationJoinHealthInfo d = to_delete as HealthVaccinationJoinHealthInfo;
				if (d == null)
				{
					return results;
				}

				// The read-committed scope is completed only when results are successful;
				// otherwise it is disposed uncompleted at the end of the using block.
				using (
					var scope =
						Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					string context_addendum = "";
					// Always give back a validation error for things that require a confirmation
					if (!string.IsNullOrEmpty(context_addendum) && results.WasSuccessful)
						results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult()
						{
							ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm,
							Message = "Are you sure you want to delete this record?<br/><br/>" + context_addendum
						});


					if (results.WasSuccessful)
						scope.Complete();
					return results;
				}
			}
		}


		/// <summary>
		/// A full transport object for <see cref="HealthVaccinationJoinHealthInfo"/>
		/// </summary>
		[XmlType("HealthVaccinationJoinHealthInfoFull", Namespace = "https://schemas.example/schemas/HealthVaccinationJoinHealthInfoFull")]
		public class Full : HealthVaccinationJoinHealthInfo, IExtend<HealthVaccinationJoinHealthInfo, Full>
		{
			public Full() { }
			/// <summary>
			/// Copies matching values from the given object, which is how NewWithPersonIntact turns
			/// a base record into a Full.
			/// </summary>
			public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }




			//// Do Not REMOVE AUTO GENERATED START
			// This region will include additional properties imported from
			// additional columns that may have been accessible by an INNER JOIN or LEFT JOIN
			// Custom CODE below will not be touched.
			[DataField]
			[NiceName("Health Info")]
			public String HealthInfoTitle { get; set; }

			[DataField]
			[NiceName("Health Vaccination")]
			public String HealthVaccinationTitle { get; set; }

			[DataField()]
			public Guid? PersonID { get; set; }

			/// <summary>
			/// Filled from AdditionalSelections or copied in NewWithPersonIntact; unlike PersonID,
			/// it carries no DataField attribute.
			/// </summary>
			public string PersonTitle { get; set; }

			public bool HasFile { get; set; }

			public string StatusDisplay { get; set; }
            //// Do Not REMOVE AUTO GENERATED END

            //// Do Not REMOVE EXTENDED OBJECT CODE START
            //// Do Not REMOVE EXTENDED OBJECT CODE END
        }

		/// <summary>
		/// Transport Picklist for <see cref="HealthVaccinationJoinHealthInfo"/>
		/// with the main display property of <see cref="VaccinatedDate"/>
		/// </summary>
		public class HealthVaccinationJoinHealthInfoPickList : PickList
		{
			//// Do Not REMOVE GET TYPE START
			//// Do Not REMOVE GET TYPE END

			//// Do Not REMOVE GET ITEMS START
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();
				// Results are sorted by VaccinatedDate when no other sorting is given.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "VaccinatedDate");
				PagedResult<Full> to_list = null;
				bool items_found = true;
				// A key that is not a ParameterDictionary is replaced by an empty one, so the
				// search then runs unfiltered.
				ParameterDictionary parameters = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();
				if (parameters != null && parameters.ContainsKey("HealthVaccinationJoinHealthInfoID"))
				{
					var value = parameters["HealthVaccinationJoinHealthInfoID"];
					// A present but null ID value adds no search term.
					if (value != null)
						modifier.AddSearch("HealthVaccinationJoinHealthInfoID", value.ToString());
				}// ANCHOR::PICKLIST_KEY_HERE
				if (items_found)
					to_list = App.Search(modifier);
				// An empty result gives a single "None to display" item that has no value.
				if (to_list == null || to_list.TotalRecords == 0)
				{ 
					return new List<PickListItem>() { new PickListItem("None to display") };
				}// ANCHOR::PICKLIST_NULL_CHECK_HERE
				foreach (HealthVaccinationJoinHealthInfo.Full o in to_list)
				{
					// VaccinatedDate is shown as the label and the record ID is the item value.
					items.Add(new PickListItem(Convert.ToString(o.VaccinatedDate), Convert.ToString(o.HealthVaccinationJoinHealthInfoID)));
				}// ANCHOR::PICKLIST_LOOP_DISPLAY_HERE
				return items;
			}

			public override System.Type OperatingOnType
			{
				get
				{
					return typeof(HealthVaccinationJoinHealthInfo);
				}
				// Assignments are ignored; the type is fixed.
				set
				{
					// do nothing here
				}
			}

			/// <summary>
			/// View type used when records are looked up from this picklist.
			/// </summary>
			public override System.Type FinderType
			{
				get
				{
					return typeof(Platform.Application.Views.HealthVaccinationJoinHealthInfoView);
				}
			}
			//// Do Not REMOVE GET ITEMS END
		}
	}
}
