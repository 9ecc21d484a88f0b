/*
 * Unit tests of the value converters called directly, with no running app, all with a British
 * English culture.
 */
using System;
using System.Globalization;
using FenbeTo.Mobile.Converters;
using Xunit;

namespace FenbeTo.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// One fixed culture keeps the formatted strings the same on every machine.
        /// </summary>
        static readonly CultureInfo English = new CultureInfo("en-GB");

        [Fact]
        public void DateTimeAgo_ReadsServerTimesAsUtc()
        {
            var converter = new DateTimeAgoConverter();
            // The kind is Unspecified, as a time from the server arrives. Read as UTC, it is three
            // hours old. Read as local time on a device off UTC, it would be off by the device's
            // offset.
            var threeHoursAgo = DateTime.SpecifyKind(DateTime.UtcNow.AddHours(-3), DateTimeKind.Unspecified);

            Assert.Equal("3 hours ago", converter.Convert(threeHoursAgo, typeof(string), null, English));
            // Any value that is not a DateTime gives null.
            Assert.Null(converter.Convert("not a date", typeof(string), null, English));
        }

        [Fact]
        public void NullableInt_ShowsNullAsEmptyAndReadsBackOnlyNumbers()
        {
            var converter = new NullableIntConverter();

            Assert.Equal("", converter.Convert(null, typeof(string), null, English));
            Assert.Equal("12", converter.Convert(12, typeof(string), null, English));
            // Only a string that parses as a whole number comes back as an int; text and empty
            // give null.
            Assert.Equal(7, converter.ConvertBack("7", typeof(int?), null, English));
            Assert.Null(converter.ConvertBack("seven", typeof(int?), null, English));
            Assert.Null(converter.ConvertBack("", typeof(int?), null, English));
        }

        [Fact]
        public void NegateAndMultiple_ChainInOrder()
        {
            var negate = new NegateBoolConverter();
            Assert.Equal(false, negate.Convert(true, typeof(bool), null, English));
            // Null counts as false, so negated it gives true.
            Assert.Equal(true, negate.Convert(null, typeof(bool), null, English));

            // The converters run in the order added, each fed the one before. Negating gives true
            // for "", so EmptyStringBoolConverter must give false for an empty string and true for
            // text.
            var emptyStringNegate = new MultipleConverter();
            emptyStringNegate.Converters.Add(new EmptyStringBoolConverter());
            emptyStringNegate.Converters.Add(negate);
            Assert.Equal(true, emptyStringNegate.Convert("", typeof(bool), null, English));
            Assert.Equal(false, emptyStringNegate.Convert("text", typeof(bool), null, English));
        }
    }
}
