/*
 * Stores and grades one registration's result for one gradebook entry, held as points, a
 * percentage, out-of points or a scale/notation reference, with CRUD and query helpers in the
 * nested App class. Grade input arrives as text through TryToUpdateFromGradebook or
 * DeriveValueAndUpdate, which find or create the row, interpret the text against special notations
 * and scale items, save, and return display strings. CalculateGradeOrPointsDisplay turns a stored
 * row into display values, using GetCalculatedPointsFor to convert each grading type into points
 * on the entry's TotalPoints scale. Special notations and scale items share the single
 * GradebookScaleItemID column, so every reader tells them apart by which list the id is found in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Explain;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The CascadingDelete attribute ties the nested CascadingDelete class below to this type, so
	/// its OnBeforeDelete runs before a row is removed.
	/// </summary>
	[RegistrationJoinGradebookEntry.CascadingDelete]
	public class RegistrationJoinGradebookEntry : GalsanexPlatformObject<RegistrationJoinGradebookEntry, Data.tw_RegistrationJoinGradebookEntry>
	{
		//Default constructor
		public RegistrationJoinGradebookEntry() {}
		
		// Special constructor to quickly set the Linq linked object
		public RegistrationJoinGradebookEntry(tw_RegistrationJoinGradebookEntry obj)
			: base(obj) {}			

    	/// <summary>
    	/// Given a fresh Guid when a new object is created, so callers of App.New never set it
    	/// themselves.
    	/// </summary>
    	[NewValue(NewValue.SpecialValue.NewGuid)]
    	[PrimaryKey]
    	[DataField]
    	[NiceName("Registration Join Gradebook Entry")]
    	[Sortable]
    	[Hidden]
    	[Disabled]
    	[DoNotEncode]
		[IsRequired]
    	public Guid RegistrationJoinGradebookEntryID {get;set;}
    	
    	/// <summary>
    	/// Required; the picker and foreign key let a registration be chosen by its title rather
    	/// than its Guid.
    	/// </summary>
    	[DataField]
		[IsRequired]
    	[NiceName("Registration")]
    	[Sortable]
		[ForeignKey(typeof(Registration), null, "RegistrationTitle", "Registration")]
		[DoNotEncode]
		[PicklistField(PicklistName=typeof(Registration.RegistrationPickList), Mode=PicklistMode.Picker)]
    	public Guid RegistrationID {get;set;}
    	
    	[DataField]
		[IsRequired]
    	[NiceName("Gradebook Entry")]
    	[Sortable]
		[ForeignKey(typeof(GradebookEntry), "Title", "GradebookEntryTitle", "Gradebook Entry")]
		[DoNotEncode]
		[PicklistField(PicklistName=typeof(GradebookEntry.GradebookEntryPickList), Mode=PicklistMode.Picker)]
    	public Guid GradebookEntryID {get;set;}
    	
    	/// <summary>
    	/// Used only when the entry's GradingType is "Points"; null means no points are stored.
    	/// </summary>
    	[DataField]
    	[NiceName("Points")]
    	[Sortable]
    	[DoNotEncode]
    	public Decimal? Points {get;set;}
    	
    	/// <summary>
    	/// Holds either a GradebookScaleItemTemplateID or a GradebookSpecialNotationItemID; the
    	/// write paths below store both kinds here, and readers find out which by matching against
    	/// the notation list or the scale item list.
    	/// </summary>
    	[DataField]
    	[NiceName("Gradebook Scale Item")]
    	[Sortable]
    	[DoNotEncode]
    	public Guid? GradebookScaleItemID {get;set;}
    	
    	/// <summary>
    	/// Raw score for "Out Of" grading, measured against the entry's OutOfTotalPoints rather
    	/// than its TotalPoints.
    	/// </summary>
    	[DataField]
    	[NiceName("Out Of Points")]
    	[Sortable]
    	[DoNotEncode]
    	public Decimal? OutOfPoints {get;set;}
    	
    	/// <summary>
    	/// Stored as a fraction, not a whole percent: TryToUpdateFromGradebook divides input by
    	/// 100, so "85" is saved as 0.85.
    	/// </summary>
    	[DataField]
    	[NiceName("Percentage")]
    	[Sortable]
    	[DoNotEncode]
    	public Decimal? Percentage {get;set;}
    	
    	/// <summary>
    	/// Set to the current time on creation and shown disabled, so the form does not edit it.
    	/// </summary>
    	[DataField]
		[IsRequired]
    	[NiceName("Created")]
    	[Sortable]
    	[NewValue(NewValue.SpecialValue.Now)]
    	[Disabled]
    	[DoNotEncode]
    	public DateTime Created {get;set;}
    	
    	[DataField]
    	[NiceName("Created By")]
    	[Sortable]
    	[Disabled]
    	[DoNotEncode]
    	public Guid? CreatedBy {get;set;}
    	
    	[DataField]
		[IsRequired]
    	[NiceName("Modified")]
    	[Sortable]
    	[NewValue(NewValue.SpecialValue.Now)]
    	[Disabled]
    	[DoNotEncode]
    	public DateTime Modified {get;set;}
    	
    	[DataField]
    	[NiceName("Modified By")]
    	[Sortable]
    	[Disabled]
    	[DoNotEncode]
    	public Guid? ModifiedBy {get;set;}
		
        /// <summary>
        /// Each call builds a new PlatformDataContext; CommandTimeout is in seconds, so 36000
        /// allows a single command to run up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
        	return new PlatformDataContext(this.GetConnectionString()){CommandTimeout=36000};
        }
        
		/// <summary>
		/// Creates a throwaway instance only to reach the instance method GetDataContext; each
		/// access returns a new context that the caller must dispose, as the using blocks below do.
		/// </summary>
		protected	static PlatformDataContext NewDataContext
		{
			get
			{
				return new RegistrationJoinGradebookEntry().GetDataContext() as PlatformDataContext;
			}
		}
		
        /// <summary>
        /// Always throws, so any caller that asks this type for a system class id gets an
        /// exception.
        /// </summary>
        public override int GetSystemClassId() { throw new Exception("The type RegistrationJoinGradebookEntry does not have its SystemClassId set!");}

		public override string SecurableName { get { return "RegistrationJoinGradebookEntry";	} }
	
		public class App : GalsanexCrudApplicationLogic<RegistrationJoinGradebookEntry
                                                     , tw_RegistrationJoinGradebookEntry
                                                     , Full
                                                     , Guid
                                                     , App>
	    {
			/// <summary>
			/// Shared by all threads; only TryToUpdateFromGradebook takes it, so two grade entries
			/// from that method never interleave their find-or-create and save steps in the same
			/// process.
			/// </summary>
			private static object _key_to_the_entry = new object();
			
			/// <summary>
			/// Adds the filter to the caller's modifier in place, so a modifier passed in keeps the
			/// GradebookEntryID filter after the call.
			/// </summary>
			public static PagedResult<Full> GetByGradebookEntryID(Guid GradebookEntryID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("GradebookEntryID", typeof(Guid).ToString(), GradebookEntryID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Creates an unsaved object with GradebookEntryID preset through the base New
			/// parameter dictionary.
			/// </summary>
			public static RegistrationJoinGradebookEntry NewWithGradebookEntryID(Guid GradebookEntryID)
			{
				return New(new ParameterDictionary().AddTo("GradebookEntryID", GradebookEntryID));
			}
			
			/// <summary>
			/// Like GetByGradebookEntryID, this mutates any modifier passed in by adding the
			/// RegistrationID filter.
			/// </summary>
			public static PagedResult<Full> GetByRegistrationID(Guid RegistrationID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("RegistrationID", typeof(Guid).ToString(), RegistrationID.ToString()));
				return Search(modifier);
			}

			public static RegistrationJoinGradebookEntry NewWithRegistrationID(Guid RegistrationID)
			{
				return New(new ParameterDictionary().AddTo("RegistrationID", RegistrationID));
			}
			
			/// <summary>
			/// Pulls five columns from the linked gradebook entry row into search results; the keys
			/// match the property names on Full so those fields can be filled.
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_RegistrationJoinGradebookEntry, Object>>> AdditionalSelections(DataContext Context)
			{
				Dictionary<string, Expression<Func<tw_RegistrationJoinGradebookEntry, object>>> toReturn = new Dictionary<string, Expression<Func<tw_RegistrationJoinGradebookEntry, object>>>();
				toReturn.Add("GradebookCategoryID", x => x.tw_GradebookEntry.GradebookCategoryID);
				toReturn.Add("IsExtraCredit", x => x.tw_GradebookEntry.IsExtraCredit);
				toReturn.Add("TotalPoints", x => x.tw_GradebookEntry.TotalPoints);
				toReturn.Add("OutOfTotalPoints", x => x.tw_GradebookEntry.OutOfTotalPoints);
				toReturn.Add("DueDate", x => x.tw_GradebookEntry.DueDate);
				return toReturn;
			}

			/// <summary>
			/// Returns the first row for the entry and registration pair, or null if none exists;
			/// the pair is treated as the natural key by both update methods.
			/// </summary>
			public static RegistrationJoinGradebookEntry Get(Guid GradebookEntryID, Guid RegistrationID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					return ctx.tw_RegistrationJoinGradebookEntries.Where(x => x.GradebookEntryID == GradebookEntryID && x.RegistrationID == RegistrationID).Select(x => new RegistrationJoinGradebookEntry(x)).FirstOrDefault();
				}
			}
			
			/// <summary>
			/// A row counts as not empty when Points, GradebookScaleItemID or OutOfPoints is set; a
			/// row holding only Percentage is left out.
			/// </summary>
			public static List<RegistrationJoinGradebookEntry> GetByRegistrationIDAndNotEmpty(Guid RegistrationID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					var q = ctx.tw_RegistrationJoinGradebookEntries.Where(gbe => gbe.RegistrationID == RegistrationID && (gbe.Points != null || gbe.GradebookScaleItemID != null || gbe.OutOfPoints != null)).Select(gbe => new RegistrationJoinGradebookEntry(gbe));
					return q.ToList();
				}
			}
			
			/// <summary>
			/// Because GradebookScaleItemID also holds notation ids, passing a notation id here
			/// returns rows marked with that notation.
			/// </summary>
			public static List<RegistrationJoinGradebookEntry> GetByGradebookScaleItemTemplateID(Guid GradebookScaleItemTemplateID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					var q = ctx.tw_RegistrationJoinGradebookEntries.Where(x => x.GradebookScaleItemID == GradebookScaleItemTemplateID).Select(x => new RegistrationJoinGradebookEntry(x));
					return q.ToList();
				}
			}
			
			/// <summary>
			/// Returns the save result and fills the out strings for redisplay; ErrorMessage is set
			/// instead of failing the result when the text cannot be interpreted, so callers must
			/// check both.
			/// </summary>
			public static ValidationResultCollection TryToUpdateFromGradebook
			(
				Guid GradebookEntryID,
				Guid RegistrationID,
				string Value,
				out String GradeOrPoints,
				out String GradebookScaleItemTitle,
				out String PointsDisplay,
				out String PercentageDisplay,
				out string ErrorMessage
			)
			{
				// The whole lookup, create and save sequence runs under the lock so two requests
				// for the same pair cannot both see no row and both insert one.
				lock (_key_to_the_entry)
				{
					// Outputs start null so every early return leaves them defined; the
					// empty-value path returns with the display outputs still null.
					ValidationResultCollection toReturn = ValidationResultCollection.Success;
					ErrorMessage = null;
					GradeOrPoints = null;
					PointsDisplay = null;
					PercentageDisplay = null;
					GradebookScaleItemTitle = null;

					// The full entry supplies GradingType, TotalPoints and OutOfTotalPoints for
					// parsing and for the display calculation.
					GradebookEntry.Full gradebookEntry = GradebookEntry.App.GetFull(GradebookEntryID);
					RegistrationJoinGradebookEntry grade = RegistrationJoinGradebookEntry.App.Get(GradebookEntryID, RegistrationID);

					// No stored row yet: a new one is built in memory and only reaches the
					// database if one of the Update calls below runs.
					if (grade == null)
					{
						grade = RegistrationJoinGradebookEntry.App.New();
						grade.GradebookEntryID = GradebookEntryID;
						grade.RegistrationID = RegistrationID;
					}

					// Empty input clears all four grade fields and saves, which erases the grade
					// while keeping the row.
					if (String.IsNullOrEmpty(Value))
					{
						grade.Points = null;
						grade.GradebookScaleItemID = null;
						grade.OutOfPoints = null;
						grade.Percentage = null;
						return RegistrationJoinGradebookEntry.App.Update(grade);
					}
					else
					{
						// Lowercased once so notation and scale abbreviations match
						// case-insensitively, e.g. "ex" matches an abbreviation "EX".
						var lowercaseValue = Value.ToLower();

						List<GradebookScaleItemTemplate> scaleItems = GradebookScaleItemTemplate.App.GetForEntry(GradebookEntryID);  // The reason this doesn't just rely on the data from
						// 'entry' is that we NEED a method to find by GradebookEntryID and RegistrationID in case a new (only db wise, never in the code here, at the moment) entry was created.
						bool error_already_set_preventing_following = false;
						// Notations are loaded with a default Search, so the same notation list
						// applies to every gradebook entry.
						List<GradebookSpecialNotationItem.Full> notations = GradebookSpecialNotationItem.App.Search().PagedData;
						// Check for special notation; if left alone, actual scale items that contain N, NA etc. would match in the next block. So, check for special notation first.
						if (notations != null)
						{
							// A notation match wins over every grading type, storing the notation
							// id and clearing all numeric fields.
							GradebookSpecialNotationItem.Full foundNotation = notations.Where(x => x.Abbreviation.ToLower() == lowercaseValue).FirstOrDefault();

							if (foundNotation != null)
							{
								grade.GradebookScaleItemID = foundNotation.GradebookSpecialNotationItemID;
								grade.Points = null;
								grade.OutOfPoints = null;
								grade.Percentage = null;
								toReturn += RegistrationJoinGradebookEntry.App.Update(grade);
								// Despite its name, this flag marks that a notation was already
								// saved so the grading-type block is skipped.
								error_already_set_preventing_following = true;
							}
						}
						if (!error_already_set_preventing_following)
						{
							// Each branch saves only when the text fits that grading type; an
							// unrecognized GradingType matches no branch, so nothing is saved and
							// no ErrorMessage is set.
							if (gradebookEntry.GradingType == "Points")
							{
								decimal de;

								// decimal.TryParse uses the current culture, so decimal separators
								// follow the server's culture settings.
								if (decimal.TryParse(Value, out de))   // We just need to see if it looks like a number to move into the next stage.
								{
									// Only Points and the scale reference are changed here; any
									// OutOfPoints or Percentage already on the row is kept.
									grade.Points = de;
									grade.GradebookScaleItemID = null;
									toReturn += RegistrationJoinGradebookEntry.App.Update(grade);
								}
								else
								{
									ErrorMessage = "Numbers only or special notation (if available)";
								}
							}
							else if (gradebookEntry.GradingType == "Percentage")
							{
								decimal de;
								if (decimal.TryParse(Value, out de))
								{
									// Input is a whole percent: "85" becomes 0.85 before being
									// stored.
									de = de / 100;
									grade.Percentage = de;
									grade.GradebookScaleItemID = null;
									toReturn += RegistrationJoinGradebookEntry.App.Update(grade);
								}
								else
								{
									ErrorMessage = "Numbers only or special notation (if available)";
								}
							}
							else if (gradebookEntry.GradingType == "Out Of")
							{
								decimal de;
								if (decimal.TryParse(Value, out de))
								{
									grade.OutOfPoints = de;
									grade.GradebookScaleItemID = null;
									toReturn += RegistrationJoinGradebookEntry.App.Update(grade);
								}
								else
								{
									ErrorMessage = "Numbers only or special notation (if available)";
								}
							}
							else if (gradebookEntry.GradingType == "Scale")
							{
								// Scale grading accepts only an abbreviation from this entry's
								// scale items; numbers are not converted to a scale item here.
								GradebookScaleItemTemplate template = scaleItems.Where(x => x.Abbreviation.ToLower() == lowercaseValue).FirstOrDefault();

								if (template == null)
								{
									// The user's text is HTML-encoded because the message contains
									// markup and is meant to be rendered as HTML.
									ErrorMessage = "Error <span style='display: none' class='tw-grading-error-colon'>:</span> <i class='tw-grading-error-icon icon-angle-right'></i> This assignment uses a scale. \"" + System.Net.WebUtility.HtmlEncode(Value) + "\" is not a known scale value or special notation (if available).";
								}
								else
								{
									grade.GradebookScaleItemID = template.GradebookScaleItemTemplateID;
									toReturn += RegistrationJoinGradebookEntry.App.Update(grade);
								}
							}
						}

						if (!String.IsNullOrEmpty(ErrorMessage))
						{
							// On an error the in-memory changes are dropped by rereading the row,
							// so the display shows what is stored; if no row existed, this is null
							// and the display gets only the grading type.
							grade = RegistrationJoinGradebookEntry.App.Get(GradebookEntryID, RegistrationID);
						}
						
						// Display level 0 makes the explanation statements from the calculation
						// start at the top level.
						var calcInfo = CalculateGradeOrPointsDisplay(gradebookEntry, grade, notations, scaleItems, 0);
						if (calcInfo != null)
						{
							GradeOrPoints = calcInfo.GradeOrPoints;
							PointsDisplay = calcInfo.PointsDisplay;
							PercentageDisplay = calcInfo.PercentageDisplay;
							GradebookScaleItemTitle = calcInfo.GradebookScaleItemTitle;
						}

						return toReturn;
					}
				}
			}

			/// <summary>
			/// Builds the cell shown for one grade; special notations return early with fixed
			/// values, otherwise points, percentage, scale abbreviation and the raw entered value
			/// are filled in that order.
			/// </summary>
			public static GradingView.CellInfo CalculateGradeOrPointsDisplay
			(
				GradebookEntry.Full Entry,
				RegistrationJoinGradebookEntry RegJoin,
				List<GradebookSpecialNotationItem.Full> Notations,
				List<GradebookScaleItemTemplate> ScaleItems,
				int DisplayLevel
			)
			{
				const int ONE_HUNDRED = 100;
				
				// Throws before building anything, so an entry with no GradingType can never
				// produce a cell.
				if (String.IsNullOrEmpty(Entry.GradingType))
					throw new Exception("A GradebookEntry was provided to CalculateGradeOrPointsDisplay which had an empty GradingType! This cannot be!");
				GradingView.CellInfo toReturn = new GradingView.CellInfo() { GradingType = Entry.GradingType };
				// A missing row yields a cell holding only GradingType, which callers show as an
				// empty grade.
				if (RegJoin == null)
					return toReturn;

				// Special processing
				if (RegJoin.GradebookScaleItemID != null && Notations != null && Notations.Count > 0)
				{
					// The stored id is checked against notations first; if it is a scale item id
					// no notation matches and processing continues normally.
					var notation = Notations.Where(x => x.GradebookSpecialNotationItemID == RegJoin.GradebookScaleItemID.Value).FirstOrDefault();
					
					if (notation != null)
					{
						toReturn.GradeOrPoints = notation.Abbreviation;
						toReturn.GradebookScaleItemTitle = notation.Description;
						
						// NOTE: This should technically never happen, because the RegJoin Points, OutOfPoints and Percentage should all
						// be null if this happens. When Ignore is selected inside grading modal, this is exactly what happens.
						if (notation.Action == "Ignore")
						{
							toReturn.PercentageDisplay = "n/a";
							toReturn.PointsDisplay = "n/a";
							toReturn.CalculatedPoints = null;
							toReturn.SpecialType = "Ignored";
							MakeStatement.Now(DisplayLevel + 1, "tw-explain-gradebook-special-notation", "Special Notation: {0} (Ignore: The assignment's Total Points are not included in any further calculations)", notation.Description);
						}
						else if (notation.Action == "No Credit")
						{
							toReturn.PercentageDisplay = "0%";
							// No Credit shows zero over the entry total, e.g. TotalPoints 20 gives
							// "0/20" and "0%".
							toReturn.PointsDisplay = String.Format("0/{0}", Entry.TotalPoints);
							toReturn.CalculatedPoints = 0m;
							toReturn.SpecialType = "No Credit";
							MakeStatement.Now(DisplayLevel + 1, "tw-explain-gradebook-special-notation", "Special Notation: {0} (NoCredit: The student receives ZERO points and the assignment's Total Points ARE included further calculations)", notation.Description);
						}
						else if (notation.Action == "Full Credit")
						{
							toReturn.PercentageDisplay = String.Format("{0}%", ONE_HUNDRED);
							// Full Credit shows the total on both sides, e.g. TotalPoints 20 gives
							// "20/20", "100%" and CalculatedPoints 20.
							toReturn.PointsDisplay = String.Format("{0}/{0}", Entry.TotalPoints);
							toReturn.CalculatedPoints = Convert.ToDecimal(Entry.TotalPoints);
							toReturn.SpecialType = "Full Credit";
							MakeStatement.Now(DisplayLevel + 1, "tw-explain-gradebook-special-notation", "Special Notation: {0} (FullCredit: The student receives FULL points for the assignment)", notation.Description);
						}

						toReturn.IsSpecial = true;
						return toReturn;
					}
				}

				// NOTE: This is a most interesting and curious case. Imagine the default item in the completion dashboard. None of its
				// items have a value set, so that means when something like "Marking period completion" is empty, the grade that is
				// inserted into the database is NULL. That means GetCalculatedPointsFor[gbe,rjgbe,sii] will return NULL, and therefore
				// so does the Calculation display, so that you will get divider-by-zero (or something that amounts to that). There
				// seems to be no other way, and this is now the rule, for three col. calcs where one of the three items may be NULL,
				// like in this case, to return NULL (hence the below if NULL test). So that's why we treated as return NULL. BUT, in
				// the opposite case, you there is such a thing as a 2+3=5 calculation. If for example, you needed to calculate the sum
				// of assignments for some index, NULL + 3 should equal 3 in such calculations (and really only 3+NULL makes sense, in
				// case you don't get the implications here: NULL + 3 is the opposite of how that case is treated). Maybe in the future,
				// such cases are handled from the xml config.
				toReturn.CalculatedPoints = GetCalculatedPointsFor(Entry, RegJoin, ScaleItems, DisplayLevel + 1);
				// A grade with nothing entered for its grading type returns a cell with no points,
				// percentage or entered value.
				if (toReturn.CalculatedPoints == null)
				{
					return toReturn;
				}
				
				// Shows calculated points over the entry total, e.g. 17 over TotalPoints 20.
				toReturn.PointsDisplay = String.Format("{0}/{1}", Common.Lib.Helpers.TextHelper.FormatDecimalToTwoPlaces(toReturn.CalculatedPoints), Entry.TotalPoints);

				// The ratio passed on is a fraction, e.g. 17 / 20 = 0.85, which the formatter
				// turns into the shown percentage.
				toReturn.PercentageDisplay =
					FormatNonNormalizedPercentageForDisplay.Now
					(
						DisplayLevel + 1,
						"tw-explain-gradebook-format-percent",
						"AssignmentFinalPercentage",
						DoMath.Now
						<			// NOTE: We do NOT normalize this value to a percentage here; it is passed
									// in raw form to the formatting function, which handles the display
						
							decimal,
							decimal
						>
						(
							name: "AssignmentFinalPercentage",
							displayLevel: DisplayLevel + 1,
							mathFunction: (CalculatedPoints, TotalPoints) => CalculatedPoints / TotalPoints,
							parameters: new object[]
							{
								toReturn.CalculatedPoints.Value,
								Convert.ToDecimal(Entry.TotalPoints)
							}
						)
					);

				// Grades
				// NOTE: GradebookScaleItemTitle is not actually a title, but is, in fact, the abbreviation.
				if (ScaleItems != null)
				{
					// When the row references a scale item or a notation directly, no derived
					// abbreviation is shown here; the Scale branch below supplies the entered
					// abbreviation instead.
					if (RegJoin.GradebookScaleItemID != null)
					{
						toReturn.GradebookScaleItemTitle = null;
					}
					else
					{
						// Converts points to a whole percent for scale matching, e.g. 17 / 20 *
						// 100 = 85, which FindMatchingItem maps to the scale item covering 85.
						decimal percent = (toReturn.CalculatedPoints.Value / Convert.ToDecimal(Entry.TotalPoints)) * ONE_HUNDRED;
						var gsi = GradebookScaleTemplate.App.FindMatchingItem(ScaleItems, percent);
						if (gsi != null)
							toReturn.GradebookScaleItemTitle = gsi.Abbreviation;
					}
				}				
				
				if (Entry.GradingType == "Percentage")
				{
					// Stored fractions are shown back as whole percents with two decimals, e.g.
					// 0.85 shows as "85.00".
					toReturn.GradeOrPoints = (RegJoin.Percentage != null ? String.Format("{0:F2}", RegJoin.Percentage * ONE_HUNDRED) : "");
				}
				else if
				(
					Entry.GradingType == "Points"
				)
				{
					toReturn.GradeOrPoints =  RegJoin.Points != null ? Common.Lib.Helpers.TextHelper.FormatDecimalToTwoPlaces(RegJoin.Points.Value) : "";
				}
				else if
				(
					Entry.GradingType == "Out Of"
				)
				{
					toReturn.GradeOrPoints = RegJoin.OutOfPoints != null ? Common.Lib.Helpers.TextHelper.FormatDecimalToTwoPlaces(RegJoin.OutOfPoints.Value) : "";
				}
				else if
				(
					Entry.GradingType == "Scale"
				)
				{
					// Yields null rather than "" when the stored id is not among this entry's
					// scale items.
					toReturn.GradeOrPoints = RegJoin.GradebookScaleItemID == null ? "" : ScaleItems.Where(x => x.GradebookScaleItemTemplateID == RegJoin.GradebookScaleItemID.Value).Select(x => x.Abbreviation).FirstOrDefault();	
				}
				
				return toReturn;
			}
			
			// NOTE: This part of the calculation doesn't take into consideration the "Special" cases, since those are explictly handled in CalculateGradeOrPointsDisplay
			public static Decimal? GetCalculatedPointsFor
			(
				GradebookEntry Entry,
				RegistrationJoinGradebookEntry RegJoin,
				List<GradebookScaleItemTemplate> ScaleItems,
				int DisplayLevel
			)
			{
				var totalPoints = Entry.TotalPoints;

				if (Entry.GradingType == "Percentage")
				{
					if (RegJoin.Percentage == null)
					{
						return null;
					}
					
					MakeStatement.Now(DisplayLevel, "tw-explain-gradebook-assessment-entered", "Assessment entered: {0} (Percentage)", RegJoin.Percentage);

					// Percentage is a stored fraction, e.g. 0.85 * TotalPoints 20 = 17 points.
					decimal calc =
						DoMath.Now<decimal, decimal>
						(
							name: "CalculatedPoints",
							displayLevel: DisplayLevel,
							mathFunction: (AssessedPercentage, TotalPointsInAssignment) => AssessedPercentage * TotalPointsInAssignment,
							parameters: new object[]
							{
								RegJoin.Percentage.Value,
								(decimal)totalPoints
							}
						);

					return calc;
				}
				else if
				(
					Entry.GradingType == "Points"
				)
				{
					if (RegJoin.Points == null)
					{
						return null;
					}

					MakeStatement.Now(DisplayLevel, "tw-explain-gradebook-assessment-entered", "Assessment entered: {0} (Points)", RegJoin.Points);

					// Points grading uses the entered points as they are, without scaling to
					// TotalPoints.
					return SetVariableValue.SetValueAndExplain(DisplayLevel, "CalculatedPoints", RegJoin.Points.Value, "Points Assessed used.");
				}
				else if
				(
					Entry.GradingType == "Out Of"
				)
				{
					if (RegJoin.OutOfPoints == null)
					{
						return null;
					}
					
					MakeStatement.Now(DisplayLevel, "tw-explain-gradebook-assessment-entered", "Assessment entered: {0} (Out of Points)", RegJoin.OutOfPoints);

					// NOTE: If you change this formula, change the Completion Dashboard version too!
					decimal OutOfPointsPercentage =
						DoMath.Now<decimal, decimal>
						(
							name: "OutOfPercentage",
							displayLevel: DisplayLevel,
							mathFunction: (OutOfPointsAssessed, OutOfTotalPoints) => OutOfTotalPoints == 0 ? 0 : OutOfPointsAssessed / OutOfTotalPoints,
							parameters: new object[]
							{
								RegJoin.OutOfPoints.Value,
								(decimal?)Entry.OutOfTotalPoints ?? 0
							}
						);

					decimal calc =
						DoMath.Now<decimal, decimal>
						(
							name: "CalculatedPoints",
							displayLevel: DisplayLevel,
							mathFunction: (OutOfPercentage, TotalPointsInAssignment) => OutOfPercentage * TotalPointsInAssignment,
							parameters: new object[]
							{
								OutOfPointsPercentage,
								(decimal)totalPoints
							}
						);

					return calc;
				}
				else if
				(
					Entry.GradingType == "Scale"
				)
				{
					if (RegJoin.GradebookScaleItemID == null)
					{
						return null;
					}
					
					// The stored id is looked up among this entry's scale items only; notations
					// are expected to have been handled by the caller.
					GradebookScaleItemTemplate template = ScaleItems.Where(x => x.GradebookScaleItemTemplateID == RegJoin.GradebookScaleItemID.Value).FirstOrDefault();
					
					MakeStatement.Now(DisplayLevel, "tw-explain-gradebook-assessment-entered", "Assessment entered: {0} (Scale)", template.Abbreviation);

					// WhenEntered is a whole percent, e.g. 85 / 100 = 0.85, then 0.85 *
					// TotalPoints 20 = 17 points.
					decimal scalePercentage =
						DoMath.Now<decimal, decimal>
						(
							name: "ScalePercentage",
							displayLevel: DisplayLevel,
							mathFunction: (ScaleItemWhenEntered, OneHundred) => ScaleItemWhenEntered / OneHundred,
							parameters: new object[]
							{
								template.WhenEntered,
								100m
							}
						);

					decimal calc =
						DoMath.Now<decimal, decimal>
						(
							name: "CalculatedPoints",
							displayLevel: DisplayLevel,
							mathFunction: (ScalePercentage, TotalPointsAssignment) => ScalePercentage * TotalPointsAssignment,
							parameters: new object[]
							{
								scalePercentage,
								(decimal)totalPoints
							}
						);
					
					return calc;
				}
				else
					throw new Exception("An empty or unknown GradingType was encountered in GetCalculatedPointsFor: '" + Entry.GradingType + "'");
			}

			/// <summary>
			/// Uses the base search query so the joined Full fields are filled, unlike Get, which
			/// maps only the stored columns.
			/// </summary>
			public static RegistrationJoinGradebookEntry GetFull(Guid GradebookEntryID, Guid RegistrationID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					return search_query(ctx, null).Where(x => x.GradebookEntryID == GradebookEntryID && x.RegistrationID == RegistrationID).FirstOrDefault();
				}
			}
			
			/// <summary>
			/// Checks scale items before special notations, the reverse of
			/// TryToUpdateFromGradebook; numeric text is always treated as points whatever the
			/// entry's GradingType.
			/// </summary>
			public static ValidationResultCollection DeriveValueAndUpdate
			(
				Guid GradebookEntryID,
				Guid RegistrationID,
				String Value,
				
				out Decimal? Points,
				out String Title,
				out Guid? GradebookScaleItemID,
				out Boolean UsePoints,
				out String ErrorMessage
			)
			{
        		Points = null;
        		Title = null;
        		GradebookScaleItemID = null;
        		UsePoints = false;
        		ErrorMessage = null;

        		// Only TotalPoints is read from the entry, used to turn points into a percent and
        		// scale items into points.
        		GradebookEntry Entry = GradebookEntry.App.Get(GradebookEntryID);
        		
				RegistrationJoinGradebookEntry grade = RegistrationJoinGradebookEntry.App.Get(GradebookEntryID, RegistrationID);

				if (grade == null)
				{
					grade = RegistrationJoinGradebookEntry.App.New();
					grade.GradebookEntryID = GradebookEntryID;
					grade.RegistrationID = RegistrationID;
				}
				
				if (String.IsNullOrEmpty(Value))
				{
					grade.Points = null;
					grade.GradebookScaleItemID = null;
					grade.OutOfPoints = null;
					grade.Percentage = null;
					return RegistrationJoinGradebookEntry.App.Update(grade);
				}
				else
				{
					List<GradebookScaleItemTemplate> scaleItems = GradebookScaleItemTemplate.App.GetForEntry(GradebookEntryID); // The reason this doesn't just rely on the data from
					// 'entry' is that we NEED a method to find by GradebookEntryID and RegistrationID in case a new (only db wise, never in the code here, at the moment) entry was created.
					PagedResult<GradebookSpecialNotationItem.Full> gbsni = GradebookSpecialNotationItem.App.Search();
					
					// A number is stored as Points and the matching scale abbreviation is returned
					// as Title, e.g. "17" with TotalPoints 20 gives 85% and the item covering 85.
					decimal Decimal;
					if (decimal.TryParse(Value, out Decimal))
					{
						Points = Decimal;
						UsePoints = true;
						decimal percentage = ((Points.Value / Convert.ToDecimal(Entry.TotalPoints)) * 100);
						if (scaleItems == null || scaleItems.Count == 0)
						{
							// NOTE: It's just not clear, in this case, what the title should be...
							Title = null;
						}
						else
						{
							var scaleItem = GradebookScaleTemplate.App.FindMatchingItem(scaleItems, percentage);
							if (scaleItem == null)
							{
								Title = null;
							}
							else
							{
								Title = scaleItem.Abbreviation;
								GradebookScaleItemID = null;
							}
						}
					}
					else
					{
						// With no scale items, any non-numeric text is an error, including
						// notation abbreviations, because notations are only checked inside the
						// else branch.
						if (scaleItems == null || scaleItems.Count == 0)
						{
							ErrorMessage = "Error <span style='display: none' class='tw-grading-error-colon'>:</span> <i class='tw-grading-error-icon icon-angle-right'></i> Scale template used for gradebook requires a number.";
						}
						else
						{
							var lower = (Value ?? "").ToLower();
							var item = scaleItems.Where(x => x.Abbreviation.ToLower() == lower).FirstOrDefault();
							
							if (item == null)
							{
								var notation = gbsni.Where(x => x.Abbreviation.ToLower() == lower).FirstOrDefault();
								if (notation == null)
								{
									ErrorMessage = "Error <span style='display: none' class='tw-grading-error-colon'>:</span> <i class='tw-grading-error-icon icon-angle-right'></i> \"" + System.Net.WebUtility.HtmlEncode(Value) + "\" is not a known value.";
								}
								else
								{
									Points = null;
									GradebookScaleItemID = notation.GradebookSpecialNotationItemID;
									Title = notation.Abbreviation;
								}
							}
							else
							{
								// Points are derived only for the out parameter; Convert.ToInt16
								// rounds to the nearest whole number with ties to even, e.g.
								// WhenEntered 85 and TotalPoints 20 give 17, while 16.5 gives 16.
								decimal toCalc = item.WhenEntered * Entry.TotalPoints / 100;
								Points = Convert.ToInt16(toCalc);
								Title = item.Abbreviation;
								GradebookScaleItemID = item.GradebookScaleItemTemplateID;
							}
						}
					}

					// Only Points and GradebookScaleItemID are written; OutOfPoints and Percentage
					// are not changed by this method.
					if (String.IsNullOrEmpty(ErrorMessage))
					{
						if (UsePoints == true)
						{
							grade.Points = Points;
							grade.GradebookScaleItemID = null;
						}
						else
						{
							grade.GradebookScaleItemID = GradebookScaleItemID;
							grade.Points = null;
						}
						return RegistrationJoinGradebookEntry.App.Update(grade);
					}
					else
					{
						// On error nothing is saved and the stored row is reread so the outputs
						// describe the current grade alongside the error message.
						grade = RegistrationJoinGradebookEntry.App.Get(GradebookEntryID, RegistrationID);
						
						if (grade != null)
						{
							if (grade.Points != null)
							{
								Title = grade.Points.ToString();
							}
							else
							{
								var foundItem = scaleItems.Where(x => x.GradebookScaleItemTemplateID == grade.GradebookScaleItemID).FirstOrDefault();
								if (foundItem != null)
								{
									Title = foundItem.Abbreviation;
									// Points here are the scale item's AtLeast value rounded to a
									// whole number, not the value derived from WhenEntered above.
									Points = Convert.ToInt16(foundItem.AtLeast);
								}
								else
								{
									var foundNotation = gbsni.Where(x => x.GradebookSpecialNotationItemID == grade.GradebookScaleItemID).FirstOrDefault();
									if (foundNotation == null)
									{
										ErrorMessage = "Unknown<span style='display: none' class='tw-grading-error-colon'>:</span> <i class='tw-grading-error-icon icon-angle-right'></i>" + System.Net.WebUtility.HtmlEncode(Value);
									}
									else
									{
										Points = null;
										GradebookScaleItemID = foundNotation.GradebookSpecialNotationItemID;
										Title = foundNotation.Abbreviation;
									}
								}
							}
						}
						else
						{
							Points = null;
							Title = "";
						}
					
						// Reports success even though an error message is set, so callers must
						// check ErrorMessage to know the input was rejected.
						return ValidationResultCollection.Success;
					}
				}
			}

			/// <summary>
			/// Only rows with Points or a scale/notation reference count as complete; rows holding
			/// just OutOfPoints or Percentage are not returned.
			/// </summary>
			public static List<RegistrationJoinGradebookEntry> GetCompleteByGradebookEntryID(Guid GradebookEntryID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					return ctx.tw_RegistrationJoinGradebookEntries.Where(x => x.GradebookEntryID == GradebookEntryID && (x.Points != null || x.GradebookScaleItemID != null)).Select(x => new RegistrationJoinGradebookEntry(x)).ToList();
				}
			}
			
			/// <summary>
			/// Returns every registration's rows under the gradebook that reference a scale item or
			/// a notation, since both share GradebookScaleItemID.
			/// </summary>
			public static List<RegistrationJoinGradebookEntry> GetUsingScale(Guid GradebookID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					var q = (from gbe in ctx.tw_GradebookEntries
					         join rjg in ctx.tw_RegistrationJoinGradebookEntries on gbe.GradebookEntryID equals rjg.GradebookEntryID
					         where gbe.GradebookID == GradebookID && rjg.GradebookScaleItemID != null
					         select new RegistrationJoinGradebookEntry(rjg));
					return q.ToList();
				}
			}
			
			/// <summary>
			/// Chooses one of three filters: an assessment period when given, else a date range
			/// when both dates are present, else every row for the registration through the base
			/// search.
			/// </summary>
			public static List<RegistrationJoinGradebookEntry.Full> GetForNewSnapshot(Guid RegistrationID, QueryModifier modifier, Guid? CourseJoinAssessmentPeriodID, String StartDate, String EndDate)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					if (CourseJoinAssessmentPeriodID != null)
					{
						modifier = modifier ?? new QueryModifier();
						// The modifier also carries the RegistrationID filter, duplicating the
						// where clause, and any modifier passed in is mutated.
						modifier.AddColumnFilter(new ColumnFilter("RegistrationID", typeof(Guid).ToString(), RegistrationID.ToString()));

						var q = from rjge in ctx.tw_RegistrationJoinGradebookEntries
								join ge in ctx.tw_GradebookEntries on rjge.GradebookEntryID equals ge.GradebookEntryID
								where ge.CourseJoinAssessmentPeriodID == CourseJoinAssessmentPeriodID.Value && rjge.RegistrationID == RegistrationID
								select new RegistrationJoinGradebookEntry.Full()
								{
									// The projection fills the stored columns plus the joined
									// entry fields; the title properties on Full are left unset on
									// this path.
									RegistrationJoinGradebookEntryID = rjge.RegistrationJoinGradebookEntryID,
									RegistrationID = rjge.RegistrationID,
									Created = rjge.Created,
									CreatedBy = rjge.CreatedBy,
									DueDate = ge.DueDate,
									GradebookCategoryID = ge.GradebookCategoryID,
									GradebookEntryID = rjge.GradebookEntryID,
									GradebookScaleItemID = rjge.GradebookScaleItemID,
									IsExtraCredit = ge.IsExtraCredit,
									Modified = rjge.Modified,
									ModifiedBy = rjge.ModifiedBy,
									OutOfPoints = rjge.OutOfPoints,
									OutOfTotalPoints = ge.OutOfTotalPoints,
									Percentage = rjge.Percentage,
									Points = rjge.Points,
									TotalPoints = ge.TotalPoints
								};

						return q.Apply(ctx, modifier).ToList();
					}
					else if
					(
						!String.IsNullOrEmpty(StartDate) &&
						!String.IsNullOrEmpty(EndDate)
					)
					{
						modifier = modifier ?? new QueryModifier();
						modifier.AddColumnFilter(new ColumnFilter("RegistrationID", typeof(Guid).ToString(), RegistrationID.ToString()));
						// Both dates are parsed as text; the range below includes entries due
						// exactly on either boundary.
						DateTime? start = StartDate.ToDateTimeNullable();
						DateTime? end = EndDate.ToDateTimeNullable();

						var q = from rjge in ctx.tw_RegistrationJoinGradebookEntries
								join ge in ctx.tw_GradebookEntries on rjge.GradebookEntryID equals ge.GradebookEntryID
								where rjge.RegistrationID == RegistrationID && ge.DueDate >= start && ge.DueDate <= end
								select new RegistrationJoinGradebookEntry.Full()
								{
									RegistrationJoinGradebookEntryID = rjge.RegistrationJoinGradebookEntryID,
									RegistrationID = rjge.RegistrationID,
									Created = rjge.Created,
									CreatedBy = rjge.CreatedBy,
									DueDate = ge.DueDate,
									GradebookCategoryID = ge.GradebookCategoryID,
									GradebookEntryID = rjge.GradebookEntryID,
									GradebookScaleItemID = rjge.GradebookScaleItemID,
									IsExtraCredit = ge.IsExtraCredit,
									Modified = rjge.Modified,
									ModifiedBy = rjge.ModifiedBy,
									OutOfPoints = rjge.OutOfPoints,
									OutOfTotalPoints = ge.OutOfTotalPoints,
									Percentage = rjge.Percentage,
									Points = rjge.Points,
									TotalPoints = ge.TotalPoints
								};

						return q.Apply(ctx, modifier).ToList();
					}
					else
					{
						modifier = modifier ?? new QueryModifier();
						modifier.AddColumnFilter(new ColumnFilter("RegistrationID", typeof(Guid).ToString(), RegistrationID.ToString()));
						// Without a period or a full date range, rows come from the base search
						// query with the modifier applied.
						return search_query(ctx, modifier).Apply(ctx, modifier).ToList();
					}
				}
			}
		}
		
		public class SystemFilters
		{
			
		}

		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Objects of any other type pass through with a successful result and no work.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, Boolean Confirmed, DataContext ctx)
			{
				ValidationResultCollection toReturn = ValidationResultCollection.Success;
				RegistrationJoinGradebookEntry typed = to_delete as RegistrationJoinGradebookEntry;
				if (typed == null)	return toReturn;	// NOT OUR PROBLEM
	
				// The read-committed scope is completed only when the result is still successful,
				// so a failed check rolls back any work done inside it.
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					String deleteBlockers = "";
				
					if (((String.IsNullOrEmpty(deleteBlockers)) == false) && toReturn.WasSuccessful)
						toReturn.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Notification, Message = "Are you sure you want to delete this record?<br/><br/>" + deleteBlockers});
		
					if (toReturn.WasSuccessful)
						scope.Complete();
		
					return toReturn;
				}	
			}
		}

        /// <summary>
        /// Serialized under its own type name and namespace so it does not clash with the base type
        /// in XML.
        /// </summary>
        [XmlType(TypeName = "RegistrationJoinGradebookEntryFull", Namespace = "https://www.jalmevo.com/schemas/RegistrationJoinGradebookEntryFull")]
        public class Full : RegistrationJoinGradebookEntry, IExtend<RegistrationJoinGradebookEntry, Full>
		{
            public Full()
            {
            }
            
            public Full(Object obj)
            {
            	// Copies matching values from the given object onto this instance through
            	// ApplicationCommon.Apply.
            	ApplicationCommon.Apply(this, obj);
            }
            
            public Full(Object[] args)
            {
            	ApplicationCommon.Apply(this, args);
            }
			
		    [DataField]
		    [NiceName("Gradebook Entry")]
			public String GradebookEntryTitle { get; set; }

		    [DataField]
		    [NiceName("Registration")]
			public String RegistrationTitle { get; set; }
			
			/// <summary>
			/// Read from the linked gradebook entry; used as the denominator for "Out Of" grading.
			/// </summary>
			public Int32? OutOfTotalPoints { get; set; }
			
			public String GradebookScaleItemTitle { get; set; }
			
			public Guid? GradebookCategoryID { get; set; }
			
			public Boolean IsExtraCredit { get; set; }
			
			public Int32? TotalPoints { get; set; }
			
			public DateTime? DueDate { get; set; }
		}

        /// <summary>
        /// Lists rows for the picker with each row's id as both value and text.
        /// </summary>
        public class RegistrationJoinGradebookEntryPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> results = new List<PickListItem>();

                // Sorting by the id keeps picker order stable when no other sort is given.
                QueryModifier m = QueryModifier.EnsureDefaultSorting(null, "RegistrationJoinGradebookEntryID");
                
                PagedResult<RegistrationJoinGradebookEntry.Full> all_items = null;

                bool DoSearch = true;
                // A key that is not a ParameterDictionary is replaced by an empty one, so such
                // calls list all rows.
                ParameterDictionary filtered_key = key as ParameterDictionary ?? new ParameterDictionary();

                if (filtered_key != null && filtered_key.ContainsKey("RegistrationJoinGradebookEntryID"))
                {
					object x = filtered_key["RegistrationJoinGradebookEntryID"];
					if (x != null)
						m.AddSearch("RegistrationJoinGradebookEntryID", x.ToString());
                }
                        
                if (DoSearch)
                    all_items = RegistrationJoinGradebookEntry.App.Search(m);

                // An empty result returns one placeholder item rather than an empty list.
                if ((all_items == null) || (all_items.TotalRecords == 0))
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }

                foreach (RegistrationJoinGradebookEntry.Full a in all_items)
					results.Add(new PickListItem(Convert.ToString(a.RegistrationJoinGradebookEntryID), Convert.ToString(a.RegistrationJoinGradebookEntryID)));

                return results;
            }

            /// <summary>
            /// The setter ignores any value, so the operating type is always
            /// RegistrationJoinGradebookEntry.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(RegistrationJoinGradebookEntry); } set { } }

            public override Type FinderType { get { return typeof(RegistrationJoinGradebookEntryView); } }
        }
	}
}
