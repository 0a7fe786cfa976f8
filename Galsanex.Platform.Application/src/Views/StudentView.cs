/*
 * Configures the student CRUD screen: the fields bound to its forms, a few computed read-only
 * fields, and the state and action configurations that route each command to a Student.App method
 * or to an inline lambda. The computed fields take their values from client settings or from the
 * transform object, and their setters discard anything assigned. Status and NewFromPerson start
 * from the base Edit and New configurations and then override them, while the other states and
 * actions are built fresh on every get. Attaching a custom form takes two steps:
 * AttachMetaDataGroup opens the form with a generated ID, and DoAttachMetaDataGroup applies the
 * chosen group to each selected student.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;


namespace Galsanex.Platform.Application.Views
{ 
    public partial class StudentView : CrudViewBaseSimple<Student, Student.Full, Student.App, tw_Student, Guid>
    {
        /// <summary>
        /// Returns the current client-local time, taken from client settings and formatted with
        /// ToProperString; the empty setter discards any value posted back from the form.
        /// </summary>
        [DataField]
        public string Today
        {
            get
            {
                return Galsanex.Common.Lib.Extension.ToProperString(ClientSettingsHelper.ClientNow());
            }
            set { }
        }

        [DataField]
        public bool HasPast
        {
            get
            {
                // Reads the "RestAdmissions" entry from the transform object, not the
                // RestAdmissions property below, and is true only when that list exists and has at
                // least one item, so a null entry gives false.
                var _admittedPast = GetFromTransformObject<List<StudentAdmissionDescription>>("RestAdmissions");
                return _admittedPast != null && _admittedPast.Count > 0;
            }
            set { }
        }

        [DataField]
        public int PastCount
        {
            get
            {
                // Uses the same "RestAdmissions" transform entry as HasPast and falls back to 0
                // when it is null, so HasPast is true exactly when PastCount is above zero.
                var _admittedPast = GetFromTransformObject<List<StudentAdmissionDescription>>("RestAdmissions");
                return _admittedPast != null ? _admittedPast.Count : 0;
            }
            set { }
        }

        [DataField]
        public List<StudentAdmissionDescription> RecentAdmissions { get; set; }

        [DataField]
        public List<StudentAdmissionDescription> RestAdmissions { get; set; }

        [DataField]
        [DoNotEncode]
        public string StatusText { get; set; }

        [DataField]
        [DoNotEncode]
        public string AdmissionText { get; set; }

        [DataField]
        [DoNotEncode]
        public string EnrollmentText { get; set; }

        [DataField]
        public Guid? AdmissionID { get; set; }

        [DataField]
        [DoNotEncode]
        public string EnrollState { get; set; }

        [DataField]
        [DoNotEncode]
        public string AdmissionState { get; set; }

        [DataField]
        public List<StudentTimeLineEvent> Events { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("First Name")]
        public string Firstname { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Last Name")]
        public string Lastname { get; set; }

        [DataField]
        [NiceName("Term and Program")]
        public string TermJoinProgramID { get; set; }

        [DataField]
        [DoNotEncode]
        public string DefaultAddressTitle { get; set; }

        [DataField]
        [DoNotEncode]
        public string DefaultEmailAddressTitle { get; set; }

        [DataField]
        [DoNotEncode]
        public string DefaultPhoneNumberTitle { get; set; }

        [DataField]
        public List<Student.Full> Guardians { get; set; }

        [DataField]
        [DoNotEncode]
        public string CurrentProgram { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Most Recent Program")]
        public string CurrentProgramTitle { get; set; }


        [Searchable]
        [DataField]
        [NiceName("Name")]
        public string SearchName { get; set; }

        /// <summary>
        /// Supplied by the client setting keyed by StudentSystemMetaDataGroupID; the setter is
        /// empty, so the form cannot change this value.
        /// </summary>
        [DataField]
        public Guid? SystemMetaDataGroupID
        {
            get
            {
                return ClientSettingBase<Guid?, StudentSystemMetaDataGroupID>.GetValue();
            }
            set
            { }
        }

        [DataField]
        [NiceName("Admitted Date")]
        [ManagedDate]
        public string AdmittedDate { get; set; }

        /// <summary>
        /// The picklist names TermID as its DynamicPropertyName, which links the programs offered
        /// here to the TermID field declared below.
        /// </summary>
        [DataField]
        [NiceName("Admit to Program")]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.SelectOnly, DynamicPropertyName = "TermID")]
        public Guid? ProgramID { get; set; }

        [DataField]
        [NiceName("Class Of")]
        [ClassOf.ClassOfPickList]
        public Guid? ClassOfID { get; set; }

        [DataField]
        [NiceName("Enroll in Term")]
        [Term.TermPickList]
        public Guid? TermID { get; set; }

        public StateConfiguration Status
        {
            get
            {
                // Starts from the base Edit configuration and then overrides its command, layout,
                // affected types and loader, so the status form loads its record through
                // GetFullWithAdmissions.
                var _status = Edit;
                _status.Command = "STATUS";
                _status.LayoutCommand = "STATUSFORM";
                _status.OperatingOnTypes = new List<Type>() { typeof(Admission), typeof(Enrollment), typeof(Student) };
                _status.Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "GetFullWithAdmissions");
                return _status;
            }
        }

        public StateConfiguration NewFromPerson
        {
            get
            {
                // Reuses the base New configuration and changes only its command and layout,
                // keeping the rest of New's settings.
                var _newFromPerson = New;
                _newFromPerson.Command = "FROMPERSON";
                _newFromPerson.LayoutCommand = "NEWFROMPERSONFORM";
                return _newFromPerson;
            }
        }

        public StateConfiguration QuickView
        {
            get
            {
                // Needs a selected row before it is enabled and loads its data through
                // GetForQuickView.
                return new StateConfiguration()
                {
                    Command = "QUICKVIEW",
                    LayoutCommand = "QUICKVIEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "GetForQuickView"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view")
                };
            }
        }

        public StateConfiguration Timeline
        {
            get
            {
                // Needs a selected row, like QuickView, and builds the timeline data through
                // GetTimeline.
                return new StateConfiguration()
                {
                    Command = "TIMELINE",
                    LayoutCommand = "TIMELINEFORM",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Timeline", "tw-icon-refresh"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "GetTimeline")
                };
            }
        }

        public StateConfiguration AttachMetaDataGroup
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ATTACHMETADATAGROUP",
                    LayoutCommand = "ATTACHMETADATAGROUPFORM",
                    Label = LabelConfiguration.TextAndIcon("Attach Custom Form","tw-icon-attach"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                    // Writes a freshly generated Guid into MetaDataGroupID and returns the
                    // incoming parameters as the single item that opens the attach form.
                    p["MetaDataGroupID"] = Guid.NewGuid();                        
                    return new List<object>(){p};
                    })
                };
            }
        }

        public ActionConfiguration DoAttachMetaDataGroup
        {
            get
            {
                return new ActionConfiguration() 
                {
                    Command = "DOATTACHMETADATAGROUP",
                    Label = LabelConfiguration.TextAndIcon("Attach", "tw-icon-attach"),
                    Close = true,
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // A missing or null MetaDataGroupID stops the action with a user-facing
                        // message before any student is touched.
                        var _metaDataGroupID = p.GetValueOr<Guid?>("MetaDataGroupID",null);
                        if (!_metaDataGroupID.HasValue)
                            throw new Exception("Please indicate the Custom Form to attach!");
                        var _return = ValidationResultCollection.Success;
                        // Each entry in the "AttachMetaDataGroup" array is one selected row,
                        // wrapped in a ParameterDictionary so its StudentID can be read.
                        var _array = p.GetValueOr<Object[]>("AttachMetaDataGroup",null);
                        foreach (var _object in _array)
                        {
                            var _state = new ParameterDictionary(_object);
                            // A row without a StudentID throws partway through the loop, and
                            // students updated on earlier rows keep their new group.
                            var _studentID = _state.GetValueOr<Guid?>("StudentID",null);
                            if (!_studentID.HasValue)
                                throw new Exception("A StudentID was not provided so i cannot attach the Custom Form!");
                            // A StudentID that loads no student is skipped without adding anything
                            // to the result.
                            var _student = GalsanexCrudApplicationLogic<Student, tw_Student, Student.Full, Guid, Student.App>.Get(_studentID.Value);
                            if (_student != null)
                            {
                                _student.MetaDataGroupID = _metaDataGroupID.Value;
                                // Results are combined with + starting from Success, so with three
                                // students found the returned collection merges all three Update
                                // results.
                                _return = _return + GalsanexCrudApplicationLogic<Student, tw_Student, Student.Full, Guid, Student.App>.Update(_student);
                            }
                        }
                        return _return;
                    })
                };
            }
        }

        public override ActionConfiguration Save
        {
            get
            {
                // Extends the base Save by listing the types it affects, clearing Dirty and
                // ignoring the "Active" parameter when saving.
                var _save = base.Save;
                _save.OperatingOnTypes = new List<Type>() { typeof(ApplicationRoleType), typeof(Student), typeof(MetaDataValue) };
                _save.Dirty = null;
                _save.IgnoreParameters = new List<string>() { "Active" };
                return _save;
            }
        }

        public ActionConfiguration SaveNewForPerson
        {
            get
            {
                // Creates a student for an existing person through CreateNewForPerson,
                // auto-selects the first row, then resets the dirty state and closes the form.
                return new ActionConfiguration()
                {
                    Command = "SAVENEWFORPERSON",
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Student), typeof(Person) },
                    Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "CreateNewForPerson"),
                    ResetDirty = true,
                    Close = true
                };
            }
        }

    }
}
