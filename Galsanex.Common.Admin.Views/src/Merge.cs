/*
 * Holds two configuration objects, each with static factories and fluent setters.
 * LaunchConfiguration records a launch mode plus optional size, signal token and return action.
 * MethodConfiguration wraps something callable: either a lambda over a ParameterDictionary or a
 * reflected method. For a reflected method, Invoke first resolves a target object, then applies
 * the parameters to that object and builds the argument array. Under JavaScriptSerializer, every
 * LaunchConfiguration property is serialized, but MethodConfiguration exposes only Name.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace Galsanex.Common.Admin.Views
{
    public class LaunchConfiguration
    {
        /// <summary>
        /// Defaults to Window, so an instance built without setting Type launches as a window.
        /// </summary>
        private LaunchType _type = LaunchType.Window;
        public LaunchType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        
        public SizeConfiguration Size { get; set; }
        public string SignalToken { get; set; }
        public ReturnActionConfiguration ReturnAction { get; set; }
        /// <summary>
        /// Each access builds a new instance, so later With* calls never alter a shared object.
        /// </summary>
        public static LaunchConfiguration Window
        {
            get { return new LaunchConfiguration { Type = LaunchType.Window }; }
        }
        public static LaunchConfiguration Inline
        {
            get { return new LaunchConfiguration { Type = LaunchType.Inline }; }
        }
        public static LaunchConfiguration Signal
        {
            get { return new LaunchConfiguration { Type = LaunchType.Signal }; }
        }
        public static LaunchConfiguration InlineSlide
        {
            get { return new LaunchConfiguration { Type = LaunchType.InlineSlide }; }
        }
        public static LaunchConfiguration None
        {
            get { return new LaunchConfiguration { Type = LaunchType.None }; }
        }

        /// <summary>
        /// Sets the token on this instance and returns it, so calls chain, as in
        /// LaunchConfiguration.Signal.WithSignalToken(token).
        /// </summary>
        public LaunchConfiguration WithSignalToken(string token)
        {
            this.SignalToken = token;
            return this;
        }
        public LaunchConfiguration WithReturnAction(ReturnActionConfiguration action)
        {
            this.ReturnAction = action;
            return this;
        }
    }
    public class MethodConfiguration
    {
        /// <summary>
        /// Defaults to MethodInvoke; among the factories here, only LambdaMethod switches an
        /// instance to Lambda.
        /// </summary>
        private MethodType _type = MethodType.MethodInvoke;
        /// <summary>
        /// Every property except Name carries ScriptIgnore, so serializing a MethodConfiguration
        /// emits just Name.
        /// </summary>
        [ScriptIgnore]
        public MethodType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        public string Name { get; set; }
        [ScriptIgnore]
        public ParameterDictionary AcceptedParameters { get; set; }
        [ScriptIgnore]
        public System.Func<ParameterDictionary, object> Lambda { get; set; }
        [ScriptIgnore]
        public System.Reflection.MethodInfo Method { get; set; }
        /// <summary>
        /// When set, this configuration is invoked first, and its result becomes the target object
        /// for Method.
        /// </summary>
        [ScriptIgnore]
        public MethodConfiguration ApplyTo { get; set; }
        [ScriptIgnore]
        public MethodConfiguration MetaInfoMethod { get; set; }
        [ScriptIgnore]
        public Type ApplyToType { get; set; }
        [ScriptIgnore]
        public Uri Url { get; set; }

        public object Invoke(ParameterDictionary parameters)
        {
            return this.Invoke(parameters, null);
        }
        /// <summary>
        /// Dispatches on Type, and the matching delegate or method must be present or an exception
        /// is thrown. adjust_rulepaths is passed on only to a target that implements IValidates.
        /// </summary>
        public object Invoke(ParameterDictionary parameters, Func<List<Lib.Validation.RulePath>, IValidates, List<Lib.Validation.RulePath>> adjust_rulepaths)
        {
            // Replaces a null argument with an empty dictionary, because later steps call members
            // on parameters.
            parameters = parameters ?? new ParameterDictionary();
            if (Type == MethodType.Lambda)
            {
                if (Lambda == null) throw new Exception("The method is typed as a Lambda yet it contains no lambda!");
                return Lambda(parameters);
            }
            else if (Type == MethodType.MethodInvoke)
            {
                if (Method == null) throw new Exception("The method is typed as a method invoke yet its method is empty!");
                object result = null;
                object apply = null;
                if (ApplyTo != null)
                {
                    // Recurses with the same parameters but without adjust_rulepaths, so a chain
                    // of ApplyTo configurations resolves innermost first.
                    apply = ApplyTo.Invoke(parameters);
                }
                else if (ApplyToType != null)
                {
                    apply = Activator.CreateInstance(ApplyToType);
                }
                // Falls back to the declaring type when neither source is set or when ApplyTo
                // returned null.
                if (apply == null)
                {
                    Type declaredtype = Method.DeclaringType;
                    // Static classes are abstract and sealed, so they are never instantiated here
                    // and static methods run with a null target. Sealed declaring types are
                    // instantiated only for an instance method.
                    if (declaredtype.IsClass && !declaredtype.IsAbstract && (!declaredtype.IsSealed || !Method.IsStatic))
                    {
                        apply = Activator.CreateInstance(declaredtype);
                    }
                }
                if (apply != null)
                {
                    // The object returned by ApplyTo replaces the one passed in and becomes the
                    // target for the call.
                    apply = parameters.ApplyTo(apply);
                }
                if (adjust_rulepaths != null)
                {
                    IValidates valobj = apply as IValidates;
                    if (valobj != null)
                    {
                        valobj.SetValidationAdjustmentFunction(adjust_rulepaths);
                    }
                }

                // The argument array is built from Method's own signature, so one dictionary can
                // serve methods with different parameter lists.
                object[] appliedparams = parameters.CreateMethodParameters(Method, true);
                // For a static method, the target is ignored; an instance method with a null
                // target fails here.
                result = Method.Invoke(apply, appliedparams);
                return result;
            }
            else if (Type == MethodType.WebService)
            {
                throw new Exception("Web services are not supported in MethodConfiguration yet, sorry!");
            }
            // Any Type value not handled above yields null.
            return null;
        }



        /// <summary>
        /// An ambiguous name is rethrown as a plain Exception naming the type and method, while
        /// other lookup failures propagate unchanged. No target source is set, so Invoke falls back
        /// to the declaring type.
        /// </summary>
        public static MethodConfiguration MethodInvoke(Type target_type, string method_name)
        {
            try
            {
                var methodinfo = target_type.GetMethodFlat(method_name);
                return new MethodConfiguration { Method = methodinfo };
            }
            catch (System.Reflection.AmbiguousMatchException)
            {

                throw new Exception("An ambiguous method was found trying to get " + method_name + " on " + target_type.FullName);
            }

            
        }
        public static MethodConfiguration MethodInvoke(System.Reflection.MethodInfo method)
        {
            return new MethodConfiguration { Method = method };
        }
        /// <summary>
        /// Unlike the overload above, ambiguity stays an AmbiguousMatchException, with the original
        /// attached as the inner exception.
        /// </summary>
        public static MethodConfiguration MethodInvokeWithApply(Type target_type, string method_name, MethodConfiguration method_used_to_get_apply_object)
        {
            try
            {
                var methodinfo = target_type.GetMethodFlat(method_name);
                return MethodInvokeWithApply(methodinfo, method_used_to_get_apply_object);
            }
            catch (System.Reflection.AmbiguousMatchException xe)
            {
                throw new System.Reflection.AmbiguousMatchException("An ambiguous match for the type " + target_type.FullName + " on method " + method_name + " was found.", xe);
            }
        }
        public static MethodConfiguration MethodInvokeWithApply(System.Reflection.MethodInfo methodinfo, MethodConfiguration method_used_to_get_apply_object)
        {
            return new MethodConfiguration { Method = methodinfo, ApplyTo = method_used_to_get_apply_object };
        }
        /// <summary>
        /// Name is the only serialized member, so it is the value a client sees for this method.
        /// </summary>
        public static MethodConfiguration ReactionLambdaMethod(string UniqueMethodCommand, Func<ParameterDictionary, object> Lambda)
        {
            MethodConfiguration method = LambdaMethod(Lambda);
            method.Name = UniqueMethodCommand;
            return method;
        }
        /// <summary>
        /// ApplyToType makes Invoke create a fresh instance of target_type through Activator on
        /// every call, which needs a public parameterless constructor.
        /// </summary>
        public static MethodConfiguration MethodInvokeWithSimpleApply(Type target_type, string method_name)
        {
            return new MethodConfiguration
            {
                Method = target_type.GetMethodFlat(method_name),
                ApplyToType = target_type
            };
        }
        /// <summary>
        /// The method's declaring type and the instantiated target type can differ here. This
        /// parameter named MethodType hides the enum of that name inside this method.
        /// </summary>
        public static MethodConfiguration MethodInvokeWithSimpleApply(Type MethodType, string MethodName, Type ApplyToType)
        {
            return new MethodConfiguration
            {
                Method = MethodType.GetMethodFlat(MethodName),
                ApplyToType = ApplyToType
            };
        }
        public static MethodConfiguration LambdaMethod(Func<ParameterDictionary, object> lambda)
        {
            return new MethodConfiguration
            {
                Type = MethodType.Lambda,
                Lambda = lambda,
            };
        }

        /// <summary>
        /// Stores the metadata method on this instance and returns it for chaining, without
        /// invoking it.
        /// </summary>
        public MethodConfiguration WithMetaInfoMethod(MethodConfiguration metamethod)
        {
            this.MetaInfoMethod = metamethod;
            return this;
        }
    }

   
}
