/*
 * Checks the usage-statistics range helpers against one three-range table: Between maps a value to
 * the index of its range, and GetValueStringFromRange turns an index into a lettered label.
 */
using System.Linq;
using Xunit;
using Stats = Torritix.Tuning.Common.Applications.TWpfUsageStatisticsCommon;
using Attribute = Torritix.Tuning.Common.Applications.TWpfUsageStatisticsCommon.CustomStatistics_Attributes;

namespace Torritix.Tests
{
    public class UsageStatisticsTests
    {
        /// <summary>
        /// DEFAULT_INT_FOR_IGNORE marks an open bound; values 21 to 29 fall in no range.
        /// </summary>
        private static readonly Stats.RangeValue[] FRanges =
        {
            new Stats.RangeValue(Stats.DEFAULT_INT_FOR_IGNORE, 10, "10 or less"),
            new Stats.RangeValue(11, 20, "11 - 20"),
            new Stats.RangeValue(30, Stats.DEFAULT_INT_FOR_IGNORE, "30 or more")
        };

        [Fact]
        public void BetweenFindsTheClosedOrOpenRangeOfAValueOrNone()
        {
            double[] lValues = { -5, 10, 11, 20, 25, 30, 1e6 };

            // Bounds are inclusive, so 10 and 20 stay in their ranges, while 25 gives -1.
            Assert.Equal(new[] { 0, 0, 1, 1, -1, 2, 2 }, lValues.Select(v => Stats.Between(v, FRanges)));
        }

        [Fact]
        public void RangeTextsTakeTheirLetterShiftedByTwoForDeletedSessions()
        {
            // Index 1 gives letter (b); the deleted-session attributes shift it two letters to
            // (d), and indices outside the table give an empty string.
            Assert.Equal("(b) 11 - 20", Stats.GetValueStringFromRange(Attribute.OptimizeIndexes_SQLWorkloadSize, FRanges, 1));
            foreach (Attribute lDeleted in new[] {
                Attribute.OptimizeIndexes_PercentageImprovementofDeletedOptimizedIndexesSession,
                Attribute.OptimizeIndexes_PercentageofAffectedSQLinDeletedOptimizedIndexesSession,
                Attribute.OptimizeIndexes_PercentageofImprovedSQLinDeletedOptimizedIndexesSession })
                Assert.Equal("(d) 11 - 20", Stats.GetValueStringFromRange(lDeleted, FRanges, 1));
            Assert.Equal("", Stats.GetValueStringFromRange(Attribute.OptimizeIndexes_SQLWorkloadSize, FRanges, 3));
            Assert.Equal("", Stats.GetValueStringFromRange(Attribute.OptimizeIndexes_SQLWorkloadSize, FRanges, -1));
        }
    }
}
