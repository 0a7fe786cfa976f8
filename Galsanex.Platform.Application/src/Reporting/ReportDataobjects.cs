/*
 * Defines the row shapes that reports bind to. Chart points pair a title with a value. Address,
 * person and phone objects extend the matching Full types, copy an entity's values through
 * CopyProperties, and add report-only fields such as TypeTitle, nested lists, template text and
 * email. A fixed palette hands out chart colors by index and wraps around.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting
{
    public class ChartData
    {
        public String Title { get; set; }
        public double Value { get; set; }
    }

    public class AddressReportObject : Address.Full
    {
        public AddressReportObject() { }
        public String TypeTitle { get; set; }
        /// <summary>
        /// Creates an object from an address.
        /// Copies all non-ignored values.
        /// </summary>
        public AddressReportObject(tw_Address address) : this()
        {
            this.CopyProperties(address);
        }
    }

    /// <summary>
    /// PhoneNumbers and Addresses are not set by either constructor, so they stay null until the
    /// caller fills them.
    /// </summary>
    public class PersonReportObject : Person.Full
    {
        public PersonReportObject() { }
        public List<PhoneNumberReportObject> PhoneNumbers { get; set; }
        public List<AddressReportObject> Addresses { get; set; }
        public String ReportTemplateText { get; set; }
        public String Email { get; set; }

        /// <summary>
        /// Creates an object from a person.
        /// Copies all non-ignored values.
        /// </summary>
        public PersonReportObject(Person person) : this()
        {
            this.CopyProperties(person);
        }
        public PersonReportObject(tw_Person person) : this()
        {
            this.CopyProperties(person);
        }
    }
    public class PhoneNumberReportObject : PhoneNumber.Full
    {
        public PhoneNumberReportObject() { }
        public String TypeTitle { get; set; }

        /// <summary>
        /// Creates an object from a phone number.
        /// Copies all non-ignored values.
        /// </summary>
        public PhoneNumberReportObject(tw_PhoneNumber number) : this()
        {
            this.CopyProperties(number);
        }
    }

    /// <summary>
    /// Holds 24 colors in a fixed order, so a given index always maps to the same color.
    /// </summary>
    public class ReportColors
    {
        private static List<Color> _colors = new List<Color>()
        {
            Color.Red, Color.Blue, Color.Yellow, Color.Green, Color.Orange,
            Color.DeepPink, Color.MediumAquamarine, Color.Purple, Color.PowderBlue,
            Color.Olive, Color.IndianRed, Color.Indigo,
            Color.Khaki, Color.YellowGreen, Color.Tomato,
            Color.Thistle, Color.Azure, Color.Beige, Color.DarkGoldenrod,
            Color.Firebrick, Color.LimeGreen, Color.LightSlateGray, Color.MediumOrchid,
            Color.PeachPuff
        };

        /// <summary>
        /// Returns the shared static list itself, so a caller's change to it also changes later
        /// GetColor results.
        /// </summary>
        public static List<Color> GetColors()
        {
            return _colors;
        }
        /// <summary>
        /// Subtracts the count until the index is in range, so a non-negative index wraps around;
        /// for example, index 30 becomes 6, which is MediumAquamarine.
        /// </summary>
        public static Color GetColor(int index)
        {
            while (index >= _colors.Count)
                index -= _colors.Count;

            return _colors[index];
        }
    }
}
