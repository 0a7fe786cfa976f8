/*
 * Maps the tw_Setting table to a Setting entity whose attributes drive validation, display, search
 * and new-record defaults, and gathers the logic around it in nested classes. App finds the
 * concrete ISetting classes in the Person assembly and, through Reconcile, inserts a row for each
 * Key not yet in the table before asking that class to set its default value; Get finds a row by
 * Key. CascadingDelete deletes or counts a setting's SettingValue rows before the setting itself
 * goes. SettingPickList offers the settings as Title/SettingID pairs, and Full is the shape search
 * results come back in. App's own queries each open a fresh PlatformDataContext through
 * NewDataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Data;
using System.Data.Linq.Mapping;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using TraxList = Galsanex.Platform.Application.ClientSettings.ISetting;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Fixes the order in which these properties are generated; the audit fields below are not in
    /// the list.
    /// </summary>
    [GenerateOrderAttribute( new string[] { "SettingID", "Title", "Description", "Key", "SettingCategory", "PickListType" } )]
    [Setting.CascadingDelete]
    public class Setting : GalsanexPlatformObject<Setting, tw_Setting>
    {
        /// <summary>
        /// The new values the properties below name; each one stands for the NewValue special value of the same name.
        /// </summary>
        public enum SpecialValue { NewPrimaryKey = NewValue.SpecialValue.NewPrimaryKey, Now = NewValue.SpecialValue.Now }

        #region PROPERTIES

        // On a new record this key is filled with a fresh primary key by the NewPrimaryKey special
        // value; the field stays hidden and disabled in forms.
        [PrimaryKey]
        [NewValue( (NewValue.SpecialValue)Setting.SpecialValue.NewPrimaryKey )]
        [IsRequired]
        [NiceName( "Setting" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid SettingID { get; set; }

        // Required and capped at 100 characters; Reconcile copies it from the client setting
        // class's Title.
        [IsRequired]
        [NiceName( "Title" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength( 100 )]
        [Searchable]
        [NewValue( "" )]
        public String Title { get; set; }

        // Up to 1000 characters, edited in a text area; the single-setting Reconcile stores an
        // empty string here.
        [NiceName( "Description" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength( 1000 )]
        [Searchable]
        [NewValue( "" )]
        [IsTextArea]
        public String Description { get; set; }

        // Get and both Reconcile overloads look a setting up by this value, so it is what ties a
        // row to an ISetting class.
        [IsRequired]
        [NiceName( "Key" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength( 100 )]
        [Searchable]
        [NewValue( "" )]
        public String Key { get; set; }

        // Reconcile fills this from the client setting's CategoryTitle.
        [NiceName( "Setting Category" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public String SettingCategory { get; set; }

        [NiceName( "Custom Drop-Down List" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public String PickListType { get; set; }

        // Set to the current time on a new record and shown with date and time; disabled, so forms
        // do not edit it.
        [IsRequired]
        [NiceName( "Created" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue( (NewValue.SpecialValue)Setting.SpecialValue.Now )]
        [DatetimeDisplay( Display = DatetimeDisplayEnum.DateTime )]
        public DateTime Created { get; set; }

        [NiceName( "Created By" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        // Defaults to the current time on a new record, like Created, and is likewise not editable
        // in forms.
        [IsRequired]
        [NiceName( "Modified" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue( (NewValue.SpecialValue)Setting.SpecialValue.Now )]
        [DatetimeDisplay( Display = DatetimeDisplayEnum.DateTime )]
        public DateTime Modified { get; set; }

        [NiceName( "Modified By" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        
        #endregion

        #region CONSTRUCTORS

        public Setting()
        {
        }

        public Setting( tw_Setting obj )
            : base( obj )
        {
        }

        #endregion

        #region DATA CONTEXT

        // Each call builds a new context, and the caller owns and disposes it.
        // DataContext.CommandTimeout counts seconds, so 36000 lets one command run for up to 10
        // hours.
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext( GetConnectionString() ) { CommandTimeout = 36000 };
        }

        // Creates a throwaway Setting only to reach GetDataContext, so every read of this property
        // returns a separate context that must sit in a using block.
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new Setting().GetDataContext() as PlatformDataContext;
            }
        }

        #endregion

        #region SYSTEM


        // Any caller that asks Setting for its system class id gets this exception.
        public override int GetSystemClassId()
        {
            throw new Exception( "The type Setting does not have its SystemClassId set!" );
        }

        public override String SecurableName
        {
            get
            {
                return "Setting";
            }
        }

        #endregion


        #region APP
        // CRUD logic for Setting keyed by Guid, with Full as the search-result type.
        public class App : GalsanexCrudApplicationLogic<Setting, tw_Setting, Full, Guid, App>
        {
            /// <summary>
            /// Runs over every client setting class, unlike the overload below, which handles a
            /// single one.
            /// </summary>
            public static ValidationResultCollection Reconcile()
            {
                var result = ValidationResultCollection.Success;

                // The classes are found and instantiated before the lock is taken, so reflection
                // does not run while other threads wait on it.
                var client_settings = GetClientSettingClasses();
                // Under SettingValue.App.Set's lock, so no request adds a row between the read and
                // the inserts.
                lock ( SettingValue.App._setting_values_lock )
                using ( var ctx = NewDataContext )
                {
                    // Because settings is an in-memory snapshot, the deferred missing query gives
                    // the same set in Count() and in the foreach, even after rows are inserted.
                    var settings = ctx.tw_Settings.ToList();
                    // All rows are loaded first, so keys are compared in memory with exact,
                    // case-sensitive string equality. Classes sharing a Key (the client's and the
                    // user's CurrentTerm) add one row.
                    var missing = client_settings
                            .Where( x => settings.Where( s => s.Key == x.Key ).Count() == 0 )
                            .GroupBy( x => x.Key ).Select( x => x.First() );

                    // If a key is shared and missing, GroupBy keeps only the first class, so only
                    // that instance gets SetDefaultValue.
                    if ( missing.Count() > 0 )
                    {
                        foreach ( var client_setting in missing )
                        {
                            var db_setting = New();
                            db_setting.Key = client_setting.Key;
                            db_setting.Title = client_setting.Title;
                            db_setting.SettingCategory = client_setting.CategoryTitle;
                            // Results are summed, so one failed insert marks the whole collection
                            // but does not stop the loop.
                            result += Update( db_setting );
                            // Called after Update whether or not the insert succeeded.
                            client_setting.SetDefaultValue();
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// Takes no lock; if the row already exists it returns Success and leaves the stored
            /// setting untouched.
            /// </summary>
            public static ValidationResultCollection Reconcile( ISetting client_setting )
            {
                var db_setting = Get( client_setting.Key );
                if ( db_setting == null )
                {
                    db_setting = New();
                    db_setting.Key = client_setting.Key;
                    db_setting.Title = client_setting.Title;
                    db_setting.SettingCategory = client_setting.CategoryTitle;
                    db_setting.Description = "";
                    var result = Update( db_setting );
                    client_setting.SetDefaultValue();

                    return result;
                }

                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Returns null when no row has this Key; the Where runs as SQL, so case matching
            /// follows the column's collation rather than C# string equality.
            /// </summary>
            public static Setting Get( String Key )
            {
                using ( var ctx = NewDataContext )
                {
                    // FirstOrDefault runs the query inside the using block, before the context is
                    // disposed.
                    return ctx.tw_Settings
                              .Where( x => x.Key == Key )
                              .Select( x => new Setting( x ) )
                              .FirstOrDefault();
                }
            }

            /// <summary>
            /// Scans the assembly that holds Person for classes that implement ISetting and are
            /// neither interfaces nor abstract, and makes a new instance of each on every call;
            /// Activator.CreateInstance throws if such a class has no public parameterless
            /// constructor.
            /// </summary>
            public static List<TraxList> GetClientSettingClasses()
            {
                var ics = typeof( TraxList );

                return typeof( Person ).Assembly
                    .GetTypes()
                    .Where( x => ics.IsAssignableFrom( x ) && !x.IsInterface && !x.IsAbstract )
                    .Select( x => Activator.CreateInstance( x ) as TraxList )
                    .ToList();
            }
        }
        #endregion

        #region SYSTEM FILTERS
        public class SystemFilters
        {
        }
        #endregion

        #region CASCADING DELETE
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns plain success for anything that is not a Setting. Unconfirmed, it only
            /// counts the child SettingValue rows and adds an AreYouSure warning; confirmed, it
            /// deletes them.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete( object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx )
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                var entity = to_delete as Setting;
                if ( entity == null )
                    return results;

                // The child deletes share this read-committed scope, which commits only when every
                // result so far is successful.
                using ( var trans = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted() )
                {
                    string warnings = "";
                    // Stays at -1 unless the unconfirmed branch reads a count.
                    int warnCount = -1;
                    var child_SettingValue_list = SettingValue.App.GetBySettingID( entity.SettingID );
                    if ( child_SettingValue_list != null && child_SettingValue_list.TotalRecords > 0 )
                    {
                        if ( Confirmed )
                        {
                            foreach ( var child in child_SettingValue_list )
                                results += SettingValue.App.Delete( child.SettingValueID, true );
                        }
                        else
                        {
                            // Example: 3 child rows unconfirmed gives the warning "<b>3</b>
                            // Setting Values will also be deleted.<br/>".
                            warnCount = child_SettingValue_list.TotalRecords.GetValueOrDefault();
                            if ( warnCount > 0 )
                                warnings += string.Format( "<b>{0}</b> Setting Values will also be deleted.<br/>", warnCount );
                        }
                    }

                    // The AreYouSure result is what asks the user to confirm; calling again with
                    // Confirmed true takes the delete branch instead.
                    if ( !string.IsNullOrEmpty( warnings ) && results.WasSuccessful )
                        results.AddResult( new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.AreYouSure, Message = "Are you sure you want to delete this record?<br/><br/>" + warnings } );

                    if ( results.WasSuccessful )
                        trans.Complete();

                    return results;
                }
            }
        }
        #endregion

        #region FINDERS
        // Gives Full its own XML type name, so it serializes apart from Setting.
        [System.Xml.Serialization.XmlType( "SettingFull", Namespace = "https://schemas.example/SettingFull" )]
        public class Full : Setting, IExtend<Setting, Full>
        {
            public Full() { }
            public Full( object obj )
            {
                // Copies matching values from obj onto this instance through
                // ApplicationCommon.Apply.
                ApplicationCommon.Apply( this, obj );
            }
            public Full( object[] args )
            {
                ApplicationCommon.Apply( this, args );
            }
        }
        #endregion

        #region PICKLIST
        public class SettingPickList : PickList
        {
            /// <summary>
            /// The key argument does not narrow the search; every setting is returned, sorted by
            /// Title unless mod already has a sort.
            /// </summary>
            public override List<PickListItem> GetItems( object key )
            {
                var result = new List<PickListItem>();
                QueryModifier mod = Common.Lib.QueryModifier.EnsureDefaultSorting( null, "Title" );
                PagedResult<Full> list = null;
                bool SearchListForTrue = true;

                var parms_key = key as ParameterDictionary ?? new ParameterDictionary();

                if ( SearchListForTrue )
                    list = App.Search( mod );

                // An empty result yields a single placeholder item with a null value, so the
                // drop-down is never empty.
                if ( list == null || list.TotalRecords == 0 )
                {
                    return new List<PickListItem> { new PickListItem( "None to display", null ) };
                }

                // Shows the Title and uses the SettingID Guid string as the item value.
                foreach ( var r in list )
                    result.Add( new PickListItem( r.Title.ToString(), r.SettingID.ToString() ) );

                return result;
            }


            public override Type OperatingOnType
            {
                get
                {
                    return typeof( Setting );
                }
                // Assigned values are ignored; the getter always returns typeof(Setting).
                set
                {
                }
            }

            /// <summary>
            /// Finder view paired with this pick list.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof( SettingView );
                }
            }
        }
        #endregion
    }
}
