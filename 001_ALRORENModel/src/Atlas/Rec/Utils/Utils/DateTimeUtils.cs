using System;
using System.Globalization;

namespace Atlas.Rec.Utils.Utils
{
    /// <summary>
    /// Date text for screens (dd/MM/yyyy), for SQL text (yyyyMMdd, or yyyy-MM-dd HH:mm:ss with
    /// the time) and for the BC 3040 file (yyyy-MM-dd). Each works as a static call and as an
    /// extension method.
    /// </summary>
    public static class DateTimeUtils
    {
        public static string ConvertBrazilDate(this DateTime data)
        {
            return data.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        public static string ConvertBrazilDate(this DateTime? data)
        {
            return data.HasValue ? ConvertBrazilDate(data.Value) : "";
        }

        public static string ConvertBrazilDateWithNull(this DateTime? data)
        {
            return ConvertBrazilDate(data);
        }

        /// <summary>Date and time, dd/MM/yyyy HH:mm:ss.</summary>
        public static string ConvertToComplete(this DateTime data)
        {
            return data.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string ConvertDateSQL(this DateTime data)
        {
            return data.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public static string ConvertDateSql(this DateTime data)
        {
            return ConvertDateSQL(data);
        }

        public static string ConvertToDateSQL(this DateTime data)
        {
            return ConvertDateSQL(data);
        }

        public static string ConvertDateHourSQL(this DateTime data)
        {
            return data.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>yyyy-MM-dd, or an empty text when there is no date.</summary>
        public static string ConvertDateSqlNull(this DateTime? data)
        {
            return data.HasValue ? data.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "";
        }
    }
}
