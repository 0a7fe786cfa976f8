// A plain stand-in for the DevExpress renderer: DevExpress.Utils, the members the parts call.
using System;

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    public enum DefaultBoolean { True, False, Default }
}
