/*
 * Defines the enrollment configuration record for one academic year, and its attributes drive
 * required fields, defaults, display text and the academic-year picklist. The nested App class
 * queries configurations by academic year, by lead, or as those not yet linked to a program. Its
 * Copy clones a configuration together with its program links and their contract line items inside
 * one read-committed transaction. Before a delete, CascadingDelete either counts linked program
 * rows and asks for confirmation or, once confirmed, deletes them. Full adds the academic year's
 * title, and the picklist lists configurations by Title for selection.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Collections.Generic;


namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Names the nested CascadingDelete class, whose OnBeforeDelete handles the linked program rows
	/// before this record goes.
	/// </summary>
	[LeadEnrollmentConfiguration.CascadingDelete]
	public class LeadEnrollmentConfiguration : GalsanexPlatformObject<LeadEnrollmentConfiguration, tw_LeadEnrollmentConfiguration>
	{
		#region Custom Attributes
		#region Custom Attributes: LeadEnrollmentConfigurationID
		/// <summary>
		/// A fresh Guid is the default on a new record, and the field is hidden and disabled so
		/// users never edit the key.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("Lead Enrollment Configuration")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden]
		[Disabled()]
		public System.Guid LeadEnrollmentConfigurationID { get; set; }
		#endregion
		#region Custom Attributes: SuperTermID
		/// <summary>
		/// UniqueValue keeps one configuration per academic year, which is why GetForSuperTerm and
		/// GetForLead can take the first match.
		/// </summary>
		[PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Academic Year")]
		[IsRequired()]
		[NiceName("Academic Year")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[UniqueValue()]
		public System.Guid SuperTermID { get; set; }
		#endregion
		#region Custom Attributes: Title
		[IsRequired()]
		[NiceName("Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public string Title { get; set; }
		#endregion
		#region Custom Attributes: Description
		[NiceName("Description")]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[IsTextArea()]
		[NewValue("")]
		public string Description { get; set; }
		#endregion
		#region Custom Attributes: ClassSizeIdeal
		[IsRequired()]
		[NiceName("Class Size Ideal")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public int ClassSizeIdeal { get; set; }
		#endregion
		#region Custom Attributes: ClassSizeMax
		[IsRequired()]
		[NiceName("Class Size Max")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public int ClassSizeMax { get; set; }
		#endregion
		#region Custom Attributes: NonCompetitive
		[NiceName("Non Competitive")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool? NonCompetitive { get; set; }
		#endregion
		#region Custom Attributes: ApplicationDueDate
		/// <summary>
		/// Dates are kept as strings of at most 50 characters and default to empty; Copy replaces
		/// them only when given a non-empty value.
		/// </summary>
		[NiceName("Application Due Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate()]
		public string ApplicationDueDate { get; set; }
		#endregion
		#region Custom Attributes: EnrollmentContractDueDate
		[NiceName("Enrollment Contract Due Date", "This is the highest level at which a contract due date can be set. The due date set here will apply to ALL programs for the year in question. This due date may be overridden for any specific program if needed (go to the 'Programs for Enrollment' below, edit a program, expand program overrides) and may be further overridden for any individual contract if needed (go to a lead's contract, edit it, set a 'Due Date Override'). All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date. JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate()]
		public string EnrollmentContractDueDate { get; set; }
		#endregion
		#region Custom Attributes: ReenrollmentContractDueDate
		[NiceName("Re-enrollment Contract Due Date", "This is the highest level at which a contract due date can be set. The due date set here will apply to ALL programs for the year in question. This due date may be overridden for any specific program if needed (go to the 'Programs for Re-enrollment' below, edit a program, expand program overrides) and may be further overridden for any individual contract if needed (go to a re-enrollment lead's contract, edit it, set a 'Due Date Override'). All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date. JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate()]
		public string ReenrollmentContractDueDate { get; set; }
		#endregion
		#region Custom Attributes: TuitionInsuranceDueDate
		[NiceName("Tuition Insurance Due Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate()]
		public string TuitionInsuranceDueDate { get; set; }
		#endregion
		#region Custom Attributes: BeginDate
		[IsRequired()]
		[NiceName("Begin Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate()]
		public string BeginDate { get; set; }
		#endregion
		#region Custom Attributes: Active
		/// <summary>
		/// Hides the base Active with its own attributes so it can default to true and render as a
		/// styled Active or Inactive span.
		/// </summary>
		[IsRequired()]
		[NiceName("Active")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public new bool Active { get; set; }
		#endregion
		#region Custom Attributes: Created
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.DateTimeUtcNow)]
		public new System.DateTime Created { get; set; }
		#endregion
		#region Custom Attributes: CreatedBy
		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public new System.Guid? CreatedBy { get; set; }
		#endregion
		#region Custom Attributes: Modified
		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.DateTimeUtcNow)]
		public new System.DateTime Modified { get; set; }
		#endregion
		#region Custom Attributes: ModifiedBy
		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public new System.Guid? ModifiedBy { get; set; }
		#endregion
		#region Custom Attributes: ReleaseToParents
		[IsRequired()]
		[NiceName("Release Enrollment Contracts to Parents/Guardians")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool ReleaseToParents { get; set; }
		#endregion
		#region Custom Attributes: ReleaseToParentsReenrollment
		[IsRequired()]
		[NiceName("Release Re-Enrollment Contracts to Parents/Guardians")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool ReleaseToParentsReenrollment { get; set; }
		#endregion
		#endregion

		public LeadEnrollmentConfiguration()
			: base()
		{
		}
		public LeadEnrollmentConfiguration(tw_LeadEnrollmentConfiguration obj)
			: base(obj)
		{
		}

		/// <summary>
		/// Each call builds a new context with a CommandTimeout of 36000 seconds (ten hours), so
		/// long-running queries are not cut off early.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(this.GetConnectionString())
			{
				CommandTimeout = 36000
			};
		}

		/// <summary>
		/// Static helpers cannot call the instance method, so a throwaway instance is made to get a
		/// context; each access yields a new context that the caller must dispose.
		/// </summary>
		protected static PlatformDataContext NewDataContext => (new LeadEnrollmentConfiguration().GetDataContext()) as PlatformDataContext;

		#region Mapping
		/// <summary>
		/// Every call throws, so nothing may ask this type for a system class id.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new System.Exception("The type LeadEnrollmentConfiguration does not have its SystemClassId set!");
		}
		#endregion

		public override string SecurableName
		{
			get { return "LeadEnrollmentConfiguration"; }
		}

		public class App : GalsanexCrudApplicationLogic<LeadEnrollmentConfiguration, tw_LeadEnrollmentConfiguration, LeadEnrollmentConfiguration.Full, System.Guid, LeadEnrollmentConfiguration.App>
		{
			/// <summary>
			/// Anti-join: keeps configurations whose ID has no join row for the given program. If
			/// program P is linked to configurations A and B, only the others come back. Paging and
			/// sorting are applied by Apply inside the context's lifetime.
			/// </summary>
			public static PagedResult<Full> GetNotInProgram(Guid ProgramID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var results = from a in search_query(ctx, modifier)
								  where !(from b in LeadEnrollmentConfigurationJoinProgram.App.table(ctx)
										  where b.ProgramID == ProgramID
										  select b.LeadEnrollmentConfigurationID).Contains(a.LeadEnrollmentConfigurationID)
								  select a;
					return results.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Adds an equality filter on SuperTermID to the caller's modifier, which is changed in
			/// place; a null modifier is replaced by a new one.
			/// </summary>
			public static PagedResult<Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("SuperTermID", typeof(System.Guid).ToString(), SuperTermID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Creates an unsaved configuration with SuperTermID preset; nothing is written until
			/// Update is called.
			/// </summary>
			public static LeadEnrollmentConfiguration NewWithSuperTermID(Guid SuperTermID)
			{
				var obj = New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));
				return obj;
			}

			/// <summary>
			/// Joins on SuperTermID to find the configuration for the lead's academic year; returns
			/// null when the lead is unknown or its year has no configuration.
			/// </summary>
			public static Full GetForLead(Guid LeadID)
			{
				using (var ctx = NewDataContext)
				{
					var results = from lec in search_query(ctx, null)
								  join l in ctx.tw_Leads on lec.SuperTermID equals l.SuperTermID
								  where l.LeadID == LeadID
								  select lec;
					return results.FirstOrDefault();
				}
			}

			/// <summary>
			/// Clones a configuration into another academic year, then clones each program link
			/// (with due-date overrides cleared) and its contract line items. All writes share one
			/// transaction, which commits only if every step succeeded.
			/// </summary>
			public static ValidationResultCollection Copy(System.Guid LeadEnrollmentConfigurationID, System.Guid? SuperTermID, String Title, string ApplicationDueDate, string TuitionInsuranceDueDate, String EnrollmentContractDueDate, string ReenrollmentContractDueDate)
			{
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					var vrc = ValidationResultCollection.Success;

					// Returns before any read or write when no target year is given; the
					// uncompleted transaction leaves nothing changed.
					if (!SuperTermID.HasValue)
					{
						vrc.AddResult("SuperTermID", "Please indicate the new Academic Year to use.");
						return vrc;
					}

					var src = Get(LeadEnrollmentConfigurationID);

					var lec = New();
					lec.CopyProperties(src);
					// A new key keeps the clone separate from the source record whose properties
					// were just copied.
					lec.LeadEnrollmentConfigurationID = Guid.NewGuid();
					lec.SuperTermID = SuperTermID.Value;
					// The ?? binds looser than +, so a null Title gives "Copy of " plus the source
					// title. An empty string is not null and is kept as the title.
					lec.Title = Title ?? "Copy of " + lec.Title;
					if (!String.IsNullOrEmpty(ApplicationDueDate)) lec.ApplicationDueDate = ApplicationDueDate;
					if (!String.IsNullOrEmpty(TuitionInsuranceDueDate)) lec.TuitionInsuranceDueDate = TuitionInsuranceDueDate;
					if (!String.IsNullOrEmpty(EnrollmentContractDueDate)) lec.EnrollmentContractDueDate = EnrollmentContractDueDate;
					if (!String.IsNullOrEmpty(ReenrollmentContractDueDate)) lec.ReenrollmentContractDueDate = ReenrollmentContractDueDate;
					// Results accumulate in vrc, so any earlier failure keeps WasSuccessful false
					// for the rest of the method.
					vrc += Update(lec);

					if (vrc.WasSuccessful)
					{
						// Reads the source's program links by the original ID, not the clone's.
						var src_pgs = LeadEnrollmentConfigurationJoinProgram.App.GetByLeadEnrollmentConfigurationID(LeadEnrollmentConfigurationID, null);
						if (src_pgs != null && src_pgs.Count > 0)
						{
							foreach (var src_pg in src_pgs)
							{
								var prg = LeadEnrollmentConfigurationJoinProgram.App.New();
								prg.CopyProperties(src_pg);
								prg.LeadEnrollmentConfigurationJoinProgramID = Guid.NewGuid();
								prg.LeadEnrollmentConfigurationID = lec.LeadEnrollmentConfigurationID;
								// Clearing the overrides makes the copied programs fall back to
								// the configuration-level dates set above.
								prg.ApplicationDueDateOverride = null;
								prg.TuitionInsuranceDueDateOverride = null;
								prg.EnrollmentContractDueDateOverride = null;
								prg.ReenrollmentContractDueDateOverride = null;
								vrc += LeadEnrollmentConfigurationJoinProgram.App.Update(prg);

								// Because vrc accumulates, a failure on one program stops
								// line-item copies for every later program, though their join rows
								// still go to Update.
								if (vrc.WasSuccessful)
								{
									// Copies line items from the source join row to the new one,
									// passing the join object's system class id.
									vrc += LeadContractLineItem.App.Copy(src_pg.LeadEnrollmentConfigurationJoinProgramID, prg.LeadEnrollmentConfigurationJoinProgramID, prg.GetSystemClassId());
								}

							}
						}
					}

					// Without Complete, disposing the scope rolls back every write made in this
					// call.
					if (vrc.WasSuccessful) ts.Complete();
					return vrc;
				}
			}

			/// <summary>
			/// Returns the first configuration for the year, or null when the year has none.
			/// </summary>
			public static Full GetForSuperTerm(Guid SuperTermID)
			{
				using (var ctx = NewDataContext)
				{
					return search_query(ctx, null)
							.Where(x => x.SuperTermID == SuperTermID)
							.FirstOrDefault();
				}
			}
		}

		#region Instance Classes

		public class SystemFilters
		{
		}


		#region CascadingDeleteClass

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			#region OnDelete

			/// <summary>
			/// Unconfirmed, it writes nothing and returns a CONFIRM result listing how many linked
			/// rows will go. Confirmed, it deletes those rows inside a transaction.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var vrc = ValidationResultCollection.Success;

				// Other types pass through with success, since this handler only concerns
				// configurations.
				if (!(to_delete is LeadEnrollmentConfiguration)) return vrc;

				var obj = to_delete as LeadEnrollmentConfiguration;

				using (var ts = TransactionHelper.NewReadCommitted())
				{
					string text = "";

					var dependentslec_Full = LeadEnrollmentConfigurationJoinProgram.App.GetByLeadEnrollmentConfigurationID(obj.LeadEnrollmentConfigurationID, null);
					if (dependentslec_Full != null && dependentslec_Full.TotalRecords > 0)
					{
						// Deletes each linked join row with confirmation already given, so their
						// own cascading handlers do not ask again.
						if (Confirmed) foreach (var item in dependentslec_Full) { vrc += LeadEnrollmentConfigurationJoinProgram.App.Delete(item.LeadEnrollmentConfigurationJoinProgramID, true); }
						else
						{

							// TotalRecords is nullable; null counts as zero, which adds no
							// message.
							var dependentslecID = dependentslec_Full.TotalRecords ?? 0;
							if (dependentslecID >0)
								text += String.Format("<b>{0}</b> Lead Enrollment Configuration Join Programs will also be deleted.<br/>", dependentslecID);
						}
					}

					// The confirmation prompt is added only when dependents were counted and
					// nothing failed, so a confirmed delete produces no prompt.
					if (!String.IsNullOrEmpty(text) && vrc.WasSuccessful)
						vrc.AddResult(new ValidationResult{ 
												ResultWarningLevel=ValidationResult.ValidateResultWarningLevelEnum.CONFIRM,
												Message = "Are you sure you want to delete this record?<br/><br/>" + text });

					// Deletions made in the confirmed branch commit only if every one succeeded.
					if (vrc.WasSuccessful) ts.Complete();
					return vrc;
				}
			}
			#endregion
		}
		#endregion

		#region Full Class
		#region XmlTypeAttribute
		[System.Xml.Serialization.XmlType("LeadEnrollmentConfigurationFull", Namespace = "https://www.school-portal.example/schemas/LeadEnrollmentConfigurationFull")]
		#endregion
		public new class Full : LeadEnrollmentConfiguration, IExtend<LeadEnrollmentConfiguration, Full>
		{
			public Full()
				: base()
			{

			}

			/// <summary>
			/// Builds a Full from any object by passing it to ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }

			public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }
			#region Full Class Custom Fields

			#region Custom Attributes: SuperTermTitle
			/// <summary>
			/// The name matches the SuperTermTitle display column given in the ForeignKey attribute
			/// on SuperTermID.
			/// </summary>
			[DataField()]
			[NiceName("Academic Year")]
			public string SuperTermTitle { get; set; }
			#endregion
			#endregion


		}
		#endregion

		#region PickList

		public class LeadEnrollmentConfigurationPickList : PickList
		{
			/// <summary>
			/// With a non-empty ProgramID key, lists configurations not yet linked to that program.
			/// Otherwise it runs a general search, optionally narrowed by
			/// EnrollmentConfigurationID. Items show Title with the ID as their value.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> plis = new List<PickListItem>();

				var mods = QueryModifier.EnsureDefaultSorting(null, "Title");
				var query_pli = true;
				PagedResult<Full> objects = null;

				// The ?? fallback means dict is never null, so the null checks below always pass.
				var dict = (key as ParameterDictionary) ?? new ParameterDictionary();
				if (dict != null)
				{
					var key_ProgramID = dict.GetValueOr<Guid>("ProgramID", default(Guid));
					// An empty Guid counts as "no program given" and leaves the general search in
					// use.
					if (key_ProgramID != new System.Guid())
					{
						objects = App.GetNotInProgram(key_ProgramID, mods);
						query_pli = false;
					}
				}

				// This search term is added after the ProgramID query has already run, so it only
				// affects the general Search path.
				if (dict != null && dict.ContainsKey("EnrollmentConfigurationID"))
				{
					object key_EnrollmentConfigurationID = dict["EnrollmentConfigurationID"];
					if (key_EnrollmentConfigurationID != null)
						mods.AddSearch("EnrollmentConfigurationID", key_EnrollmentConfigurationID.ToString());
				}

				if (query_pli) objects = App.Search(mods);

				// An empty result gives a single "None to display" item with a null value rather
				// than an empty list.
				if (objects == null || objects.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (var o in objects)
						plis.Add(new PickListItem(Convert.ToString(o.Title), Convert.ToString(o.LeadEnrollmentConfigurationID)));

					return plis;
				}
			}

			public override Type OperatingOnType
			{
				get { return typeof(LeadEnrollmentConfiguration); }
				// The setter ignores assignments; the type is always LeadEnrollmentConfiguration.
				set { }
			}

			public override System.Type FinderType
			{
				get { return typeof(Galsanex.Platform.Application.Views.LeadEnrollmentConfigurationView); }
			}
		}

		#endregion

		#endregion
	}
}
