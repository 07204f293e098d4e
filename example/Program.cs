/*
 * Builds a destination database structure and a PRODUCTS table structure in native memory and
 * hands them to the database and tables pages through one tree element and one settings object. It
 * then prints what those pages read. Next it fills an in-memory SQLite table and runs the filter's
 * count query and its row query, which share one WHERE condition. It loads the rows into the
 * filter's preview and prints them cell by cell.
 */
using System;
using System.Runtime.InteropServices;
using Interlayer;
using Interlayer.Options;
using Interlayer.Settings;
using Mono.Data.Sqlite;

/// <summary>
/// Plays the program's part: native structures for a destination database and a table, the
/// pages loaded with them, and the filter's preview run on an in-memory SQLite table.
/// </summary>
internal static class Program
{
	/// <summary>
	/// AllocHGlobal leaves the block's contents undefined, so the block is zeroed here and every
	/// field starts at 0 or null.
	/// </summary>
	private static unsafe T* Alloc<T>() where T : unmanaged
	{
		T* block = (T*)Marshal.AllocHGlobal(sizeof(T));
		*block = default(T);
		return block;
	}

	private static unsafe void Main(string[] args)
	{
		CFDDatabaseInfo* dest = Alloc<CFDDatabaseInfo>();
		dest->m_bBulk = 1;
		dest->m_nMaxQuant = 5000;
		dest->m_nChunkSize = 1000;
		CFDTableInfo* table = Alloc<CFDTableInfo>();
		// StringToHGlobalUni writes a NUL-terminated UTF-16 string, which is the form
		// Preview_BuildQuery reads back with new string(char*).
		table->m_Object.m_szName = (char*)Marshal.StringToHGlobalUni("PRODUCTS");
		table->m_nFieldCount = 2;
		// The tables page reads and writes the table through this pointer, so the element must
		// stay pointed at the same block for as long as the page is used.
		CILTreeElement element = new CILTreeElement { m_pObject = (IntPtr)table };
		InterlayerSettings settings = new InterlayerSettings { m_pStructureDest = dest };

		InterlayerDBOptions database = new InterlayerDBOptions();
		database.Load(element, settings);
		Console.WriteLine("Bulk: {0}, max quant: {1}, chunk size: {2}", database.GetBulk(), database.GetMaxQuant(), database.GetChunkSize());

		InterlayerTablesOptions tables = new InterlayerTablesOptions();
		tables.Load(element, settings);
		// The setter writes into the table structure's m_nChunkSize, so the value read back is
		// 250.
		tables.ChunkSize = 250;
		Console.WriteLine("Chunk size of PRODUCTS: {0}", tables.ChunkSize);

		InterlayerFilter filter = new InterlayerFilter();
		filter.m_pTableInfo = table;
		filter.m_pFilterInfo = Alloc<CFDFilterInfo>();
		// With no argument the condition is "PRICE > 2".
		filter.m_pFilterInfo->m_szFilter = (char*)Marshal.StringToHGlobalUni(args.Length > 0 ? args[0] : "PRICE > 2");
		using (SqliteConnection connection = new SqliteConnection("Data Source=:memory:"))
		{
			connection.Open();
			new SqliteCommand("CREATE TABLE PRODUCTS (NAME TEXT, PRICE REAL)", connection).ExecuteNonQuery();
			string[] names = { "tea", "coffee", "bread", "cheese" };
			for (int i = 0; i < names.Length; i++)
			{
				SqliteCommand insert = new SqliteCommand("INSERT INTO PRODUCTS VALUES (@name, @price)", connection);
				insert.Parameters.AddWithValue("@name", names[i]);
				// The prices come out as 1.5, 3.0, 4.5 and 6.0 for tea, coffee, bread and cheese,
				// so "PRICE > 2" keeps three rows: coffee, bread and cheese.
				insert.Parameters.AddWithValue("@price", 1.5 * (i + 1));
				insert.ExecuteNonQuery();
			}
			// The count runs first because it bounds the print loop below, so it must match the
			// number of rows that the row query returns.
			long rows = (long)new SqliteCommand(filter.Preview_BuildQuery(true), connection).ExecuteScalar();
			string query = filter.Preview_BuildQuery();
			Console.WriteLine("{0}: {1} rows", query, rows);
			using (SqliteDataReader reader = new SqliteCommand(query, connection).ExecuteReader())
			{
				// DataTable.Load reads every row before the reader is disposed, so the preview
				// keeps the rows after the connection closes.
				filter.m_Preview.Load(reader);
			}
			// The loop is bounded by the count rather than by the preview, so a row index beyond
			// the loaded rows would throw.
			for (int row = 0; row < rows; row++)
			{
				string[] values = new string[filter.GetPreviewColumnCount()];
				for (int column = 0; column < values.Length; column++)
				{
					values[column] = filter.GetPreviewValue(row, column);
				}
				Console.WriteLine(string.Join(" | ", values));
			}
		}
	}
}
