using System;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Views.Portals.ExtendedCare;

namespace Galsanex.Platform.Application
{
	/// <summary>
    /// ExtendedCareParticipantJoinExtendedCareSession business logic should go into the CRUD Application Class <internal>App</internal>
	/// Please, see the Class
	/// <see cref="Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, System.Guid, ExtendedCareParticipantJoinExtendedCareSession.App>"/> for more details.
	/// </summary>
	[ExtendedCareParticipantJoinExtendedCareSession.CascadingDelete]
	public partial class ExtendedCareParticipantJoinExtendedCareSession :
		GalsanexPlatformObject<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession>,
		ITitleExpression<tw_ExtendedCareParticipantJoinExtendedCareSession>
	{
		#region Database Properties
		/// <summary>
		/// ExtendedCareParticipantJoinExtendedCareSessionID
		///
		/// A jalmeVo ExtendedCareParticipantJoinExtendedCareSession is defined by the
		/// following properties.  		
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Extended Care Participant Join Extended Care Session")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid ExtendedCareParticipantJoinExtendedCareSessionID { get; set; }

		/// <summary>
		/// ExtendedCareParticipantID
		///
		/// see the tw_ExtendedCareParticipant class <see cref="tw_ExtendedCareParticipant"/>
		/// for more details.
		/// </summary>
		[PicklistField(PicklistName = typeof(ExtendedCareParticipant.ExtendedCareParticipantPickList), Mode = PicklistMode.SelectList)]
		[ForeignKey(typeof(ExtendedCareParticipant), null, "ExtendedCareParticipantTitle", "Extended Care Participant")]
		[IsRequired]
		[NiceName("Extended Care Participant")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ExtendedCareParticipantID { get; set; }

		/// <summary>
		/// ExtendedCareSessionID
		///
		/// see the tw_ExtendedCareSession class <see cref="tw_ExtendedCareSession"/>
		/// for more details.
		/// </summary>
		[PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionNewPickList), Mode = PicklistMode.SelectList)]
		[ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Extended Care Session")]
		[IsRequired]
		[NiceName("Extended Care Session")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ExtendedCareSessionID { get; set; }

		/// <summary>
		/// PreferredExtendedCareSessionGroupID
		///
		/// see the tw_ExtendedCareSessionGroup class <see cref="tw_ExtendedCareSessionGroup"/>
		/// for more details.
		/// </summary>
		[PicklistField(PicklistName = typeof(ExtendedCareSessionGroupInSessionPickList), Mode = PicklistMode.SelectList, DynamicPropertyName = "ExtendedCareSessionID")]
		[ForeignKey(typeof(ExtendedCareSessionGroup), "Title", "PreferredExtendedCareSessionGroupTitle", "Preferred Session Group")]
		[NiceName("Preferred Session Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? PreferredExtendedCareSessionGroupID { get; set; }

		/// <summary>
		/// MultiPartFormInstanceID
		///
		/// see the tw_MultiPartFormInstance class <see cref="tw_MultiPartFormInstance"/>
		/// for more details.
		/// </summary>
		[PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.SelectList)]
		[ForeignKey(typeof(MultiPartFormInstance), "Description", "MultiPartFormInstanceTitle", "Multi Part Form Instance")]
		[NiceName("Multi Part Form Instance")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? MultiPartFormInstanceID { get; set; }

		/// <summary>
		/// Notes
		///
		/// The notes associated with this ExtendedCareSignup.
		/// </summary>
		[NiceName("Notes")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(2000)]
		[NewValue("")]
		[IsTextArea]
		public string Notes { get; set; }

		/// <summary>
		/// IsApproved
		///
		/// Indicates whether or not this ExtendedCareSignup was approved
		/// by one of the administrative users.
		/// </summary>
		[IsRequired]
		[NiceName("Is Approved")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool IsApproved { get; set; }
		#endregion Database Properties

		#region Auditing Fields
        /// <summary>
        /// Created
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /// <summary>
        /// CreatedBy
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Modified
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        /// <summary>
        /// ModifiedBy
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
        #endregion Auditing Fields

		#region Methods
        /// <summary>
        /// ExtendedCareParticipantJoinExtendedCareSession Constructor.  This overload of the constructor will create an
        /// empty ExtendedCareParticipantJoinExtendedCareSession object.
        /// <br />
		/// ExtendedCareParticipantJoinExtendedCareSession inherits from
		/// <see cref="Galsanex.Common.Lib.Application.GalsanexObject`2"/> for details on how
		/// ExtendedCareParticipantJoinExtendedCareSession tunnels into
		/// <see cref="Galsanex.Common.Lib.Application.LinqGalsanexObjectHelper`3"/> which gives you
		/// functionality like:
        /// <list type="bullet">
        ///        <listheader>
        ///		      <description>SetPropertyValue()</description>
        ///		      <description>GetPropertyValue()</description>
        ///	      </listheader>
        /// </list>
        /// to name a few.  Though see the online documentation or the documentation in the source for
		/// <see cref="Galsanex.Common.Lib.Application.LinqGalsanexObjectHelper`3"/> for more details on how
        /// ExtendedCareParticipantJoinExtendedCareSession works.
        /// </summary>
		/// <returns><see cref="Galsanex.Common.Lib.Application.GalsanexObject`2"/></returns>
		public ExtendedCareParticipantJoinExtendedCareSession(
		) :
			base()
		{
		}

        /// <summary>
        /// ExtendedCareParticipantJoinExtendedCareSession Constructor. This overload of the constructor is used to create
        /// a ExtendedCareParticipantJoinExtendedCareSession from an existing Galsanex database object.
        /// <br />
		/// ExtendedCareParticipantJoinExtendedCareSession inherits from
		/// <see cref="Galsanex.Common.Lib.Application.GalsanexObject`2"/> for details on how
		/// ExtendedCareParticipantJoinExtendedCareSession tunnels into
		/// <see cref="Galsanex.Common.Lib.Application.LinqGalsanexObjectHelper`3"/> which gives you
		/// functionality like:
        /// <list type="bullet">
        ///        <listheader>
        ///		      <description>SetPropertyValue()</description>
        ///		      <description>GetPropertyValue()</description>
        ///	      </listheader>
        /// </list>
        /// to name a few.  Though see the online documentation or the documentation in the source for
		/// <see cref="Galsanex.Common.Lib.Application.LinqGalsanexObjectHelper`3"/> for more details on how
        /// ExtendedCareParticipantJoinExtendedCareSession works.
        /// </summary>
		/// <returns><see cref="Galsanex.Common.Lib.Application.GalsanexObject`2"/></returns>
		public ExtendedCareParticipantJoinExtendedCareSession(
			tw_ExtendedCareParticipantJoinExtendedCareSession obj
		) : base(obj)
        {
        }

        #endregion

        #region Extention Methods
		/// <summary>
		/// Extend the datacontext timeout of the ExtendedCareParticipantJoinExtendedCareSession.
        /// </summary>
        /// <returns><see cref="System.Data.Linq.DataContext"/></returns>
        public override DataContext GetDataContext()
        {

			// LINQ to SQL reads CommandTimeout in seconds, so 36000 lets one command run for up to
			// ten hours before it is cancelled. Every context for this class gets this timeout,
			// including the bulk sign-up queries, which run through NewDataContext.
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }


        /// <summary>
        /// An explicit Data Context for jalmeVo ExtendedCareParticipantJoinExtendedCareSession tables.
        /// </summary>
        /// <returns><see cref="Galsanex.Platform.Application.Data.PlatformDataContext"/></returns>
		protected static PlatformDataContext NewDataContext
		{
			// A static member cannot call the instance GetDataContext, so a throwaway instance is
			// built only to reach it. That way static callers get the same connection string and
			// long timeout. Each read returns a new context that the caller owns and must dispose,
			// as the App methods do with using.
			get { return new ExtendedCareParticipantJoinExtendedCareSession().GetDataContext() as PlatformDataContext; }
		}

		/// <summary>
		/// Implements ITitleExpression<tw_ExtendedCareParticipantJoinExtendedCareSession>
		/// </summary>
		/// <returns><see cref="Expression`Func`tw_ExtendedCareParticipantJoinExtendedCareSession, string``"/></returns>
		Expression<Func<tw_ExtendedCareParticipantJoinExtendedCareSession, string>> ITitleExpression<tw_ExtendedCareParticipantJoinExtendedCareSession>.GetTitleExpression(DataContext ctx)
		{

			//Firstname Lastname
			ParameterExpression j = Expression.Parameter(typeof(tw_ExtendedCareParticipantJoinExtendedCareSession), "j");

			// The title is built as an expression tree so LINQ to SQL can turn it into SQL. It
			// reaches the person through the participant navigation twice and joins the parts with
			// string.Concat(string, string): Firstname + " " + Lastname. For example, "Jane" and
			// "Doe" give "Jane Doe". This is the reverse of the "Lastname, Firstname" order used
			// for PersonTitle in AdditionalSelections.
			return Expression.Lambda<Func<tw_ExtendedCareParticipantJoinExtendedCareSession, string>>(

				Expression.Add(
					Expression.Add(
						Expression.Property(
							Expression.Property(
								Expression.Property(j, typeof(tw_ExtendedCareParticipantJoinExtendedCareSession).GetMethod("get_tw_ExtendedCareParticipant")),
								typeof(tw_ExtendedCareParticipant).GetMethod("get_tw_Person")),
							typeof(tw_Person).GetMethod("get_Firstname")),
						Expression.Constant(" ", typeof(string)),
						typeof(string).GetMethod("Concat", new Type[]{typeof(string), typeof(string)})						
					),
					Expression.Property(
						Expression.Property(
							Expression.Property(j, typeof(tw_ExtendedCareParticipantJoinExtendedCareSession).GetMethod("get_tw_ExtendedCareParticipant")),
							typeof(tw_ExtendedCareParticipant).GetMethod("get_tw_Person")),
						typeof(tw_Person).GetMethod("get_Lastname")),
					typeof(string).GetMethod("Concat", new Type[]{typeof(string), typeof(string)})
				),
				j
			);
		}

		/// <summary>
		/// GetSystemClassId() override for the GalsanexObject this was our simple way to get the software to determine if an object
		/// is storable, lookup-able, or other.
		/// </summary>
		/// <returns>int</returns>
		public override int GetSystemClassId()
		{
			// A fixed number the framework uses to identify this class. Other code that refers to
			// this class by id must use the same value.
			return 8004;
		}

        /// <summary>
        /// SecurableName() override for a string that uniquely identifies this object in the securables map table.
        /// </summary>
        /// <returns><see cref="string"/></returns>
        public override string SecurableName
        {
            get
            {
			// This is a literal, not the type name, so renaming the class leaves the securables
			// key unchanged. A change here must match the entries already in the securables map
			// table.
			return "ExtendedCareParticipantJoinExtendedCareSession";
            }
        }
		#endregion Methods
    }
}
