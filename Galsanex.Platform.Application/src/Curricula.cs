/*
 * Curricula is a persisted record tied to a program, mapped onto tw_Curricula through its base
 * class. The nested App class gives it lookups, creation under a program, a default-term choice
 * and a deep copy. Full adds the program's title for display, and CurriculaPickList lists
 * curricula sorted by title. Every data access opens its own PlatformDataContext through
 * NewDataContext and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A program's curriculum: the course templates its courses are generated from.
    /// </summary>
    public class Curricula : GalsanexPlatformObject<Curricula, tw_Curricula>
    {
        #region Fields

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Curricula")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid CurriculaID { get; set; }

        /// <summary>
        /// The ForeignKey names ProgramTitle, the display column that Full declares, as the place
        /// for the program's Title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
        [IsRequired]
        [NiceName("Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ProgramID { get; set; }

        [IsRequired]
        [StringLength(100)]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        public Curricula() { }

        public Curricula(tw_Curricula obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            // CommandTimeout counts seconds, so 36000 lets a command run for up to ten hours.
            context.CommandTimeout = 36000;
            return context;
        }

        protected static PlatformDataContext NewDataContext
        {
            // Each read builds a new context from a throwaway instance, so the caller owns it and
            // must dispose it, as the using blocks below do.
            get { return new Curricula().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            throw new Exception("The type Curricula does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "Curricula"; }
        }

        public class App : GalsanexCrudApplicationLogic<Curricula, tw_Curricula, Curricula.Full, System.Guid, Curricula.App>
        {
            public static Curricula GetByTitle(string Title)
            {
                // Only the first match is returned; if no curricula has the title, the result is
                // null.
                using (PlatformDataContext context = NewDataContext)
                    return search_query(context, null).Where(x => x.Title == Title).FirstOrDefault();
            }

            public static PagedResult<Curricula.Full> GetByProgramID(Guid ProgramID, QueryModifier modifier = null)
            {
                // A null modifier is replaced with a new one, but a modifier the caller passes in
                // keeps the added ProgramID filter after this call.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ProgramID", "System.Guid", ProgramID.ToString()));
                return Search(modifier);
            }

            public static Curricula NewWithProgramID(Guid ProgramID)
            {
                return New(new ParameterDictionary().AddTo("ProgramID", ProgramID));
            }

            /// <summary>
            /// The term a curricula's courses are generated into by default: of its program's
            /// terms, the current one (the earliest begun when several are), else the one that
            /// ended last, else the next to begin. Null when the program has no terms.
            /// </summary>
            public static Guid? GetDefaultTermIDFor(Guid CurriculaID)
            {
                // An unknown CurriculaID gives null, just as a program with no terms does.
                var curricula = Get(CurriculaID);
                if (curricula == null)
                    return null;

                List<Term.Full> terms;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // termIDs stays an unexecuted query, so Contains becomes part of the term
                    // query itself; ToList must run inside the using block, before the context is
                    // disposed.
                    var termIDs = ctx.tw_TermJoinPrograms.Where(p => p.ProgramID == curricula.ProgramID).Select(p => p.TermID);
                    terms = Term.App.search_query(ctx).Where(t => termIDs.Contains(t.TermID)).ToList();
                }
                if (terms.Count == 0)
                    return null;

                // The current time is turned into a string, and every test below orders terms by
                // string.Compare on that text, not by date values.
                var now = ClientSettingsHelper.ClientNow().ToProperString();
                // Both bounds are inclusive. If now falls inside two terms, the one whose
                // BeginDate sorts first is chosen.
                var current = terms.Where(x => string.Compare(now, x.BeginDate) >= 0 && string.Compare(now, x.EndDate) <= 0).OrderBy(x => x.BeginDate).FirstOrDefault();
                if (current != null)
                    return current.TermID;
                // A term counts as past only when now sorts strictly after its EndDate. Past terms
                // are tried before future ones, so a program with one finished term and one
                // upcoming term gets the finished one.
                var past = terms.Where(x => string.Compare(now, x.EndDate) > 0).OrderByDescending(x => x.EndDate).FirstOrDefault();
                if (past != null)
                    return past.TermID;
                // The cast to Guid? makes FirstOrDefault return null, not Guid.Empty, when no term
                // begins after now.
                return terms.Where(x => string.Compare(now, x.BeginDate) < 0).OrderBy(x => x.BeginDate).Select(x => (Guid?)x.TermID).FirstOrDefault();
            }

            /// <summary>
            /// Copies a curricula, under the same program, with all of its course templates.
            /// </summary>
            public static ValidationResultCollection DeepCopy(Guid CurriculaID)
            {
                var source = Get(CurriculaID);
                // A missing source throws, while a failed save is reported through the returned
                // results.
                if (source == null)
                    throw new Exception("The curricula to copy is unknown!");

                // Rows written inside the scope are kept only if Complete is called; a failure or
                // an exception leaves them uncommitted.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    Curricula copy = NewWithProgramID(source.ProgramID);
                    copy.Title = "Copy of " + source.Title;
                    // The copy must be saved first because the joins written below refer to its
                    // CurriculaID.
                    var results = Update(copy);

                    if (results.WasSuccessful)
                    {
                        foreach (var join in CurriculaJoinCourseTemplate.App.GetByCurriculaID(CurriculaID, null))
                        {
                            CurriculaJoinCourseTemplate newJoin = CurriculaJoinCourseTemplate.App.NewWithCurriculaID(copy.CurriculaID);
                            // The key and the owner are set after CopyProperties so that, whatever
                            // it copies, each new join gets a fresh ID and points at the copy.
                            newJoin.CopyProperties(join);
                            newJoin.CurriculaJoinCourseTemplateID = Guid.NewGuid();
                            newJoin.CurriculaID = copy.CurriculaID;
                            // Results accumulate across saves, and the first failure stops the
                            // loop, which leaves the transaction uncompleted.
                            results += CurriculaJoinCourseTemplate.App.Update(newJoin);
                            if (!results.WasSuccessful)
                                break;
                        }
                    }

                    if (results.WasSuccessful)
                        scope.Complete();
                    return results;
                }
            }

        }

        [XmlType("CurriculaFull", Namespace = "https://www.vendor.example/schemas/CurriculaFull")]
        public class Full : Curricula, IExtend<Curricula, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// These constructors fill the new instance from an object or an argument array through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            [DataField]
            [NiceName("Program")]
            public string ProgramTitle { get; set; }
        }

        /// <summary>
        /// Picks a <see cref="Curricula"/> by its title.
        /// </summary>
        public class CurriculaPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // Search receives a modifier that sorts by Title.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                var page = Curricula.App.Search(modifier);
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                // The text shown is the title and the value is the CurriculaID as a string.
                return page.Select(item => new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.CurriculaID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(Curricula); }
                // The setter discards its value, so this type always operates on Curricula.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Views.CurriculaView); }
            }
        }
    }
}
