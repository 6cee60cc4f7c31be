// Stand-in for Microsoft SQL Server: the T-SQL functions that the page's queries call, and the
// collation that makes a datetime column compare as SQL Server's datetime does. SQLite parses
// CONVERT(VARCHAR(11), ChallanDate, 106) as two plain function calls.
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	public static class SqlFunctions
	{
		public static void Register()
		{
			SqliteFunction.RegisterFunction(typeof(VarcharFunction));
			SqliteFunction.RegisterFunction(typeof(ConvertFunction));
			SqliteFunction.RegisterFunction(typeof(DateCollation));
		}

		internal static bool TryParseDate(object value, out DateTime date)
		{
			return DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
		}
	}

	/// <summary>
	/// VARCHAR(n) stands for the type; CONVERT cuts its result to the length n.
	/// </summary>
	[SqliteFunction(Name = "VARCHAR", Arguments = 1, FuncType = FunctionType.Scalar)]
	public sealed class VarcharFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return args[0];
		}
	}

	/// <summary>
	/// CONVERT(type, value, style): style 106 gives a date as "dd Mon yyyy", e.g. "10 Mar 2026".
	/// </summary>
	[SqliteFunction(Name = "CONVERT", Arguments = 3, FuncType = FunctionType.Scalar)]
	public sealed class ConvertFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[1] == null || args[1] is DBNull)
			{
				return DBNull.Value;
			}
			string text = Convert.ToString(args[1], CultureInfo.InvariantCulture);
			DateTime date;
			if (Convert.ToInt32(args[2]) == 106 && SqlFunctions.TryParseDate(text, out date))
			{
				text = date.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);
			}
			int length = Convert.ToInt32(args[0]);
			return text.Length > length ? text.Substring(0, length) : text;
		}
	}

	/// <summary>
	/// COLLATE SQLDATE: both sides compare as dates where both read as dates, e.g. '01-Mar-2026'
	/// and '3/11/2026 12:00:00 AM' against a stored '2026-03-10 14:30:00'.
	/// </summary>
	[SqliteFunction(Name = "SQLDATE", FuncType = FunctionType.Collation)]
	public sealed class DateCollation : SqliteFunction
	{
		public override int Compare(string param1, string param2)
		{
			DateTime date1, date2;
			if (SqlFunctions.TryParseDate(param1, out date1) && SqlFunctions.TryParseDate(param2, out date2))
			{
				return date1.CompareTo(date2);
			}
			return string.CompareOrdinal(param1, param2);
		}
	}
}
