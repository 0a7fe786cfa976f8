/*
 * Attribute holding one integer column width, set by the constructor and writable afterwards.
 */
using System;

namespace Galsanex.Common.Admin.Views
{
    public class GridColumnWidth : System.Attribute
    {
        public GridColumnWidth(int Width)
        {
            this.Width = Width;
        }

        public int Width { get; set; }
    }
}
