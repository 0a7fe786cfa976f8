/*
 * Builds the portal list of leads the logged-in person may see and picks one action per row: an
 * application button, a contract button, a signing status message, or nothing. A lead qualifies
 * when the person is one of its guardians or a signer on a form instance of one of its contracts.
 * After paging, application rows and released contracts for the page's leads are fetched in two
 * batch queries and matched per lead in memory. The contract section runs after the application
 * section, so any contract branch that fires replaces the application action. The rows are then
 * re-sorted by action priority.
 */
using System;
using System.Linq;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Admin.Views;
using Renci.SshNet;
using DevExpress.XtraPrinting;

using DevExpress.XtraReports.Parameters;
using System.Web;
using DevExpress.XtraReports.UI;
using System.Net.Mail;

namespace Galsanex.Platform.Application
{
	public partial class Lead : GalsanexPlatformObject<Lead, tw_Lead>, IFilterable, ITitleExpression<tw_Lead>
    {
		public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>
		{
			/// <summary>
			/// Returns null when nobody is logged in. Otherwise it returns a paged result whose
			/// rows carry AppButtonTitle as HTML, CommandForAction, ViewNameForAction,
			/// OrderForUnified and ReadOnly. The modifier drives both the search and the paging,
			/// and only rows on the returned page get an action.
			/// </summary>
			public static PagedResult<Lead.Full> GetForLoggedInUnified(QueryModifier modifier = null)
			{
				Person loggedInPerson = Person.App.GetLoggedInPerson();

                if (loggedInPerson != null)
				{
					// The context stays open for the final Apply call, which runs inside this
					// using block.
					using(var ctx = Lead.NewDataContext)
					{
						// The search is sorted by SuperTermCode descending, then by last and first
						// name. It keeps leads where the person has a guardian join row, or is a
						// join person on the form instance of any contract of the lead. Apply then
						// adds the modifier's filters and paging.
						var retRaw = search_query(ctx, modifier)
							.OrderByDescending(x => x.SuperTermCode)
							.ThenBy(x => x.Lastname)
							.ThenBy(x => x.Firstname)
							.Where(l =>
								(from j in ctx.tw_LeadJoinPersons
								 where j.LeadID == l.LeadID
								 where j.IsGuardian
								 select j.PersonID).Contains(loggedInPerson.PersonID)
								|| (from c in ctx.tw_LeadContracts
									join m in ctx.tw_MultiPartFormInstanceJoinPersons on c.MultiPartFormInstanceID equals m.MultiPartFormInstanceID
									where l.LeadID == c.LeadID
									select m.PersonID).Contains(loggedInPerson.PersonID))
							.Apply(ctx, modifier);

						// Only the current page's ids are collected, so the two queries below
						// fetch data for one page of leads at most.
						var lead_ids = retRaw.PagedData.Select(x => x.LeadID).ToList();
						// Application rows without a form instance are dropped. CanceledOn and
						// CompletedOn are tested as strings below, where null or empty means the
						// form is still open.
						var leadApps = ctx.tw_LeadApplications.Where(a => lead_ids.Contains(a.LeadID) && a.MultiPartFormInstanceID != null).Select(a => new { LeadID = a.LeadID, MultiPartFormInstanceID = a.MultiPartFormInstanceID, CanceledOn = a.tw_MultiPartFormInstance.CanceledOn, CompletedOn = a.tw_MultiPartFormInstance.CompletedOn }).ToList();
						// Only contracts whose ReleaseToParents is true are loaded. IsReenrollment
						// is copied from the contract's lead row, so all contracts of one lead
						// share it. Related people and required signatories are loaded as lists
						// per contract for the checks in the loop.
						var contracts = ctx
							.tw_LeadContracts
							.Where(a => lead_ids.Contains(a.LeadID) && (bool)a.ReleaseToParents)
							.Select(a => new LeadContract.Full {
                                LeadID = a.LeadID,
                                IsReenrollment = ctx.tw_Leads.Where(b => b.LeadID == a.LeadID).FirstOrDefault().IsReenrollment,
                                LeadContractID = a.LeadContractID,
                                MultiPartFormInstanceID = a.MultiPartFormInstanceID,
                                CanceledOn = a.tw_MultiPartFormInstance.CanceledOn,
                                CompletedOn = a.tw_MultiPartFormInstance.CompletedOn,
                                ResponsiblePersonID = a.ResponsiblePersonID,
                                ResponsiblePersonTitleForward = a.tw_Person.Firstname + " " + a.tw_Person.Lastname,
                                DueDateOverride = a.DueDateOverride,
                                SignaturesAllowed = a.tw_MultiPartFormInstance.tw_MultiPartForm.SignaturesAllowed,
                                ReleaseToParents = a.ReleaseToParents,
                                LeadRelatedPeople = ctx.tw_LeadJoinPersons.Where(b => b.LeadID == a.LeadID).Select(b => new LeadJoinPerson(b) { IsActive = b.tw_Person.Active, IsStudent = ctx.tw_Students.Any(s => s.PersonID == b.PersonID) }).ToList(),
                                RequiredSignatories = ctx.tw_MultiPartFormInstanceJoinPersons.Where(b => b.MultiPartFormInstanceID == a.MultiPartFormInstanceID).Select(b => new MultiPartFormInstanceJoinPerson(b)).ToList(),
                            })
							.ToList();

						foreach (var rec in retRaw)
						{

							#region LeadApplication

							// These are the defaults for a row with nothing to do: no command,
							// read-only and the lowest priority, 30. The sections below overwrite
							// them only when one of their conditions matches.
							rec.AppButtonTitle = "None";
							rec.CommandForAction = null;
							rec.ViewNameForAction = null;
							rec.OrderForUnified = 30;
							rec.ReadOnly = true;

							// A lead with no application yet and a last status order below 500
							// gets the start button. Priority 10 puts it ahead of contract rows.
							if (rec.LeadApplicationID == null && rec.LastStatusOrder < 500)
                            {
                                rec.AppButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-info'>Add Application</button>";
                                rec.CommandForAction = "VIEWFORPORTAL";
								rec.ViewNameForAction = Galsanex.Common.Lib.Extension.GetFullName(typeof(Galsanex.Platform.Application.Views.LeadApplicationView));
                                rec.OrderForUnified = 10;
                                rec.ReadOnly = false;
                            }

							// The match is by lead id and takes the first application found for
							// that lead.
							var leadApp = leadApps.Where(a => a.LeadID == rec.LeadID).FirstOrDefault();
                            if (leadApp != null && rec.LeadApplicationID != null)
                            {
                                // The record already points at an application whose form is
                                // neither canceled nor completed. With the same status limit of
                                // 500, the row gets the fill-out button.
                                if (String.IsNullOrEmpty(leadApp.CanceledOn) && String.IsNullOrEmpty(leadApp.CompletedOn) && rec.LastStatusOrder < 500)
                                {
									rec.AppButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-success'>Fill Out Application</button>";
									rec.CommandForAction = "VIEWFORPORTAL";
									rec.ViewNameForAction = Galsanex.Common.Lib.Extension.GetFullName(typeof(Galsanex.Platform.Application.Views.LeadApplicationView));
									rec.OrderForUnified = 10;
									rec.ReadOnly = false;
								}
                            }

							#endregion

							#region LeadContract

							var lcons = contracts.Where(a => a.LeadID == rec.LeadID);

							var isCont = false;
							var bothNR = false;

                            // By default the first contract flagged false is chosen. The record's
                            // own flag decides only when two or more contracts are flagged false,
                            // and the opposite flag is the fallback. With one false contract, that
                            // contract is taken directly. With three false contracts and
                            // rec.IsReenrollment false, the first of them is taken.
                            LeadContract.Full rcon = lcons.Where(a => a.IsReenrollment == isCont).FirstOrDefault();
							if (lcons.Where(a => a.IsReenrollment == bothNR).Count() > 1)
							{
								rcon = lcons.Where(a => a.IsReenrollment == rec.IsReenrollment).FirstOrDefault();

								if (rcon == null) rcon = lcons.Where(a => a.IsReenrollment == !rec.IsReenrollment).FirstOrDefault();
							}

                            if (rcon != null)
                            {
                                rec.ContractCompletedDate = rcon.CompletedOn;
                                rec.ContractCanceledDate = rcon.CanceledOn;

                                // A missing form instance id becomes Guid.Empty, so both lookups
                                // still run with a Guid.
                                var mpfInstanceID = rcon.MultiPartFormInstanceID != null ? (Guid)rcon.MultiPartFormInstanceID : Guid.Empty;
                                var mfi = MultiPartFormInstance.App.Get(mpfInstanceID);
                                var doc = Document.App.GetDocumentIDForPressedWithoutFileCheckByMPFInstanceID(mpfInstanceID);

                                // awaitingSignature needs a signature on the form instance and a
                                // non-empty document id. It chooses between the pre-signing
                                // branches and the signing or download branches below.
                                var hasDocument = doc != null && doc != Guid.Empty;
                                var awaitingSignature = mfi != null ? !String.IsNullOrEmpty(mfi.Signature) && hasDocument : false;

                                // This result only colours the due date. The Completed branch
                                // calls the same check again.
                                var reqSigsComplete = LeadContract.App.CheckIfContractHasRequiredSignaturesAndAllCompleted(rcon.LeadContractID);

                                // The lead's enrollment configuration supplies the default due
                                // date and the release flags, picked by the record's reenrollment
                                // flag.
                                var leadEnrSettings = LeadEnrollmentConfiguration.App.GetForLead(rcon.LeadID);
                                var dueDateOverride = "";
                                if (rec.IsReenrollment) dueDateOverride = leadEnrSettings.ReenrollmentContractDueDate;
                                else dueDateOverride = leadEnrSettings.EnrollmentContractDueDate;

                                // A due date set on the contract wins over the configured one.
                                // DateTime.Parse throws on text it cannot read. When both dates
                                // are empty, DaysTillDue keeps its prior value. A date ten days
                                // from today, with no time part, gives 10.
                                var dueDateIBD = !String.IsNullOrEmpty(rcon.DueDateOverride) ? rcon.DueDateOverride : dueDateOverride;
                                if (!String.IsNullOrEmpty(dueDateIBD)) rec.DaysTillDue = (DateTime.Parse(dueDateIBD) - DateTime.Today).TotalDays;

								// The date turns red and bold when it is 30 or fewer days away,
								// past dates included, and the signature check returned false.
								// Otherwise it is black.
								rec.DueDateOverrideDisplay = String.Format(@"<span style='color: {0}'>{1}</span>", rec.DaysTillDue <= 30 && rec.DaysTillDue != null && !reqSigsComplete ? @"red; font-weight: bold;" : @"black", dueDateIBD);
                                rec.DueDateOverride = dueDateIBD;

                                // The contract is offered only when the configuration releases
                                // that kind of contract and the contract itself is released.
                                // Otherwise the application result stays.
                                if (((rec.IsReenrollment && leadEnrSettings.ReleaseToParentsReenrollment == true)
                                    || (!rec.IsReenrollment && leadEnrSettings.ReleaseToParents == true))
                                    && rcon.ReleaseToParents)
                                {
									// The branches below are tried in order and the first match
									// wins, so reordering them changes the message a person sees.
									if (!awaitingSignature)
                                    {
										// requiredSignatory is the person's own signatory row, or
										// null when the person is not a required signer. A null or
										// empty Signature counts as unsigned.
										var requiredSignatory = rcon.RequiredSignatories.Where(a => a.PersonID == loggedInPerson.PersonID).FirstOrDefault();

										var uncompleted = rcon.RequiredSignatories.Where(x => x.Signature == null || x.Signature == "");
										var completed = rcon.RequiredSignatories.Where(x => x.Signature != null && x.Signature != "");

										var uncompletedCount = uncompleted.Count();
										var completedCount = completed.Count();

										// The button appears when there is no responsible person,
										// or the person is responsible and has not signed. The
										// lead also needs at least one active guardian.
										if ((rcon.ResponsiblePersonID == null
                                                || (rcon.ResponsiblePersonID == loggedInPerson.PersonID
                                                    && (requiredSignatory == null || String.IsNullOrEmpty(requiredSignatory.Signature))))
                                            && rcon.LeadRelatedPeople.Where(a => a.IsGuardian == true && a.IsActive == true) 
                                                .Count() > 0)
                                        {
                                            rec.AppButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-primary'>Fill Out Contract</button>";
                                            rec.CommandForAction = "VIEWFORPORTAL";
                                            rec.ViewNameForAction = Galsanex.Common.Lib.Extension.GetFullName(typeof(Galsanex.Platform.Application.Views.LeadContractView));
                                            rec.OrderForUnified = 20;
                                            rec.ReadOnly = false;
                                            rec.LeadContractID = rcon.LeadContractID;
										}
                                        else if (rcon.ResponsiblePersonID == loggedInPerson.PersonID
                                            && requiredSignatory != null
                                            && requiredSignatory.Signature != null && requiredSignatory.Signature != ""
                                            && uncompleted != null && uncompletedCount > 0)
                                        {
                                            // The responsible person has signed while others have
                                            // not, so the unsigned signers' encoded names are
                                            // listed, each person loaded separately. With three
                                            // open signers the counter runs from 1 to 3, so breaks
                                            // follow only the first two names.
                                            var pers = "";
                                            var counter = 1;
                                            foreach (var personReq in uncompleted)
                                            {
												var person = Person.App.Get(personReq.PersonID);
												pers += String.Format("{0} {1}{2}", HttpUtility.HtmlEncode(person.Firstname), HttpUtility.HtmlEncode(person.Lastname), counter < uncompletedCount ? "<br />" : "");
												counter++;
                                            }

                                            rec.AppButtonTitle = String.Format("<em>Waiting for:<br /><strong>{0}</strong> signature(s) from<br />{1}</em>", uncompletedCount, pers);
                                            rec.CommandForAction = null;
                                            rec.ViewNameForAction = null;
                                            rec.OrderForUnified = 20;
                                            rec.ReadOnly = true;
                                        }
                                        else if (rcon.ResponsiblePersonID != null
                                            && rcon.ResponsiblePersonID != loggedInPerson.PersonID
                                            && requiredSignatory != null
                                            && (requiredSignatory.Signature == null || requiredSignatory.Signature == ""))
                                        {
                                            // Someone else is responsible and the person still has
                                            // to sign, so they wait for that person.
                                            rec.AppButtonTitle = String.Format("<em>Please sign after<br /><b>{0}</b><br />completes contract</em>", HttpUtility.HtmlEncode(rcon.ResponsiblePersonTitleForward));
                                            rec.CommandForAction = null;
                                            rec.ViewNameForAction = null;
                                            rec.OrderForUnified = 20;
                                            rec.ReadOnly = true;
                                        }
                                        else if (rcon.ResponsiblePersonID == null
                                            && rcon.LeadRelatedPeople.Where(a => a.IsGuardian == true && a.IsActive == true)
                                                .Count() == 0
                                            && requiredSignatory != null
                                            && (requiredSignatory.Signature == null || requiredSignatory.Signature == ""))
                                        {
                                            // There is no responsible person and no active
                                            // guardian, and the person's signature is still
                                            // missing.
                                            rec.AppButtonTitle = String.Format("<em>We'll request your signature soon</em>");
                                            rec.CommandForAction = null;
                                            rec.ViewNameForAction = null;
                                            rec.OrderForUnified = 20;
                                            rec.ReadOnly = true;
                                        }
                                        else if (rcon.ResponsiblePersonID != null
                                            && rcon.ResponsiblePersonID != loggedInPerson.PersonID
                                            && requiredSignatory == null)
                                        {
                                            // Someone else is responsible, and the person is not a
                                            // required signer.
                                            rec.AppButtonTitle = String.Format("<em>Contract assigned to:<br />{0}</em>", HttpUtility.HtmlEncode(rcon.ResponsiblePersonTitleForward));
                                            rec.CommandForAction = null;
                                            rec.ViewNameForAction = null;
                                            rec.OrderForUnified = 20;
                                            rec.ReadOnly = true;
                                        }
                                        else if (rcon.LeadRelatedPeople.Where(a => a.IsGuardian == true && a.IsActive == true).Count() > 0
                                            && requiredSignatory == null)
                                        {
                                            // The lead has active guardians, but the person is not
                                            // a required signer.
                                            rec.AppButtonTitle = String.Format("<em>Signature not required</em>");
                                            rec.CommandForAction = null;
                                            rec.ViewNameForAction = null;
                                            rec.OrderForUnified = 20;
                                            rec.ReadOnly = true;
                                        }
                                        else if (LeadContract.App.CheckIfContractHasRequiredSignaturesAndAllCompleted(rcon.LeadContractID))
                                        {
                                            // The contract check reports all required signatures
                                            // complete.
                                            rec.AppButtonTitle = String.Format("<em style='color: green'>Completed:<br />Contact School for Copy</em>");
                                            rec.CommandForAction = null;
                                            rec.ViewNameForAction = null;
                                            rec.OrderForUnified = 20;
                                            rec.ReadOnly = true;
                                        }
                                        else
                                        {
                                            // This is the fallback when no earlier condition
                                            // matched.
                                            rec.AppButtonTitle = String.Format("<em>Contact school for more info</em>");
                                            rec.CommandForAction = null;
                                            rec.ViewNameForAction = null;
                                            rec.OrderForUnified = 20;
                                            rec.ReadOnly = true;
                                        }
                                    }
                                    else
                                    {
										// The person's signatory row is read again through the
										// form instance, not from the contract's preloaded list.
										var requiredSignatory = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID(mpfInstanceID, loggedInPerson.PersonID);

										var requireVerificationForOfflineSignaturesForLeadContracts = ClientSettingBase<bool, ClientSettings.RequireVerificationForOfflineSignaturesForLeadContracts>.GetValue();

										if (requiredSignatory != null)
										{
											// Signing is offered when the person has neither
											// signed online nor been marked offline. It is also
											// offered for an unverified offline signature while
											// the form allows "Any" or "eSignature".
											if ((String.IsNullOrEmpty(requiredSignatory.Signature) && requiredSignatory.IsOffline != true)
												|| (requiredSignatory.IsOffline == true
													&& requiredSignatory.OfflineIsVerified != true
													&& (rcon.SignaturesAllowed == "Any" || rcon.SignaturesAllowed == "eSignature")))
											{
                                                rec.AppButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-pink'>Sign Contract</button>";
                                                rec.CommandForAction = "SIGNATUREVIEWFORPORTAL";
                                                rec.ViewNameForAction = Galsanex.Common.Lib.Extension.GetFullName(typeof(Galsanex.Platform.Application.Views.LeadContractView));
                                                rec.OrderForUnified = 20;
                                                rec.ReadOnly = false;
                                                rec.LeadContractID = rcon.LeadContractID;
                                            }
                                            else if (!String.IsNullOrEmpty(requiredSignatory.Signature)
												|| requiredSignatory.IsOffline == true)
											{
                                                // A person who signed, online or offline, gets the
                                                // download button only when a document id exists.
                                                // Otherwise the row keeps its earlier values.
                                                if (hasDocument)
                                                {
                                                    rec.AppButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-purple'>Download Contract</button>";
                                                    rec.CommandForAction = "SIGNATUREVIEWFORPORTAL";
                                                    rec.ViewNameForAction = Galsanex.Common.Lib.Extension.GetFullName(typeof(Galsanex.Platform.Application.Views.LeadContractView));
                                                    rec.OrderForUnified = 20;
                                                    rec.ReadOnly = false;
                                                    rec.LeadContractID = rcon.LeadContractID;
                                                }
											}
										}
										else if(rcon.LeadRelatedPeople.Where(a => a.IsActive == true && a.IsStudent == true).Count() > 0)
										{
											// The person is not a signer, and the lead has an
											// active student, so the row points to the school.
											rec.AppButtonTitle = String.Format("<em>Contact School for more info</em>");
											rec.CommandForAction = null;
											rec.ViewNameForAction = null;
											rec.OrderForUnified = 20;
											rec.ReadOnly = true;
										}
                                    }
                                }
                            }

							#endregion
						}

						// Sorting by OrderForUnified puts application actions (10) before contract
						// rows (20) and rows with nothing to do (30). The list is then passed
						// through Apply again with no modifier.
						return retRaw.OrderBy(x => x.OrderForUnified).AsQueryable().Apply(ctx, null);
					}
				}

				// This is reached only when no person is logged in.
				return null;
			}
		}
	}
}
