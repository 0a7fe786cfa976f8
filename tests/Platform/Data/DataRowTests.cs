/*
 * TeacherShape declares a platform data object over the tw_Teacher row class. The tests copy such
 * an object into a row and back, and read the LINQ to SQL attribute mapping of PlatformDataContext
 * through a MetaModel. They check table names, keys, column types and associations for tw_Teacher
 * and for every tw_ row class. The last test checks that setting an association keeps the key and
 * the other side's set in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Xunit;

namespace Galsanex.Tests.Platform.Data
{
    /// <summary>A teacher as the platform declares its data object: the DataField properties of Teacher.</summary>
    public class TeacherShape : GalsanexLinqObject<TeacherShape, tw_Teacher>
    {
        /// <summary>
        /// The round-trip test compares every property declared in this class, so each one added
        /// here must survive the copy into tw_Teacher and back.
        /// </summary>
        public Guid TeacherID { get; set; }
        public Guid PersonID { get; set; }
        public Guid ApplicationRoleTypeID { get; set; }
        public bool Active { get; set; }
        public DateTime Created { get; set; }
        public Guid? CreatedBy { get; set; }
        public DateTime Modified { get; set; }
        public Guid? ModifiedBy { get; set; }

        public TeacherShape() { }
        /// <summary>
        /// Builds the object from an existing row, which is how the round-trip test reads the row
        /// back.
        /// </summary>
        public TeacherShape(tw_Teacher row) : base(row) { }

        /// <summary>
        /// The tests here never send a query; the context is only built from a connection string.
        /// </summary>
        public override DataContext GetDataContext() { return new PlatformDataContext("Data Source=localhost;Initial Catalog=none"); }
        public override string SecurableName { get { return "Teacher"; } }
    }

    public class DataRowTests
    {
        /// <summary>
        /// The model is read from mapping attributes alone, so building it once for all tests needs
        /// no database.
        /// </summary>
        static readonly MetaModel Model = new AttributeMappingSource().GetModel(typeof(PlatformDataContext));

        [Fact]
        public void DataObjectCopiesToItsRowAndBack()
        {
            var teacher = new TeacherShape
            {
                TeacherID = Guid.NewGuid(), PersonID = Guid.NewGuid(), ApplicationRoleTypeID = Guid.NewGuid(), Active = true,
                Created = new DateTime(2026, 1, 2, 3, 4, 5), CreatedBy = Guid.NewGuid(), Modified = new DateTime(2026, 2, 3), ModifiedBy = null,
            };

            // As the CRUD logic writes an object into its row, then reads the row back.
            var row = new tw_Teacher();
            // This is the write half of the round trip: the object's values go into the row.
            row.CopyProperties(teacher);
            var back = new TeacherShape(row);

            Assert.Equal(teacher.PersonID, row.PersonID);
            Assert.Equal(teacher.CreatedBy, row.CreatedBy);
            // Filtering on DeclaringType leaves out the members inherited from GalsanexLinqObject
            // and compares only the eight properties above.
            foreach (var p in typeof(TeacherShape).GetProperties().Where(p => p.DeclaringType == typeof(TeacherShape)))
                Assert.Equal(p.GetValue(teacher), p.GetValue(back));
        }

        [Fact]
        public void RowMapsToItsTableKeyColumnsAndAssociations()
        {
            var table = Model.GetTable(typeof(tw_Teacher));
            Assert.Equal("dbo.tw_Teacher", table.TableName);
            Assert.Equal(new[] { "TeacherID" }, table.RowType.IdentityMembers.Select(m => m.Name).ToArray());
            // A non-nullable Guid maps to "UniqueIdentifier NOT NULL", while the nullable
            // CreatedBy maps to "UniqueIdentifier" without it.
            Assert.Equal("UniqueIdentifier NOT NULL", table.RowType.DataMembers.Single(m => m.Name == "PersonID").DbType);
            Assert.Equal("UniqueIdentifier", table.RowType.DataMembers.Single(m => m.Name == "CreatedBy").DbType);

            // The teacher holds the foreign key: its own PersonID points at tw_Person.
            var person = table.RowType.Associations.Single(a => a.ThisMember.Name == "tw_Person");
            Assert.True(person.IsForeignKey);
            Assert.Equal(typeof(tw_Person), person.OtherType.Type);
            Assert.Equal("PersonID", person.ThisKey.Single().Name);

            // The set the code navigates from a teacher to its course joins.
            var joins = table.RowType.Associations.Single(a => a.ThisMember.Name == "tw_CourseJoinTeachers");
            // On the collection side the key is held by the other type, so OtherKey rather than
            // ThisKey names TeacherID.
            Assert.Equal(typeof(tw_CourseJoinTeacher), joins.OtherType.Type);
            Assert.Equal("TeacherID", joins.OtherKey.Single().Name);
        }

        [Fact]
        public void EveryRowClassMapsWithKeysItsAssociationsFind()
        {
            // The tw_ tables; views such as pCampaignDonationPage are read only and need no key.
            var rows = typeof(PlatformDataContext).Assembly.GetTypes().Where(t => t.IsDefined(typeof(TableAttribute), false) && t.Name.StartsWith("tw_")).ToList();
            // This fails if the reflection filter finds no row classes, which would let the loop
            // pass without checking anything.
            Assert.Contains(typeof(tw_Lead), rows);
            foreach (var t in rows)
            {
                var meta = Model.GetMetaType(t);
                // Every table class needs at least one identity member; the associations are
                // checked next against their key counts.
                Assert.NotEmpty(meta.IdentityMembers);
                // Each association must pair as many keys on this side as on the other, or the
                // join could not be built.
                foreach (var a in meta.Associations)
                    Assert.Equal(a.ThisKey.Count, a.OtherKey.Count);
            }
        }

        [Fact]
        public void SettingAnAssociationSetsTheKeyAndTheOtherSide()
        {
            var person = new tw_Person { PersonID = Guid.NewGuid() };
            var teacher = new tw_Teacher { TeacherID = Guid.NewGuid() };

            // The generated setter copies the person's key into PersonID and adds the teacher to
            // the person's tw_Teachers set.
            teacher.tw_Person = person;

            Assert.Equal(person.PersonID, teacher.PersonID);
            Assert.Contains(teacher, person.tw_Teachers);
            // Once the person is set, the key cannot be changed on its own.
            Assert.Throws<ForeignKeyReferenceAlreadyHasValueException>(() => teacher.PersonID = Guid.NewGuid());

            // Clearing the reference removes the teacher from the person's set and resets PersonID
            // to Guid.Empty.
            teacher.tw_Person = null;
            Assert.DoesNotContain(teacher, person.tw_Teachers);
            Assert.Equal(Guid.Empty, teacher.PersonID);
        }
    }
}
