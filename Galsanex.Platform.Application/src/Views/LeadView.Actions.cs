/*
 * Declares the states (forms opened for a lead) and actions (commands run against selected rows)
 * that the lead CRUD view offers. Most states name a command and a layout, load data through a
 * named method on Lead.App, and list the types in OperatingOnTypes that they are tied to. The
 * actions create, copy, admit, enroll and re-enroll leads, remove pictures, and download PDFs. The
 * two download actions run a main method that returns file bytes, unwrap those bytes through
 * GetDownloadData, and fill filename placeholders through a separate templating lambda. Most
 * properties build a new configuration on each read; the save overrides instead adjust whatever
 * the base class returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;
using Galsanex.Common.Lib.Net;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView
        : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Lead, Lead.Full, Lead.App, Galsanex.Platform.Application.Data.tw_Lead, Guid>
    {

        /// <summary>
        /// Admit form for the first selected lead, loaded through GetFullForAdmit; the ParameterMap
        /// relates LeadID to PrimaryKeyID, the same pairing EnrollLead and LeadSummaryQuickView
        /// use.
        /// </summary>
        public StateConfiguration Admit
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ADMIT",
                    LayoutCommand = "ADMITFORM",
                    Label = LabelConfiguration.TextAndIcon("Admit", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForAdmit"),
                    ParameterMapping = new ParameterMap("LeadID", "PrimaryKeyID")
                };
            }
        }

        /// <summary>
        /// Same shape as Admit, but the form data comes from GetFullForEnroll and the command opens
        /// ENROLLLEADFORM.
        /// </summary>
        public StateConfiguration EnrollLead
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ENROLLLEAD",
                    LayoutCommand = "ENROLLLEADFORM",
                    Label = LabelConfiguration.TextAndIcon("Enroll Lead", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForEnroll"),
                    ParameterMapping = new ParameterMap("LeadID", "PrimaryKeyID")
                };
            }
        }

        /// <summary>
        /// Status form loaded with the plain edit shape (GetFullForEdit); it sets no Label, and
        /// LeadPhaseView is its only operating type.
        /// </summary>
        public StateConfiguration ShowStatus {
            get { return new StateConfiguration {
            Command = "SHOWSTATUS",
            LayoutCommand = "SHOWSTATUSFORM",
            Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForEdit"),
            OperatingOnTypes = new List<Type> {
                typeof(LeadPhaseView)
            },
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
            };}}

        /// <summary>
        /// Uses the same loader as ShowStatus but also lists LeadContract among its operating
        /// types.
        /// </summary>
        public StateConfiguration InfoSummary
        {
            get { return new StateConfiguration
            {
                Command = "INFOSUMMARY",
                LayoutCommand = "INFOSUMMARYFORM",
                Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForEdit"),
                OperatingOnTypes = new List<Type> {
                typeof(LeadPhaseView),
                typeof(LeadContract)
            },
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
            }; }
        }

        /// <summary>
        /// Lists the same types as InfoSummary, but uses a contract-specific loader and adds
        /// SecureWith on LeadContract with "EDIT". This is the only state here with an explicit
        /// security requirement.
        /// </summary>
        public StateConfiguration ContractSummary
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CONTRACTSUMMARY",
                    LayoutCommand = "CONTRACTSUMMARYFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForLeadContractSummary"),
                    OperatingOnTypes = new List<Type> {
                typeof(LeadPhaseView),
                typeof(LeadContract)
            },
                    SecureWith = new ViewSecurity(typeof(LeadContract), "EDIT"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Enrollment summary; its configuration matches ShowStatus apart from the command and
        /// layout names.
        /// </summary>
        public StateConfiguration EnrollmentSummary
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ENROLLMENTSUMMARY",
                    LayoutCommand = "ENROLLMENTSUMMARYFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForEdit"),
                    OperatingOnTypes = new List<Type> {
                typeof(LeadPhaseView)
            },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// The only state here that sets Launch, opening as an InlineSlide. It also carries the
        /// "Change Status" label, unlike the other GetFullForEdit states.
        /// </summary>
        public StateConfiguration ManageStatus
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MANAGESTATUS",
                    LayoutCommand = "MANAGESTATUSFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForEdit"),
                    OperatingOnTypes = new List<Type> {
                typeof(LeadPhaseView)
            },
                    Launch = LaunchConfiguration.InlineSlide,
                    Label = LabelConfiguration.TextAndIcon("Change Status", "tw-icon-advanced"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }


        /// <summary>
        /// Has no Selection setting and uses an inline lambda instead of a named Lead.App method,
        /// reading LeadID directly from the parameters.
        /// </summary>
        public StateConfiguration PhasesRibbon
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "PHASESRIBBON",
                    LayoutCommand = "PHASESRIBBONFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing LeadID yields null, so the lambda returns null instead of
                        // calling the phase lookup with an empty key.
                        var leadID = p.GetValueOr("LeadID", (Guid?)null);
                        if (leadID == null)
                            return null;

                        var situation = Lead.App.GetPhaseSituationForDisplay(leadID.Value);
                        // Wraps the phase situation in a one-element list of an anonymous object,
                        // so the layout receives a single record whose Phases member holds the
                        // whole situation.
                        return new List<object> { new { Phases = situation } };
                    }),
                    OperatingOnTypes = new List<Type>
                    {
                        typeof(LeadPhaseView)
                    }
                };
            }
        }


        /// <summary>
        /// Sets only command, layout and loader: no Selection, ParameterMap or OperatingOnTypes.
        /// </summary>
        public StateConfiguration RelatedLeadsGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "RELATEDLEADSGRID",
                    LayoutCommand = "RELATEDLEADSGRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetRelatedLeads")
                };
            }
        }

        /// <summary>
        /// Adds Lead itself to OperatingOnTypes next to LeadPhaseView, and maps LeadID to
        /// PrimaryKeyID as Admit does.
        /// </summary>
        public StateConfiguration LeadSummaryQuickView
        {
            get {
                return new StateConfiguration
                {
                    Command = "LEADSUMMARYQUICKVIEW",
                    LayoutCommand = "LEADSUMMARYQUICKVIEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetQuickViewShape"),
                    ParameterMapping = new ParameterMap("LeadID", "PrimaryKeyID"),
                    OperatingOnTypes = new List<Type> { typeof(Lead), typeof(LeadPhaseView) }
                };
            }
        }

        /// <summary>
        /// Delegates to Admission.App rather than Lead.App. Unlike the other data-changing actions,
        /// it sets neither CausesDataChange nor OperatingOnTypes.
        /// </summary>
        public ActionConfiguration AdmitOnlyLead
        {
            get { return new ActionConfiguration
            {
                Command = "AdmitOnlyLead",
                Label = LabelConfiguration.TextAndIcon("Admit Lead", "tw-icon-school"),
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "AdmitOnlyLeadWithUpdateForUIChanges")
            }; }
        }

        /// <summary>
        /// Starts from the base SaveAndClose action and adds lead-specific flags. Of the three save
        /// overrides, only this one also sets Refresh.
        /// </summary>
        public override ActionConfiguration SaveAndClose
        {
            get {
                var ret = base.SaveAndClose;
                ret.CausesDataChange = true;
                // Assigns a new list, replacing any OperatingOnTypes the base action carried.
                ret.OperatingOnTypes = new List<Type> { typeof(Lead) };
                ret.Refresh = true;
                return ret;
            }
        }

        /// <summary>
        /// Same adjustment as SaveAndClose, minus Refresh.
        /// </summary>
        public override ActionConfiguration SaveNewAndClose
        {
            get
            {
                var ret = base.SaveNewAndClose;
                ret.CausesDataChange = true;
                ret.OperatingOnTypes = new List<Type> { typeof(Lead) };
                return ret;
            }
        }

        /// <summary>
        /// Same adjustment as SaveNewAndClose, applied to the save-and-continue variant.
        /// </summary>
        public override ActionConfiguration SaveNewAndContinue
        {
            get
            {
                var ret = base.SaveNewAndContinue;
                ret.CausesDataChange = true;
                ret.OperatingOnTypes = new List<Type> { typeof(Lead) };
                return ret;
            }
        }

        /// <summary>
        /// Routes creation of a new lead through Lead.App.StartNewLead in place of the base save
        /// method.
        /// </summary>
        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Lead.App), "StartNewLead");
            }
        }

        /// <summary>
        /// Calls Picture.App.RemovePicturesFor on the first selected row. It lists Picture as the
        /// changed type, not Lead.
        /// </summary>
        public ActionConfiguration RemovePicture
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "REMOVEPICTURE",
                    Method = MethodConfiguration.MethodInvoke(typeof(Picture.App), "RemovePicturesFor"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<Type> { typeof(Picture) },
                    Label = LabelConfiguration.TextAndIcon("Remove Picture", "tw-icon-remove"),
                    CausesDataChange = true
                };
            }
        }


        /// <summary>
        /// Copies each lead in the "Leads" list to an optional target super term and program, with
        /// flags choosing which related records go along. The action closes the form and clears its
        /// dirty state afterwards.
        /// </summary>
        public ActionConfiguration DoCopy
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOCOPY",
                    OperatingOnTypes = new List<Type> { typeof(Lead) },
                    Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    ResetDirty = true,
                    CausesDataChange=true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts from a successful collection; each copy result is merged into it
                        // with +=.
                        var ret = ValidationResultCollection.Success;

                        // Missing parameters fall back to defaults: a null lead list, null target
                        // IDs and false for every copy flag.
                        var leads = p.GetValueOr<List<Guid>>("Leads", null);
                        var superTermID = p.GetValueOr<Guid?>("CopyToSuperTermID", null);
                        var programID = p.GetValueOr<Guid?>("CopyToProgramID", null);
                        var copyInquiry = p.GetValueOr<bool>("CopyInquiry", false);
                        var copyApplication = p.GetValueOr<bool>("CopyApplication", false);
                        var copyContract = p.GetValueOr<bool>("CopyContract", false);
                        var copyTasks = p.GetValueOr<bool>("CopyTasks", false);
                        var copyEmails = p.GetValueOr<bool>("CopyEmails", false);

                        // Counts only the leads whose copy left the merged result successful.
                        var ctr = 0;
                        if (leads != null)
                        {
                            foreach (Guid thisLead in leads)
                            {
                                ret += Lead.App.Copy(thisLead, superTermID, programID, copyInquiry, copyApplication, copyContract, copyTasks, copyEmails);
                                // The check reads the merged collection, not the single copy
                                // result. Example: with leads A, B and C, if B fails, the counter
                                // stays at 1, the loop breaks and C is never attempted.
                                if (ret.WasSuccessful)
                                    ctr++;
                                else
                                {
                                    break;
                                }
                            }
                        }
                        // Overwrites the merged message with the count, even when the list was
                        // null, which gives "Copied 0 leads".
                        ret.Message = string.Format("Copied {0} leads", ctr);
                        return ret;
                    })
                };
            }
        }


        /// <summary>
        /// Downloads a PDF rendered from the multi-part form report for the selected instance. The
        /// file name is templated from the instance's display title.
        /// </summary>
        public ActionConfiguration DownloadAsPdf
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOWNLOADASPDF",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    DownloadFilename = "Unofficial_Copy_{{PublicDisplayTitle}}.pdf",
                    GetDownloadData = result =>
                    {
                        // The main method's PDF comes back in result.List; a value that isn't a
                        // byte array becomes null here.
                        var ret = result.List as byte[];
                        return ret;
                    },
                    IsFileDownload = true,
                    DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                    {
                        // With no MultiPartFormInstanceID, the parameters are returned unchanged
                        // and PublicDisplayTitle stays unset.
                        var inst = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (inst != null)
                        {
                            var info = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(inst.Value, null).PagedData;
                            // Takes the first request's title when the request lookup has rows.
                            // Otherwise the title is derived for an instance connected without a
                            // request.
                            if (info != null && info.Count > 0)
                            {
                                p["PublicDisplayTitle"] = info.FirstOrDefault().PublicDisplayTitle;
                            }
                            else
                            {
                                p["PublicDisplayTitle"] = MPFHelper.DeriveTitleForDirectConnectedInstance(inst.Value);
                            }
                        }
                        return p;
                    }),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The report's full type name is used both as the report to run and as the
                        // ReportType parameter passed to it.
                        var report = typeof(MultiPartFormsReport).GetFullName();
                        var pd = new ParameterDictionary();
                        pd["MultiPartFormInstanceID"] = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        pd["ReportType"] = report;
                        // Marks the render as unofficial, matching the "Unofficial_Copy_" prefix
                        // in the file name.
                        pd["IsUnofficial"] = true;
                        var ret = DevExpressReportHelper.RunReportAndReturnPDF(report, pd);
                        return ret;
                    })
                };
            }
        }

        /// <summary>
        /// Downloads the stored official PDF for the selected multi-part form instance. Both the
        /// main method and the templating lambda look up the document ID on their own from
        /// MultiPartFormInstanceID.
        /// </summary>
        public ActionConfiguration DownloadOfficialCopy
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOWNLOADOFFICIALCOPY",
                    Label = LabelConfiguration.TextAndIcon("Download Official Cop&#121;<br />(if available)", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var documentID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                        // A null ID or Guid.Empty throws, so the user gets an explanatory error
                        // instead of an empty file.
                        if (!(documentID.HasValue && documentID != Guid.Empty))
                            throw new Exception("Cannot find an official copy of the selected item. Use 'Download Unofficial Copy' to download an unofficial copy instead. PLEASE NOTE: 'Unofficial' copies may include discrepancies from the 'Official' copies if admins edited the form after it was released.");
                        var doc = Document.App.GetFull(documentID.Value);
                        // An ID with no loadable document returns null rather than file data.
                        if (doc == null)
                            return null;
                        else
                            return Document.App.GetFileDataFor(documentID.Value);
                    }),
                    Mask = "Downloading",
                    GetDownloadData = result =>
                    {
                        var ret = result.List as byte[];
                        return ret;
                    },
                    DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                    {
                        var documentID = Document.App.GetDocumentIDForPressedWithFileCheckByMPFInstanceID(p.GetValueOr<Guid?>("MultiPartFormInstanceID", null));
                        // The same null-or-empty check guards GetFull here. When no document is
                        // found, Filename is not set, and the {{Filename}} placeholder gets no
                        // value from this lambda.
                        var dataDocument = (documentID.HasValue && documentID != Guid.Empty) ? Document.App.GetFull(documentID.Value) : null;
                        if (dataDocument != null)
                            p["Filename"] = dataDocument.Filename;

                        return p;
                    }),
                    ForceToAnchor = true,
                    AnchorTemplate = "/private/documents/{{DocumentID}}",
                    DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension("pdf"),
                    IsFileDownload = true,
                    DownloadFilename = "{{Filename}}"
                };
            }
        }

        /// <summary>
        /// Creates a re-enrollment lead for the first selected row, then closes the form and resets
        /// its dirty state. LeadPhaseView is its only operating type.
        /// </summary>
        public ActionConfiguration DoReenroll
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOREENROLL",
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    ResetDirty = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "CreateReenrollmentLeadFor"),
                    Label = LabelConfiguration.TextAndIcon("Reenroll", "tw-icon-saveandclose"),
                    OperatingOnTypes = new List<Type> { typeof(LeadPhaseView) }
                };
            }
        }

        /// <summary>
        /// Enrolls through Enrollment.App, not Lead.App. It lists LeadPhaseView, Enrollment and
        /// Lead as operating types, the widest set of any action here.
        /// </summary>
        public ActionConfiguration DoEnroll
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOENROLL",
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    ResetDirty = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), "EnrollLead"),
                    Label = LabelConfiguration.TextAndIcon("Enroll", "tw-icon-saveandclose"),
                    OperatingOnTypes = new List<Type> { typeof(LeadPhaseView), typeof(Enrollment), typeof(Lead) }
                };
            }
        }
        

    }
}
