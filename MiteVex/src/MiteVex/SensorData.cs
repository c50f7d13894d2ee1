/*
 * Holds one reading of motion values with a serial and a timestamp, and formats doubles so that
 * NaN shows as "N/A". SensorValues.AnyUnchanged compares two readings field by field and marks the
 * matching fields in a third struct. GetDataNames lists the double fields by name through
 * reflection, and GetDataValue reads one of them back by that same name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;



using System.Globalization;
using System.Net.Sockets;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Collections;
using System.Xml.XPath;



using IMU;

namespace MiteVex
{
    public static class Ext
    {

        /// <summary>
        /// NaN becomes "N/A". Any other value, infinities included, goes through double.ToString
        /// with the given format and provider.
        /// </summary>
        public static string ToStringEx(ref double value, ref string format, NumberFormatInfo provider)
        {
            if (double.IsNaN(value)) return "N/A";

            return value.ToString(format, provider);

        }

    }

    struct SensorValues
    {

        public double Roll;
        public double Pitch;
        public double Heave;
        public string Serial;
        public double Surge;
        public double Sway;
        public double RollVelocity;
        public double PitchVelocity;
        public double HeaveVelocity;
        public double Yaw;
        public double YawVelocity;
        public double SurgeVelocity;
        public double SwayVelocity;
        public double AccX;
        public double AccY;
        public double AccZ;

        public DateTime dateTime;

        /// <summary>
        /// Returns true if at least one field of x equals the same field of y. In miss, each equal
        /// double is set to NaN, an equal Serial to "@" and an equal dateTime to DateTime.MinValue;
        /// unequal fields keep their defaults of 0, null or MinValue.
        /// </summary>
        public static bool AnyUnchanged(ref SensorValues x, ref SensorValues y, out SensorValues miss)
        {
            miss = new SensorValues();


            bool allChanged = true;


            // With x.Roll = 1.5 and y.Roll = 1.5, miss.Roll becomes NaN and the result is true. A
            // NaN in x is never counted as unchanged.
            if (!double.IsNaN(x.Roll) && x.Roll == y.Roll) { miss.Roll = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.Pitch) && x.Pitch == y.Pitch) { miss.Pitch = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.Heave) && x.Heave == y.Heave) { miss.Heave = double.NaN; allChanged = false; }

            // Serial has no NaN-style guard, so two null serials also count as unchanged.
            if (x.Serial == y.Serial) { miss.Serial = "@"; allChanged = false; }

            if (!double.IsNaN(x.Surge) && x.Surge == y.Surge) { miss.Surge = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.Sway) && x.Sway == y.Sway) { miss.Sway = double.NaN; allChanged = false; }

            if (!double.IsNaN(x.RollVelocity) && x.RollVelocity == y.RollVelocity) { miss.RollVelocity = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.PitchVelocity) && x.PitchVelocity == y.PitchVelocity) { miss.PitchVelocity = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.HeaveVelocity) && x.HeaveVelocity == y.HeaveVelocity) { miss.HeaveVelocity = double.NaN; allChanged = false; }

            if (!double.IsNaN(x.Yaw) && x.Yaw == y.Yaw) { miss.Yaw = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.YawVelocity) && x.YawVelocity == y.YawVelocity) { miss.YawVelocity = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.SurgeVelocity) && x.SurgeVelocity == y.SurgeVelocity) { miss.SurgeVelocity = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.SwayVelocity) && x.SwayVelocity == y.SwayVelocity) { miss.SwayVelocity = double.NaN; allChanged = false; }


            if (!double.IsNaN(x.AccX) && x.AccX == y.AccX) { miss.AccX = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.AccY) && x.AccY == y.AccY) { miss.AccY = double.NaN; allChanged = false; }
            if (!double.IsNaN(x.AccZ) && x.AccZ == y.AccZ) { miss.AccZ = double.NaN; allChanged = false; }


            // Equal timestamps, including two default ones, count as unchanged.
            if (x.dateTime == y.dateTime) { miss.dateTime = DateTime.MinValue; allChanged = false; }

            // allChanged turns false on the first match, so negating it yields true whenever
            // anything stayed the same.
            return !allChanged;
        }


        /// <summary>
        /// Only double fields are yielded, so Serial and dateTime are left out, and the order is
        /// whatever reflection returns. These names are the keys GetDataValue accepts.
        /// </summary>
        public static IEnumerable<object> GetDataNames()
        {

            FieldInfo[] fields = typeof(SensorValues).GetFields();


            Type doubleType = typeof(double);

            foreach (FieldInfo field in fields)
            {

                if (field.FieldType == doubleType)
                    yield return field.Name;
            }
        }

        /// <summary>
        /// The name match is exact and case-sensitive: "Roll" gives Roll, while "roll", "Serial",
        /// an unknown name, null or empty all give 0.0.
        /// </summary>
        public double GetDataValue(string name)
        {

            if (string.IsNullOrEmpty(name)) return 0.0;

            Type t = this.GetType();

            FieldInfo[] fields = t.GetFields();

            Type doubleType = typeof(double);

            foreach (FieldInfo field in fields)
            {
                if (field.FieldType == doubleType && field.Name == name)
                {
                    // GetValue boxes this struct and returns the field boxed, which the cast
                    // unboxes to double.
                    return (double)field.GetValue(this);
                }
            }

            return 0.0;

        }

    }

}
