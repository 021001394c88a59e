using System.Collections.Generic;

namespace Torritix.Tuning.Common.Foundation.Utils
{
    public static class CollectionUtils
    {
        /// <summary>
        /// True when the list has an element
        /// </summary>
        public static bool HasElement<T>(ICollection<T> aList)
        {
            return aList.Count > 0;
        }
    }
}
