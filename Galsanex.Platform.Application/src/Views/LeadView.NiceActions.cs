/*
 * Defines part of LeadView: the fields and extra data used when creating a lead, and a nested
 * NiceView that sets up the portal's lead states, download actions, view links and a grid layout
 * of a logged-in user's inquiries and applications. Each state pairs a Command with a
 * LayoutCommand and either a Lead.App method or an inline lambda that builds the rows. Every
 * property getter builds a new configuration object on each read. DownloadInGrid depends on this
 * when it edits the object Download returns. The unified layout reads two client settings on each
 * read to decide which buttons go on its top toolbar.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, Data.tw_Lead, Guid>
    {
        #region Views
        #region NewForm
        /// <summary>
        /// Each string is a lead property name passed to FieldConfiguration.Auto. The list is
        /// rebuilt on every read, so a caller that edits the returned list changes only its own
        /// copy.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                        FieldConfiguration.Auto("SuperTermID")
                        , FieldConfiguration.Auto("ProgramID")
                        , FieldConfiguration.Auto("DateOfLead")
                        , FieldConfiguration.Auto("Firstname")
                        , FieldConfiguration.Auto("Lastname")
                        , FieldConfiguration.Auto("HtmlNote")
                        , FieldConfiguration.Auto("NameNotKnown")
                        , FieldConfiguration.Auto("Gender")
                        , FieldConfiguration.Auto("DateOfBirth")
                        , FieldConfiguration.Auto("FamilyType")
                        , FieldConfiguration.Auto("StartingTermID")
                        , FieldConfiguration.Auto("IsSEVIS")
                        , FieldConfiguration.Auto("IsReenrollment")
                        , FieldConfiguration.Auto("ReenrollmentFromLeadID")
                        , FieldConfiguration.Auto("LeadSource")
                        , FieldConfiguration.Auto("LeadSourceID")
                        , FieldConfiguration.Auto("HeardAboutID")
                        , FieldConfiguration.Auto("HeardAboutOther")
                        , FieldConfiguration.Auto("HeardAboutDate")
                        , FieldConfiguration.Auto("ClassOfID")
                        , FieldConfiguration.Auto("StudentID")
                        , FieldConfiguration.Auto("AdmissionID")
                        , FieldConfiguration.Auto("IsSelfApplicant")
                        , FieldConfiguration.Auto("MiddleName")
                        , FieldConfiguration.Auto("StudentIdentification")
                        , FieldConfiguration.Auto("GovernmentIdentification")
                        , FieldConfiguration.Auto("TrackingData")
                      };
            }
		}
        /*+
         * Specify here the things that will be passed along
         */
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // A new array is returned on each read, so callers cannot change what later reads
                // return.
                return new string[] { "LeadID", "ParentView", "SystemClassID" };
            }
        }
        #endregion

        #region Nice View
        public partial class NiceView : NiceCrudViewBase<Lead, Lead.Full, Lead.App, Data.tw_Lead, Guid, LeadView.NiceView>
        {
            #region Properties
            /// <summary>
            /// A plain nullable data field. DownloadAsPdf reads a parameter with the same name to
            /// pick the form instance for both its report and its filename title.
            /// </summary>
            [DataField]
            public Guid? MultiPartFormInstanceID
            {
                get; set;
            }

            [DataField]
            [NiceName("Interested In")]
            public string InterestedIn
            {
                get
                {
                    // Both titles come from the transform object, not from stored fields. For
                    // example, "Fall" and "Day School" give "Fall - Day School". A missing title
                    // formats as empty, giving " - Day School".
                    string programTitle = GetFromTransformObject<string>("ProgramTitle");
                    string superTermTitle = GetFromTransformObject<string>("SuperTermTitle");
                    return string.Format("{0} - {1}", superTermTitle, programTitle);
                }
                // The setter is empty on purpose, so assigned values are dropped and reads always
                // recompute from the transform object.
                set { }
            }
            #endregion
            #region PublicViews
            public StateConfiguration ForLoggedInUnified
            {
                get
                {
                    // Its LayoutCommand matches the one declared by ForLoggedInUnifiedForm, which
                    // links this state's rows from Lead.App.GetForLoggedInUnified to that grid. It
                    // covers both Lead and MultiPartFormRequest records.
                    return new StateConfiguration()
                    {
                        Command = "FORLOGGEDINUNIFIED",
                        LayoutCommand = "FORLOGGEDINUNIFIEDFORM",
                        OperatingOnTypes = new List<Type>() { typeof( Lead ), typeof( MultiPartFormRequest ) },
                        Method = MethodConfiguration.MethodInvoke( typeof( Lead.App ), nameof( Lead.App.GetForLoggedInUnified ) )
                    };
                }
            }

            /// <summary>
            /// This method is responsible for List Only views on the portal.
            /// Remember the criteria of the form is to get back Inquiries and Applications associated with leads... 
            /// </summary>
            public StateConfiguration ForLoggedIn
            {
                get
                {
                    // Works on the same two types as ForLoggedInUnified but gets its rows from
                    // Lead.App.GetForLoggedIn and uses the FORLOGGEDINFORM layout command.
                    return new StateConfiguration()
                    {
                        Command = "FORLOGGEDIN",
                        LayoutCommand = "FORLOGGEDINFORM",
                        OperatingOnTypes = new List<Type>() { typeof( Lead ), typeof( MultiPartFormRequest ) },
                        Method = MethodConfiguration.MethodInvoke( typeof( Lead.App), nameof(Lead.App.GetForLoggedIn))
                    };
                }
            }

            /// <summary>
            /// Get the actual lead information from a public, un-universal view on the portal...
            /// </summary>
            public StateConfiguration ViewLead
            {
                get
                {
                    // A row must be selected. The parameter map connects LeadID with PrimaryKeyID
                    // so the selected lead's key reaches Lead.App.GetLeadForPortalView.
                    return new StateConfiguration()
                    {
                        Command = "VIEWLEAD",
                        LayoutCommand = "VIEWLEADFORM",
                        Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view"),
                        Method = MethodConfiguration.MethodInvoke( typeof( Lead.App ), nameof( Lead.App.GetLeadForPortalView ) ),
                        Selection = SelectionConfiguration.RequiredAndEnableOn( ),
                        ParameterMapping = new ParameterMap( "LeadID", "PrimaryKeyID" )
                    };
                }
			}
            #endregion
            #region Engines
            public StateConfiguration FinishedApplication
            {
                get
                {
                    return new StateConfiguration()
                    {
                        Command = "FINISHEDAPPLICATION",
                        LayoutCommand = "FINISHEDAPPLICATIONFORM",
                        Selection = SelectionConfiguration.IsRequired( ),
                        Method = MethodConfiguration.LambdaMethod( p => 
                        {
                            // The lambda needs a LeadID in its parameters. Without one, nothing is
                            // reconciled.
                            Guid? leadID = p.GetValueOr<Guid?>( "LeadID", null );
                            // This check runs before the try block, so a missing ID reaches the
                            // caller as an ordinary exception, not as a validation result.
                            if ( !leadID.HasValue )
								throw new Exception( "A LeadID was not provided, sorry I can't continue." );
                            // GetFull is also outside the try, so a failure to load the lead is
                            // not turned into a validation result either. The loaded lead supplies
                            // the names and titles added below.
                            Lead.Full lead = Lead.App.GetFull( leadID.Value );
                            try
                            {
                                // The reconciled application becomes one ParameterDictionary. The
                                // four assignments that follow overwrite any keys of the same
                                // names, so the lead's own names and titles always win. The caller
                                // gets back a one-element list.
                                var application = LeadApplication.App.Reconcile( leadID.Value );
                                ParameterDictionary r = new ParameterDictionary( application );
								r[ "Firstname" ] =  lead.Firstname;
								r[ "Lastname" ] = lead.Lastname;
								r[ "ProgramTitle" ] = lead.ProgramTitle;
								r[ "SuperTermTitle" ] = lead.SuperTermTitle;
								return new List<ParameterDictionary>{ r };
							}
                            catch( Exception ex )
                            {
                                // Any exception from Reconcile or from building the row is wrapped
                                // in a ValidationResultCollection and returned instead of the
                                // list. The caller then sees validation errors rather than a
                                // thrown exception.
                                ValidationResultCollection vrc = new ValidationResultCollection();
                                vrc.Add(ex);
                                return vrc;
                            }
                        } )
                    };
                }
            }
			#endregion
			#region ActionButtons
			public ActionConfiguration DownloadAsPdf
			{
			    get
			    {
			        // Works in three steps. The templating lambda fills PublicDisplayTitle for the
			        // "{{PublicDisplayTitle}}.pdf" filename. Method runs the report and returns
			        // the PDF bytes. GetDownloadData takes result.List as a byte array, and the
			        // "as" cast gives null for anything else.
			        return new ActionConfiguration
			        {
			            Command = "DOWNLOADASPDF",
			            Label = LabelConfiguration.TextAndIcon( "Download", "tw-icon-download" ),
			            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst( ),
			            DownloadFilename = "{{PublicDisplayTitle}}.pdf",
			            GetDownloadData = result => 
			            {
			                byte[] myData = result.List as byte[];
			                return myData;
			            },
			            IsFileDownload = true,
			            DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod( p =>
			            {
			                // When no instance ID is supplied, p comes back unchanged and
			                // PublicDisplayTitle stays unset for the filename template.
			                Guid? multiPartFormInstanceID = p.GetValueOr<Guid?>( "MultiPartFormInstanceID", null );
                            if ( multiPartFormInstanceID != null )
                            {
                                
                                List<Galsanex.Platform.Application.MultiPartFormRequest.Full> actualRecord = MultiPartFormRequest.App.GetByMultiPartFormInstanceID( multiPartFormInstanceID.Value ).PagedData;
                                // The first matching request's own title is preferred. When the
                                // lookup finds no request, the title is derived from the instance
                                // ID by MPFHelper instead.
                                if ( actualRecord != null && actualRecord.Count > 0 )
                                {
                                    p[ "PublicDisplayTitle" ] = actualRecord.FirstOrDefault( ).PublicDisplayTitle;
                                }
                                else
                                {
									p[ "PublicDisplayTitle" ] = MPFHelper.DeriveTitleForDirectConnectedInstance( multiPartFormInstanceID.Value );
                                }
                            }
			                return p;
			            } ),
                        Method = MethodConfiguration.LambdaMethod( p =>
			            {
							// The report is named by the full type name of the multi-part forms
							// report class. The same string is passed as the report to run and as
							// the ReportType parameter.
							string reportName = $"{typeof(Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms.MultiPartFormsReport).GetFullName()}";
				            ParameterDictionary srp = new ParameterDictionary(  );
							// The instance ID is copied as it arrives, so the report receives null
							// when the caller gave none.
							srp[ "MultiPartFormInstanceID" ] = p.GetValueOr<Guid?>( "MultiPartFormInstanceID", null );
							srp[ "ReportType" ] = reportName;
				            byte[] results = Reporting.DevExpressReportHelper.RunReportAndReturnPDF( reportName, srp );
			                return results;
			            } )
			        };
			    }
			}
			/// <summary>
			/// Opens PublicLeadContactView with the HOUSEHOLDS command for the selected row.
			/// ForLoggedInUnifiedForm adds this link to its top toolbar in every settings case.
			/// </summary>
			public ViewLinkConfiguration ManageContacts
            {
                get
                {
                    return new ViewLinkConfiguration
                    {
                        ViewName = typeof( PublicLeadContactView ),
                        Command = "HOUSEHOLDS",
                        Selection = SelectionConfiguration.RequiredAndEnableOn( ),
                        Label = LabelConfiguration.TextAndIcon( "Manage Households", "tw-icon-household" )
                    };
                }
            }
            public ViewLinkConfiguration TakeAction
            {
                get
                {
                    // No view or command is fixed here. Each row's ViewNameForAction and
                    // CommandForAction fields choose them, and its AppButtonTitle supplies the
                    // label. All three are listed in the unified form's DataFields, and the grid
                    // shows this link in its "Action Required" column.
                    return new ViewLinkConfiguration
                    {
                        GetViewNameFromPropertyName = "ViewNameForAction",
                        GetCommandFromPropertyName = "CommandForAction",
                        Label = LabelConfiguration.TextOnly("{{AppButtonTitle}}"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn()

                    };
                }
            }
            public ViewLinkConfiguration NewInquiry
            {
                get
                {
                    // NewInquiry, NewInquirySelf, NewApplication and NewApplicationSelf all open
                    // PublicLeadInquiryView as an inline slide. They differ only in command and
                    // label. Of the four, ForLoggedInUnifiedForm's toolbar refers only to
                    // NewApplication and NewApplicationSelf.
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof( PublicLeadInquiryView ),
                        Command = "NEWFORPORTAL",
                        Label = LabelConfiguration.TextAndIcon( "Submit a new Inquiry", "tw-icon-addnew" ),
                        Launch = LaunchConfiguration.InlineSlide
                    };
                }
            }
            public ViewLinkConfiguration NewInquirySelf
            {
                get
                {
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof( PublicLeadInquiryView ),
                        Command = "SELFAPPLICANTFORPORTAL"
                        ,
                        Label = LabelConfiguration.TextAndIcon( "Submit a new Inquiry (for myself)", "tw-icon-addnew" ),
                        Launch = LaunchConfiguration.InlineSlide
                    };
                }
            }
            public ViewLinkConfiguration NewApplication
            {
                get
                {
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof( PublicLeadInquiryView ),
                        Command = "NEWFORPORTALAPPLICATION",
                        Label = LabelConfiguration.TextAndIcon( "Submit a new Application", "tw-icon-addnew" ),
                        Launch = LaunchConfiguration.InlineSlide
                    };
                }
            }
            /// <summary>
            /// Uses the self-applicant application command, the counterpart of
            /// NEWFORPORTALAPPLICATION for an applicant applying on their own behalf.
            /// </summary>
            public ViewLinkConfiguration NewApplicationSelf
            {
                get
                {
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof( PublicLeadInquiryView ),
                        Command = "SELFAPPLICANTAPPLICATION",
                        Label = LabelConfiguration.TextAndIcon( "Submit a new Application (for myself)", "tw-icon-addnew" ),
                        Launch = LaunchConfiguration.InlineSlide
                    };
                }
            }
            public ActionConfiguration DownloadInGrid
            {
                get
                {
                    // Download returns a new object on every read, so changing Command and Label
                    // here leaves Download's own configuration as it was. The grid label is read
                    // from each row's LabelForDownload.
                    ActionConfiguration r = Download;
                    r.Command = "DOWNLOADINGRID";
					r.Label = LabelConfiguration.TextOnly( "{{LabelForDownload}}" );
                    return r;
                }
			}
            public ActionConfiguration Download
            {
                get
                {
                    // Method resolves the stored document and adds its Filename. GetDownloadData
                    // then returns that document's bytes. With ForceToAnchor set, the download can
                    // also be reached through an anchor built from the row's DocumentID. The MIME
                    // type is the one looked up for the "pdf" extension.
                    return new ActionConfiguration
                    {
                        Command = "DOWNLOAD",
						Label = LabelConfiguration.TextAndIcon( "Download Official CopCop&#121;<br />(if available)", "tw-icon-clouddownload" ),
						Selection = SelectionConfiguration.RequiredAndEnableOn( ),
						Method = MethodConfiguration.LambdaMethod( p =>
						{
							// The pressed application's ID is mapped to a document ID. Both null
							// and Guid.Empty count as "no official copy" and throw a message that
							// points the user to generating temporary files.
							Guid? leadApplicationID = Lead.App.GetDocumentIDForPressedLeadApplication( p.GetValueOr<Guid?>( "LeadApplicationID", null ) );
							if ( leadApplicationID == null || leadApplicationID == Guid.Empty )
								throw new Exception( "\r\n\r\nCannot find an official copy for the selected application.\r\nUse 'Generate Temporary Files' to download an unofficial copy.\r\nPLEASE NOTE: Unofficial copies may not always reflect the original information submitted by the user." );
                            Document.Full doc = Document.App.GetFull( leadApplicationID.Value );
                            // Filename is set only when the document record loads. Otherwise the
                            // "{{Filename}}" template has no value to fill.
                            if ( doc != null )
                                p[ "Filename" ] = doc.Filename;
                            return p;
                        } ),
						Mask = "Downloading",
						GetDownloadData = result => 
                        {
                            // Runs on Method's result. It takes the first returned row and looks
                            // up the document ID again from that row's LeadApplicationID. It
                            // returns the file bytes, or null when no document ID comes back.
                            IEnumerable<ParameterDictionary> rows = result.List as IEnumerable<ParameterDictionary>;
							ParameterDictionary firstItem = rows.FirstOrDefault( );
							Guid? document = Lead.App.GetDocumentIDForPressedLeadApplication( firstItem.GetValueOr<Guid?>( "LeadApplicationID", null ) );
							if ( document != null )
							{
                                byte[] s = Document.App.GetFileDataFor( document.Value );
                                return s;
                            }
                            return null;
                        },
                        ForceToAnchor = true,
                        AnchorTemplate = "/private/documents/{{DocumentID}}",
                        DownloadMimeType = Common.Lib.Net.MimeTypes.GetMimeTypeByFileExtension( "pdf" ),
                        IsFileDownload = true,
                        DownloadFilename = "{{Filename}}"
                    };
                }
            }
            #endregion
            #region Custom Views
            public LayoutConfiguration ForLoggedInUnifiedForm
            {
                get
                {
                    // Both client settings are read on every build of the layout, so a changed
                    // setting shows up the next time the form is built.
                    bool canAddInquiry = ClientSettingBase<bool, Application.ClientSettings.PortalAllowAddInquiry>.GetValue();
                    bool canAddSelfInquiry = ClientSettingBase<bool, Application.ClientSettings.PortalAllowAddSelfInquiry>.GetValue();

                    List<ToolbarItemConfiguration> topToolbar = new List<ToolbarItemConfiguration>();
                    // The settings choose one of four toolbars. In every case ManageContacts comes
                    // last. For example, inquiries allowed and self-inquiries not allowed gives
                    // New Application plus ManageContacts, and both allowed gives all three. The
                    // action names match the view link properties declared above.
                    if ( canAddInquiry && canAddSelfInquiry )
                    {
                        topToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Action( "NewApplication" , LabelConfiguration.TextAndIcon("New Application", "tw-icon-addnew") ) ,
                            ToolbarItemConfiguration.Action( "NewApplicationSelf", LabelConfiguration.TextAndIcon("New Self-Application", "tw-icon-addnew") ),
                            ToolbarItemConfiguration.Action( "ManageContacts" )
                        };
                    }
                    else if ( canAddInquiry )
                    {
                        topToolbar = new List<ToolbarItemConfiguration>
                                     {
                            ToolbarItemConfiguration.Action( "NewApplication" , LabelConfiguration.TextAndIcon("New Application", "tw-icon-addnew" ) ) ,
                            ToolbarItemConfiguration.Action( "ManageContacts" )
                        };
                    }
                    else if ( canAddSelfInquiry )
                    {
                        topToolbar = new List<ToolbarItemConfiguration>
                                     {
                            ToolbarItemConfiguration.Action( "NewApplicationSelf", LabelConfiguration.TextAndIcon("New Self-Application", "tw-icon-addnew") ),
                            ToolbarItemConfiguration.Action( "ManageContacts" )
                        };
                    }
                    else
                    {
                        // With neither setting enabled, users can only manage households and
                        // cannot start a new application from this toolbar.
                        topToolbar = new List<ToolbarItemConfiguration>
                                     {
                            ToolbarItemConfiguration.Action( "ManageContacts" )
                        };
                    }
                    // Shares its LayoutCommand with the ForLoggedInUnified state. DataFields lists
                    // every value the grid, the TakeAction link and the row templates read. When a
                    // row's ReadOnly is true, the TakeAction column switches to a template titled
                    // from AppButtonTitle. The grid hides its checkmarks and has default paging in
                    // the bottom toolbar. ListenForDataChanges is enabled.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "FORLOGGEDINUNIFIEDFORM",
                        DataFields = new List<string>{ "LeadID", "Firstname", "Lastname", "DateOfLead", "ProgramTitle", "SuperTermTitle"
                                                       ,"InterestedIn"
                                                       ,"AppButtonTitle","DateOfApplication","DateOfInquiry","CompletedDate","CanceledDate","ViewNameForAction","CommandForAction","LeadContractID"
                                                       ,"GridName", "DateOfContract", "AppButtonTitleContract", "ContractCompletedDate", "ContractCanceledDate","ViewNameForActionContract","CommandForActionContract", "ReadOnly", "DueDateOverride", "DueDateOverrideDisplay"
                                                       , nameof( SuperTermTitle ), nameof( ProgramTitle )
                                                     },
                        Label = LabelConfiguration.TextOnly("My Inquiries & Applications"),
                        ListenForDataChanges = true,
                        TopToolbar = topToolbar,
                        Items = new List<LayoutFieldConfiguration>{ new GridConfiguration(){ HideCheckmarks = true, ColumnSetup = new List<GridColumnConfiguration>
                                                                              {
                                                                                  GridColumnConfiguration.Simple("GridName", 50, "Lead"),
                                                                                  GridColumnConfiguration.Simple("ProgramTitle", 100),
                                                                                  GridColumnConfiguration.Simple("TakeAction", 40, "Action Required" ).WithDataAwareChanges( new DataAwareChangeConfiguration(){ PropertyName = "ReadOnly",
                                                                                                                                                                                                  Value = true,
                                                                                                                                                                                                  Type = DataAwareChangeTypeEnum.ChangeTemplate,
                                                                                                                                                                                                  TitleTemplate = "{{AppButtonTitle}}" } ), 
                                                                                  GridColumnConfiguration.Simple("SuperTermTitle", 100)
                                                                              }}
                                                           },BottomToolbar = new List<ToolbarItemConfiguration>(){ PagingConfiguration.DefaultOn}
                    };
                }
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
