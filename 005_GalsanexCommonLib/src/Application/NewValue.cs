using System;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Sets the initial value of a property when HasNewValues.Apply runs.
    /// </summary>
    public class NewValue : Attribute
    {
        public enum SpecialValue
        {
            NewGuid = -666666,
            DateTimeUtcNow = -666665,
            GetDefaultFromForeignKey = -666664, // for attributesd like [NewValue(NewValue.SpecialValue.GetDefaultFromForeignKey)] for use in things like ToPay => int IncomeCategoryID; which has many IncomeCategories and only one is the default.
            DateTimeNow = -666663, // better than DateTimeUtcNow due to TimeZone support: could relegate the logic to it's own [Attribute] but it's already written..
            Today = -666662, // the client's date, no time
            Empty = -666661, // Guid.Empty: the property keeps its value
            Zero = -666660,
            Null = -666659,
            Now = DateTimeNow, NOW = DateTimeNow, CurrentDateTime = DateTimeNow, NewDateTime = DateTimeNow, DateTime = DateTimeNow, NewDate = DateTimeNow,
            CurrentTime = DateTimeNow, CurrentDate = DateTimeNow, Created = DateTimeNow, Date = DateTimeNow, CreatedDate = DateTimeNow,
            UtcNow = DateTimeUtcNow,
            Guid = NewGuid, NewID = NewGuid, NewId = NewGuid, New = NewGuid, NEW_GUID = NewGuid, PrimaryKey = NewGuid, NewPrimaryKey = NewGuid,
            EmptyGuid = Empty,
        }

        public virtual object Value
        { get; set; }

        /// <summary>
        /// Indicates that only a NULL value should be written over so that a pre-existing value may not be overritten
        /// </summary>
        public bool OnlyIfNull
        { get; set; }

        public SpecialValue Special
        { get; set; }

        /// <summary>
        /// Creates a new Value Attribute that will be set by HasNewValues.Apply()
        /// </summary>
        /// <param name="val">The value to assign to that property, or use the enum for special values.</param>
        public NewValue() { }

        public NewValue(object val)
        {
            this.Value = val;
        }

        /// <summary>
        /// Creates a new Value Attribute that will be set by HasNewValues.Apply()
        /// </summary>
        /// <param name="val">The value to assign to that property, or use the enum for special values.</param>
        /// <param name="OnlyIfNull">Indicates that the new value should only be placed if there is a NULL, overwriting otherwise.</param>
        public NewValue(object val, bool OnlyIfNull) : this(val)
        {
            this.OnlyIfNull = OnlyIfNull;
        }

        public NewValue(SpecialValue value)
        {
            Special = value;

            // Value is computed when the attribute instance is created, not per object, so a
            // cached instance can hand out the same Guid or time more than once.
            switch (value)
            {
                case SpecialValue.NewGuid: // for Guids in a database
                    Value = Guid.NewGuid();
                    break;
                case SpecialValue.DateTimeUtcNow:
                    Value = DateTime.UtcNow;
                    break;
                case SpecialValue.DateTimeNow:
                    Value = ClientSettings.ClientNow;
                    break;
                case SpecialValue.GetDefaultFromForeignKey:
                    // This 0 is a placeholder; HasNewValues replaces it with the foreign key
                    // type's default primary key.
                    Value = 0;
                    break;
                case SpecialValue.Today:
                    Value = ClientSettings.ClientNow.Date;
                    break;
                case SpecialValue.Empty:
                    Value = Guid.Empty;
                    break;
                case SpecialValue.Zero:
                    Value = 0;
                    break;
                case SpecialValue.Null:
                    break;
                default:
                    Value = (int)value;
                    break;
            }
        }

        public NewValue(SpecialValue value, bool OnlyIfNull) : this(value)
        {
            this.OnlyIfNull = OnlyIfNull;
        }

    }
}
