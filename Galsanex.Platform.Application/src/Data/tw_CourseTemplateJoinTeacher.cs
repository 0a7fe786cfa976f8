/*
 * Maps dbo.tw_CourseTemplateJoinTeacher rows. Each row links one course template, one teacher and
 * one application role type. It keeps three foreign-key ID columns in step with three object
 * references held in EntityRef fields. Plain columns use the usual pattern: compare, raise
 * PropertyChanging, write, raise PropertyChanged. A key ID can be set directly only while its
 * reference has been neither loaded nor assigned. After that the key changes only through the
 * reference property, whose setter detaches this row from the old parent's collection, attaches it
 * to the new one and copies the new parent's key into the ID field.
 */
using System;

namespace Galsanex.Platform.Application.Data
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CourseTemplateJoinTeacher")]
    public class tw_CourseTemplateJoinTeacher : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region PropertyChanged and PropertyChanging events

        /// <summary>
        /// One reused args object with an empty name serves every PropertyChanging raise, so
        /// listeners are not told which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void SendPropertyChanging()
        {
            // The local copy guards against the last handler unsubscribing between the null check
            // and the call.
            PropertyChangingEventHandler h = PropertyChanging;
            if ((h != null))
                h(this, emptyChangingEventArgs);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A new args object carries the property name or, for the three references, the
        /// association property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler h = PropertyChanged;

            if ((h != null))
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        /// <summary>
        /// The join row's own primary key, separate from the three foreign keys below and not
        /// marked as generated by the database.
        /// </summary>
        private System.Guid _CourseTemplateJoinTeacherID;

        private System.Guid _CourseTemplateID;

        private System.Guid _TeacherID;

        private System.Guid _ApplicationRoleTypeID;

        private bool _Default;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        /// <summary>
        /// Holds the loaded or assigned teacher. Its HasLoadedOrAssignedValue flag decides whether
        /// TeacherID may still be set directly.
        /// </summary>
        private EntityRef<tw_Teacher> _tw_Teacher;

        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        private EntityRef<tw_CourseTemplate> _tw_CourseTemplate;

        public tw_CourseTemplateJoinTeacher()
        {
            // Each reference starts empty, neither loaded nor assigned, so on a fresh instance the
            // three ID setters accept new values without throwing.
            this._tw_Teacher = default(EntityRef<tw_Teacher>);
            this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
            this._tw_CourseTemplate = default(EntityRef<tw_CourseTemplate>);
        }

        [Column(Storage="_CourseTemplateJoinTeacherID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid CourseTemplateJoinTeacherID
        {
            get
            {
                return this._CourseTemplateJoinTeacherID;
            }
            set
            {
                if ((this._CourseTemplateJoinTeacherID != value))
                {
                    this.SendPropertyChanging();
                    this._CourseTemplateJoinTeacherID = value;
                    this.SendPropertyChanged("CourseTemplateJoinTeacherID");
                }
            }
        }

        [Column(Storage="_CourseTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CourseTemplateID
        {
            get
            {
                return this._CourseTemplateID;
            }
            set
            {
                if ((this._CourseTemplateID != value))
                {
                    // Once the template reference is loaded or assigned, a differing key would
                    // contradict it, so the setter throws. To move the row, assign
                    // tw_CourseTemplate, which updates _CourseTemplateID itself. Setting the same
                    // ID again never reaches this check.
                    if (this._tw_CourseTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CourseTemplateID = value;
                    this.SendPropertyChanged("CourseTemplateID");
                }
            }
        }

        [Column(Storage="_TeacherID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TeacherID
        {
            get
            {
                return this._TeacherID;
            }
            set
            {
                if ((this._TeacherID != value))
                {
                    // Example: if tw_Teacher already returns teacher A, setting TeacherID to B's
                    // ID throws. Assigning tw_Teacher = B instead leaves _TeacherID equal to
                    // B.TeacherID.
                    if (this._tw_Teacher.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TeacherID = value;
                    this.SendPropertyChanged("TeacherID");
                }
            }
        }

        [Column(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ApplicationRoleTypeID
        {
            get
            {
                return this._ApplicationRoleTypeID;
            }
            set
            {
                if ((this._ApplicationRoleTypeID != value))
                {
                    // Same rule for the role type: after the reference is loaded or assigned,
                    // change it through tw_ApplicationRoleType, not this key.
                    if (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ApplicationRoleTypeID = value;
                    this.SendPropertyChanged("ApplicationRoleTypeID");
                }
            }
        }

        /// <summary>
        /// Bracketed because Default is a reserved word in T-SQL.
        /// </summary>
        [Column(Storage="_Default", Name="[Default]", DbType="Bit NOT NULL")]
        public bool Default
        {
            get
            {
                return this._Default;
            }
            set
            {
                if ((this._Default != value))
                {
                    this.SendPropertyChanging();
                    this._Default = value;
                    this.SendPropertyChanged("Default");
                }
            }
        }

        /// <summary>
        /// Not set anywhere in this class; callers must give it a value before insert, as the
        /// column is NOT NULL.
        /// </summary>
        [Column(Storage="_Created", DbType="DateTime NOT NULL")]
        public System.DateTime Created
        {
            get
            {
                return this._Created;
            }
            set
            {
                if ((this._Created != value))
                {
                    this.SendPropertyChanging();
                    this._Created = value;
                    this.SendPropertyChanged("Created");
                }
            }
        }

        /// <summary>
        /// Lifted != treats null and null as equal, so only a real change from or to null raises
        /// events.
        /// </summary>
        [Column(Storage="_CreatedBy", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                if ((this._CreatedBy != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedBy = value;
                    this.SendPropertyChanged("CreatedBy");
                }
            }
        }

        [Column(Storage="_Modified", DbType="DateTime NOT NULL")]
        public System.DateTime Modified
        {
            get
            {
                return this._Modified;
            }
            set
            {
                if ((this._Modified != value))
                {
                    this.SendPropertyChanging();
                    this._Modified = value;
                    this.SendPropertyChanged("Modified");
                }
            }
        }

        [Column(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ModifiedBy
        {
            get
            {
                return this._ModifiedBy;
            }
            set
            {
                if ((this._ModifiedBy != value))
                {
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                }
            }
        }

        /// <summary>
        /// This side holds the foreign key: TeacherID here must match tw_Teacher.TeacherID, and the
        /// teacher exposes the reverse collection tw_CourseTemplateJoinTeachers.
        /// </summary>
        [Association(Name="tw_Teacher_tw_CourseTemplateJoinTeacher", Storage="_tw_Teacher", ThisKey="TeacherID", OtherKey="TeacherID", IsForeignKey=true)]
        public tw_Teacher tw_Teacher
        {
            get
            {
                return this._tw_Teacher.Entity;
            }
            set
            {
                tw_Teacher previousValue = this._tw_Teacher.Entity;
                // The body runs when the reference really changes, or when nothing has been loaded
                // or assigned yet. Trace: on a fresh instance, assigning null still enters, marks
                // the reference assigned and resets _TeacherID, so TeacherID is locked from then
                // on.
                if (((previousValue != value) 
                            || (this._tw_Teacher.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // Clearing the reference before Remove means that if the teacher's removal
                        // handler assigns null back to this property, the nested setter finds null
                        // already assigned and returns at once instead of removing again.
                        this._tw_Teacher.Entity = null;
                        previousValue.tw_CourseTemplateJoinTeachers.Remove(this);
                    }
                    // Storing the new teacher before Add means that if the add handler assigns
                    // this same teacher back, the nested call sees no change and returns.
                    this._tw_Teacher.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CourseTemplateJoinTeachers.Add(this);
                        // Writes the backing field, not TeacherID. The reference is now assigned,
                        // so the TeacherID setter would throw.
                        this._TeacherID = value.TeacherID;
                    }
                    else
                    {
                        // Assigning null resets the key to default(Guid). No PropertyChanged is
                        // raised for TeacherID here, only for tw_Teacher.
                        this._TeacherID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Teacher");
                }
            }
        }

        [Association(Name="tw_ApplicationRoleType_tw_CourseTemplateJoinTeacher", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get
            {
                return this._tw_ApplicationRoleType.Entity;
            }
            set
            {
                tw_ApplicationRoleType previousValue = this._tw_ApplicationRoleType.Entity;
                // Same guard as for the teacher: enter on a real change or on the first
                // assignment, even of null.
                if (((previousValue != value) 
                            || (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // Cleared before Remove for the same reason as the teacher: a handler that
                        // writes null back finds nothing left to change.
                        this._tw_ApplicationRoleType.Entity = null;
                        previousValue.tw_CourseTemplateJoinTeachers.Remove(this);
                    }
                    this._tw_ApplicationRoleType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CourseTemplateJoinTeachers.Add(this);
                        // Direct field write, since ApplicationRoleTypeID's setter now refuses
                        // changes while the reference is assigned.
                        this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
                    }
                    else
                    {
                        this._ApplicationRoleTypeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        [Association(Name="tw_CourseTemplate_tw_CourseTemplateJoinTeacher", Storage="_tw_CourseTemplate", ThisKey="CourseTemplateID", OtherKey="CourseTemplateID", IsForeignKey=true)]
        public tw_CourseTemplate tw_CourseTemplate
        {
            get
            {
                return this._tw_CourseTemplate.Entity;
            }
            set
            {
                tw_CourseTemplate previousValue = this._tw_CourseTemplate.Entity;
                // Same entry condition as the other two references, applied to the course
                // template.
                if (((previousValue != value) 
                            || (this._tw_CourseTemplate.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_CourseTemplate.Entity = null;
                        // The old template loses this row from its collection only after the
                        // reference has been cleared here.
                        previousValue.tw_CourseTemplateJoinTeachers.Remove(this);
                    }
                    this._tw_CourseTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CourseTemplateJoinTeachers.Add(this);
                        // The key comes from the new template and bypasses the CourseTemplateID
                        // setter, which would throw now.
                        this._CourseTemplateID = value.CourseTemplateID;
                    }
                    else
                    {
                        // Resets the key to default(Guid) when the template is removed; only the
                        // "tw_CourseTemplate" name is announced.
                        this._CourseTemplateID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_CourseTemplate");
                }
            }
        }
    }
}
