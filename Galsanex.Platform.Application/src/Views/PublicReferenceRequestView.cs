/*
 * A public form through which someone gives a reference for a student on an existing reference
 * request. The NEW state reads the request id from the query string and loads the form's data with
 * ReferenceRequest.App.GetForPublicForm. The NEWFORM layout shows the student details, the
 * referee's own fields, a metadata subview, and a letter section whose text and file inputs are
 * enabled by ShowTextEntry and ShowDocumentEntry. SUBMITREFERENCE writes the posted values onto
 * the stored request, uploads any file as a document, reconciles metadata and saves the request.
 * On success the view moves to SUBMITTED, whose layout shows a thank-you heading.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class PublicReferenceRequestView : ViewConfiguration
    {
        [DataField]
        [IsRequired]
        [NiceName("What is your First Name?")]
        public string Firstname { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("What is your Last Name?")]
        public string Lastname { get; set; }

        [DataField]
        [NiceName("Please list your school/institution if applicable.")]
        public string Institution { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Please list your position.")]
        public string Position { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("In what capacity have you known this student?")]
        public string Relation { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("How many years have you known this student?")]
        public string YearsKnown { get; set; }

        /// <summary>
        /// Not marked IsRequired. Whether it can be filled in depends on ShowTextEntry, through the
        /// data-awareness rule in NewForm.
        /// </summary>
        [DataField]
        [IsTextArea]
        [NiceName("Please enter your recomendation here.")]
        public string TextEntry { get; set; }

        /// <summary>
        /// Read back in SubmitReference under the key "File". A null value skips the upload
        /// entirely.
        /// </summary>
        [DataField]
        [NiceName("Please upload your document here.")]
        public HttpPostedFile File { get; set; }

        /// <summary>
        /// Has no DataField attribute, but NewForm lists it in DataFields and renders it inside a
        /// template field. DoNotEncode marks its HTML to be passed through as is.
        /// </summary>
        [DoNotEncode]
        [Searchable]
        [IsHtmlEditor]
        public string Instructions { get; set; }

        /// <summary>
        /// When true, the TextEntry field in NewForm is enabled. ShowDocumentEntry does the same
        /// for the File upload.
        /// </summary>
        [DataField]
        public bool ShowTextEntry { get; set; }

        [DataField]
        public bool ShowDocumentEntry { get; set; }

        /// <summary>
        /// Shown in the student template and also used as the last part of the uploaded document's
        /// name.
        /// </summary>
        [DataField]
        public string StudentTitle { get; set; }

        [DataField]
        public string ProgramTitle { get; set; }

        [DataField]
        public string SchoolTitle { get; set; }

        public StateConfiguration New
        {
            get
            {
                var s = new StateConfiguration();
                s.Command = "NEW";
                s.LayoutCommand = "NEWFORM";
                // Needed so that the "id" in the page URL reaches p.
                s.IncludeQueryString = true;
                s.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    Guid? guid = null;

                    // If the id can't be read as a Guid, the exception is swallowed and guid stays
                    // null, so a malformed id is handled like a missing one.
                    try
                    {
                        guid = p.GetValueOr<Guid?>("id", null);
                    }
                    catch { }

                    // Without an id, no request is loaded; the result carries only a message and
                    // false ShowForm and ShowMessage flags.
                    if (!guid.HasValue)
                        return new
                        {
                            Message = "This should redirect to the public site or something",
                            ShowForm = false,
                            ShowMessage = false
                        };

                    // This result becomes the form data. It has to carry the ReferenceRequestID
                    // that SubmitReference reads back.
                    return ReferenceRequest.App.GetForPublicForm(guid.Value);
                });

                return s;
            }
        }

        public StateConfiguration Submitted
        {
            get
            {
                var s = new StateConfiguration();
                s.Command = "SUBMITTED";
                s.LayoutCommand = "SUBMITTEDFORM";
                s.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    // A placeholder result. SubmittedForm shows only static text, so no request
                    // data is needed.
                    return new
                    {
                        Object = "Object"
                    };
                });

                return s;
            }
        }

        public ActionConfiguration SubmitReference
        {
            get
            {
                var a = new ActionConfiguration();
                a.Command = "SUBMITREFERENCE";
                a.Label = LabelConfiguration.TextAndIcon("Submit Reference", "tw-icon-save");
                // The switch to SUBMITTED happens only when the method succeeds. A thrown
                // exception or a failed result leaves the user on the form.
                a.OnSuccessChangeToCommand = "SUBMITTED";
                a.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    var result = ValidationResultCollection.Success;

                    // Comes from the posted form data, since NewForm lists ReferenceRequestID in
                    // DataFields.
                    Guid? referenceRequestID = p.GetValueOr<Guid?>("ReferenceRequestID", null);
                    if (!referenceRequestID.HasValue)
                        throw new Exception("Unable to save Reference. Please refresh the page.");

                    // The stored request is loaded first and then overwritten with the posted
                    // values. Reversing the order would discard the referee's input.
                    var referenceRequest = ReferenceRequest.App.GetFull(referenceRequestID.Value);
                    referenceRequest.ApplyDictionary(p);

                    var file = p.GetValueOr<HttpPostedFile>("File", null);
                    if(file != null)
                    {
                        // Uses the names after ApplyDictionary. For example, Firstname "Ann",
                        // Lastname "Lee" and StudentTitle "Sam Roe" give
                        // "Reference_By_Ann_Lee_For_Lead_Sam Roe". A missing StudentTitle leaves
                        // the name ending in "_For_Lead_".
                        var name = $"Reference_By_{referenceRequest.Firstname}_{referenceRequest.Lastname}_For_Lead_{p.GetValueOr<string>("StudentTitle", "")}";
                        var docType = DocumentType.App.GetOrCreateByCode("REFERENCE REQUEST");
                        var extension = System.IO.Path.GetExtension(file.FileName);
                        // A request that already has a document reuses its id, so a second
                        // submission uploads under the same DocumentID.
                        var documentID = referenceRequest.DocumentID.HasValue ? referenceRequest.DocumentID.Value : Guid.NewGuid();

                        // The upload runs in its own read-committed scope. Complete is called only
                        // on success, so a failed upload is not committed.
                        using (var scope = TransactionHelper.NewReadCommitted())
                        {
                            result += Document.App.UploadNewFile(documentID, name, docType.DocumentTypeID, false, false, true, false, file, null);

                            // Returning here also skips the metadata reconciliation and the
                            // request update below.
                            if (!result.WasSuccessful)
                                return result;

                            if (result.WasSuccessful)
                                scope.Complete();
                        }

                        // DocumentID is set on the request only after a successful upload, and it
                        // is saved by the Update call further down.
                        if (result.WasSuccessful)
                            referenceRequest.DocumentID = documentID;
                    }

                    // Metadata is reconciled only when both MetaDatas and MetaDataGroupID were
                    // posted. The request id serves as the parent, matching the subview's
                    // ReferenceRequestID to ParentID map.
                    var metas = p.GetValueOr<ParameterDictionary>("MetaDatas", null);
                    if(metas != null)
                    {
                        var groups = p.GetValueOr<Guid?>("MetaDataGroupID", null);
                        if(groups.HasValue)
                        {
                            // A failure here is added to result but does not stop the update
                            // below.
                            result += MetaDataValue.App.ValidateAndReconcile(referenceRequestID.Value, new ReferenceRequest().GetSystemClassId(), null, groups.Value, metas, false);
                        }
                    }

                    // The returned collection combines the upload, metadata and update results, so
                    // any failure among them fails the action.
                    result += ReferenceRequest.App.Update(referenceRequest);

                    return result;
                });
                
                a.Mask = "Saving your Reference...";
                a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                a.ResetDirty = true;
                a.CausesDataChange = true;
                // Passes the page query string to the method as a property named
                // QueryStringDictionary.
                a.IncludeQueryStringAsPropertyName = "QueryStringDictionary";

                return a;
            }
        }

        public LayoutConfiguration NewForm
        {
            get
            {
                var l = new FormConfiguration();
                l.LayoutCommand = "NEWFORM";
                // Names such as ReferenceRequestID, MetaDataGroupID and MetaDatas have no property
                // in this class. They are listed so the values loaded by New travel with the form
                // and come back on submit.
                l.DataFields = new List<string>() { "ReferenceRequestID", "StudentInformation", "Firstname", "Lastname", "Institution", "Position", "Instructions", "TextEntry", "File", "ShowTextEntry", "ShowDocumentEntry", "StudentTitle", "ProgramTitle", "SchoolTitle", "MetaDataGroupID", "MetaDatas" };
                // Three fieldsets and the submit button. The metadata subview maps
                // ReferenceRequestID to ParentID and posts its values under MetaDatas, which
                // SubmitReference reads.
                l.Items = new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Fieldset("Student Information", new FieldSetConfiguration()
                    {
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<strong>Instructions:</strong> {{Instructions}}"),
                            FieldConfiguration.TemplateField("<strong>Student:</strong> {{StudentTitle}} ({{ProgramTitle}})"),
                            FieldConfiguration.TemplateField("<strong>Institution Requesting Reference:</strong> {{SchoolTitle}}")
                        }
                    }),
                    ContainerConfiguration.Fieldset("Reference Information", new FieldSetConfiguration()
                    {
                        Items = new List<LayoutFieldConfiguration>() 
                        {
                            new FH(new FFH()
                            {
                                FieldConfiguration.Auto(nameof(Firstname)).WithRequired(),
                                FieldConfiguration.Auto(nameof(Lastname)).WithRequired()
                            }),
                            new FH(new FFH()
                            {
                                FieldConfiguration.Auto(nameof(Institution)),
                                FieldConfiguration.Auto(nameof(Position)).WithRequired()
                            }),
                            SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDPUBLICONLY")
                            .WithMap("ReferenceRequestID", nameof(MetaDataValue.ParentID))
                            .WithPropertyName("MetaDatas").WithSize(SizeConfiguration.AnchorValue(99))
                        }
                    }),
                    ContainerConfiguration.Fieldset("Letter of Reference", new FieldSetConfiguration()
                    {
                        Items = new List<LayoutFieldConfiguration>() 
                        {
                            FieldConfiguration.Auto(nameof(TextEntry)).WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = nameof(ShowTextEntry),
                                Value = true,
                                Type = DataAwareChangeTypeEnum.Enabled
                            }),
                            FieldConfiguration.FileUpload(nameof(File)).WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = nameof(ShowDocumentEntry),
                                Value = true,
                                Type = DataAwareChangeTypeEnum.Enabled
                            }),
                            FieldConfiguration.TemplateField("<strong>Note:</strong> Please only click the Submit button once, it may take a moment")
                        }
                    }),
                    FieldConfiguration.Button(nameof(SubmitReference))
                };

                return l;
            }
        }

        public LayoutConfiguration SubmittedForm
        {
            get
            {
                var l = new FormConfiguration();
                l.LayoutCommand = "SUBMITTEDFORM";
                l.Label = LabelConfiguration.EmptyLabel();
                // Only the request id is carried, because the layout shows fixed text.
                l.DataFields = new List<string>() { "ReferenceRequestID" };
                l.Items = new List<LayoutFieldConfiguration>() 
                {
                    FieldConfiguration.TemplateField("<h2>Thank you for submitting your reference!</h2>")
                };

                return l;
            }
        }
    }
}
