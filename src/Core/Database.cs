/*
 * Runs SQL on one SQLite file per thread: the Connection getter picks FilePath, then the
 * WELRIRIX_DB variable, then App_Data, opens the file on first use and runs the schema script when
 * the file did not exist. Command binds arguments as @p0, @p1 and so on and enlists the thread's
 * transaction, so Query and Execute calls between Begin and the outermost Commit run inside it.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using Mono.Data.Sqlite;

namespace Welririx.Core.Data
{
	/// <summary>
	/// The program's SQLite database (App_Data/welririx.db, or the file WELRIRIX_DB names): one connection per thread,
	/// created from App_Data/schema.sql on first use.
	/// Transactions nest by count: the outermost commit commits.
	/// </summary>
	public static class Database
	{
		public static string FilePath;
		public static string SchemaPath;

		/// <summary>
		/// Thread-local: each thread keeps its own connection, transaction and nesting depth.
		/// </summary>
		[ThreadStatic] private static SqliteConnection s_Connection;
		[ThreadStatic] private static string s_Path;
		[ThreadStatic] private static SqliteTransaction s_Transaction;
		[ThreadStatic] private static int s_Depth;
		private static readonly object s_Lock = new object();

		private static SqliteConnection Connection
		{
			get
			{
				string appData = HttpRuntime.AppDomainAppPath == null ? null : Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
				string path = FilePath ?? Environment.GetEnvironmentVariable("WELRIRIX_DB") ?? Path.Combine(appData, "welririx.db");
				// A changed path drops the old connection, and any open transaction, before the
				// new file opens.
				if (s_Connection != null && s_Path != path)
					Reset();
				if (s_Connection == null)
				{
					// The lock serialises the existence check and the schema run, so a second
					// thread finds the file already created and skips the script.
					lock (s_Lock)
					{
						bool create = !File.Exists(path);
						s_Path = path;
						s_Connection = new SqliteConnection("Data Source=" + path);
						s_Connection.Open();
						// Waits up to 10 seconds on a locked database instead of failing at once.
						Execute("PRAGMA busy_timeout = 10000");
						if (create)
							Execute(File.ReadAllText(SchemaPath ?? Path.Combine(appData, "schema.sql")));
					}
				}
				return s_Connection;
			}
		}

		private static SqliteCommand Command(string sql, object[] args)
		{
			SqliteCommand command = Connection.CreateCommand();
			command.CommandText = sql;
			command.Transaction = s_Transaction;
			for (int i = 0; i < args.Length; i++)
				command.Parameters.AddWithValue("@p" + i, args[i] is DateTime ? Converter.FormatDate((DateTime)args[i]) : args[i]);
			return command;
		}

		public static DataTable Query(string sql, params object[] args)
		{
			DataTable table = new DataTable();
			using (SqliteCommand command = Command(sql, args))
			using (IDataReader reader = command.ExecuteReader())
			{
				for (int i = 0; i < reader.FieldCount; i++)
					table.Columns.Add(reader.GetName(i), typeof(object));
				while (reader.Read())
				{
					object[] values = new object[reader.FieldCount];
					reader.GetValues(values);
					for (int i = 0; i < values.Length; i++)
						values[i] = values[i] is float ? reader.GetDouble(i) : values[i];
					table.Rows.Add(values);
				}
			}
			return table;
		}

		public static long Execute(string sql, params object[] args)
		{
			using (SqliteCommand command = Command(sql, args))
				command.ExecuteNonQuery();
			// After a statement that inserted nothing, this still gives the connection's earlier
			// insert id, or 0.
			using (SqliteCommand command = Command("SELECT last_insert_rowid()", new object[0]))
				return (long)command.ExecuteScalar();
		}

		public static void Begin()
		{
			// Fetched before counting, since a path change in the getter resets the depth to zero.
			SqliteConnection connection = Connection;
			if (s_Depth++ == 0)
				s_Transaction = connection.BeginTransaction();
		}

		public static void Commit()
		{
			// Begin, Begin, Commit commits nothing; the second Commit does. At depth 0 it does
			// nothing.
			if (s_Depth > 0 && --s_Depth == 0)
			{
				s_Transaction.Commit();
				s_Transaction = null;
			}
		}

		public static void Rollback()
		{
			if (s_Transaction != null)
				s_Transaction.Rollback();
			s_Transaction = null;
			s_Depth = 0;
		}

		// ends what a request left open and closes the thread's connection
		public static void Reset()
		{
			Rollback();
			if (s_Connection != null)
				s_Connection.Dispose();
			s_Connection = null;
		}
	}
}
