using System;

namespace POS
{
    /// <summary>
    /// 数据库取值转换：null、DBNull、空串及不能转换的文本都返回类型的默认值
    /// </summary>
    public static class CommFunc
    {
        private static string Text(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            return value.ToString().Trim();
        }

        public static decimal ConvertDBNullToDecimal(object value)
        {
            if (value is decimal) return (decimal)value;
            decimal result;
            return decimal.TryParse(Text(value), System.Globalization.NumberStyles.Any, null, out result) ? result : 0m;
        }

        public static int ConvertDBNullToInt32(object value)
        {
            if (value is int) return (int)value;
            if (value is bool) return (bool)value ? 1 : 0;
            decimal result;
            return decimal.TryParse(Text(value), System.Globalization.NumberStyles.Any, null, out result) ? (int)result : 0;
        }

        public static long ConvertDBNullToInt64(object value)
        {
            if (value is long) return (long)value;
            decimal result;
            return decimal.TryParse(Text(value), System.Globalization.NumberStyles.Any, null, out result) ? (long)result : 0L;
        }

        public static double ConvertDBNullToDouble(object value)
        {
            double result;
            return double.TryParse(Text(value), System.Globalization.NumberStyles.Any, null, out result) ? result : 0d;
        }

        public static double ConvertDBNullToFloat(object value)
        {
            return ConvertDBNullToDouble(value);
        }

        public static string ConvertDBNullToString(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            return value.ToString();
        }

        public static DateTime ConvertDBNullToDateTime(object value)
        {
            if (value is DateTime) return (DateTime)value;
            DateTime result;
            return DateTime.TryParse(Text(value), out result) ? result : DateTime.MinValue;
        }

        public static bool ConvertDBNullToBool(object value)
        {
            if (value is bool) return (bool)value;
            string s = Text(value);
            bool result;
            if (bool.TryParse(s, out result)) return result;
            return ConvertDBNullToInt32(s) != 0;
        }
    }
}
