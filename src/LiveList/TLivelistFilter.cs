/*
 * Pairs a live list filter type with a text description. Both are fixed at construction and only
 * read afterwards, and neither is checked, so a null description is kept as null.
 */
using System;

namespace RENNELIX.LiveList
{
    public class TLivelistFilter
    {
        #region Private member variables

        LivelistFilterType _filterType;
        String _filterDescription;
        #endregion 
        
        public TLivelistFilter(LivelistFilterType filterType, String description)
        {
            _filterType = filterType;
            _filterDescription = description;
        }

        public LivelistFilterType FilterType
        {
            get
            {
                LivelistFilterType ret = _filterType;
                return ret;
            }
        }

        public String FilterDescription
        {
            get
            {
                String ret = _filterDescription;
                return ret;
            }
        }
    }
}
