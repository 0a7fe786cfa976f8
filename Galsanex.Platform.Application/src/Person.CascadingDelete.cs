/*
 * Extends Person with query filters over custom-form data, a cascading delete check, and an
 * extended Full type. Each filter in SystemFilters passes its DataContext and parameters straight
 * to the matching MetaDataValue.SystemFilters method and returns the resulting queryable of Guids.
 * CascadingDelete.OnBeforeDelete walks the record types tied to a person in a fixed order. Some
 * types block the delete outright, while the rest are either counted into a confirmation message
 * on a first, unconfirmed pass or deleted one by one when the call comes back confirmed. All of
 * that work runs inside one read-committed scope that is completed only if the collected result is
 * still successful when the walk ends.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Data.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.AuthNet.Lib;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IEmailable, ITitleExpression<tw_Person>, IParentFinderTitleExpression<tw_Person>, ITaskable, IFilterable, IFilterQualifier, IInvoiceOwner
    {
        public partial class SystemFilters
        {
            /// <summary>
            /// Every filter in this class only forwards to MetaDataValue.SystemFilters; the
            /// attributes declare the title, category and parameters offered for it, and the
            /// MetaDataKey pick list draws its keys from MetaDataUniqueKeysForPersonPickList. This
            /// one declares just the key, with no Operator or Value parameter.
            /// </summary>
            [SystemFilter(typeof(Person), Title="Custom Form Data: Filter if Field is Filled In (i.e., Field is Not Empty)", CategoryTitle="Custom Forms")]
            [Parameter("MetaDataKey", "string", Order=0, Title="'Key' for the field that should be filled in", PickListType=typeof(MetaDataUniqueKeysForPersonPickList))]
            public static IQueryable<Guid> CustomFormHasKey(DataContext Context, ParameterDictionary Parameters)
            {
                // Context and Parameters are handed on unchanged; no checking or conversion of the
                // parameters happens here.
                return MetaDataValue.SystemFilters.HasKey(Context, Parameters);
            }

            /// <summary>
            /// Unlike the text and number filters, this one declares no Operator parameter, only a
            /// Boolean Value alongside the key.
            /// </summary>
            [SystemFilter(typeof(Person), Title="Custom Form Data: Filter by Checkbox Values", CategoryTitle="Custom Forms")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForPersonPickList), Order=0, Title="'Key' for the field you're filtering")]
            [Parameter("Value", "Boolean", Order=3, Title="Check this box if field should be Checked, uncheck if the field should be Unchecked")]
            public static IQueryable<Guid> CustomFormFilterCheckmarkValues(DataContext Context, ParameterDictionary Parameters) {
                // Forwards unchanged, like the other filters in this class.
                return MetaDataValue.SystemFilters.FilterCheckmarkValues(Context, Parameters);
            }

            /// <summary>
            /// Text boxes, radio groups and drop-downs share this one filter, with its operator
            /// taken from StringConditionOperatorPickList and a string Value.
            /// </summary>
            [SystemFilter(typeof(Person), Title="Custom Form Data: Filter by Textbox, Radio Group, or Drop-Down Values", CategoryTitle="Custom Forms")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForPersonPickList), Order=0, Title="'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(StringConditionOperatorPickList), Order=1)]
            [Parameter("Value", "String", Order=3)]
            public static IQueryable<Guid> CustomFormFilterTextValues(DataContext Context, ParameterDictionary Parameters) {
                return MetaDataValue.SystemFilters.FilterTextValues(Context, Parameters);
            }

            /// <summary>
            /// Whole-number fields take an int Value and an operator from
            /// NumberConditionOperatorPickList.
            /// </summary>
            [SystemFilter(typeof(Person), Title="Custom Form Data: Filter by Whole Number Input Box Values", CategoryTitle="Custom Forms")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForPersonPickList), Order=0, Title="'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order=1)]
            [Parameter("Value", "int", Order=3)]
            public static IQueryable<Guid> CustomFormFilterIntegerValues(DataContext Context, ParameterDictionary Parameters) {

                return MetaDataValue.SystemFilters.FilterIntegerValues(Context, Parameters);
            }

            /// <summary>
            /// Decimal fields use the same number operator pick list as whole numbers, with a
            /// decimal Value.
            /// </summary>
            [SystemFilter(typeof(Person), Title="Custom Form Data: Filter by Decimal Input Box Values", CategoryTitle="Custom Forms")]
            [Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForPersonPickList), Order=0, Title="'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order=1)]
            [Parameter("Value", "decimal", Order=3)]
            public static IQueryable<Guid> CustomFormFilterFloatingPointValues(DataContext Context, ParameterDictionary Parameters) {
                return MetaDataValue.SystemFilters.FilterFloatingPointValues(Context, Parameters);
            }

            /// <summary>
            /// Date fields also take their operator from NumberConditionOperatorPickList, so the
            /// number operators are offered against a DateTime Value.
            /// </summary>
            [SystemFilter(typeof(Person), Title="Custom Form Data: Filter by Date Input Box Values", CategoryTitle="Custom Forms")]
            [Parameter("MetaDataKey", "String", Order=0, Title="'Key' for the field you're filtering", PickListType=typeof(MetaDataUniqueKeysForPersonPickList))]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order=1)]
            [Parameter("Value", "DateTime", Order=3)]
            public static IQueryable<Guid> CustomFormFilterDateTimeValues(DataContext Context, ParameterDictionary Parameters) {
                return MetaDataValue.SystemFilters.FilterDateTimeValues(Context, Parameters);
            }

        }

        /// <summary>
        /// Derives from the common SimilarTrait without adding any members, so all of its behaviour
        /// comes from the base class.
        /// </summary>
        public class SimilarTrait : Galsanex.Common.Lib.Application.SimilarTrait
        {
        }

        /// <summary>
        /// Holds the Person-specific checks that run before a person is deleted, covering both the
        /// records that block it and the ones removed with it.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs in two passes. With Confirmed false it only gathers blocking errors and counts
            /// of dependents that would be removed. With Confirmed true it deletes those
            /// dependents. Example: a person with 2 Teacher records, 1 Guardian record and nothing
            /// blocking gets, unconfirmed, a confirmation result listing both counts. Called again
            /// with Confirmed true, the three records are deleted and the scope is completed.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                // Starts as success and every check adds to it, so a single call can report
                // several blocking reasons together.
                ValidationResultCollection vc = ValidationResultCollection.Success;


                // Anything that is not a Person, including null, passes straight through with no
                // checks.
                Person to_delete_obj = to_delete as Person;
                if (to_delete_obj == null)
                    return vc;

                // The lookups and any cascaded deletes all share this scope. Complete is called
                // only at the end, when vc is still successful, so each early return below leaves
                // the scope without it.
                using (var scope = TransactionHelper.NewReadCommitted())
                {

                    // Collects one HTML line per dependent type that would be deleted; it stays
                    // empty when Confirmed is true, because only the unconfirmed branches append
                    // to it.
                    var appeals_conf_msg = "";

                     {
                        // Volunteer records block the delete in either pass; the message passed to
                        // string.Format has no placeholder, so the count is not shown.
                        var c = Volunteer.App.GetByPersonID(to_delete_obj.PersonID);
                        // TotalRecords is nullable; a null count fails the > 0 comparison, so it
                        // is treated the same as having no records.
                        if (c != null && c.TotalRecords > 0)
								vc += ValidationResult.Exception(string.Format("Cannot delete because it has a Volunteer record", c.TotalRecords));
                    }

                    {
                        // Teacher records are cascaded rather than blocking. This block sets the
                        // pattern repeated for every cascaded type below: look up by the person's
                        // ID, then either delete or count.
                        int recs = 0;
                        var c = Teacher.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    // Confirmed pass: each teacher found is deleted through the shared CRUD logic for Teacher, and
    // its result is merged into vc.
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Teacher, tw_Teacher, Teacher.Full, Guid, Teacher.App>.Delete(o.TeacherID, true);
                            // vc carries every earlier result, so the first failure stops the
                            // method at once. That failure may come from this delete or from a
                            // blocking check already added, such as Volunteer. The remaining
                            // dependents are then left as they are and the scope is not completed.
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                // Unconfirmed pass: nothing is deleted; the count only feeds a
                                // line of the confirmation text, e.g. 3 becomes "<b>3</b> Teacher
                                // records ...".
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Teacher records tied to this person will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Department-to-person links are cascaded the same way as teachers.
                        int recs = 0;
                        var c = DepartmentJoinPerson.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<DepartmentJoinPerson, tw_DepartmentJoinPerson, DepartmentJoinPerson.Full, Guid, DepartmentJoinPerson.App>.Delete(o.DepartmentJoinPersonID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Department joined to Person records will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // A person named as approver on any payment type adjustment blocks the
                        // delete, and the message shows how many adjustments refer to them.
                        var c = PaymentTypeAdjustment.App.GetByApprovedByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
								vc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Payment Type Adjustments are using this Person in the Approved By Person field", c.TotalRecords));
                    }
                    {
                        // Users tied to the person block the delete.
                        var c = User.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
								vc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Users are tied to this Person.", c.TotalRecords));
                    }

                    {
                        // Person user codes are cascaded.
                        int recs = 0;
                        var c = PersonUserCode.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<PersonUserCode, tw_PersonUserCode, PersonUserCode.Full, Guid, PersonUserCode.App>.Delete(o.PersonUserCodeID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Person User Codes will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Student records tied to the person are cascaded.
                        int recs = 0;
                        var c = Student.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Student, tw_Student, Student.Full, Guid, Student.App>.Delete(o.StudentID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Students records tied to this person will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Alumni records tied to the person are cascaded.
                        int recs = 0;
                        var c = Alumnus.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Alumnus, tw_Alumnus, Alumnus.Full, Guid, Alumnus.App>.Delete(o.AlumnusID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Alumni records tied to this person will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Contacts block the delete. In the confirmed pass this check runs after
                        // the teacher, department, user code, student and alumni deletes, so those
                        // have already run inside the scope. The scope is then left uncompleted
                        // because of this error.
                        var c = Contact.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
								vc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Contacts are using this Person", c.TotalRecords));
                    }
                    {
                        // Guardian records are looked up from both sides. This first lookup is by
                        // PersonID.
                        int recs = 0;
                        var c = Guardian.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Guardian, tw_Guardian, Guardian.Full, Guid, Guardian.App>.Delete(o.GuardianID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Guardians will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Second guardian lookup, by GuardianOfPersonID. Both lists are deleted in
                        // the confirmed pass, and in the unconfirmed pass each adds its own line
                        // with the same wording.
                        int recs = 0;
                        var c = Guardian.App.GetByGuardianOfPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Guardian, tw_Guardian, Guardian.Full, Guid, Guardian.App>.Delete(o.GuardianID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Guardians will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Relationships are also read from both ends, by PersonID here and by
                        // OtherPersonID below. Only the join rows are removed, as the message
                        // tells the user.
                        int recs = 0;
                        var c = PersonJoin.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<PersonJoin, tw_PersonJoin, PersonJoin.Full, Guid, PersonJoin.App>.Delete(o.PersonJoinID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Relationships to other People will also be deleted. (NOTE: The other person will NOT BE DELETED)<br/>", recs);
                            }
                        }
                    }
                    {
                        // The other end of the relationships, where this person is the
                        // OtherPersonID, is counted or deleted on its own line.
                        int recs = 0;
                        var c = PersonJoin.App.GetByOtherPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<PersonJoin, tw_PersonJoin, PersonJoin.Full, Guid, PersonJoin.App>.Delete(o.PersonJoinID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> additional Relationships will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Inquiry join records are cascaded.
                        int recs = 0;
                        var c = InquiryJoin.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<InquiryJoin, tw_InquiryJoin, InquiryJoin.Full, Guid, InquiryJoin.App>.Delete(o.InquiryJoinID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Inquiry Joins will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Donations that name this person as solicitor block the delete.
                        var c = Donation.App.GetBySolicitorPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
								vc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Donations are using this People for Solicitor Person", c.TotalRecords));
                    }
                    {
                        // Term/program join rows for the person are cascaded; the user sees them
                        // described as Associate records.
                        int recs = 0;
                        var c = TermJoinProgramJoinPerson.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<TermJoinProgramJoinPerson, tw_TermJoinProgramJoinPerson, TermJoinProgramJoinPerson.Full, Guid, TermJoinProgramJoinPerson.App>.Delete(o.TermJoinProgramJoinPersonID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Associate records tied to this Person will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Employee records tied to the person are cascaded.
                        int recs = 0;
                        var c = Employee.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Employee, tw_Employee, Employee.Full, Guid, Employee.App>.Delete(o.EmployeeID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Employees records tied to this person will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Custom calendar feeds for the person are cascaded.
                        int recs = 0;
                        var c = CalendarFeed.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<CalendarFeed, tw_CalendarFeed, CalendarFeed.Full, Guid, CalendarFeed.App>.Delete(o.CalendarFeedID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Custom Calendar Feeds tied to this person will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Course join rows for the person are cascaded.
                        int recs = 0;
                        var c = CourseJoinPerson.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<CourseJoinPerson, tw_CourseJoinPerson, CourseJoinPerson.Full, Guid, CourseJoinPerson.App>.Delete(o.CourseJoinPersonID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Course Associates tied for this Person will also be deleted.<br/>", recs);
                            }
                        }
                    }
                    {
                        // Health information records are the last cascaded type checked.
                        int recs = 0;
                        var c = HealthInfo.App.GetByPersonID(to_delete_obj.PersonID);
                        if (c != null && c.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
    foreach (var o in c)
                        {
                            vc += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<HealthInfo, tw_HealthInfo, HealthInfo.Full, Guid, HealthInfo.App>.Delete(o.HealthInfoID, true);
                            if(!vc.WasSuccessful)
                                    return vc;    
                        }
                            }
                            else
                            {
                                recs = c.TotalRecords.GetValueOrDefault();
                                if (recs > 0)
                                    appeals_conf_msg += string.Format("<b>{0}</b> Health Information records tied for this Person will also be deleted.<br/>", recs);
                            }
                        }
                    }

                    // The confirmation result is added only in the unconfirmed pass, the only one
                    // that fills appeals_conf_msg, and only when nothing blocked. A blocked delete
                    // therefore reports its errors without asking the user to confirm.
                    if(!string.IsNullOrEmpty(appeals_conf_msg) && vc.WasSuccessful)
                
                    vc.AddResult(
    new ValidationResult
    {
    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
    Message = "Are you sure you want to delete this record?<br/><br/>" + appeals_conf_msg
    }
    );
                    // Reached only when no loop returned early. An accumulated blocking error
                    // still leaves the scope uncompleted here, even though the method returns
                    // normally.
                    if(vc.WasSuccessful)
                        scope.Complete();
                     
                    // Returns every collected result together: success, the blocking errors, or
                    // the confirmation request.
                    return vc;
                }

            }


        }
        
        [System.Xml.Serialization.XmlType("PersonFull", Namespace = "https://www.jalmevo.example/schemas/PersonFull")]
        public partial class Full : Person, IExtend<Person, Person.Full>
        {
            /// <summary>
            /// XmlSerializer needs a public parameterless constructor to create this type when
            /// reading PersonFull.
            /// </summary>
            public Full()
            { }
            /// <summary>
            /// Builds a Full from another object by handing both to ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            /// <summary>
            /// Same as above, but takes an array of source objects.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }
    }
}
