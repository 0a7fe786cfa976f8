/*
 * Trait attribute that names a type and a static method able to list attendees for a parent
 * record. GetAttendeesFor resolves the parent's class from its system class ID, instantiates it
 * and reads this trait from the instance. It then checks the named method by reflection (public,
 * static, returning List<Attendee>, taking DateTime, Guid? and bool) and invokes it with the date,
 * parent ID and force flag. Each failed check throws a plain Exception that names the method and
 * type. NewAttendanceCheckThese is only stored by this class.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using System.Reflection;

namespace Galsanex.Platform.Application
{
    public class AttendanceTakenForTrait : TraitAttribute
    {
        /// <summary>
        /// Result row that the named static method must return in a List; the return type is
        /// compared exactly against List of this nested type.
        /// </summary>
        public class Attendee
        {
            public Guid AttendeeID { get; set; }
            public int AttendeeSystemClassID { get; set; }
            public string AttendeeTitle { get; set; }
        }

        /// <summary>
        /// Because of params, a caller that passes no check types gets an empty array here, not
        /// null.
        /// </summary>
        public AttendanceTakenForTrait(Type GetAttendeesAppType, string GetAttendeesMethodName, params Type[] NewAttendanceCheckThese)
        {
            this.GetAttendeesAppType = GetAttendeesAppType;
            this.GetAttendeesMethodName = GetAttendeesMethodName;
            this.NewAttendanceCheckThese = NewAttendanceCheckThese;
        }
        public Type GetAttendeesAppType { get; set; } // this type MUST have a static method called GetAttendeesForMyPage
        public Type[] NewAttendanceCheckThese { get; set; } // if this class exists then it was taken
        public string GetAttendeesMethodName { get; set; } // this should be the static method you want to call: GetAttendeesForMyPage


        /// <summary>
        /// Calls GetAttendeesMethodName as defined in the parent and which should return exactly a List<Attendee>
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="ParentSystemClassID"></param>
        /// <returns></returns>
        public static List<AttendanceTakenForTrait.Attendee> GetAttendeesFor(Guid ParentID, int ParentSystemClassID, DateTime Date, bool Force)
        {
            // ParentID is validated first, before any class lookup or reflection runs.
            ValidateParameter.EnsureGuidIsNotEmpty<AttendanceTakenForTrait>(ParentID, "ParentID", "GetAttendeesFor", true);
            var ret = new List<AttendanceTakenForTrait.Attendee>();

            // get the system identifier
            var ClassType = SystemClass.App.GetType(ParentSystemClassID);
            // The class needs a public parameterless constructor, because the trait is read from a
            // live instance rather than from the type.
            var instance = Activator.CreateInstance(ClassType);
            // The as cast also yields null if CreateOn returns some other object, and that case
            // hits the same missing-trait error below.
            var att = TraitAttribute.CreateOn(typeof(AttendanceTakenForTrait), instance) as AttendanceTakenForTrait;
            if (att == null)
                throw new Exception(string.Format("The type {0} does not have the AttendanceTakenForTrait and so cannot be used with GetAttendeesFor", ClassType.Name));

            var getAttendees_app = att.GetAttendeesAppType;
            var getAttendees_name = att.GetAttendeesMethodName;
            if (getAttendees_app == null)
                throw new Exception(string.Format("The GetAttendeesAppType cannot be null when using GetAttendeesFor! ({0})", getAttendees_app.GetFullName()));

            if (string.IsNullOrEmpty(getAttendees_name))
                throw new Exception(string.Format("The GetAttendeesMethodName cannot be empty when using GetAttendeesFor! ({0})", getAttendees_app.GetFullName()));

            // Type.GetMethod with only a name finds public methods only, so a private or internal
            // method reports as not found.
            var getattendees_method = getAttendees_app.GetMethod(getAttendees_name);
            if (getattendees_method == null)
                throw new Exception(string.Format("The method {0} cannot be found on {1} in GetAttendeesFor.", getAttendees_name, getAttendees_app.GetFullName()));

            // The comparison is exact: a method that returns IList<Attendee> or a subclass of
            // List<Attendee> is rejected.
            if (getattendees_method.ReturnType != typeof(List<Attendee>))
                throw new Exception(string.Format("The method {0} on {1} does not return a List<Attendee> so I cannot use it in GetAttendeesFor.", getAttendees_name, getAttendees_app.GetFullName()));

            var getattendees_paraminfos = getattendees_method.GetParameters();
            // Order and types must match exactly, so (DateTime, Guid, bool) fails because the
            // second parameter must be Guid?, not Guid.
            if (getattendees_paraminfos == null ||
                getattendees_paraminfos.Length != 3 ||
                getattendees_paraminfos[0].ParameterType != typeof(DateTime) ||
                getattendees_paraminfos[1].ParameterType != typeof(Guid?) ||
                getattendees_paraminfos[2].ParameterType != typeof(bool))
                throw new Exception(string.Format("The method {0} on {1} does take three parameters: DateTime Day, Guid? ParentID, and bool Force, so I cannot use it in GetAttendeesFor.", getAttendees_name, getAttendees_app.GetFullName()));

            // Only static methods pass, because the call below invokes with a null target.
            if (!getattendees_method.IsStatic)
                throw new Exception(string.Format("The method {0} on {1} is not static, so I cannot use it in GetAttendeesFor.", getAttendees_name, getAttendees_app.GetFullName()));


            // call the static method by attribute
            var attendees = getattendees_method.Invoke(null, new object[] { Date, ParentID, Force }) as List<Attendee>;

            // The result is whatever list the method returns, or null if it returns null.
            // Exceptions thrown inside the method surface wrapped in TargetInvocationException.
            return attendees;
        }


    }
}
