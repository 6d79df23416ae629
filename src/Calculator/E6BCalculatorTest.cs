/*
 * Checks the E6B flight calculators in NUnit. Each test builds its own E6BConfiguration holding
 * only the inputs that calculator reads. It calls Calculate on a new calculator instance and
 * asserts one or more named fields of the returned result against a fixed value. No state is
 * shared between tests. Each tolerance is either 0.5, which accepts anything that rounds to the
 * expected whole number, or 0.05, which requires a near-exact value.
 */
using GroundSchool.Core.Calculator;
using NUnit.Framework;

namespace GroundSchool.Test.Calculator
{
    [TestFixture]
    public class E6BCalculatorTest
    {
        [Test]
        public void WindSpeed()
        {
            // WindSpeed and WindDirection use these exact inputs, so both wind outputs are checked
            // against one ground speed, airspeed, course and heading case.
            var configuration = new E6BConfiguration { GroundSpeed = 123.4, Airspeed = 34.65, Course = 12.45, Heading = 13.65 };

            var result = new WindSpeed().Calculate(configuration);

            Assert.That(result.WindSpeed, Is.EqualTo(89).Within(0.5));
        }

        [Test]
        public void WindDirection()
        {
            var configuration = new E6BConfiguration { GroundSpeed = 123.4, Airspeed = 34.65, Course = 12.45, Heading = 13.65 };

            var result = new WindDirection().Calculate(configuration);

            Assert.That(result.WindDirection, Is.EqualTo(192).Within(0.5));
        }

        [Test]
        public void HeadingGroundSpeedWindCorrection()
        {
            // Wind, airspeed and Course are the inputs here. Heading and GroundSpeed are left
            // unset and read back from the result, so one Calculate call is checked three ways.
            var configuration = new E6BConfiguration { WindSpeed = 12.4, WindDirection = 34.65, Airspeed = 12.45, Course = 131.65 };

            var result = new HeadingWindCorrection().Calculate(configuration);

            Assert.That(result.Heading, Is.EqualTo(50).Within(0.5));
            Assert.That(result.GroundSpeed, Is.EqualTo(3).Within(0.5));
            Assert.That(result.WindCorrection, Is.EqualTo(-81).Within(0.5));
        }

        [Test]
        public void CourseGroundSpeedWindCorrection()
        {
            // This mirrors the test above with the same numbers, except that 131.65 is given as
            // Heading instead of Course and Course is read back.
            var configuration = new E6BConfiguration { WindSpeed = 12.4, WindDirection = 34.65, Airspeed = 12.45, Heading = 131.65 };

            var result = new CourseWindCorrection().Calculate(configuration);

            Assert.That(result.Course, Is.EqualTo(173).Within(0.5));
            Assert.That(result.GroundSpeed, Is.EqualTo(19).Within(0.5));
            // The expected outputs agree with each other: heading 131.65 plus correction 41 gives
            // 172.65, which lies within 0.5 of the expected course 173.
            Assert.That(result.WindCorrection, Is.EqualTo(41).Within(0.5));
        }

        [Test]
        public void MagneticVariationUSA()
        {
            // The three magnetic-variation tests pass one identical position to the USA, Europe
            // and Alaska calculators. Their different expected values (4.5, 2.6 and 50.8) show
            // that the choice of regional class decides the result.
            var configuration = new E6BConfiguration { LatitudeDegree = 34, LatitudeMinute = 56, LatitudeSecond = 34, LongitudeDegree = 80, LongitudeMinute = 87, LongitudeSecond = 2 };

            var result = new MagneticVariationUSA().Calculate(configuration);

            Assert.That(result.MagneticVariation, Is.EqualTo(4.5).Within(0.5));
        }
        
        [Test]
        public void MagneticVariationEurope()
        {
            var configuration = new E6BConfiguration { LatitudeDegree = 34, LatitudeMinute = 56, LatitudeSecond = 34, LongitudeDegree = 80, LongitudeMinute = 87, LongitudeSecond = 2 };

            var result = new MagneticVariationEurope().Calculate(configuration);

            Assert.That(result.MagneticVariation, Is.EqualTo(2.6).Within(0.5));
        }
        
        [Test]
        public void MagneticVariationAlaska()
        {
            var configuration = new E6BConfiguration { LatitudeDegree = 34, LatitudeMinute = 56, LatitudeSecond = 34, LongitudeDegree = 80, LongitudeMinute = 87, LongitudeSecond = 2 };

            var result = new MagneticVariationAlaska().Calculate(configuration);

            Assert.That(result.MagneticVariation, Is.EqualTo(50.8).Within(0.5));
        }
        
        [Test]
        public void PressureConversion()
        {
            var configuration = new E6BConfiguration { Pressure = 12 };

            var result = new PressureCoversion().Calculate(configuration);

            Assert.That(result.Pressure, Is.EqualTo(0.35).Within(0.05));
        }
        
        [Test]
        public void RelativeHumidity()
        {
            // The dewpoint here is set above the temperature, and the asserted 389 is well over
            // 100, so the test pins a result that is not clamped to a percentage range.
            var configuration = new E6BConfiguration { Temperature = 12, DewpointTemperature = 45 };

            var result = new RelativeHumidity().Calculate(configuration);

            Assert.That(result.RelativeHumidity, Is.EqualTo(389).Within(0.5));
        }
        
        [Test]
        public void KnotsToMph()
        {
            var configuration = new E6BConfiguration { WindSpeed = 12 };

            var result = new KnotsToMPH().Calculate(configuration);

            // The expected 13.81 equals 12 × 1.15078, the standard knots-to-mph factor, and 0.05
            // leaves little room for a different factor.
            Assert.That(result.WindSpeed, Is.EqualTo(13.81).Within(0.05));
        }
        
        [Test]
        public void MphToKnots()
        {
            var configuration = new E6BConfiguration { WindSpeed = 12 };

            var result = new MPHToKnots().Calculate(configuration);

            // The expected 10.43 is 12 ÷ 1.15078, the inverse of the conversion in the previous
            // test.
            Assert.That(result.WindSpeed, Is.EqualTo(10.43).Within(0.05));
        }
        
        [Test]
        public void RunwayCrosswinds()
        {
            var configuration = new E6BConfiguration { Heading = 12, WindDirection = 123.5, WindSpeed = 10.45 };

            var result = new RunwayCrosswinds().Calculate(configuration);

            // RunwayCrosswinds returns two separate values, Crosswind and GroundSpeed, and each
            // must match to within 0.05.
            Assert.That(result.Crosswind, Is.EqualTo(1).Within(0.05));
            Assert.That(result.GroundSpeed, Is.EqualTo(10).Within(0.05));
        }
        
        [Test]
        public void TrueAirspeed()
        {
            var configuration = new E6BConfiguration { IndicatedAirspeed = 12, MSLAltitude = 123.5 };

            var result = new TrueAirspeed().Calculate(configuration);

            // At an MSLAltitude of only 123.5, the expected true airspeed differs from the
            // indicated 12 by just 0.03.
            Assert.That(result.Airspeed, Is.EqualTo(12.03).Within(0.05));
        }
        
        [Test]
        public void DensityAltitide()
        {
            var configuration = new E6BConfiguration { PressureAltitude = 12, Temperature = 123.5 };

            var result = new DensityAltitude().Calculate(configuration);

            // A 0.05 tolerance on a value near 3965 in effect demands the exact figure, so any
            // change to the formula's constants will fail this test.
            Assert.That(result.DensityAltitude, Is.EqualTo(3965).Within(0.05));
        }
        
        [Test]
        public void WindChill()
        {
            var configuration = new E6BConfiguration { Temperature = 12, WindSpeed = 123.5 };

            var result = new WindChill().Calculate(configuration);

            Assert.That(result.WindChill, Is.EqualTo(-13).Within(0.05));
        }
        
        [Test]
        public void Dewpoint()
        {
            // Dewpoint and HeatIndex get the same inputs, Temperature 12 and RelativeHumidity 34,
            // but they are asserted on different result fields.
            var configuration = new E6BConfiguration { Temperature = 12, RelativeHumidity = 34 };

            var result = new Dewpoint().Calculate(configuration);

            Assert.That(result.Dewpoint, Is.EqualTo(-11).Within(0.05));
        }
        
        [Test]
        public void HeatIndex()
        {
            var configuration = new E6BConfiguration { Temperature = 12, RelativeHumidity = 34 };

            var result = new HeatIndex().Calculate(configuration);

            Assert.That(result.HeatIndex, Is.EqualTo(189).Within(0.05));
        }
        
        [Test]
        public void CelsiusToFahrenheit()
        {
            var configuration = new E6BConfiguration { Temperature = 12 };

            // Both temperature-conversion tests feed 12 into opposite directions and read the
            // converted value back from the same Temperature field.
            var result = new CelsiusToFahrenheit().Calculate(configuration);

            Assert.That(result.Temperature, Is.EqualTo(54).Within(0.05));
        }  
        
        [Test]
        public void FahrenheitToCelsius()
        {
            var configuration = new E6BConfiguration { Temperature = 12 };

            var result = new FahrenheitToCelsius().Calculate(configuration);

            Assert.That(result.Temperature, Is.EqualTo(-11).Within(0.05));
        }
    }
}
