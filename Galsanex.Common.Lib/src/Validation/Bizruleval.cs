/*
 * Reflective property validation: a RulePath binds one public property of one runtime type, and
 * business rules added to it with the + operator learn that path as their ParentRulePath.
 * RulePath.Validate reads the property from a given object, hands the value to each rule in the
 * order added and keeps only results at the Exception, Fatal or RequiresConfirmation level in a
 * ValidationResultCollection. ValidationResult carries the level plus object, property and error
 * codes, and its constructors that take a rule read those codes from the rule's ParentRulePath, so
 * a rule must be attached to a path before building one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace Galsanex.Common.Lib.Validation
{
    /* ValidationResult will contain either an exception message, or a description message.
     * Constructor should provide default behavior of converting one of those exceptions to ValidationResult. */

    /// <summary>
    /// Parent class for all business rules.
    /// </summary>
    public abstract class BusinessRuleBaseClass
    {
        /// <summary>
        /// should your rule stop checking if an exception is thrown?
        /// </summary>
        public abstract bool StopOnException { get; }

        /// <summary>
        /// Used as ErrorCode by the ValidationResult constructor that takes only a rule.
        /// </summary>
        public abstract string DefaultErrorCode { get; }
        /// <summary>
        /// The RulePath this BusinessRule is part of
        /// </summary>
        public RulePath ParentRulePath { get; set; }

        /// <summary>
        /// Property of object that is being validated.  This is automatically set by the RulePath class.
        /// </summary>
        public Type PropertyTypeBeingValidated
        {
            get
            {
                // Valid only after the rule has been added to a RulePath with +, which sets
                // ParentRulePath.
                return ParentRulePath.PropertyInfo.PropertyType;
            }
        }
        /// <summary>
        /// Internal abstract, so only classes in this assembly can derive concrete rules; each
        /// returns the result for one property value, which may be null.
        /// </summary>
        internal abstract ValidationResult Validate(object validate_value);

    }

    /// <summary>
    /// Contains a series of business rules to validate, starting at the level of a member.
    /// However, it can validate entire class objects or collections depending on what rules
    /// you add to it.
    /// </summary>
    public class RulePath
    {
        /// <summary>
        /// These three are set only by FromPropertyName and never change afterward.
        /// </summary>
        private string _property_name = null;
        private Type _applies_to_type = null;
        private PropertyInfo _property_info = null;

        /// <summary>
        /// don't use this constructor.  Use FromPropertyName instead, which accepts an object as a paramter
        /// and reflects.
        /// </summary>
        private RulePath() { }
        /// <summary>
        /// Throws for a null object or empty name but returns null when the type has no public
        /// property of that exact name; since + passes a null path through, FromPropertyName(...) +
        /// rule then yields null without attaching the rule.
        /// </summary>
        public static RulePath FromPropertyName(string property_name, object applies_to)
        {
            if (applies_to == null)
                throw new Exception("When you pass an Applies_To object to the RulePath constructor, the Applies_To object cannot be null.");

            if (string.IsNullOrEmpty(property_name))
                throw new Exception("Don't try to pass an empty property name to RulePath!");

            // Records the runtime type, not a declared one, and GetValueFrom later demands that
            // exact type.
            Type type = applies_to.GetType();
            // GetProperty throws AmbiguousMatchException if several public properties share the
            // name, e.g. one hiding another with new.
            PropertyInfo str_info = type.GetProperty(property_name);

            if (str_info == null)
            {
                // bad -- no property
                return null;
            }

            RulePath rp = new RulePath();
            rp._applies_to_type = type;
            rp._property_name = property_name;
            rp._property_info = str_info;

            return rp;
        }

        /// <summary>
        /// Gets the PropertyInfo we are validating.
        /// </summary>
        public PropertyInfo PropertyInfo
        {
            get
            {
                // Read by rules and ValidationResult constructors to name the object and property.
                return _property_info;
            }
        }
        
        public bool ContinueIfInvalid { get; set;}      

        /// <summary>
        /// each business rule that is linked to this object made from the member we are applying against
        /// </summary>
        private List<BusinessRuleBaseClass> Rules = new List<BusinessRuleBaseClass>();

        /// <summary>
        /// Gets the value of this member from the given object.
        /// </summary>
        /// <param name="get_from"></param>
        /// <returns></returns>
        public object GetValueFrom(object get_from)
        {
            // A null object gives a null value, which each rule then receives.
            if (get_from == null)
                return null;

            // The match is exact: a path made from a Customer rejects an instance of a class
            // derived from Customer.
            if (get_from.GetType() != _applies_to_type)
                throw new Exception("An object provided to RulePath.GetValueFrom has a different type than the object supplied to RulePath in its constructor.  These two types must always match.");

            return _property_info.GetValue(get_from, null);
        }

        /// <summary>
        /// adds a business rule to the property member this linkage points to
        /// </summary>
        public static RulePath operator +(RulePath left, BusinessRuleBaseClass right)
        {
            if (left == null)
                return null;
                
            // A rule added to two paths keeps only the last as its ParentRulePath, yet still runs
            // in both lists.
            right.ParentRulePath = left;
            left.Rules.Add(right);

            // Returning the path allows chaining, as in path + ruleA + ruleB.
            return left;
        }

        /// <summary>
        /// Validates an instance of an object according to the business rules in the rules list
        /// </summary>
        /// <param name="thing_to_validate"></param>
        /// <returns>ValidationResultCollection</returns>
        public ValidationResultCollection Validate(object thing_to_validate)
        {
            ValidationResultCollection vrc = new ValidationResultCollection();

            // Every rule runs regardless of what earlier rules returned.
            foreach (BusinessRuleBaseClass rule in this.Rules)
            {
                
                // The value is read again for each rule rather than once before the loop.
                object property_value  = GetValueFrom(thing_to_validate);

                ValidationResult result = rule.Validate(property_value);

                // Success, Informational and Warning results are dropped, so Warning("x") never
                // reaches the collection while Exception("x") does; with no rules the collection
                // is empty.
                if (result.ResultWarningLevel == ValidationResult.ValidateResultWarningLevelEnum.Exception || result.ResultWarningLevel == ValidationResult.ValidateResultWarningLevelEnum.Fatal || result.ResultWarningLevel == ValidationResult.ValidateResultWarningLevelEnum.RequiresConfirmation)
                {
                    vrc.AddResult(result);
                }
            }

            return vrc;
        }
        


        /// <summary>
        ///  gets the list of business rules
        /// </summary>
        /// <returns></returns>
        public List<BusinessRuleBaseClass> GetRules()
        {
            // Returns the live list, so changes by the caller alter which rules Validate runs;
            // rules added this way get no ParentRulePath.
            return Rules;
        }
    }

    /// <summary>
    /// Outcome of one rule: a warning level plus codes identifying object, property and error, and
    /// a message.
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// Underlying values are Success 0, Informational 1, Warning 2, Exception 3, Fatal 4 and
        /// RequiresConfirmation 5; every other name is an alias of one of these, so comparisons
        /// cannot tell aliases apart and ToString on a shared value may print any of its names.
        /// </summary>
        public enum ValidateResultWarningLevelEnum
        {
            Success,
            Successfull = Success,
            Informational,
            Warning,
            Exception,
            Error = Exception,
            Fatal,
            RequiresConfirmation,
            /// <summary>
            /// Go by the value, not the name: Info, Information, OK, Safe and Verbose equal
            /// RequiresConfirmation, so such results are collected by RulePath.Validate and fail
            /// WasSuccessful.
            /// </summary>
            Alert = RequiresConfirmation, Notification = RequiresConfirmation, AreYouSure = RequiresConfirmation, AreYouSureConfirmation = RequiresConfirmation,
            AreYouSureDelete = RequiresConfirmation, Are_you_sure_ = RequiresConfirmation, Attention = RequiresConfirmation,
            Banner = RequiresConfirmation, Block = RequiresConfirmation, CONFIRM = RequiresConfirmation, Cancel = RequiresConfirmation,
            Canceled = RequiresConfirmation, Caution = RequiresConfirmation, CheckAndLetUserDecide = RequiresConfirmation,
            Confirm = RequiresConfirmation, ConfirmBeforeDelete = RequiresConfirmation, ConfirmDelete = RequiresConfirmation,
            ConfirmPrompt = RequiresConfirmation, ConfirmQuestion = RequiresConfirmation, Confirm_Delete = RequiresConfirmation,
            Confirm_To_Proceed = RequiresConfirmation, Confirm_Warning = RequiresConfirmation, Confirmable = RequiresConfirmation,
            Confirmation = RequiresConfirmation, ConfirmationNeeded = RequiresConfirmation, ConfirmationQuestion = RequiresConfirmation,
            ConfirmationRequired = RequiresConfirmation, Confirmation_Required = RequiresConfirmation, Continue = RequiresConfirmation,
            /// <summary>
            /// Critical, like Issue, Failure, Stop and INFORM, equals Exception, while Severe and
            /// UltraCritical equal RequiresConfirmation.
            /// </summary>
            Critical = Exception, Delete = RequiresConfirmation, Delete_Warning = RequiresConfirmation, DialogError = RequiresConfirmation,
            ExclamationQuestion = RequiresConfirmation, Force = RequiresConfirmation, FormConfirmMessage = RequiresConfirmation,
            Full = RequiresConfirmation, HardWarning = RequiresConfirmation, Info = RequiresConfirmation, Information = RequiresConfirmation,
            Is = RequiresConfirmation, Issue = Exception, JavascriptConfirm = RequiresConfirmation, Manual = RequiresConfirmation,
            Medium = RequiresConfirmation, Message = RequiresConfirmation, MustConfirmToSuperceed = RequiresConfirmation,
            NEEDS_CONFIRM = RequiresConfirmation, NeedsConfirm = RequiresConfirmation, NeedsConfirmation = RequiresConfirmation,
            NeedsConfirmed = RequiresConfirmation, OK = RequiresConfirmation, OKCancel = RequiresConfirmation, Offline = RequiresConfirmation,
            OkCancel = RequiresConfirmation, OkayQuestion = RequiresConfirmation, OperationCanceled = RequiresConfirmation,
            PermissionToContinue = RequiresConfirmation, Prompt = RequiresConfirmation, PromptUser = RequiresConfirmation,
            Promt = RequiresConfirmation, QUESTION = RequiresConfirmation, Query = RequiresConfirmation, Question = RequiresConfirmation,
            QuestionYesNo = RequiresConfirmation, Really = RequiresConfirmation, Red = RequiresConfirmation, RedirectMessage = RequiresConfirmation,
            RemoveWarning = RequiresConfirmation, RequestConfirm = RequiresConfirmation, RequestConfirmation = RequiresConfirmation,
            OnSaveShowUserAlert = RequiresConfirmation,
            SOFT_WARNING = RequiresConfirmation, Safe = RequiresConfirmation, SecurityConfirmation = RequiresConfirmation,
            Severe = RequiresConfirmation, ShowQuestion = RequiresConfirmation, SimpleConfirmation = RequiresConfirmation, Soft = RequiresConfirmation,
            Think = RequiresConfirmation, UserConfirmableError = RequiresConfirmation, UserConfirmationRequired = RequiresConfirmation,
            UserIntentConfirmation = RequiresConfirmation, UserWarn = RequiresConfirmation, Verbose = RequiresConfirmation,
            Verify = RequiresConfirmation, WARNING = RequiresConfirmation, WITH_CONFIRM = RequiresConfirmation, Warn = RequiresConfirmation,
            WarnUser_HasOk_Cancel = RequiresConfirmation, WarningErrorCanContinue = RequiresConfirmation,
            WarningOnAcceptDangerOnCancel = RequiresConfirmation, WarningVerbose = RequiresConfirmation,
            WarningWithConfirmation = RequiresConfirmation, YESNO = RequiresConfirmation, Yellow = RequiresConfirmation, YesNo = RequiresConfirmation,
            YesNoBack = RequiresConfirmation, YesNoConfirmation = RequiresConfirmation, YesNoPrompt = RequiresConfirmation,
            Yikes = RequiresConfirmation, YouSURE = RequiresConfirmation, confirm = RequiresConfirmation, isConfirmation = RequiresConfirmation,
            UltraCritical = RequiresConfirmation,
            AttentionDialog = Exception,
            Failure = Exception, Forbidden = Exception, Stop = Exception,
            FatalError = Fatal,
            INFORM = Exception
        }
        /// <summary>
        /// Starts at Success through the _level initializer.
        /// </summary>
        public ValidationResult()
        { }

        /// <summary>
        /// Keeps the exception's stack trace in AdditionalData next to its message.
        /// </summary>
        public ValidationResult(Exception ex)
        {
            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception;
            Message = ex.Message;
            AdditionalData = ex.StackTrace;

        }

        /// <summary>
        /// ObjectCode is the property's declaring type, so a property inherited from a base class
        /// reports the base class name. The level stays Success unless the caller sets it, and
        /// RulePath.Validate drops Success results.
        /// </summary>
        public ValidationResult(BusinessRuleBaseClass from)
        {
            ObjectCode = from.ParentRulePath.PropertyInfo.DeclaringType.Name;
            PropertyCode = from.ParentRulePath.PropertyInfo.Name;
            ErrorCode = from.DefaultErrorCode;
        }

        /// <summary>
        /// Same codes, but with a caller-given error code in place of DefaultErrorCode.
        /// </summary>
        public ValidationResult(BusinessRuleBaseClass from, string error_code)
        {
            ObjectCode = from.ParentRulePath.PropertyInfo.DeclaringType.Name;
            PropertyCode = from.ParentRulePath.PropertyInfo.Name;
            ErrorCode = error_code;
        }

        /// <summary>
        /// Also carries a secondary code; the level again defaults to Success.
        /// </summary>
        public ValidationResult(BusinessRuleBaseClass from, string error_code, string secondary_error_code)
        {
            ObjectCode = from.ParentRulePath.PropertyInfo.DeclaringType.Name;
            PropertyCode = from.ParentRulePath.PropertyInfo.Name;
            ErrorCode = error_code;
            SecondaryErrorCode = secondary_error_code;
        }

        /// <summary>
        /// Backing field for ResultWarningLevel; its initializer makes every new result a Success
        /// until set.
        /// </summary>
        private ValidationResult.ValidateResultWarningLevelEnum _level = ValidationResult.ValidateResultWarningLevelEnum.Success;
        /// <summary>
        /// False for exactly the three levels RulePath.Validate keeps; Warning and Informational
        /// count as successful.
        /// </summary>
        public bool WasSuccessful
        {
            get
            {
                return ((ResultWarningLevel != ValidationResult.ValidateResultWarningLevelEnum.Fatal) && 
                        (ResultWarningLevel != ValidationResult.ValidateResultWarningLevelEnum.Exception) && 
                        (ResultWarningLevel != ValidationResult.ValidateResultWarningLevelEnum.RequiresConfirmation));
            }
        }

        public string ObjectCode { get; set; }
        public string PropertyCode { get; set; }
        public string ErrorCode { get; set;}
        public string SecondaryErrorCode { get; set; }
        public string AdditionalData { get; set; }
        public string Message { get; set; }
        public string ParentID { get; set; }
        public bool ReturnAnyConfirmationResult { get; set; }

        public ValidationResult.ValidateResultWarningLevelEnum ResultWarningLevel
        {
            get { return _level; } 
            set{ _level = value;}
        }
        
        /// <summary>
        /// A new instance on every read, so changing one result leaves the next untouched.
        /// </summary>
        public static ValidationResult Successful
        {
            get
            {
                return new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Success };
            }
        }

        /// <summary>
        /// The one-string form takes a message; in the two- and three-string forms the first
        /// argument is the property name, then the message, then the object code.
        /// </summary>
        public static ValidationResult Exception(string error_message)
        {
            return new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = error_message };
        }


        /// <summary>
        /// Warning counts as successful and is not collected by RulePath.Validate.
        /// </summary>
        public static ValidationResult Warning(string warning_message)
        {
            return new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = warning_message };
        }

        public static ValidationResult Exception(string PropertyName, string Message)
        {
            return new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = Message, PropertyCode = PropertyName };
        }
        public static ValidationResult Exception(string PropertyName, string Message, string ObjectCode)
        {
            return new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = Message, PropertyCode = PropertyName, ObjectCode = ObjectCode };
        }
        /// <summary>
        /// Same result as the matching Exception overload; only the parameter names differ.
        /// </summary>
        public static ValidationResult InvalidField(string property_code, string message)
        {
            return new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = message, PropertyCode = property_code };
        }
        
        public static ValidationResult InvalidField(string property_code, string message, string ObjectCode)
        {
            return new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = message, PropertyCode = property_code, ObjectCode = ObjectCode };
        }
    }
    
}
