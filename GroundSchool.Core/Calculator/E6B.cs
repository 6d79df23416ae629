/*
 * Implements the E6B flight calculator as a set of calculations over one shared record of inputs
 * and results. A caller fills an E6BConfiguration and passes it to a calculation's Calculate.
 * Calculate copies the record, lets the subclass's Compute read inputs and overwrite result fields
 * on the copy, and returns the copy, so the caller's object stays as it was. The base class
 * supplies the angle, temperature, rounding and coordinate helpers the calculations share. Each
 * calculation needs only its own input fields set, and all other fields pass through unchanged.
 */
using System;

namespace GroundSchool.Core.Calculator
{
    /// <summary>
    /// The values of the E6B flight calculator: inputs and results. Angles in degrees, speeds in knots
    /// (mph for wind chill), temperatures in degrees Fahrenheit for the weather calculations.
    /// </summary>
    public class E6BConfiguration
    {
        /// <summary>
        /// An input of the wind calculations and a result of both wind corrections;
        /// RunwayCrosswinds stores the headwind component here.
        /// </summary>
        public double GroundSpeed;
        public double Airspeed;
        public double IndicatedAirspeed;
        public double Course;
        /// <summary>
        /// RunwayCrosswinds reads this as a runway number in tens of degrees, not as a heading.
        /// </summary>
        public double Heading;
        /// <summary>
        /// Knots in the wind calculations and mph for WindChill; KnotsToMPH and MPHToKnots convert
        /// it in place.
        /// </summary>
        public double WindSpeed;
        public double WindDirection;
        public double WindCorrection;
        public double Crosswind;
        /// <summary>
        /// Latitude and longitude are kept as degrees, minutes and seconds; the Latitude and
        /// Longitude helpers sum them to decimal degrees.
        /// </summary>
        public double LatitudeDegree;
        public double LatitudeMinute;
        public double LatitudeSecond;
        public double LongitudeDegree;
        public double LongitudeMinute;
        public double LongitudeSecond;
        public double MagneticVariation;
        /// <summary>
        /// Hectopascals going into PressureCoversion, which overwrites it with inches of mercury.
        /// </summary>
        public double Pressure;
        public double Temperature;
        /// <summary>
        /// DewpointTemperature is the input of RelativeHumidity, while Dewpoint is where the
        /// Dewpoint calculation writes its result.
        /// </summary>
        public double DewpointTemperature;
        public double Dewpoint;
        /// <summary>
        /// A result of RelativeHumidity and an input of Dewpoint and HeatIndex, in percent.
        /// </summary>
        public double RelativeHumidity;
        public double MSLAltitude;
        public double PressureAltitude;
        public double DensityAltitude;
        public double WindChill;
        public double HeatIndex;

        /// <summary>
        /// MemberwiseClone copies every field; all of them are doubles, so the copy shares nothing
        /// with the original.
        /// </summary>
        internal E6BConfiguration Copy()
        {
            return (E6BConfiguration)MemberwiseClone();
        }
    }

    /// <summary>
    /// One calculation: a copy of the configuration with its result fields set.
    /// </summary>
    public abstract class E6BCalculation
    {
        public E6BConfiguration Calculate(E6BConfiguration configuration)
        {
            // Working on a copy keeps the caller's configuration intact, so one configuration can
            // feed several calculations in turn.
            var result = configuration.Copy();
            Compute(result);
            return result;
        }

        protected abstract void Compute(E6BConfiguration c);

        protected static double Radians(double degrees) => degrees * Math.PI / 180;

        protected static double Degrees(double radians) => radians * 180 / Math.PI;

        /// <summary>
        /// Maps any angle into 0 up to 360: the first % keeps the sign, adding 360 makes it
        /// positive, and the second % folds it back; -30 gives (-30 + 360) % 360 = 330, and 370
        /// gives (10 + 360) % 360 = 10.
        /// </summary>
        protected static double Normalize(double degrees) => (degrees % 360 + 360) % 360;

        protected static double Celsius(double fahrenheit) => (fahrenheit - 32) * 5 / 9;

        protected static double Fahrenheit(double celsius) => celsius * 9 / 5 + 32;

        /// <summary>
        /// Math.Round rounds halves to the even neighbour by default, so 2.5 gives 2 and 3.5 gives
        /// 4.
        /// </summary>
        protected static double Round(double value, int decimals = 0) => Math.Round(value, decimals);

        /// <summary>
        /// Decimal degrees of the latitude and the longitude.
        /// </summary>
        protected static double Latitude(E6BConfiguration c) => c.LatitudeDegree + c.LatitudeMinute / 60 + c.LatitudeSecond / 3600;

        /// <summary>
        /// Each minute is 1/60 and each second 1/3600 of a degree: 40° 30' 36" gives 40 + 0.5 +
        /// 0.01 = 40.51.
        /// </summary>
        protected static double Longitude(E6BConfiguration c) => c.LongitudeDegree + c.LongitudeMinute / 60 + c.LongitudeSecond / 3600;

        /// <summary>
        /// The saturation vapour pressure factor (Magnus) of a temperature in degrees Celsius.
        /// </summary>
        protected static double Magnus(double celsius) => 7.5 * celsius / (237.3 + celsius);
    }

    public class WindSpeed : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // (A - G)² + 4AG·sin²(d/2) equals A² + G² - 2AG·cos d, the law of cosines, where d is
            // the angle between heading and course; airspeed 100 and ground speed 80 with heading
            // equal to course give 20 knots.
            var half = Math.Sin(Radians(c.Heading - c.Course) / 2);
            c.WindSpeed = Round(Math.Sqrt(Math.Pow(c.Airspeed - c.GroundSpeed, 2) + 4 * c.Airspeed * c.GroundSpeed * half * half));
        }
    }

    public class WindDirection : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Atan2 of the air vector minus the ground vector, measured from the course, gives the
            // direction the wind comes from; airspeed 100 and ground speed 80 with heading equal
            // to course give atan2(0, 20) = 0, a wind from straight ahead.
            var angle = Radians(c.Heading - c.Course);
            c.WindDirection = Round(Normalize(c.Course +
                Degrees(Math.Atan2(c.Airspeed * Math.Sin(angle), c.Airspeed * Math.Cos(angle) - c.GroundSpeed))));
        }
    }

    public class HeadingWindCorrection : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            var angle = Radians(c.WindDirection - c.Course);
            // swc is the sine of the correction angle; 20 knots from 90° on course 0 at airspeed
            // 100 gives swc 0.2, correction 11.5 rounded to 12, heading 12 and ground speed
            // 100·√0.96 = 97.98, rounded to 98. When the crosswind exceeds the airspeed, |swc| > 1
            // and Math.Asin gives NaN for all three results.
            var swc = c.WindSpeed / c.Airspeed * Math.Sin(angle);
            var correction = Degrees(Math.Asin(swc));
            // Each result is rounded separately from the unrounded correction, so heading and
            // ground speed don't carry the correction's rounding.
            c.WindCorrection = Round(correction);
            c.Heading = Round(Normalize(c.Course + correction));
            c.GroundSpeed = Round(c.Airspeed * Math.Sqrt(1 - swc * swc) - c.WindSpeed * Math.Cos(angle));
        }
    }

    public class CourseWindCorrection : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Here the heading is known and the course follows: ground speed comes from the law of
            // cosines and the drift angle from atan2. Heading 0 with 20 knots from 0 at airspeed
            // 100 gives correction atan2(0, 80) = 0, ground speed √(400 + 10000 - 4000) = 80 and
            // course 0.
            var angle = Radians(c.Heading - c.WindDirection);
            var correction = Degrees(Math.Atan2(c.WindSpeed * Math.Sin(angle), c.Airspeed - c.WindSpeed * Math.Cos(angle)));
            c.GroundSpeed = Round(Math.Sqrt(c.WindSpeed * c.WindSpeed + c.Airspeed * c.Airspeed
                                            - 2 * c.WindSpeed * c.Airspeed * Math.Cos(angle)));
            c.WindCorrection = Round(correction);
            c.Course = Round(Normalize(c.Heading + correction));
        }
    }

    /// <summary>
    /// Magnetic variation for the contiguous USA (longitude west positive).
    /// </summary>
    public class MagneticVariationUSA : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // A cubic polynomial in decimal degrees, with x the latitude and y the longitude,
            // rounded to one decimal.
            double x = Latitude(c), y = Longitude(c);
            c.MagneticVariation = Round(-65.6811 + 0.99 * x + 0.0128899 * x * x - 0.0000905928 * x * x * x
                                        + 2.87622 * y - 0.0116268 * x * y - 0.00000603925 * x * x * y
                                        - 0.0389806 * y * y - 0.0000403488 * x * y * y + 0.000168556 * y * y * y, 1);
        }
    }

    /// <summary>
    /// Magnetic variation for Alaska (longitude west positive).
    /// </summary>
    public class MagneticVariationAlaska : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Same form as the USA calculation with its own coefficients; both read the longitude
            // west positive.
            double x = Latitude(c), y = Longitude(c);
            c.MagneticVariation = Round(618.854 + 2.76049 * x - 0.556206 * x * x + 0.00251582 * x * x * x
                                        - 12.7974 * y + 0.408161 * x * y + 0.000434097 * x * x * y
                                        - 0.00602173 * y * y - 0.00144712 * x * y * y + 0.000222521 * y * y * y, 1);
        }
    }

    /// <summary>
    /// Magnetic variation for Europe (longitude east positive).
    /// </summary>
    public class MagneticVariationEurope : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Another cubic in latitude and longitude, here with the longitude east positive,
            // rounded to one decimal.
            double lat = Latitude(c), lon = Longitude(c);
            c.MagneticVariation = Round(10.4768771667158 - 0.507385322418858 * lon + 0.00753170031703826 * lon * lon
                                        - 1.40596203924748e-05 * lon * lon * lon - 0.535560699962353 * lat
                                        + 0.0154348808069955 * lat * lon - 8.07756425110592e-05 * lat * lon * lon
                                        + 0.00976887198864442 * lat * lat - 0.000259163929798334 * lat * lat * lon
                                        - 3.69056939266123e-05 * lat * lat * lat, 1);
        }
    }

    /// <summary>
    /// Hectopascals to inches of mercury.
    /// </summary>
    public class PressureCoversion : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Divides by 33.8639 hectopascals per inch of mercury and keeps two decimals: 1013.25
            // gives 29.92.
            c.Pressure = Round(c.Pressure / 33.8639, 2);
        }
    }

    public class RelativeHumidity : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Ratio of the Magnus vapour pressures at the dewpoint and at the air temperature, as
            // a whole percentage; both inputs are in Fahrenheit and are converted first, and equal
            // temperatures give 100.
            c.RelativeHumidity = Round(100 * Math.Pow(10, Magnus(Celsius(c.DewpointTemperature)))
                                       / Math.Pow(10, Magnus(Celsius(c.Temperature))));
        }
    }

    public class KnotsToMPH : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // There are 1852 metres to a nautical mile and 1609.344 to a statute mile; 10 knots
            // gives 11.51 mph, kept to two decimals.
            c.WindSpeed = Round(c.WindSpeed * 1852 / 1609.344, 2);
        }
    }

    public class MPHToKnots : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // The inverse factor: 11.51 mph gives 10.00 knots.
            c.WindSpeed = Round(c.WindSpeed * 1609.344 / 1852, 2);
        }
    }

    /// <summary>
    /// The crosswind and (as GroundSpeed) the headwind component of the wind on the runway (Heading: the
    /// runway number, tens of degrees).
    /// </summary>
    public class RunwayCrosswinds : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Runway 36 faces 360°: wind 20 knots from 330 gives an angle of -30°, crosswind
            // 20·sin(-30°) = -10 and headwind 20·cos(-30°) = 17.3, rounded to 17; a tailwind shows
            // as a negative headwind.
            var angle = Radians(c.WindDirection - 10 * c.Heading);
            c.Crosswind = Round(c.WindSpeed * Math.Sin(angle));
            c.GroundSpeed = Round(c.WindSpeed * Math.Cos(angle));
        }
    }

    public class TrueAirspeed : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Adds 2 percent of the indicated airspeed for each 1000 feet of altitude: 100 knots
            // at 5000 feet gives 110, kept to two decimals.
            c.Airspeed = Round(c.IndicatedAirspeed * (1 + 0.02 * c.MSLAltitude / 1000), 2);
        }
    }

    public class DensityAltitude : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Standard temperature in kelvin at the pressure altitude: 288.15 less 0.0019812 per
            // foot.
            var standard = 288.15 - 0.0019812 * c.PressureAltitude;
            var kelvin = Celsius(c.Temperature) + 273.15;
            // Uses the ratio of standard to actual temperature; 59 °F (15 °C, 288.15 K) at
            // pressure altitude 0 gives ratio 1 and result 0, and warmer air gives a higher
            // result.
            c.DensityAltitude = Round(c.PressureAltitude + standard / 0.0019812 * (1 - Math.Pow(standard / kelvin, 0.2349690)));
        }
    }

    public class WindChill : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // A wind chill formula in °F and mph; at 91.4 °F the temperature term vanishes and the
            // result is 91.4 at any wind speed.
            c.WindChill = Round(0.0817 * (3.71 * Math.Sqrt(c.WindSpeed) + 5.81 - 0.25 * c.WindSpeed) * (c.Temperature - 91.4) + 91.4);
        }
    }

    public class Dewpoint : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            var a = Math.Log10(c.RelativeHumidity / 100) + Magnus(Celsius(c.Temperature));
            // Inverts the Magnus factor: a is the factor at the dewpoint, solved back to Celsius
            // and then converted to Fahrenheit; at 100 percent humidity a equals the temperature's
            // factor and the dewpoint equals the temperature.
            c.Dewpoint = Round(Fahrenheit(237.3 * a / (7.5 - a)));
        }
    }

    public class HeatIndex : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            double t = c.Temperature, r = c.RelativeHumidity;
            // A polynomial in the temperature in °F and the relative humidity in percent, rounded
            // to whole degrees.
            c.HeatIndex = Round(-42.379 + 2.04901523 * t + 10.14333127 * r - 0.22475541 * t * r - 0.00683783 * t * t
                                - 0.05481717 * r * r + 0.00122874 * t * t * r + 0.00085282 * t * r * r
                                - 0.00000199 * t * t * r * r);
        }
    }

    public class CelsiusToFahrenheit : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Overwrites the temperature in place, rounded to whole degrees: 20 °C gives 68 °F.
            c.Temperature = Round(Fahrenheit(c.Temperature));
        }
    }

    public class FahrenheitToCelsius : E6BCalculation
    {
        protected override void Compute(E6BConfiguration c)
        {
            // Same in the other direction: 37 °F gives 2.78, rounded to 3 °C.
            c.Temperature = Round(Celsius(c.Temperature));
        }
    }
}
