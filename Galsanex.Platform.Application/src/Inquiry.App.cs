/*
 * Application logic for inquiries covers lookups, search with workflow filtering, creation from
 * templates, copying, completion, and the related person and mailing lists. Most reads open a
 * short-lived PlatformDataContext through NewDataContext and page results through QueryModifier.
 * Writes go through the App.Update methods of Inquiry and its related types, and their
 * ValidationResultCollection outcomes are added together. CreateFromTemplate and Copy wrap
 * multi-step writes in a read-committed transaction that is completed only when every accumulated
 * result succeeded. CreateFromTemplate saves through UpdateWithMetaData, which validates custom
 * form values and starts a workflow task when the workflow group changes. Full carries display
 * titles and computed fields, several named like the keys AdditionalSelections returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;

using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using System.Transactions;

namespace Galsanex.Platform.Application
{
	public partial class Inquiry
	{

		public partial class App : GalsanexCrudApplicationLogic<Inquiry, tw_Inquiry, Inquiry.Full, Guid, App>
		{
			/// <summary>
			/// The person joined to the inquiry who has this email address (matched without regard
			/// to case), or null when none has it.
			/// </summary>
			public static RelatedPerson GetRelatedPersonByEmail(Inquiry.Full inquiry, string Email)
			{
				// A null join list from GetFullByInquiryID is treated as empty. The first joined
				// person with a matching address wins, so later joins sharing that email are never
				// reached.
				foreach (var join in InquiryJoin.App.GetFullByInquiryID(inquiry.InquiryID) ?? new List<InquiryJoin.Full>())
				{
					// Addresses are read one person at a time, so an inquiry with many joined
					// people costs one lookup per person until a match is found.
					var emails = EmailAddress.App.GetByParentID(join.PersonID).PagedData ?? new List<EmailAddress.Full>();
					if (!emails.Any(e => string.Equals(e.Email, Email, StringComparison.OrdinalIgnoreCase)))
						continue;
					var person = Person.App.Get(join.PersonID);
					// A join without a relative type gets Guid.Empty as RelationTypeID. Email is
					// the searched value as passed, not the stored spelling. The names stay null
					// when Person.App.Get finds no person.
					return new RelatedPerson
					{
						PersonID = join.PersonID,
						RelationTypeID = join.RelativeTypeID ?? Guid.Empty,
						Firstname = person == null ? null : person.Firstname,
						Lastname = person == null ? null : person.Lastname,
						Email = Email,
						Relationship = join.RelativeTypeTitle
					};
				}
				// Reached when no joined person has the address, including when the inquiry has no
				// joins at all.
				return null;
			}

            /// <summary>
            /// Each GetByX method adds one equality filter on the named column to the caller's
            /// modifier, changing that modifier in place, and then runs Search. The workflow
            /// handling and paging of Search therefore apply to these lookups too.
            /// </summary>
            public static PagedResult<Inquiry.Full> GetByUseExistingAdmissionID(Guid UseExistingAdmissionID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("UseExistingAdmissionID", "System.Guid", UseExistingAdmissionID.ToString()));

                return Search(modifier);
            }

			/// <summary>
			/// Each NewWithX method returns a new, unsaved inquiry whose named column is preset
			/// from the parameter dictionary handed to the base New.
			/// </summary>
			public static Inquiry NewWithUseExistingAdmissionID(Guid UseExistingAdmissionID)
			{
				Inquiry c = GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New(new ParameterDictionary().AddTo("UseExistingAdmissionID", UseExistingAdmissionID));

				return c;
			}
			public static PagedResult<Inquiry.Full> GetByClassOfID(Guid ClassOfID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ClassOfID", "System.Guid", ClassOfID.ToString()));

				return Search(modifier);
			}

			public static Inquiry NewWithClassOfID(Guid ClassOfID)
			{
				Inquiry c = GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New(new ParameterDictionary().AddTo("ClassOfID", ClassOfID));

				return c;
			}
			public static PagedResult<Inquiry.Full> GetByHeardAboutID(Guid HeardAboutID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("HeardAboutID", "System.Guid", HeardAboutID.ToString()));

				return Search(modifier);
			}

			public static Inquiry NewWithHeardAboutID(Guid HeardAboutID)
			{
				Inquiry c = GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New(new ParameterDictionary().AddTo("HeardAboutID", HeardAboutID));

				return c;
			}
			public static PagedResult<Inquiry.Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", "System.Guid", MetaDataGroupID.ToString()));

				return Search(modifier);
			}

			public static Inquiry NewWithMetaDataGroupID(Guid MetaDataGroupID)
			{
				Inquiry c = GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));

				return c;
			}
			public static PagedResult<Inquiry.Full> GetByInquiryFor(Guid InquiryFor, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("InquiryFor", "System.Guid", InquiryFor.ToString()));

				return Search(modifier);
			}

			public static Inquiry NewWithInquiryFor(Guid InquiryFor)
			{
				Inquiry c = GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New(new ParameterDictionary().AddTo("InquiryFor", InquiryFor));

				return c;
			}
			public static PagedResult<Inquiry.Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("StudentID", "System.Guid", StudentID.ToString()));

				return Search(modifier);
			}

			public static Inquiry NewWithStudentID(Guid StudentID)
			{
				Inquiry c = GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New(new ParameterDictionary().AddTo("StudentID", StudentID));

				return c;
			}
			public static PagedResult<Inquiry.Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("SuperTermID", "System.Guid", SuperTermID.ToString()));

				return Search(modifier);
			}

			public static Inquiry NewWithSuperTermID(Guid SuperTermID)
			{
				Inquiry c = GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));

				return c;
			}

            /// <summary>
            /// This filters on the stored ParentWorkflowID column. A filter named WorkflowID is
            /// instead handled by Search, which matches it against open workflow states.
            /// </summary>
            public static PagedResult<Inquiry.Full> GetByParentWorkflowID(Guid ParentWorkflowID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentWorkflowID", "System.Guid", ParentWorkflowID.ToString()));

				return Search(modifier);
			}

			public static Inquiry NewWithParentWorkflowID(Guid ParentWorkflowID)
			{
				Inquiry c = GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New(new ParameterDictionary().AddTo("ParentWorkflowID", ParentWorkflowID));

				return c;
			}

            /// <summary>
            /// Supplies extra computed columns as expressions over tw_Inquiry, keyed by names that
            /// match properties of Full. They are built against the given context so they can be
            /// translated into the same query.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_Inquiry, object>>> AdditionalSelections(DataContext Context)
            {
                // Taken once, so every row's overdue test compares against the same instant.
                DateTime now = DateTime.UtcNow;
                // AdmissionID prefers UseExistingAdmissionID and otherwise takes the first
                // admission whose InquiryID is this inquiry. RelatedInquiryCount counts distinct
                // other inquiries that share at least one joined person; for example, a person
                // joined here and to two other inquiries gives 2. OverdueTasks is true when any
                // open task on the inquiry is past its due time.
                return new Dictionary<string, Expression<Func<tw_Inquiry, object>>>()
                {
                    { "ProgramTitle", x=>(from p in Context.GetTable<tw_Program>() where p.ProgramID == x.InquiryFor select p.Title).FirstOrDefault()  },
                    { "AdmissionID", x=>x.UseExistingAdmissionID ?? (from a in Context.GetTable<tw_Admission>() where a.InquiryID == x.InquiryID select a.AdmissionID).FirstOrDefault()  },
                    { "RelatedInquiryCount", x=>(from ij in Context.GetTable<tw_InquiryJoin>() where ij.InquiryID != x.InquiryID && x.tw_InquiryJoins.Select(ij2=>ij2.PersonID).Contains(ij.PersonID) select ij.InquiryID).Distinct().Count()  },
                    { "OverdueTasks", x=>(from t in Context.GetTable<tw_Task>() where t.ParentID == x.InquiryID && !t.IsClosed && t.DueDateTime < now select t).Count() > 0 },
                };
            }

            /// <summary>
            /// Same as the list overload with no ID restriction.
            /// </summary>
            public static Galsanex.Common.Lib.PagedResult<Full> Search(QueryModifier modifier = null)
            {
                return Search(null, modifier);
            }

            /// <summary>
            /// Builds the base query from the modifier and narrows it by open workflow state when a
            /// WorkflowID column filter is present. It narrows it again by the ID list when one is
            /// given, then applies the modifier's paging and sorting.
            /// </summary>
            public static PagedResult<Inquiry.Full> Search(List<Guid> InquiryIDs, QueryModifier modifier = null)
            {
                var ctx = Inquiry.NewDataContext;

                try
                {
                    Guid? WorkflowID = null;

                    // Only the first filter named WorkflowID counts. Its value must parse as a
                    // Guid, or the Guid constructor throws.
                    if (modifier != null && modifier.ColumnFilters != null && modifier.ColumnFilters.Count > 0)
                    {
                        foreach (var f in modifier.ColumnFilters)
                            if (f.PropertyName == "WorkflowID")
                            {
                                WorkflowID = new Guid(f.Value);
                                break;
                            }
                    }

                    var query = search_query(ctx, modifier);

                    if (WorkflowID.HasValue)
                    {
                        var workflow = Workflow.App.Get(WorkflowID.Value);

                        // When no workflow is found for the filter value, no workflow restriction
                        // is added.
                        if (workflow != null)
                        {
                            // A non-stateful workflow acts as a parent: an inquiry matches when it
                            // has a state with no CompletedDateTime in any workflow whose
                            // ParentWorkflowID is this one. For a stateful workflow, only open
                            // states in that exact workflow match.
                            if (!workflow.IsStateful)
                            {
                                query = query.Where(i => ctx.tw_WorkflowStates.Where(ws => ws.ParentID == i.InquiryID && ws.CompletedDateTime == null && (from w in ctx.tw_Workflows where w.ParentWorkflowID == WorkflowID select w.WorkflowID).Contains(ws.WorkflowID)).FirstOrDefault() != null);
                            }
                            else
                            {
                                query = query.Where(i => ctx.tw_WorkflowStates.Where(ws => ws.ParentID == i.InquiryID && ws.CompletedDateTime == null && ws.WorkflowID == WorkflowID).FirstOrDefault() != null);
                            }
                        }
                    }

                    // An empty list is treated like null and does not restrict the result.
                    if (InquiryIDs != null && InquiryIDs.Count > 0)
                    {
                        query = query.Where(x => InquiryIDs.Contains(x.InquiryID));
                    }

                    return QueryModifier.Apply(ctx, query, modifier);
                }
                finally
                {
                    if (ctx != null)
                    {
                        ctx.Dispose();
                    }
                }
            }

            /// <summary>
            /// Returns a quick view shape object suited to cloud quick view extraction needs, containing full data.
            /// </summary>
            /// <param name="InquiryID">The InquiryID of the inquiry to get the view shape for.</param>
            /// <returns>A QuickViewShape object containing all of the information about the inquiry necessary for injection into a view for quick display in the cloud tool..</returns>
            public static QuickViewShape GetQuickViewShape(Guid InquiryID)
            {
                // GetFull adds workflow progress, age at cutoff and the missing-task flag, and
                // CopyProperties carries these into the shape with the rest.
                Inquiry.Full i = GetFull(InquiryID);
               

                QuickViewShape s = new QuickViewShape();
                s.CopyProperties(i);

                List<InquiryJoin.Full> people = InquiryJoin.App.GetFullByInquiryID(InquiryID);

                s.RelatedPeople = people;


                // Falls back to the client-wide InquiryMetaDataGroupID setting. The fallback
                // changes i only after s was copied, so it decides which questions load but leaves
                // MetaDataGroupID on the returned shape unchanged.
                i.MetaDataGroupID = i.MetaDataGroupID.HasValue ? i.MetaDataGroupID : ClientSettingBase<Guid?, InquiryMetaDataGroupID>.GetValue();

                if (i.MetaDataGroupID.HasValue)
                {
                    // Stored answers for this inquiry, keyed by field, are handed in so each form
                    // item comes back with its current value.
                    ParameterDictionary metaData = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(InquiryID));

                    var metas = MetaDataGroup.App.GetItemsForDisplayForParent(i.MetaDataGroupID.Value, InquiryID, metaData, false);

                    s.InquiryQuestions = metas;
                }

                // Related inquiries are those sharing a joined person, listed newest first by
                // DateOfInquiry. When there are none, the property is left unset.
                var relatedInquiry = GetRelatedInquiries(InquiryID, null);

                if (relatedInquiry != null && relatedInquiry.Count > 0)
                    s.RelatedInquiry = relatedInquiry.OrderByDescending(x => x.DateOfInquiry).ToList();

                var tagInfo = TagJoin.App.GetByParentID(InquiryID, null);

                // Tag titles are sorted and joined with a comma and a space; for example, titles B
                // and A give "A, B".
                s.TagString = string.Join(", ", tagInfo.OrderBy(x => x.TagTitle).Select(x => x.TagTitle));

                return s;
            }

			/// <summary>Used <i>invasively</i> to set an Inquiry as completed (which closes its open workflow states and records when they were completed).</summary>
			/// <param name="InquiryID">The ID of the Inquiry to set as complete.</param>
			/// <returns>A ValidationResultCollection with the outcome.</returns>
			public static ValidationResultCollection MarkComplete(Guid InquiryID)
			{
				// Starts as success and accumulates each Update outcome. A failed update does not
				// stop the later ones.
				ValidationResultCollection result = ValidationResultCollection.Success;

				Inquiry i = Inquiry.App.Get(InquiryID);

				i.InquiryStatus = "Completed";

                result += Inquiry.App.Update(i);

				// One timestamp, converted to the client's time zone and stored as a string, is
				// shared by every state closed in this call.
				string datestring = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();

				PagedResult<WorkflowState.Full> states = WorkflowState.App.GetByParentID(i.InquiryID, null);

				if (states != null)
				{
					foreach (var state in states)
					{
						// Only states with no completion date are touched, so already completed
						// states keep their original user and time.
						if (string.IsNullOrEmpty(state.CompletedDateTime))
						{
							state.CompletedBy = PermissionHelper.CurrentUserID;
							state.CompletedDateTime = datestring;

							result += WorkflowState.App.Update(state);
						}
					}
				}

				// The message is set only when the status update and every state update succeeded.
				if(result.WasSuccessful)
					result.Message = "The inquiry has been marked as complete.";

				return result;
			}

			/// <summary>
			/// Named by the DocumentsTrait on Inquiry. It turns the upload's ParentID into the
			/// InquiryID entry of the document metadata and throws when ParentID is absent.
			/// </summary>
			public static Dictionary<string, string> GetDocumentMetaData(ParameterDictionary p)
			{
				Dictionary<string, string> Results = new Dictionary<string, string> { };

				var ParentID = p.GetValueOr<Guid?>("ParentID", null);

				if (!ParentID.HasValue)
					throw new Exception("A ParentID is required to upload to an Inquiry!");

				Results["InquiryID"] = ParentID.Value.ToString();

				return Results;
			}

			/// <summary>
			/// Returns inquiries that share at least one joined person with the given inquiry,
			/// excluding that inquiry itself, with the modifier applied for filtering and paging.
			/// </summary>
			public static PagedResult<Inquiry.Full> GetRelatedInquiries(Guid InquiryID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var query = search_query(ctx, modifier);

					// The innermost query collects the person IDs joined to InquiryID. The middle
					// one keeps join rows for those people on other inquiries, and their
					// InquiryIDs form the match set.
					query = query.Where(i =>
						ctx.tw_InquiryJoins.Where(i2 =>
							ctx.tw_InquiryJoins.Where(j => j.InquiryID == InquiryID).Select(j => j.PersonID).Contains(i2.PersonID)
							&& i2.InquiryID != InquiryID
							).Select(i2 => i2.InquiryID).Contains(i.InquiryID)
						);

					return query.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Copies an inquiry, its joins and its unfinished workflow states inside one
			/// read-committed transaction. A missing source inquiry throws instead of returning a
			/// result.
			/// </summary>
			public static ValidationResultCollection Copy(Guid InquiryID)
			{
				ValidateParameter.EnsureGuidIsNotEmpty<Inquiry>(InquiryID, "InquiryID", "Copy", true);

				var i = Inquiry.App.Get(InquiryID);

				if (i != null)
				{
					ValidationResultCollection result = ValidationResultCollection.Success;

					try
					{
						using (var transaction = TransactionHelper.NewReadCommitted())
						{
							// Starts from New() so defaults exist; CopyProperties then overwrites
							// them with the source values.
							Inquiry.Full ni = new Inquiry.Full(Inquiry.App.New());

							ni.CopyProperties(i);

							// A fresh key is assigned after copying so the copy does not carry the
							// source's InquiryID.
							ni.InquiryID = Guid.NewGuid();

							// Marks the copy by name; for example, Lastname X becomes "X - Copy".
							ni.Lastname = ni.Lastname + " - Copy";

							//Get the meta data and set it on the copy, as we don't copy the meta data in the Update() method
							//We don't want to force copy and then set the meta data, as there are so many meta data possibilities
							//across implementations.
							var metaDataDictionary = MetaDataValue.App.GetByParentIDAsDictionary(i.InquiryID);
							// The source's stored metadata values travel on the copy through
							// MetaData.
							ni.MetaData = metaDataDictionary;

							result += Inquiry.App.Update(ni);

							//Copy InquiryJoins
							if (result.WasSuccessful)
							{
								// The loaded join objects are reused: each gets a new
								// InquiryJoinID and is pointed at the copy. The loop stops at the
								// first failed save.
								var ijs = InquiryJoin.App.GetByInquiryID(i.InquiryID, null);

								if (ijs != null)
								{
									var records = ijs.PagedData;
									foreach (var ij in records)
									{
										ij.InquiryJoinID = Guid.NewGuid();
										ij.InquiryID = ni.InquiryID;

										result += InquiryJoin.App.Update(ij);

										if (!result.WasSuccessful)
											break;
									}
								}
							}

							if (result.WasSuccessful)
							{
								//Copy WorkflowStates (only if not completed)
								var workflowStates = WorkflowState.App.GetByParentID(i.InquiryID, null);

								if (workflowStates != null)
								{
									var records = workflowStates.PagedData;
									foreach (var ws in records)
									{
										// States with a CompletedBy value are skipped, so only
										// unfinished workflow progress moves to the copy.
										if (!ws.CompletedBy.HasValue)
										{
											WorkflowState nws = new WorkflowState();

											nws.CopyProperties(ws);

											nws.WorkflowStateID = Guid.NewGuid();
											nws.ParentID = ni.InquiryID;

											result += WorkflowState.App.Update(nws);

											if (!result.WasSuccessful)
												break;
										}
									}
								}
							}

							// The transaction is completed only when every step succeeded. Leaving
							// the using block without Complete does not commit the writes.
							if (result.WasSuccessful)
								transaction.Complete();
						}
					}
					catch (Exception ex)
					{
						// Exceptions are added to the result instead of propagating. When one is
						// thrown inside the transaction block, Complete is never reached.
						result.Add(ex);
					}

					return result;
				}
				else
					throw new Exception("The Inquiry indicated for copy does not exist!");
			}

			/// <summary>
			/// Creates an unsaved Full with base defaults. Only ParentWorkflowID and
			/// InquiryTemplateID are read from the parameters, and a null dictionary leaves both
			/// unset.
			/// </summary>
			public static Inquiry.Full NewFull(ParameterDictionary Parameters)
			{
				Inquiry.Full i = new Inquiry.Full(GalsanexCrudApplicationLogicBase<Inquiry, tw_Inquiry, Full, App>.New());

				if (Parameters != null)
				{
					var ParentWorkflowID = Parameters.GetValueOr<Guid?>("ParentWorkflowID", null);

					if (ParentWorkflowID.HasValue)
						i.ParentWorkflowID = ParentWorkflowID.Value;

                    var InquiryTemplateID = Parameters.GetValueOr<Guid?>("InquiryTemplateID", null);

                    if (InquiryTemplateID.HasValue)
                        i.InquiryTemplateID = InquiryTemplateID.Value;
				}

				return i;
			}

			/// <summary>
			/// An unknown template ID is ignored, leaving a plain new inquiry. A known template
			/// supplies the custom form and the template ID.
			/// </summary>
			public static Inquiry.Full New(Guid? InquiryTemplateID)
			{
				Inquiry.Full i = NewFull(null);

				if (InquiryTemplateID.HasValue)
				{
                    InquiryTemplate t = InquiryTemplate.App.Get(InquiryTemplateID.Value);

                    if (t != null)
                    {
                        i.MetaDataGroupID = t.MetaDataGroupID;
                        i.InquiryTemplateID = t.InquiryTemplateID;
                    }
				}

				return i;
			}

			/// <summary>
			/// Creates and saves an inquiry from a template, together with its metadata, default
			/// tasks, initial workflow state and related persons, in one read-committed
			/// transaction. Every step's result is accumulated, and later steps run only while the
			/// result stays successful. The transaction completes only when all steps succeeded.
			/// </summary>
			public static ValidationResultCollection CreateFromTemplate
			(
					Guid InquiryTemplateID, Guid InquiryFor, string InquiryType, string InquiryMethod, Guid? BatchID, string Firstname, string Lastname,
					DateTime? DateOfBirth, string Gender, Guid? InquiryID, Guid? InitialWorkflowID, Guid? HeardAboutID, DateTime? HeardAboutDate, 
					string HeardAboutOther, Guid? ClassOfID, ParameterDictionary MetaData, List<ParameterDictionary> RelatedPersons, DateTime? DateOfInquiry, Guid? SuperTermID
				)
			{
                // Checked before any transaction opens. It is returned as a fatal result on
                // InquiryTemplateID so the caller can show it against that field.
                if (InquiryTemplateID == Guid.Empty)
                { 
                    ValidationResultCollection ief = new ValidationResultCollection();
                    ief.AddResult(new ValidationResult() { Message = "Please provide an inquiry template.", PropertyCode = "InquiryTemplateID", ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Fatal });

                    return ief;
                }

                ValidationResultCollection result = ValidationResultCollection.Success;

				using (var transaction = TransactionHelper.NewReadCommitted())
				{
					try
					{
                        InquiryTemplate t = InquiryTemplate.App.Get(InquiryTemplateID);

						// Thrown inside the try block, so it ends up as an exception entry in the
						// returned result rather than escaping.
						if (t == null)
							throw new Exception("An InquiryTemplateID was provided to CreateFromTemplate which corresponds to no known InquiryTemplate! (" + InquiryTemplateID.ToString() + ")");

						// DateOfInquiry defaults to the current UTC time and InquiryMethod to the
						// template's method when not given. MetaDataGroupID always comes from the
						// template.
						Inquiry i = new Inquiry()
						{
							Firstname = Firstname,
							Lastname = Lastname,
							DateOfInquiry = DateOfInquiry.HasValue ? DateOfInquiry.GetValueOrDefault() : DateTime.UtcNow,
							InquiryMethod = string.IsNullOrEmpty(InquiryMethod) ? t.InquiryMethod : InquiryMethod,
							InquiryFor = InquiryFor,
							InquiryType = InquiryType,
                            InquiryStatus = "Active",
							Gender = Gender,
                            DateOfBirth = DateOfBirth,
                            HeardAboutDate = HeardAboutDate,
                            HeardAboutID = HeardAboutID,
                            HeardAboutOther = HeardAboutOther,
                            ClassOfID = ClassOfID,
                            MetaDataGroupID = t.MetaDataGroupID,
                            SuperTermID = SuperTermID
						};

						// A supplied ID is used unless it is null or Guid.Empty, in which case a
						// new one is generated.
						if (InquiryID.HasValue && InquiryID.Value != Guid.Empty)
							i.InquiryID = InquiryID.Value;
						else
							i.InquiryID = Guid.NewGuid();

                        InquiryID = i.InquiryID;

						// ni is built before the workflow IDs are known, which is why the workflow
						// block below sets ParentWorkflowID on both i and ni.
						Inquiry.Full ni = new Inquiry.Full(i);

						// The template's initial workflow determines the inquiry's workflow group
						// through its ParentWorkflowID. Setting InitialWorkflowID on ni makes
						// UpdateWithMetaData treat the new inquiry as a workflow change and create
						// the first task for that workflow.
						if (t.InitialWorkflowID.HasValue)
						{
							var initial_workflow = Workflow.App.Get(t.InitialWorkflowID.Value);

							if (initial_workflow != null)
							{
								i.ParentWorkflowID = initial_workflow.ParentWorkflowID;
								ni.ParentWorkflowID = initial_workflow.ParentWorkflowID;
								ni.InitialWorkflowID = t.InitialWorkflowID;
							}
						}

						ni.MetaData = MetaData;

						// Saves the inquiry and its metadata; the steps that follow run only when
						// this succeeded.
						result += UpdateWithMetaData(ni);

                        if (result.WasSuccessful)
                        {
                            // Trigger tasks of the default task template are reparented to the new
                            // inquiry and made public before saving. Each save adds to the result,
                            // but a failure does not stop the loop.
                            if (result.WasSuccessful && t.DefaultTaskTemplateID.HasValue)
                            {
                                var task_template = TaskTemplate.App.Get(t.DefaultTaskTemplateID.Value);

                                if (task_template != null)
                                {
                                    Task task = new Task()
                                    {
                                        ParentID = i.InquiryID,
                                        ParentSystemClassID = new Inquiry().GetSystemClassId()
                                    };

                                    var parentsystemclass = new Inquiry().GetSystemClassId();

                                    var triggertasks = TaskTemplate.App.GetTriggerTasks(t.DefaultTaskTemplateID.Value, null, task, null);

                                    if (triggertasks != null)
                                    {
                                        foreach (var tt in triggertasks)
                                        {
                                            tt.ParentID = i.InquiryID;
                                            tt.ParentSystemClassID = parentsystemclass;
                                            tt.IsPrivate = false;

                                            result += Task.App.Update(tt);
                                        }
                                    }
                                }
                            }

                            // Opens a workflow state for the initial workflow, titled with the
                            // first and last name. A null state from CreateNewWorkflowStateFor is
                            // skipped.
                            if (result.WasSuccessful && t.InitialWorkflowID.HasValue)
                            {
                                string title = string.Format("{0} {1}", i.Firstname, i.Lastname);

                                WorkflowState ws = WorkflowState.App.CreateNewWorkflowStateFor(i.InquiryID, i.GetSystemClassId(), title, t.InitialWorkflowID.Value);

                                if (ws != null)
                                {
                                    result += WorkflowState.App.Update(ws);
                                }
                            }
                        }


                        // Related persons are saved only after every step above succeeded.
                        if (result.WasSuccessful && RelatedPersons != null && RelatedPersons.Count > 0)
						{
							bool UsePrimary = false;

							//Let the second person use the first person's address if requested
							if(RelatedPersons.Count > 1)
							{
								var p1 = RelatedPersons[0];
								var p2 = RelatedPersons[1];

								// Only the second entry's UsePrimary flag is read. When it is set,
								// that entry's address fields are cleared and AddressChoice
								// becomes "Existing", so it reuses an address saved earlier
								// instead of supplying its own.
								bool UsePrimaryv = p2.GetValueOr("UsePrimary", false);

								if (UsePrimaryv)
								{
									UsePrimary = true;

									p2["AddressChoice"] = "Existing";
									p2["Address1"] = null;
									p2["Address2"] = null;
									p2["City"] = null;
									p2["Region"] = null;
									p2["PostalCode"] = null;
									p2["CountryCode"] = null;
								}
							}

							// Save hands back the address ID it used through this out variable,
							// which is overwritten on each pass. Each later person with UsePrimary
							// in effect therefore reuses the previous person's address; for the
							// second person that is the first person's address.
							Guid? existingaddressid = null;

							int i2 = 0;
							foreach (var rp in RelatedPersons)
							{
                                // Dictionary values are applied onto a new quick person view.
                                // Email and phone come from the QuickEmail and QuickPhoneNumber
                                // keys rather than the view's own property names.
                                InquiryPersonViewQuick ip = (InquiryPersonViewQuick)rp.ApplyTo(new InquiryPersonViewQuick(false));

                                ip.Email = rp.GetValueOr<string>("QuickEmail", null);
                                ip.PhoneNumber = rp.GetValueOr<string>("QuickPhoneNumber", null);

                                ip.ReceiveCommunication = ip.ReceiveCommunication;

								// Links each person to the inquiry being created.
								ip.InquiryID = i.InquiryID;

								if (UsePrimary && i2 > 0)
									ip.ExistingAddressID = existingaddressid;

                                var costresult = ip.Save(out existingaddressid);

                                // The caller's RecordId is stamped onto the result as ParentID so
                                // errors can be matched back to the submitted row.
                                var recordID = rp.GetValueOr<string>("RecordId", null);

                                costresult.ParentID = recordID;

                                if (!costresult.WasSuccessful)
                                {
                                    foreach (var vr in costresult.ExceptionsWarningsAndFatals)
                                    {
                                        // Name errors are reworded under "Relative Name" so they
                                        // read as a problem with the relative's name.
                                        if(vr.PropertyCode == "Firstname" || vr.PropertyCode == "Lastname")
                                        {
                                            vr.PropertyCode = "Relative Name";
                                            vr.Message = "Please provide a full name";
                                        }
                                    }
                                }
                                
                                // Failures are added to the result, but the loop still saves the
                                // remaining persons.
                                result += costresult;

								i2++;
							}
						}

						if (result.WasSuccessful)
							transaction.Complete();
					}
					catch (Exception ex)
					{
						// Caught exceptions become entries in the result, and Complete is not
						// reached.
						result.Add(ex);
					}
				}

				return result;
			}

			/// <summary>
			/// Loads every inquiry with no academic year set, materialized by ToList before the
			/// context is disposed.
			/// </summary>
			public static List<Inquiry> GetLackingSuperTerm()
			{
				using (var ctx = Inquiry.NewDataContext)
				{
					return (from x in ctx.tw_Inquiries where x.SuperTermID == null select new Inquiry(x)).ToList();
				}
			}

			/// <summary>Gets a paged set of inquiries for the person ID.</summary>
			/// <param name="PersonID">The PersonID for which to return inquiries.</param>
			/// <param name="modifier">The QueryModifier used to specify limits or conditions.</param>
			/// <returns>A PagedResult of Inquiry.Full data including counts and a set of the inquiries for that person.</returns>
			public static PagedResult<Inquiry.Full> GetListForPerson(Guid PersonID, QueryModifier modifier = null)
			{
				using (var ctx = Inquiry.NewDataContext)
				{
					// PrepareQuery applies the modifier to the inquiry side of the join. Only
					// inquiries joined to PersonID are kept, and the listed fields are copied into
					// each Full.
					var query = from ij in ctx.tw_InquiryJoins
								join i in ctx.tw_Inquiries.PrepareQuery(ctx, modifier) on ij.InquiryID equals i.InquiryID
								where ij.PersonID == PersonID
								select new Inquiry.Full(i)
								{
									Firstname = i.Firstname,
									Lastname = i.Lastname,
									DateOfInquiry = i.DateOfInquiry,
									InquiryMethod = i.InquiryMethod,
									InquiryType = i.InquiryType,
									Gender = i.Gender,
									DateOfBirth = i.DateOfBirth
								};

					return query.Apply(ctx, modifier);
				}
			}

			/// <summary>Gets a paged set of inquiries for the person who is calling the service (via GetLoggedInPerson()).</summary>
			/// <param name="modifier">The QueryModifier used to specify limits or conditions.</param>
			/// <returns>A PagedResult of Inquiry.Full data including counts and a set of the inquiries for that person.</returns>
			public static PagedResult<Inquiry.Full> GetListForCurrentUser(QueryModifier modifier = null)
			{
				// Returns null, not an empty result, when no person is logged in.
				Person p = Person.App.GetLoggedInPerson();

				if (p == null)
					return null;

				return GetListForPerson(p.PersonID, modifier);
			}

            /// <summary>Gets a full record for an inquiry and its state, calcualtes percent complete, and alert if missing workflow tasks</summary>
            /// <param name="InquiryID">The Inquiry ID of the inquiry to return.</param>
            /// <returns>An Inquiry.Full object which contains record data. Returns null if no record was available in the DB.</returns>
            public static Inquiry.Full GetFull(Guid InquiryID)
            {

                // The base lookup fills the record and its foreign-key titles. The extra fields
                // below are computed only when the record exists.
                var obj = GalsanexCrudApplicationLogic<Inquiry, tw_Inquiry, Inquiry.Full, Guid, App>.GetFull(InquiryID);

                if (obj != null)
                {
                    // Percent complete needs a workflow group; without one it keeps its default.
                    if (obj.ParentWorkflowID.HasValue)

                        obj.WorkflowPercentComplete = Workflow.App.GetWorkflowPercentageCompleteForParent(obj.ParentWorkflowID.Value, obj.InquiryID);

                    // Age needs an academic year. CalculateAgeAtCutoff also returns null when the
                    // birth date or the cutoff setting is missing.
                    if (obj.SuperTermID.HasValue)
                        obj.AgeAtCutoff = CalculateAgeAtCutoff(obj.DateOfBirth, obj.SuperTermID);

                    if (obj.ParentWorkflowID.HasValue)
                    {
                        var workflows = Workflow.App.GetListOfChildrenForParent(obj.InquiryID, obj.ParentWorkflowID.Value);

                        // True when the child workflows together have no tasks, including when
                        // there are no children. For example, counts 0 and 0 give true, while 0
                        // and 3 give false.
                        var workflow_tasks = workflows.Sum(x => x.TotalTasksCount) == 0; 

                        obj.LacksWorkflowTasks = workflow_tasks;
                    }
                }
                return obj;
            }

            /// <summary>
            /// Returns the age on a cutoff date built from the month and day of the client
            /// AdmissionCutoffDate setting, placed in the year the academic year begins. Any
            /// missing input gives null: birth date, academic year, cutoff setting, academic year
            /// record or its begin date.
            /// </summary>
            public static int? CalculateAgeAtCutoff(DateTime? DateOfBirth, Guid? SuperTermID)
            {
                if (DateOfBirth.HasValue && SuperTermID.HasValue)
                {
                    var dob = DateOfBirth.Value;

                    DateTime? cutoff = ClientSettingBase<DateTime?, AdmissionCutoffDate>.GetValue();

                    if (cutoff.HasValue)
                    {
                        var superterm = SuperTerm.App.Get(SuperTermID.Value);

                        if (superterm != null)
                        {
                            DateTime? beginDate = superterm.BeginDate.ToDateTimeNullable();

                            if (beginDate.HasValue)
                            {
                                // For example, with an academic year beginning in year Y, a child
                                // born in year Y-5 on a later day of the year than the cutoff gets
                                // 5 - 1 = 4. A child born on an earlier day of the year stays 5.
                                DateTime calculatedCutoff = new DateTime(beginDate.Value.Year, cutoff.Value.Month, cutoff.Value.Day);

                                int age = calculatedCutoff.Year - dob.Year;
                                if (calculatedCutoff.DayOfYear < dob.DayOfYear)
                                    age--;

                                return age;
                            }
                        }
                    }
                }

                return null;
            }
            /// <summary>Use this method to grab and Inquiry from the databse and update the inquiry based on the MetaData Values</summary>
            /// <param name="inquiry">An inquiry object</param>
            /// <returns>Validation Result with the outcome</returns>
			public static ValidationResultCollection UpdateWithMetaData(Inquiry.Full inquiry)
			{
				// Validates and saves an inquiry with its custom form values in one read-committed
				// transaction. When the workflow group changed, it then creates the first workflow
				// task.
				ValidationResultCollection result = ValidationResultCollection.Success;

				// The stored record is read before saving so its old workflow group can be
				// compared with the incoming one.
				Inquiry i = Inquiry.App.Get(inquiry.InquiryID);

				bool WorkflowChange = false;

				// For an existing inquiry, any change of ParentWorkflowID counts, including
				// clearing it. For a new inquiry, only a set InitialWorkflowID counts.
				if (i != null)
					WorkflowChange = (i.ParentWorkflowID != inquiry.ParentWorkflowID);
				else
					WorkflowChange = inquiry.InitialWorkflowID != null;

				using (var transaction = TransactionHelper.NewReadCommitted())
				{
					try
					{
						// Values are validated against the form only when both the values and the
						// form are present.
						if (inquiry.MetaData != null && inquiry.MetaDataGroupID != null)
						{
							result += MetaDataValue.App.ValidateByMetaDataGroup(inquiry.MetaDataGroupID.Value, new ParameterDictionary(inquiry.MetaData), inquiry, false);
						}

						result += Inquiry.App.Update(inquiry);

						// Stored metadata values are reconciled with the submitted ones only after
						// the inquiry itself saved.
						if (result.WasSuccessful && inquiry.MetaDataGroupID != null)
							result += MetaDataValue.App.ReconcileForParent(inquiry.InquiryID, inquiry.GetSystemClassId(), inquiry.MetaDataGroupID.Value, new ParameterDictionary(inquiry.MetaData), false);

						//Workflow changed, trigger events if needed!
						if (result.WasSuccessful && WorkflowChange && (i == null || inquiry.ParentWorkflowID.HasValue))
						{
							// New inquiries take their task from the initial workflow. Existing
							// ones take it from the first child of the new workflow group, or from
							// the group itself when it has no children.
							Guid? tt_wf = i == null ? inquiry.InitialWorkflowID : inquiry.ParentWorkflowID;

							if (i != null)
							{
								var children = Workflow.App.GetListOfChildrenForParent(inquiry.InquiryID, inquiry.ParentWorkflowID.Value);

								if (children != null && children.Count > 0)
									tt_wf = children[0].WorkflowID;
							}

							var ttws_result = TaskTemplate.App.GetListForWorkflow(tt_wf.Value, inquiry.InquiryID, null);


							// Only the first task template found for that workflow is used.
							if (ttws_result.Count > 0)
							{
								TaskTemplateForWorkflow ttws = ttws_result.PagedData.First();

								try
								{
									// The current user's ID is passed as a string. A
									// TaskAlreadyExists thrown here is swallowed, so an existing
									// task does not fail the save.
									var task = Task.App.CreateFromTemplate(ttws.TaskTemplateID, null, PermissionHelper.CurrentUserID.ToString(), inquiry.InquiryID, inquiry.GetSystemClassId());

									if (task != null)
										result += Task.App.Update(task);
								}
								catch (TaskAlreadyExists) { }
							}
						}

						if (result.WasSuccessful)
							transaction.Complete();
					}
					catch (Exception ex)
					{
						// An exception discards the accumulated results and returns only its
						// message, and the transaction is not completed.
						return ValidationResultCollection.CreateException(ex.Message);
					}

					return result;
				}
			}

			/// <summary>
			/// Returns the distinct InquiryType values found across all inquiries.
			/// </summary>
			public static List<string> GetUniqueInquiryTypes()
			{
				using (var ctx = Inquiry.NewDataContext)
				{
					var query = from u in ctx.tw_Inquiries
								orderby u.InquiryType
								select u.InquiryType;

					return query.Distinct().ToList();
				}
			}

			/// <summary>
			/// Reads from persons, not inquiries, returning the distinct Ethnicity values of all
			/// persons.
			/// </summary>
			public static List<string> GetUniqueEthnicities()
			{
				using (var ctx = Inquiry.NewDataContext)
				{
					var query = from u in ctx.tw_Persons
								orderby u.Ethnicity
								select u.Ethnicity;

					return query.Distinct().ToList();
				}
			}

			public static List<string> GetUniqueInquiryMethods()
			{
				using (var ctx = Inquiry.NewDataContext)
				{
					var query = from u in ctx.tw_Inquiries
								orderby u.InquiryMethod
								select u.InquiryMethod;

					// Sorted again after Distinct so the returned list is ordered.
					return query.Distinct().OrderBy(x => x).ToList();
				}
			}

            /// <summary>
            /// The inquiry plus its related people, related inquiries, form questions with answers
            /// and a comma-joined tag string, as filled by GetQuickViewShape.
            /// </summary>
            public class QuickViewShape : Inquiry.Full
            {
                public List<InquiryJoin.Full> RelatedPeople { get; set; }

                public List<Inquiry.Full> RelatedInquiry { get; set; }

                public List<MetaDataGroupItem.Full> InquiryQuestions { get; set; }

                public string TagString { get; set; }
            }

			// People joined to the given inquirys whose default address receives mail, by name.
			public static PagedResult<Person.Full> GetListWithAddressesThatReceiveMail(List<Guid> InquiryIDs, QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// IDs of every person joined to any of the given inquiries. The filter below
					// is a Contains test, so a person joined to several inquiries still appears
					// once.
					var person_ids = ctx.tw_InquiryJoins.Where(j => InquiryIDs.Contains(j.InquiryID)).Select(j => j.PersonID).Inline();
					// The modifier shapes the base person query, and only persons with a default
					// address that receives mail are kept. Results are ordered by last name, then
					// first name, and Apply gets no modifier.
					return Person.App.search_query(ctx, modifier)
						.Where(p => person_ids.Contains(p.PersonID)
							&& ctx.tw_AddressJoins.Any(aj => aj.ParentID == p.PersonID && aj.Default && aj.ReceiveMail))
						.OrderBy(p => p.Lastname).ThenBy(p => p.Firstname)
						.Apply(ctx, null);
				}
			}

			// As above, one person per default address (household).
			public static PagedResult<Person.Full> GetListWithAddressesThatReceiveMailPerHousehold(List<Guid> InquiryIDs, QueryModifier modifier = null)
			{
				// Keeps the first person per default AddressID, in the name order of the list
				// above. People without a loaded default address are dropped. TotalRecords is the
				// count of what remains; for example, three people where two share an address give
				// 2.
				var all = GetListWithAddressesThatReceiveMail(InquiryIDs, modifier);
				var households = all.PagedData
					.Where(p => p.DefaultAddress != null)
					.GroupBy(p => p.DefaultAddress.AddressID)
					.Select(g => g.First())
					.ToList();
				return new PagedResult<Person.Full>() { PagedData = households, TotalRecords = households.Count };
			}
		}
		#region Related Extended Classes

		/// <summary>A class representing the full detail inquiry, extended off the basic inquiry class. This contains properties that are
		/// only useful in certain circumstances (like related titles, workflow progress, meta data, etc.).</summary>
		[XmlType("InquiryFull", Namespace = "https://www.sis-vendor.example/schemas/InquiryFull")]
		public class Full : Inquiry, IExtend<Inquiry, Inquiry.Full>
		{
			/// <summary>
			/// These titles are the targets named by the ForeignKey attributes on Inquiry's
			/// properties; for example, the title for ClassOfID lands in ClassOfTitle.
			/// </summary>
			[DataField]
			[NiceName("Use Existing Admission")]
			public string UseExistingAdmissionTitle { get; set; }

			[DataField]
			[NiceName("Class Of")]
			public string ClassOfTitle { get; set; }

			[DataField]
			[NiceName("Heard About")]
			public string HeardAboutTitle { get; set; }

			[DataField]
			[NiceName("Custom Form")]
			public string MetaDataGroupTitle { get; set; }

			[DataField]
			[NiceName("Inquiry For")]
			public string InquiryForTitle { get; set; }

			[DataField]
			[NiceName("Student")]
			public string StudentTitle { get; set; }

			[DataField]
			[NiceName("Academic Year")]
			public string SuperTermTitle { get; set; }

			[DataField]
			[NiceName("Parent Workflow")]
			public string ParentWorkflowTitle { get; set; }

            /// <summary>
            /// Set by GetFull when the workflow group's children have no tasks in total.
            /// </summary>
            public bool LacksWorkflowTasks { get; set; }

			/// <summary>
			/// Matches the OverdueTasks key in AdditionalSelections, which is true when an open
			/// task is past due.
			/// </summary>
			public bool OverdueTasks { get; set; }

			/// <summary>
			/// Matches the RelatedInquiryCount key in AdditionalSelections.
			/// </summary>
			public int? RelatedInquiryCount { get; set; }

			/// <summary>
			/// Set by GetFull from CalculateAgeAtCutoff; null whenever an input is missing.
			/// </summary>
			public int? AgeAtCutoff { get; set; }

			public string ProgramTitle { get; set; }

            /// <summary>
            /// First and last name separated by a space. string.Format turns a null part into empty
            /// text, so a record with only a first name gives that name followed by a space.
            /// </summary>
            public string Name
            {
                get
                {
                    return string.Format("{0} {1}", Firstname, Lastname);
                }
            }

			public Guid? InquiryTemplateID { get; set; }

			public Guid? MetaDataGroupID { get; set; }

			public Guid? AdmissionID { get; set; }

			/// <summary>
			/// Custom form values keyed by field. UpdateWithMetaData validates and reconciles them,
			/// and Copy and CreateFromTemplate fill them before saving.
			/// </summary>
			public Dictionary<string, object> MetaData { get; set; }

			public Guid BatchID { get; set; }

			/// <summary>
			/// Set by the email path to the joined person who owns the recipient address.
			/// </summary>
			public RelatedPerson RelatedPerson { get; set; }

			public int WorkflowPercentComplete { get; set; }

			/// <summary>
			/// Marks a new inquiry's starting workflow so UpdateWithMetaData creates its first
			/// task.
			/// </summary>
			public Guid? InitialWorkflowID { get; set; }

			public Full() { }

			/// <summary>
			/// Copies matching values from a source object, as Copy and CreateFromTemplate do with
			/// a base Inquiry.
			/// </summary>
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }

			public Full(params object[] args) { ApplicationCommon.Apply(this, args); }
		}

		/// <summary>The InquiryPickList is an implementation of the PickList class. The GetItems() method is overriden to
		/// provide a set of items suited for an Inquiry picker for client use.</summary>
		public class InquiryPickList : PickList
		{
			/// <summary>
			/// Lists all inquiries sorted by InquiryType, labeled by InquiryType with InquiryID as
			/// the value. An empty or null result gives a single "None to display" item with a null
			/// value.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();

				var modifier = QueryModifier.EnsureDefaultSorting(null, "InquiryType");

				PagedResult<Inquiry.Full> inquiries = null;

				bool SkipLogic = true;

				ParameterDictionary d = key as ParameterDictionary ?? new ParameterDictionary();

				if (SkipLogic)
					inquiries = Inquiry.App.Search(modifier);


				if (inquiries == null || inquiries.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (var i in inquiries)
						items.Add(new PickListItem(i.InquiryType.ToString(), i.InquiryID.ToString()));

					return items;
				}
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(Inquiry);
				}
				set
				{
				}
			}

			public override Type FinderType
			{
				get
				{
					return typeof(InquiryView);
				}
			}
		}

		#endregion //Related Extended Classes

	}
}
