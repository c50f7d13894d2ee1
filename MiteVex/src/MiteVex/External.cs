/*
 * Collects external aiding readings and hands them to a consumer in batches. ExternalData is a
 * value holding a reading's value, age, source type and two flags saying whether it is a velocity
 * or a heading reading. ExternalInput sorts readings into a velocity list and a heading list under
 * one lock. GetData drains both lists, GetAidingInfo summarises which sources are pending, and
 * ParseType maps short source codes to ExternalType.
 */
using System.Collections.Generic;
using System;

namespace MiteVex{
    public struct ExternalData{
        readonly ExternalType type;
        readonly double value;
        readonly TimeSpan age;

        bool isVelocity, isHeading;

        public class ExternalDataAgeComparer : IComparer<ExternalData>{
            /// <summary>
            /// Negating the age difference sorts larger ages first; differences are truncated to
            /// whole milliseconds, so ages under 1 ms apart compare as equal.
            /// </summary>
            public int Compare(ExternalData x, ExternalData y) {
                return -(int)(x.Age.TotalMilliseconds - y.Age.TotalMilliseconds);
            }
        }

        /// <summary>
        /// The double overloads take age in seconds, so 0.25 becomes 250 ms.
        /// </summary>
        public ExternalData(double value, double age, ExternalType type){
            this.value = value;
            this.age = TimeSpan.FromSeconds(age);
            this.type = type;
            isHeading = false;
            isVelocity = false;
        }

        public ExternalData(double value, TimeSpan age, ExternalType type){
            this.value = value;
            this.age = age;
            this.type = type;
            isHeading = false;
            isVelocity = false;
        }

        public ExternalData(double value, double age, ExternalType type, bool heading, bool velocity) {
            this.value = value;
            this.age = TimeSpan.FromSeconds(age);
            this.type = type;
            isHeading = heading;
            isVelocity = velocity;
        }

        public ExternalData(double value, TimeSpan age, ExternalType type, bool heading, bool velocity) {
            this.value = value;
            this.age = age;
            this.type = type;
            isHeading = heading;
            isVelocity = velocity;
        }

        public ExternalType Type{
            get { return type; }
        }

        public double Value{
            get { return value; }
        }

        public TimeSpan Age{
            get { return age; }
        }

        /// <summary>
        /// ExternalData is a struct, so setting these flags on a copy taken from a list leaves the
        /// stored element unchanged.
        /// </summary>
        public bool IsVelocity {
            get { return isVelocity; }
            set { isVelocity = value; }
        }

        public bool IsHeading {
            get { return isHeading; }
            set { isHeading = value; }
        }
    }

    public class ExternalInput{
        private readonly List<ExternalData> vel = new List<ExternalData>();
        private readonly List<ExternalData> hdg = new List<ExternalData>();
        private readonly object sync = new object();

        bool hasChanges;
        bool acceptGPS;

        public bool HasChanges {
            get { return hasChanges; }
            private set { hasChanges = value; }
        }

        public bool AcceptGPS {
            get { return acceptGPS; }
            set { acceptGPS = value; }
        }

        public void AddData(ExternalData data){
            lock (sync) {
                // Velocity is checked first, so a reading flagged as both goes only to the
                // velocity list. A reading with neither flag is dropped, yet HasChanges is still
                // set.
                if (data.IsVelocity) {
                    vel.Add(data);
                } else if (data.IsHeading) {
                    hdg.Add(data);
                }
            }
            HasChanges = true;
        }

        public string GetAidingInfo() {
            // ExternalType values are OR-ed together as flags, so with GPS and GyroCompass
            // readings pending the result is "GPS + GyroCompass".
            ExternalType extType = ExternalType.None;
            lock (sync) {
                foreach (ExternalData data in vel) {
                    extType |= data.Type;
                }
                foreach (ExternalData data in hdg) {
                    extType |= data.Type;
                }
            }
            switch (extType) {
                case ExternalType.None:
                    return "No Aiding";
                case ExternalType.GyroCompass:
                    return "Gyro Compass";
                case ExternalType.GPS:
                    return "GPS";
                case ExternalType.SpeedLogger:
                    return "Speed Logger";
                case ExternalType.GyroCompass | ExternalType.GPS:
                    return "GPS + GyroCompass";
                case ExternalType.GPS | ExternalType.SpeedLogger:
                    return "GPS + Speed Logger";
                case ExternalType.GyroCompass | ExternalType.SpeedLogger:
                    return "Gyro + Speed Logger";
                case ExternalType.GyroCompass | ExternalType.GPS | ExternalType.SpeedLogger:
                    return "GPS + Speed + Gyro";
                case ExternalType.Unknown:
                    return "Unknown";
                case ExternalType.GNSS:
                    return "GNSS";
            }
            // Any combination without its own case, such as GNSS together with another source,
            // ends here.
            return "Unknown";
        }

        /// <summary>
        /// Clears both lists under the lock, as GetData and the RemoveExternal methods do.
        /// </summary>
        public void Clear(){
            lock (sync) {
                hdg.Clear();
                vel.Clear();
                HasChanges = false;
            }
        }

        /// <summary>
        /// This is an iterator, so nothing runs until it is enumerated. The lock is held across
        /// every yield, so other callers block until the enumeration finishes or is disposed.
        /// Velocity readings come out before heading readings.
        /// </summary>
        public IEnumerable<ExternalData> GetData(){
            lock (sync) {
                foreach (ExternalData data in vel) {
                    yield return data;
                }
                foreach (ExternalData data in hdg) {
                    yield return data;
                }
                // The lists are cleared only after both loops finish; a caller that stops
                // enumerating early leaves every reading in place.
                vel.Clear();
                hdg.Clear();
                HasChanges = false;
            }
        }

        public static ExternalType ParseType(string value) {
            // Null or empty input gives None, and a code with no case gives Unknown.
            if (!string.IsNullOrEmpty(value)) {
                // ToUpper makes the match case-insensitive, so "gp" returns GPS.
                switch (value.ToUpper()) {
                    case "HI":
                    case "HE":
                    case "HC":
                    case "IN":
                        return ExternalType.GyroCompass;
                    case "GP":
                        return ExternalType.GPS;
                    case "GN":
                        return ExternalType.GNSS;
                    case "VW":
                    case "DM":
                        return ExternalType.SpeedLogger;
                }
                return ExternalType.Unknown;
            } else {
                return ExternalType.None;
            }
        }

        public void RemoveVelocityReadings() {
            lock (sync) {
                vel.Clear();
                // HasChanges becomes false even when heading readings are still pending.
                HasChanges = false;
            }
        }

        public void RemoveHeadingReadings() {
            lock (sync) {
                hdg.Clear();
                // As with velocity, HasChanges is reset even when velocity readings remain.
                HasChanges = false;
            }
        }
    }
}
