/*
 * Checks the option parser and DateRange. Option names match regardless of case, quotes are
 * stripped from values, and an unknown name leaves Initialised false. A class not derived directly
 * from CommandOptions is refused with ArgumentException.
 */
using System;
using TweetProcessorContract;
using Xunit;

namespace Tests
{
    public class ContractTests
    {
        public class MailOptions : CommandOptions
        {
            [Param("to")]
            public string To { get; set; }

            [Param("subject")]
            public string Subject { get; set; }
        }

        public class DerivedMailOptions : MailOptions
        {
        }

        [Fact]
        public void ParseOptionsSetsNamedValuesAndFlagsAnUnknownOne()
        {
            // cc is not a declared option, so the parse must flag it through Initialised.
            MailOptions options = CommandOptionsFactory.ParseOptions<MailOptions>("TO=ann@example.com subject=\"Hello there\" cc=bob");

            Assert.Equal("ann@example.com", options.To);
            Assert.Equal("Hello there", options.Subject);
            Assert.False(options.Initialised);

            // A quoted value that is empty and one that holds only spaces both come back as empty
            // strings.
            MailOptions empty = CommandOptionsFactory.ParseOptions<MailOptions>("to=\"\" subject=\"  \"");

            Assert.Equal("", empty.To);
            Assert.Equal("", empty.Subject);
        }

        [Fact]
        public void ParseOptionsRefusesAClassNotDerivedDirectlyFromCommandOptions()
        {
            // DerivedMailOptions still inherits the Param properties, yet the parse must throw.
            Assert.Throws<ArgumentException>(() => CommandOptionsFactory.ParseOptions<DerivedMailOptions>("to=ann@example.com"));
        }

        [Fact]
        public void DateRangeCountsWholeDaysAndPrintsOneDateForOneDay()
        {
            DateRange range = new DateRange { From = new DateTime(2026, 1, 1, 10, 0, 0), To = new DateTime(2026, 1, 3, 9, 0, 0) };
            DateRange day = new DateRange { From = new DateTime(2026, 1, 1, 10, 0, 0), To = new DateTime(2026, 1, 1, 18, 0, 0) };

            // From 10:00 on the 1st to 09:00 on the 3rd is 47 hours, so only one whole day counts.
            Assert.Equal(1, range.NoOfDays);
            Assert.Equal(range.From.ToShortDateString() + "-" + range.To.ToShortDateString(), range.ToString());
            // Both ends fall on one day, so only one date is printed.
            Assert.Equal(day.From.ToShortDateString(), day.ToString());
        }
    }
}
