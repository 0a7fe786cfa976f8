/*
 * Searches several entity types at once for records that can act as a parent, and returns each
 * match as a ParentFinder row. Search builds one LINQ projection per requested type, joins them
 * with Union, and hands the combined query to Apply for the caller's filters and paging. The same
 * file holds small form models for merging, transferring and splitting a payment schedule item.
 * Each model's factory loads the item through PaymentSchedule.App and prefills the fields the form
 * starts from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Transactions;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using PaymentSchedule = Galsanex.Platform.Application.PaymentSchedule;


namespace Galsanex.Platform.Application
{
    public partial class ParentFinder
    {
        /// <summary>
        /// Necessary for dynamic construction of ParentFinders before union
        /// </summary>
        public ParentFinder() { }
        /// <summary>
        /// Fills all four display fields at once; Search uses the parameterless constructor
        /// instead, so every row it makes comes from member bindings.
        /// </summary>
        public ParentFinder(Guid ParentID, string ParentTitle, int ParentSystemClassID, string ParentSystemClassTitle)
        {
            this.ParentID = ParentID;
            this.ParentTitle = ParentTitle;
            this.ParentSystemClassID = ParentSystemClassID;
            this.ParentSystemClassTitle = ParentSystemClassTitle;
        }

        /// <summary>
        /// In Search this holds the value of the matched record's first primary key property.
        /// </summary>
        public Guid ParentID { get; set; }

        public string ParentTitle { get; set; }

        public int ParentSystemClassID { get; set; }

        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Search sets this to the caller's PrimaryKeyIDOfParent constant, so every row in one
        /// result carries the same value.
        /// </summary>
        public Guid PrimaryKeyID { get; set; }

        public class App
        {
            /// <summary>
            /// ParentTypes holds system class IDs; modifier is dereferenced, so it must not be
            /// null. Types that cannot be resolved, do not implement IGalsanexLinqObject, have no
            /// primary keys or have no database type are skipped.
            /// </summary>
            public static PagedResult<ParentFinder> Search(int[] ParentTypes, QueryModifier modifier, Guid PrimaryKeyIDOfParent)
            {
                using (var db = new Data.PlatformDataContext(Data.Connection.GetConnectionString()))
                {

                    if (ParentTypes == null) throw new Exception("ParentTypes are required to use ParentFinder.Search");
                    var searchText = (modifier.Searches != null && modifier.Searches.Count > 0) ?
                        modifier.Searches[0].Value : null;


                    // Stays null until the first type yields a query; later types are unioned onto
                    // it.
                    IQueryable<ParentFinder> results = null;
                    foreach (var pt in ParentTypes)
                    {
                        Type t = SystemClass.App.GetType(pt);
                        string ptName = SystemClass.App.GetNiceName(pt);
                        if (t != null)
                        {
                            var objProps = t.GetProperties().AsQueryable().Where(p => p.HasCustomAttribute(typeof (SearchableAttribute)));
                            // The type must have a public parameterless constructor; the instance
                            // is only used to read key metadata and title expressions.
                            var lo = Activator.CreateInstance(t) as IGalsanexLinqObject;
                            if (lo != null)
                            {
                                var pkNames = lo.PrimaryKeyProperties;
                                // ParentID needs a key to bind to, so a type without one adds
                                // nothing to the result.
                                if (pkNames == null || pkNames.Length == 0) continue;

                                var elemType = lo.GetDatabaseType();
                                if (elemType != null)
                                {
                                    // Every per-type query comes from this one data context, which
                                    // lets them be unioned into a single server-side query.
                                    var table = db.GetTable(elemType);

                                    var destType = typeof (ParentFinder);
                                    var destCons = destType.GetConstructor(new Type[] {});
                                    if (destCons == null)
                                        throw new Exception(
                                            "A constructor which takes () is required on ParentFinder in order for it to be used!");
                                    // These build IQueryable<T>, Func<T, ParentFinder> and
                                    // Expression<Func<...>> for the runtime type, to pick the
                                    // generic Queryable.Select overload below.
                                    var elemEnum = ExpressionHelper.MakeGeneric(typeof (IQueryable<>), new Type[] { elemType });
                                    var funcType = ExpressionHelper.MakeGeneric(typeof (Func<,>), new Type[] {elemType, destType});
                                    var expType =
                                        ExpressionHelper.MakeGeneric(typeof (Expression<>), new Type[] {funcType});
                                    var parameterExpression = Expression.Parameter(elemType, "item");
                                    Expression titleExpression = null;
                                    // The title comes from the first source that works: the type's
                                    // IParentFinderTitleExpression, then its ITitleExpression,
                                    // then a property. If the instance does not implement the
                                    // interface, Invoke throws and the empty catch moves on to the
                                    // next source.
                                    var interfaceType =
                                        typeof (IParentFinderTitleExpression<>).MakeGenericType(new Type[] {elemType});
                                    var methodInfo = interfaceType.GetMethod("GetParentFinderTitleExpression");
                                    try
                                    {
                                        titleExpression = methodInfo.Invoke(lo, new object[] {db}) as Expression;
                                    }
                                    catch
                                    {
                                    }
                                    if (titleExpression == null)
                                    {
                                        var titleInterfaceType = typeof (ITitleExpression<>).MakeGenericType(new Type[] { elemType });
                                        var titleMethodInfo = titleInterfaceType.GetMethod("GetTitleExpression");
                                        try
                                        {
                                            titleExpression = titleMethodInfo.Invoke(lo, new object[] { db }) as Expression;
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // Property fallback: a property named Title, else the first
                                    // string property, else the first property of any type.
                                    var titleProperty = elemType.GetProperty("Title");
                                    if (titleExpression == null)
                                    {
                                        if (titleProperty == null)
                                        {
                                            foreach (var p in elemType.GetProperties())
                                            {
                                                if (p.PropertyType == typeof (string))
                                                {
                                                    titleProperty = p;
                                                    break;
                                                }
                                            }
                                            if (titleProperty == null) titleProperty = elemType.GetProperties()[0];
                                        }
                                    }
                                    // Every type binds the same five properties through the same
                                    // constructor, so all per-type queries share one element shape
                                    // that Union can combine.
                                    List<MemberBinding> bindings = new List<MemberBinding>();

                                    bindings.Add(Expression.Bind(destType.GetProperty("ParentID"),
                                        Expression.Property(parameterExpression, elemType.GetProperty(pkNames[0].Name))));
                                    // Type ID and display name go in as constants, so each row
                                    // shows which entity type it came from.
                                    bindings.Add(Expression.Bind(destType.GetProperty("ParentSystemClassID"),
                                        Expression.Constant(pt)));
                                    bindings.Add(Expression.Bind(destType.GetProperty("ParentSystemClassTitle"),
                                        Expression.Constant(ptName)));
                                    bindings.Add(Expression.Bind(destType.GetProperty("PrimaryKeyID"),
                                        Expression.Constant(PrimaryKeyIDOfParent)));
                                    // A title expression is inlined with Invoke against the row
                                    // parameter; otherwise the chosen property is read directly.
                                    if (titleExpression == null)
                                        bindings.Add(Expression.Bind(destType.GetProperty("ParentTitle"),
                                            Expression.Property(parameterExpression, titleProperty)));
                                    else
                                        bindings.Add(Expression.Bind(destType.GetProperty("ParentTitle"),
                                            Expression.Invoke(titleExpression, parameterExpression)));

                                    // Select is found by reflection because its element type is
                                    // known only at runtime.
                                    var selector = DynamicLinq.GetGenericMethod(typeof (Queryable), "Select",
                                        new Type[] { elemType, destType }, new Type[] { elemEnum, expType }, BindingFlags.Public)
                                        as MethodInfo;

                                    var selectorCall = Expression.Call(selector, table.Expression, Expression.Lambda(
                                        Expression.MemberInit(Expression.New(destCons), bindings.ToArray()), parameterExpression));


                                    // Creating the query through the table's provider keeps it
                                    // untranslated until Apply runs it, so projection, union and
                                    // paging run as one database query.
                                    var queryable = table.Provider.CreateQuery(selectorCall) as IQueryable<ParentFinder>;
                                    // Queryable.Union also drops rows that are equal in every
                                    // field.
                                    results = results == null ? queryable : results.Union(queryable);
                                }
                            }
                        }
                    }
                    // The result is built and executed inside the using block, before the data
                    // context is disposed.
                    return results.Apply(db, modifier);
                }
            }
        }
    }
}

namespace Galsanex.Platform.Application
{
    public partial class PaymentScheduleMergeInfo
    {
        public Guid PaymentScheduleID { get; set; }

        public decimal AmountDue {get;set;}

        public  DateTime PaymentDueDate { get; set; }

        public List<ParameterDictionary> Targets {get;set;}
        /// <summary>
        /// The schedule item must exist, since its fields are read without a null check. Its stored
        /// due date is converted with ToDateTime.
        /// </summary>
        public static PaymentScheduleMergeInfo NewMerge(Guid PaymentScheduleID)
        {
            var p = PaymentSchedule.App.Get(PaymentScheduleID);
            return new PaymentScheduleMergeInfo()
            {
                 PaymentScheduleID = PaymentScheduleID,
                 PaymentDueDate = p.PaymentDueDate.ToDateTime(),
                 AmountDue = p.AmountDue
            };
        }

        /// <summary>
        /// Lists the other schedule items of the same invoice as merge targets. An unknown ID gives
        /// an empty list.
        /// </summary>
        public static List<PaymentScheduleMergeCandidate> GetPaymentScheduleMergeCandidates(Guid PaymentScheduleID)
        {
            var list = new List<PaymentScheduleMergeCandidate>();
            var d = PaymentSchedule.App.Get(PaymentScheduleID);
            if (d != null)
            {
                // The null modifier loads the invoice's schedule items without caller filters.
                var pgData = PaymentSchedule.App.GetByInvoiceID(d.InvoiceID, null);
                foreach (var p in pgData.PagedData)
                {
                    // The source item is left out so it cannot be merged into itself. Text joins
                    // the due date, the amount formatted with C2, and the note.
                    if (p.PaymentScheduleID != PaymentScheduleID) list.Add(new PaymentScheduleMergeCandidate()
                    {
                        Text = string.Format("{0:M/dd/yyyy} {1:C2} {2}", p.PaymentDueDate, p.AmountDue, p.Note),
                        PaymentScheduleID = p.PaymentScheduleID
                    });
                }
            }

            return list;
        }
    }

    /// <summary>
    /// A merge target for a picker: the schedule item's ID plus its display text.
    /// </summary>
    public class PaymentScheduleMergeCandidate
    {
        public Guid PaymentScheduleID { get; set; }
        public string Text { get; set; }   
    }
}

namespace Galsanex.Platform.Application
{
    public partial class PaymentScheduleTransferInfo
    {
        public Guid PaymentScheduleID {get;set;}


        public Guid TransferToPaymentScheduleID {get;set;}
        public decimal AmountToTransfer { get; set; }
        public decimal AmountDue { get; set; }

        /// <summary>
        /// Copies only the current amount due. The target ID and transfer amount start at their
        /// defaults for the form to fill.
        /// </summary>
        public static PaymentScheduleTransferInfo NewTransfer(Guid PaymentScheduleID)
        {
            var p = PaymentSchedule.App.Get(PaymentScheduleID);
            return new PaymentScheduleTransferInfo()
                   {
                       PaymentScheduleID = PaymentScheduleID,
                       AmountDue = p.AmountDue
                   };
        }

    }
}
namespace Galsanex.Platform.Application
{
    public partial class PaymentScheduleSplitInfo
    {
        public Guid PaymentScheduleID { get; set; }

        public string NewPaymentDueDate { get; set; }
        public decimal NewAmountDue { get; set; }
        public int NewNotifyDaysBefore { get; set; }

        public decimal AmountDue { get; set; }
        public string PaymentDueDate { get; set; }

        public static PaymentScheduleSplitInfo NewSplit(Guid PaymentScheduleID)
        {
            var p = PaymentSchedule.App.Get(PaymentScheduleID);
            // The new part starts at zero amount with the original's notify days, due one day
            // after the original. For an item due on day D, NewPaymentDueDate is D+1, written back
            // as a string with ToProperString.
            return new PaymentScheduleSplitInfo()
            {
                PaymentScheduleID = PaymentScheduleID,
                AmountDue = p.AmountDue,
                PaymentDueDate = p.PaymentDueDate,
                NewAmountDue = 0,
                NewNotifyDaysBefore = p.NotifyDaysBefore,
                NewPaymentDueDate = p.PaymentDueDate.ToDateTime().AddDays(1).ToProperString()
            };
        }
    }
}
