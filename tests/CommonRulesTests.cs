using System;
using Caltevex.Bmt.BMTCommon.Extensions;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    public class CommonRulesTests
    {
        [Fact]
        public void YearMonthTextBecomesFirstDayOfMonth()
        {
            Assert.Equal(new DateTime(2024, 3, 1), "202403".YearMonthToDateTime());
            Assert.Throws<ArgumentOutOfRangeException>(() => "20243".YearMonthToDateTime());
        }
    }
}
