/*
 * Internal holder for a single year-month string.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    class DeleteYearMonthItem
    {
        public string YearMonth { get; set; }
    }
}
