/*
 * Builds the query behind the Teacher Filter system filter on Person. It reads term,
 * academic-year, program and role choices from a ParameterDictionary and returns the PersonIDs of
 * matching tw_Teacher rows. Each step reassigns one IQueryable with another Where, so every clause
 * that is applied narrows the set further. The teacher query is only composed here and is not run.
 * When a program choice comes with its ID, one predicate carries the program test together with
 * whichever of term, academic year and role were supplied. Otherwise the term choice, and then a
 * role-only clause, are applied as separate steps.
 */
using System;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Convert = System.Convert;
using Exception = System.Exception;
using Type = System.Type;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, Data.tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<Data.tw_Person>, ITaskable, ITitleExpression<Data.tw_Person>
    {
        public partial class SystemFilters
        {
            /// <summary>
            /// Registers the method as a Person system filter. Each Parameter attribute names a key
            /// that the method reads from Parameters, gives the pick list that supplies its values,
            /// and sets its position through Order.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Faculty and Staff", Title = "Teacher Filter", AdvancedUIViewName = typeof(Views.PersonSystemFilters), AdvancedUICommand = "TEACHERFILTER")]
            [Parameter("TermChoice", "String", PickListType = typeof(TermChoicePickList), IsRequired = false, Order = 5)]
            [Parameter("SuperTermID", "Guid", Title = "Academic Year", PickListType = typeof(SuperTerm.SuperTermPickList), IsRequired = false, Order = 10)]
            [Parameter("TermID", "Guid", PickListType = typeof(Term.TermPickList), IsRequired = false, Order = 20)]
            [Parameter("ProgramChoice", "String", PickListType = typeof(ProgramChoiceWithRangePickList), IsRequired = false, Order = 40)]
            [Parameter("ProgramID", "Guid", PickListType = typeof(Program.ProgramPickList), IsRequired = false, Order = 45)]
            [Parameter("ProgramGroupID", "Guid", PickListType = typeof(ProgramGroup.ProgramGroupPickList), IsRequired = false, Order = 50)]
            [Parameter("TeacherApplicationRoleTypeID", "Guid", PickListType = typeof(TeacherApplicationRoleTypePicklist), IsRequired = false, Order = 50)]
            public static IQueryable<Guid> TeacherFilter(System.Data.Linq.DataContext context, ParameterDictionary Parameters)
            {

                // Every input is read as nullable with null passed as the fallback, so the code
                // below tests HasValue or null before it uses a value.
                string t_type = Parameters.GetValueOr<string>("TermChoice", null);
                Guid? SuperTermID = Parameters.GetValueOr<Guid?>("SuperTermID", null);
                Guid? TermID = Parameters.GetValueOr<Guid?>("TermID", null);
                Guid? ApplicationRoleTypeID = Parameters.GetValueOr<Guid?>("TeacherApplicationRoleTypeID", null);

                // TermChoice is the only input checked before the query is built. A null or empty
                // value stops the filter with a BigException, even when a program choice would be
                // enough on its own. A choice made without its matching ID still passes this
                // check.
                if (string.IsNullOrEmpty(t_type)) throw new BigException("Please choose a Term or Academic Year");

                // StartProgramID and EndProgramID are read only for the "By Range" program choice.
                Guid? ProgramID = Parameters.GetValueOr<Guid?>("ProgramID", null);
                Guid? ProgramGroupID = Parameters.GetValueOr<Guid?>("ProgramGroupID", null);
                string ProgramSelectionType = Parameters.GetValueOr<string>("ProgramChoice", null);
                Guid? StartProgramID = Parameters.GetValueOr<Guid?>("StartProgramID", null);
                Guid? EndProgramID = Parameters.GetValueOr<Guid?>("EndProgramID", null);

                // This is set from ProgramChoice together with the ID that choice uses. When it is true,
                // the TermChoice block and the role-only block below are both skipped, so term,
                // year and role must already be folded into the program predicates.
                bool only_program_filter = (ProgramSelectionType == "By Program" && ProgramID.HasValue) || (ProgramSelectionType == "By Program Group" && ProgramGroupID.HasValue) || (ProgramSelectionType == "By Range" && StartProgramID.HasValue && EndProgramID.HasValue);

                // This is true when the ID that TermChoice selects was given.
                // It only controls the role-only block below.
                bool have_terms = (t_type == "By Term" && TermID.HasValue) || (t_type == "By Academic Year" && SuperTermID.HasValue);

                // The query starts from every teacher row. Each later Where is added to this one
                // query, so all applied clauses must hold together.
                IQueryable<Data.tw_Teacher> teachers = context.GetTable<Data.tw_Teacher>().AsQueryable();

                // These flags depend only on whether each ID was supplied, not on TermChoice. A
                // program predicate can therefore test TermID and SuperTermID at the same time.
                // For example, TermChoice "By Term" with both IDs set puts both conditions on the
                // same course.
                bool apply_app_role_type = ApplicationRoleTypeID.HasValue;
                bool apply_terms = TermID.HasValue;
                bool apply_super_term = SuperTermID.HasValue;

                // In each program branch the eight else-if arms cover all combinations of the
                // three flags, so exactly one arm runs. Every arm tests its conditions on the same
                // course link cjt. A teacher therefore matches only if a single course meets the
                // term, year and program conditions together, not if separate courses each meet
                // one of them.
                if (ProgramSelectionType == "By Program")
                {
                    // Without ProgramID nothing is added here and only_program_filter stays false,
                    // so the term and role blocks below do the filtering instead.
                    if (ProgramID.HasValue)
                    {
                        // The role test reads t, the teacher, and not the course link. Its result
                        // is the same for all of a teacher's courses, even though it sits inside
                        // the per-course Where.
                        if (apply_app_role_type && apply_terms && apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.TermID == TermID && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.ProgramID == ProgramID.Value).Count() > 0).Count() > 0);
                        else if (apply_app_role_type && apply_terms && !apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.TermID == TermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.ProgramID == ProgramID.Value).Count() > 0).Count() > 0);
                        else if (apply_app_role_type && !apply_terms && apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.ProgramID == ProgramID.Value).Count() > 0).Count() > 0);
                        else if (apply_app_role_type && !apply_terms && !apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                               && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.ProgramID == ProgramID.Value).Count() > 0).Count() > 0);
                        else if (!apply_app_role_type && apply_terms && apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.TermID == TermID.Value
                                && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.ProgramID == ProgramID.Value).Count() > 0).Count() > 0);
                        else if (!apply_app_role_type && apply_terms && !apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.TermID == TermID.Value
                               && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.ProgramID == ProgramID.Value).Count() > 0).Count() > 0);
                        else if (!apply_app_role_type && !apply_terms && apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                               && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.ProgramID == ProgramID.Value).Count() > 0).Count() > 0);
                        else if (!apply_app_role_type && !apply_terms && !apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.ProgramID == ProgramID.Value).Count() > 0).Count() > 0);
                    }
                }
                else if (ProgramSelectionType == "By Program Group")
                {
                    // These are the same eight arms as "By Program", but the program test goes one
                    // level deeper. A course matches when any of its programs belongs to the
                    // chosen group through tw_ProgramGroupJoinPrograms.
                    if (ProgramGroupID.HasValue)
                    {
                        // Each nested Where(...).Count() > 0 means "at least one". The chain
                        // reads: at least one course link whose course has at least one program
                        // that has at least one group join with this ProgramGroupID.
                        if (apply_app_role_type && apply_terms && apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.TermID == TermID.Value && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.tw_ProgramGroupJoinPrograms.Where((pg) => pg.ProgramGroupID == ProgramGroupID.Value).Count() > 0).Count() > 0).Count() > 0);
                        else if (apply_app_role_type && apply_terms && !apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.TermID == TermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.tw_ProgramGroupJoinPrograms.Where((pg) => pg.ProgramGroupID == ProgramGroupID.Value).Count() > 0).Count() > 0).Count() > 0);
                        else if (apply_app_role_type && !apply_terms && apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.tw_ProgramGroupJoinPrograms.Where((pg) => pg.ProgramGroupID == ProgramGroupID.Value).Count() > 0).Count() > 0).Count() > 0);
                        else if (apply_app_role_type && !apply_terms && !apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.tw_ProgramGroupJoinPrograms.Where((pg) => pg.ProgramGroupID == ProgramGroupID.Value).Count() > 0).Count() > 0).Count() > 0);
                        else if (!apply_app_role_type && apply_terms && apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.TermID == TermID.Value
                                && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.tw_ProgramGroupJoinPrograms.Where((pg) => pg.ProgramGroupID == ProgramGroupID.Value).Count() > 0).Count() > 0).Count() > 0);
                        else if (!apply_app_role_type && apply_terms && !apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.TermID == TermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.tw_ProgramGroupJoinPrograms.Where((pg) => pg.ProgramGroupID == ProgramGroupID.Value).Count() > 0).Count() > 0).Count() > 0);
                        else if (!apply_app_role_type && !apply_terms && apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.tw_ProgramGroupJoinPrograms.Where((pg) => pg.ProgramGroupID == ProgramGroupID.Value).Count() > 0).Count() > 0).Count() > 0);
                        else if (!apply_app_role_type && !apply_terms && !apply_super_term)
                            teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.tw_ProgramGroupJoinPrograms.Where((pg) => pg.ProgramGroupID == ProgramGroupID.Value).Count() > 0).Count() > 0).Count() > 0);
                    }
                }
                else if (ProgramSelectionType == "By Range")
                {
                    // Unlike the other program choices, a range with a missing end throws instead
                    // of falling back to the term filters. only_program_filter is true for "By
                    // Range" exactly when this check passes.
                    if (StartProgramID == null || EndProgramID == null)
                        throw new BigException("Both Start and End Program are required when use Programs by Range.");

                    // The two endpoint programs are fetched before the query is built, so their
                    // Order values can be captured in the predicates. A program matches when its
                    // Order lies between the two, inclusive. For example, start Order 3 and end
                    // Order 7 accept 3 through 7, while a start of 7 and an end of 3 match
                    // nothing.
                    Program start_program = Program.App.Get(StartProgramID.Value);
                    Program end_program = Program.App.Get(EndProgramID.Value);

                    // These are the same eight flag combinations as the other program choices,
                    // with the Order range in place of an ID match.
                    if (apply_app_role_type && apply_terms && apply_super_term)
                        teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.TermID == TermID.Value && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.Order >= start_program.Order &&
                                                                                    p.tw_Program.Order <= end_program.Order).Count() > 0).Count() > 0);
                    else if (apply_app_role_type && apply_terms && !apply_super_term)
                        teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.TermID == TermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.Order >= start_program.Order &&
                                                                                    p.tw_Program.Order <= end_program.Order).Count() > 0).Count() > 0);
                    else if (apply_app_role_type && !apply_terms && apply_super_term)
                        teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.Order >= start_program.Order &&
                                                                                    p.tw_Program.Order <= end_program.Order).Count() > 0).Count() > 0);
                    else if (apply_app_role_type && !apply_terms && !apply_super_term)
                        teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.Order >= start_program.Order && p.tw_Program.Order <= end_program.Order).Count() > 0).Count() > 0);
                    else if (!apply_app_role_type && apply_terms && apply_super_term)
                        teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.TermID == TermID.Value
                                && cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.Order >= start_program.Order && p.tw_Program.Order <= end_program.Order).Count() > 0).Count() > 0);
                    else if (!apply_app_role_type && apply_terms && !apply_super_term)
                        teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.TermID == TermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.Order >= start_program.Order && p.tw_Program.Order <= end_program.Order).Count() > 0).Count() > 0);
                    else if (!apply_app_role_type && !apply_terms && apply_super_term)
                        teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value
                                && cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.Order >= start_program.Order && p.tw_Program.Order <= end_program.Order).Count() > 0).Count() > 0);
                    else if (!apply_app_role_type && !apply_terms && !apply_super_term)
                        teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.tw_ProgramJoinCourses.Where((p) => p.tw_Program.Order >= start_program.Order && p.tw_Program.Order <= end_program.Order).Count() > 0).Count() > 0);
                }

                // This block is reached when no program predicate was built with its ID, and the
                // term choice then decides the single term clause. "By Term" uses only TermID and
                // "By Academic Year" uses only SuperTermID, even when both were supplied.
                if (!only_program_filter)
                {
                    if (t_type == "By Term")
                    {
                        // If TermID is missing nothing is added here. have_terms is then false, so
                        // the role-only block below still applies the role.
                        if (TermID.HasValue)
                        {
                            // The role is added together with the term clause here because the
                            // role-only block below is skipped once have_terms is true.
                            if (apply_app_role_type)
                                teachers = teachers.Where((t) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value && t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.TermID == TermID.Value).Count() > 0);
                            else
                                teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.TermID == TermID.Value).Count() > 0);
                        }

                    }
                    else if (t_type == "By Academic Year")
                    {
                        // As with "By Term", a missing SuperTermID adds nothing here and leaves
                        // the role to the block below.
                        if (SuperTermID.HasValue)
                        {
                            // apply_app_role_type already guarantees a value in this branch, so
                            // the conditional always takes the role comparison.
                            if (apply_app_role_type)
                                teachers = teachers.Where((t) => (ApplicationRoleTypeID != null ? t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value : true) && t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value).Count() > 0);
                            else
                                teachers = teachers.Where((t) => t.tw_CourseJoinTeachers.Where((cjt) => cjt.tw_Course.tw_Term.SuperTermID == SuperTermID.Value).Count() > 0);
                        }

                    }
                }

                // This block covers the last case for the role: no program predicate and no term
                // clause. For example, TermChoice "By Term" with no TermID and a role given yields
                // every teacher with that role, regardless of courses. If no role is given either,
                // nothing narrows the query and every teacher's PersonID is returned.
                if (!only_program_filter && !have_terms)
                {
                    if (ApplicationRoleTypeID.HasValue)
                        teachers = teachers.Where((t) => t.ApplicationRoleTypeID == ApplicationRoleTypeID.Value);
                }

                // The projection to PersonID matches the IQueryable<Guid> return type and keeps
                // the query deferred until the caller enumerates it.
                return teachers.Select(x => x.PersonID);
            }
        }
    }
}
