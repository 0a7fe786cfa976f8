/*
 * Builds the edit, save, delete and modification-info commands for a CRUD view whose records are
 * identified by two primary keys. Edit, Save and ViewModificationData map the two key names, read
 * from a new instance of T, onto FirstPrimaryKeyID/SecondPrimaryKeyID or FirstID/SecondID. Edit,
 * Save and Delete find application-logic methods by name and parameter types. Saving creates an
 * application-logic instance on each call, inserts or updates depending on new mode, reloads the
 * full object and returns a redirect that carries both of its keys. New and existing records share
 * one save configuration.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Represents a CRUD view for objects identified by a compound (two-part) primary key.
    /// </summary>
    /// <typeparam name="T">The type of the LINQ object being edited.</typeparam>
    /// <typeparam name="TFull">The full LINQ object used for display.</typeparam>
    /// <typeparam name="Tapplogic">The type of the backend application logic.</typeparam>
    /// <typeparam name="Tdata">The underlying data object.</typeparam>
    /// <typeparam name="TPrimaryKey0">The type of the first primary key.</typeparam>
    /// <typeparam name="TPrimaryKey1">The type of the second primary key.</typeparam>
    public abstract class CrudViewBaseCompound<T, TFull, Tapplogic, Tdata,TPrimaryKey0, TPrimaryKey1> : CrudViewBase<T, TFull,Tapplogic,Tdata>
        where T : GalsanexLinqObject<T,Tdata>
        where TFull : class,IGalsanexLinqObject
        where Tapplogic : GalsanexCrudApplicationLogicCompound<T,Tdata,TFull,TPrimaryKey0,TPrimaryKey1,Tapplogic>
        where Tdata : class
    {
        #region "Configuration properties"

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                // GetFull is looked up by its signature, so the application logic must expose
                // GetFull(TPrimaryKey0, TPrimaryKey1) for this lookup to find it.
                return MethodConfiguration.MethodInvoke(GetAppLogicMethod("GetFull", typeof(TPrimaryKey0), typeof(TPrimaryKey1)));
            }
        }

        public override StateConfiguration Edit
        {
            get
            {
                // The mapping below reads positions 0 and 1, so T must report at least two key
                // names.
                var pkNames = GetPrimaryKeyNames();

                return new StateConfiguration()
                {
                    PropertyName = "Edit",
                    Command = "EDIT",
                    LayoutCommand = "EDITFORM",
                    Method = this.EditMethodConfiguration,
                    OperatingOnTypes = new List<Type>() { typeof(T) },
                    Label = this.EditButtonLabel,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    ParameterMapping = new ParameterMap(pkNames[0], "FirstPrimaryKeyID").AddTo(pkNames[1], "SecondPrimaryKeyID"),
                    Mask = "Loading...",
                    SecureWith = GetSecureWith("EDIT")
                };
            }
        }

        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((args) =>
                    {
                        // A fresh application-logic instance is created on every save from
                        // GetAppLogicType and cast to the compound base, so SaveNew, Update and
                        // the reflected GetFull all run on that one instance.
                        var ctx = (GalsanexCrudApplicationLogicCompound<T, Tdata, TFull, TPrimaryKey0, TPrimaryKey1, Tapplogic>)System.Activator.CreateInstance(GetAppLogicType());
                        var context = ContextProperties.GetLinqContext();
                        var currentUser = ContextProperties.GetCurrentUser();
                        var journal = ContextProperties.GetModificationJournal();
                        // The submitted form values in args.CurrentData are wrapped in a
                        // ParameterDictionary for the save call.
                        var updatedData = new ParameterDictionary(args.CurrentData);
                        T data;
                        // IsNewMode decides between inserting and updating. SaveNew also returns
                        // the inserted object through data, which nothing below reads.
                        if (IsNewMode())
                            ctx.SaveNew(currentUser, journal, context, out data, updatedData);
                        else
                            ctx.Update(currentUser, journal, context, updatedData);

                        var Method = GetAppLogicMethod("GetFull", typeof(TPrimaryKey0), typeof(TPrimaryKey1));
                        var t = ctx;
                        // The full object is reloaded by invoking GetFull with args.ParameterList.
                        // If the result is not an IGalsanexLinqObject, the as-cast yields null and
                        // the null-conditionals below pass null for both keys.
                        var data2 = Method.Invoke(t, args.ParameterList) as IGalsanexLinqObject;
                        // The dirty flag is cleared only after the insert or update and the reload
                        // have finished without throwing.
                        IsDirty(false);
                        // The anonymous result pairs a redirect to GetFull, keyed by the reloaded
                        // object's two primary keys and carrying that object as CurrentFormData,
                        // with the reloaded object as CurrentData.
                        return new
                        {
                            SuccessRedirect = MethodExecutionResult.Redirect<Tapplogic>("GetFull", new { FirstPrimaryKeyID = ((IGalsanexLinqObject)data2)?.PrimaryKeys[0], SecondPrimaryKeyID = ((IGalsanexLinqObject)data2)?.PrimaryKeys[1] }, false, data2, "CurrentFormData"),
                            CurrentData = data2
                        };
                    });
            }
        }

        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                // The same lambda serves new records, because IsNewMode inside it picks SaveNew or
                // Update.
                return SaveMethodConfiguration;
            }
        }

        public override ActionConfiguration Save
        {
            get
            {
                var pkNames = GetPrimaryKeyNames();

                return new ActionConfiguration()
                {
                    PropertyName = "Save",
                    Command = "SAVE",
                    Method = SaveMethodConfiguration,
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
                    ParameterMapping = new ParameterMap(pkNames[0], "FirstPrimaryKeyID").AddTo(pkNames[1], "SecondPrimaryKeyID"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(T) },
                    Mask = "Saving...",
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    SecureWith = GetSecureWith("EDIT")
                };
            }
        }

        public override MethodConfiguration DeleteMethodConfiguration
        {
            get
            {
                // The delete target must match (TPrimaryKey0, TPrimaryKey1, bool). The bool
                // parameter gets no entry in the mapping below.
                return MethodConfiguration.MethodInvoke(GetAppLogicMethod("Delete", typeof(TPrimaryKey0), typeof(TPrimaryKey1), typeof(bool)));
            }
        }

        /// <summary>
        /// Delete accepts several selected rows (RequiredAndEnableOnWithMulti), shows
        /// DeleteConfirmation first and is secured under "DELETE", while Edit and Save use "EDIT".
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var pkNames = GetPrimaryKeyNames();

                return new ActionConfiguration()
                {
                    PropertyName = "Delete",
                    Command = "DELETE",
                    Method = DeleteMethodConfiguration,
                    Label = this.DeleteLabel,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    ParameterMapping = new ParameterMap(pkNames[0], "FirstPrimaryKeyID").AddTo(pkNames[1], "SecondPrimaryKeyID"),
                    OperatingOnTypes = new List<Type>() { typeof(T)},
                    CausesDataChange = true,
                    Mask = "Deleting",
                    Confirmation = this.DeleteConfirmation,
                    SecureWith = GetSecureWith("DELETE")
                };
            }
        }

        public override ViewLinkConfiguration ViewModificationData
        {
            get
            {
                var pkNames = GetPrimaryKeyNames();

                // The modification viewer opens in a window and receives the keys as FirstID and
                // SecondID rather than the PrimaryKeyID names.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(Views.IModifiableViewer),
                    Command = "VIEW",
                    Label = LabelConfiguration.TextAndIconAndQtip("Created and Modified Info", "tw-icon-creation", "View Created and Modified Information"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap(pkNames[0],"FirstID")
                    {
                        {pkNames[1],"SecondID" }
                    }
                };
            }
        }

        #endregion //"Configuration properties"

        #region "Class methods"

        /// <summary>
        /// Gets the primary key names in a string array.
        /// </summary>
        /// <returns>The primary key names, or null if the object does not expose them.</returns>
        private string[] GetPrimaryKeyNames()
        {
            // A throwaway instance of T is created through its parameterless constructor only to
            // read PrimaryKeyNames. This happens on every getter that calls this method.
            var x = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
            if (x != null)
                return x.PrimaryKeyNames;

            // Null is returned when T does not implement IGalsanexLinqObject.
            return null;
        }

        #endregion
    }
}
