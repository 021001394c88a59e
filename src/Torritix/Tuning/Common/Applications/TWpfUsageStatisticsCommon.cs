/*
 * Maps numeric usage statistics onto labelled ranges and builds the text shown for them. Between
 * scans a RangeValue array in order and returns the index of the first range that holds a value. A
 * bound equal to DEFAULT_INT_FOR_IGNORE leaves that side of the range open. An index from Between
 * can be passed to GetValueStringFromRange, which returns that range's display text. The text gets
 * a letter marker from C_AlphabetOrder, chosen by GetOrder, which shifts the letter for some
 * attributes.
 */
using System;
using Torritix.Tuning.Common.Business;

namespace Torritix.Tuning.Common.Applications
{
    public class TWpfUsageStatisticsCommon
    {
        /// <summary>
        /// Sentinel for an open range bound. It is declared as Double so it compares exactly with
        /// the Double bounds of RangeValue, and Int32.MinValue converts to double without loss.
        /// </summary>
        public static Double DEFAULT_INT_FOR_IGNORE = Int32.MinValue;
        /// <summary>
        /// Holds the 26 markers from "(a)" to "(z)". A position past index 25 gets no marker at
        /// all.
        /// </summary>
        public static String[] C_AlphabetOrder = new String[] { "(a)", "(b)", "(c)", "(d)", "(e)", "(f)", "(g)", "(h)", "(i)", "(j)", "(k)", "(l)", "(m)", "(n)", "(o)", "(p)", "(q)", "(r)", "(s)", "(t)", "(u)", "(v)", "(w)", "(x)", "(y)", "(z)" };
        public static String C_Space = " ";

        #region Enums
        /// <summary>
        /// Names the statistic that a range set describes. In this class it only decides the letter
        /// offset in GetOrder.
        /// </summary>
        public enum CustomStatistics_Attributes
        {
            OptimizeIndexes_SQLWorkloadSize,
            OptimizeIndexes_NumberOfTablesInWorkload,
            OptimizeIndexes_SELECTStatementPercentage,
            OptimizeIndexes_PrimaryGoal,
            OptimizeIndexes_StartOrSchedule,
            OptimizeIndexes_StopCondidtion,
            OptimizeIndexes_AdvancedOptionsConcatIndexMaxLength,
            OptimizeIndexes_AdvancedOptionsMaxNumberOfIndexes,
            OptimizeIndexes_AdvancedOptionsFunctionBasedIndexes,
            OptimizeIndexes_AdvancedOptionsBitmapIndexes,
            OptimizeIndexes_PercentageImprovementOfViewedResult,
            OptimizeIndexes_PercentageImprovementofDeletedOptimizedIndexesSession,
            OptimizeIndexes_PercentageofAffectedSQLinViewedResult,
            OptimizeIndexes_PercentageofAffectedSQLinDeletedOptimizedIndexesSession,
            OptimizeIndexes_PercentageofImprovedSQLinViewedResult,
            OptimizeIndexes_PercentageofImprovedSQLinDeletedOptimizedIndexesSession,
            OptimizeIndexes_IndexesRecommendedinViewedResult,
            OptimizeIndexes_IndexesRecommendedinDeletedOptimizedIndexesSession,

            AnalyzeImpact_SQLWorkloadSize,
            AnalyzeImpact_SELECTstatementspercentage,
            AnalyzeImpact_AnalyzeType,
            AnalyzeImpact_NumberofParametersChanged,
            AnalyzeImpact_NumberofIndexesCreated,
            AnalyzeImpact_PercentageofAffectedSQL,
            AnalyzeImpact_PercentageofCreatedIndexUsed,
            AnalyzeImpact_NumberofDifferentDatabaseParametersFound,
            AnalyzeImpact_PercentageofImprovementonCPU,
            AnalyzeImpact_PercentageofImprovementonCost,
            AnalyzeImpact_PercentageofImprovementonElapsedTime,
            AnalyzeImpact_PercentageofImprovementonBufferGets,

            SQLRewrite_OptimizeIntelligenceType,
            SQLRewrite_OptimizeIntelligenceLevel,
            SQLRewrite_OptimizeCustomTotalQuota,
            SQLRewrite_OptimizeCustomNumberofHintsSelected,
            SQLRewrite_IndexGenerationIntelligenceType,
            SQLRewrite_CustomIndexGenerationQuota,
            SQLRewrite_CustomIndexSetGenerationQuota,
            SQLRewrite_IndexType,
            SQLRewrite_BatchRunIntelligenceLevel,
            SQLRewrite_BatchRunCustomExecutionMethod,
            SQLRewrite_BatchRunCustomSQLTerminationCriteria,
            SQLRewrite_BatchRunCustomBestAlternativeSelectionCriteria,
            SQLRewrite_SQLClassification,
            SQLRewrite_PercentageofBestAlternativeImprovement,
            SQLRewrite_NumberofSQLAlternativesGenerated,
            SQLRewrite_NumberofIndexAlternativesGenerated,

            PlanControl_BatchRunIntelligenceLevel,
            PlanControl_BatchRunCustomExecutionMethod,
            PlanControl_BatchRunCustomSQLTerminationCriteria,
            PlanControl_BatchRunCustomBestAlternativeSelectionCriteria,
            PlanControl_OptimizeIntelligenceType,
            PlanControl_CustomExtendedTotalQuota,
            PlanControl_SQLClassification,
            PlanControl_PercentageofBestAlternativeImprovement,
            PlanControl_NumberofAlternativesGenerated
        }
        #endregion Enum

        #region Structures
        /// <summary>
        /// Holds one bucket: inclusive bounds plus the text shown when a value falls into it.
        /// Either bound may be DEFAULT_INT_FOR_IGNORE to leave that side unbounded.
        /// </summary>
        public struct RangeValue
        {
            public Double MinValue;
            public Double MaxValue;
            public String DisplayRangeText;

            public RangeValue(Double aMinValue, Double aMaxValue, String aDisplayRangeText)
            {
                MinValue = aMinValue;
                MaxValue = aMaxValue;
                DisplayRangeText = aDisplayRangeText;
            }
        }
        #endregion

        /// <summary>
        /// Returns the marker for position aIndex. For the three deleted-session attributes below,
        /// the letter moves two places, so index 0 gives "(a)" normally but "(c)" for them.
        /// </summary>
        private static String GetOrder(CustomStatistics_Attributes aAttributeName, Int32 aIndex)
        {
            String l_sOrder = String.Empty;
            Int32 l_iIndexOffset = 0;
            switch (aAttributeName)
            {
                case CustomStatistics_Attributes.OptimizeIndexes_PercentageImprovementofDeletedOptimizedIndexesSession:
                case CustomStatistics_Attributes.OptimizeIndexes_PercentageofAffectedSQLinDeletedOptimizedIndexesSession:
                case CustomStatistics_Attributes.OptimizeIndexes_PercentageofImprovedSQLinDeletedOptimizedIndexesSession:
                    l_iIndexOffset = 2;
                    break;
                default:
                    l_iIndexOffset = 0;
                    break;
            }
            // Returns an empty string instead of going out of range. For example, with offset 2,
            // index 24 maps to position 26, which is past "(z)".
            if ((C_AlphabetOrder.Length) > (aIndex + l_iIndexOffset))
            {
                l_sOrder = C_AlphabetOrder[aIndex + l_iIndexOffset];
            }

            return l_sOrder;
        }

        #region Methods

        /// <summary>
        /// Returns the index of the first matching range, or -1 when nothing matches or the array
        /// is empty. Bounds are inclusive and ranges are checked in array order, so overlaps go to
        /// the earlier entry: value 10 against [0,10] and [10,20] gives 0.
        /// </summary>
        public static Int32 Between(Double aTargetValue, RangeValue[] aRangeSet)
        {
            Int32 l_iRangeIndex = -1;
            for (Int32 i = 0; i < aRangeSet.Length; i++)
            {
                // Only this branch checks both bounds. The else branch handles ranges with a
                // sentinel on at least one side.
                if ((aRangeSet[i].MinValue != DEFAULT_INT_FOR_IGNORE) && (aRangeSet[i].MaxValue != DEFAULT_INT_FOR_IGNORE))
                {
                    if ((aRangeSet[i].MinValue <= aTargetValue) && (aTargetValue <= aRangeSet[i].MaxValue))
                    {
                        l_iRangeIndex = i;
                        break;
                    }
                }
                else
                {
                    // A sentinel minimum matches every value up to MaxValue. If both bounds are
                    // the sentinel, this branch is taken too, so only values at or below
                    // Int32.MinValue match.
                    if (aRangeSet[i].MinValue == DEFAULT_INT_FOR_IGNORE)
                    {
                        if (aTargetValue <= aRangeSet[i].MaxValue)
                        {
                            l_iRangeIndex = i;
                            break;
                        }
                    }
                    else
                    {
                        // Here only the maximum is the sentinel, so the range matches every value
                        // at or above MinValue.
                        if ((aRangeSet[i].MaxValue == DEFAULT_INT_FOR_IGNORE) && (aTargetValue >= aRangeSet[i].MinValue))
                        {
                            l_iRangeIndex = i;
                            break;
                        }
                    }
                }
            }
            return l_iRangeIndex;
        }

        /// <summary>
        /// Returns an empty string for an index outside the array, such as -1 from Between.
        /// Otherwise it joins the marker, a space and the display text: index 1 with text "10-20"
        /// gives "(b) 10-20".
        /// </summary>
        public static String GetValueStringFromRange(CustomStatistics_Attributes aAttributeName, RangeValue[] aRangeSet, Int32 aIndex)
        {
            String l_sReturnString = String.Empty;
            if (aIndex >= 0 && aRangeSet.Length > 0 && aRangeSet.Length > aIndex)
            {
                String l_sOrder = GetOrder(aAttributeName, aIndex);
                String l_sDisplayString = aRangeSet[aIndex].DisplayRangeText;
                // An empty display text makes the whole result empty, even when a marker exists.
                // Without a marker, the text is returned with no prefix or space.
                if (!String.IsNullOrEmpty(l_sDisplayString))
                {
                    if (!String.IsNullOrEmpty(l_sOrder))
                    {
                        l_sReturnString = l_sOrder + C_Space;
                    }
                    l_sReturnString += l_sDisplayString;
                }
            }
            return l_sReturnString;
        }
        #endregion Methods
    }
}
