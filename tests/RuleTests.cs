/*
 * Checks MainForm's static conversions: a CKalender weekday list becomes an Outlook day mask and
 * back, with the unknown day 8 dropped, and dates switch between ISO and German order.
 */
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace CKSync2.Tests
{
    public class RuleTests
    {
        [Fact]
        public void WeekdaysGoBothWaysBetweenCKalenderAndOutlookAndUnknownDaysAreIgnored()
        {
            OlDaysOfWeek mask = MainForm.getOutlookWeekdays("1,3,5,8");
            Assert.Equal(OlDaysOfWeek.olMonday | OlDaysOfWeek.olWednesday | OlDaysOfWeek.olFriday, mask);
            Assert.Equal("1,3,5", MainForm.getCKCycleDetailWeekdaysCSVString(mask));
        }

        [Fact]
        public void DatesTurnBetweenIsoAndGermanOrderAndTooShortOnesGiveNothing()
        {
            Assert.Equal("01.03.2024, 12:00:00", MainForm.makeDateD("2024-03-01 12:00:00", ","));
            Assert.Equal("2024-03-01", MainForm.makeDateE("01.03.2024"));
            // Without two-digit month and day the date is too short, and the result is an empty
            // string.
            Assert.Equal("", MainForm.makeDateD("2024-3-1"));
        }
    }
}
