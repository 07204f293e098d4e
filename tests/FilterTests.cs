/*
 * Tests the filter's combo box getters, the text of its preview queries, its preview filled from
 * an in-memory SQLite table, and the freeing of its filter info on disposal and on finalization.
 * The Filter helper builds a filter over a native table with two fields and, when filter text is
 * given, a native filter info.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CommonResourcesSharp;
using Interlayer.Options;
using Mono.Data.Sqlite;
using Xunit;

namespace Interlayer.Tests
{
	public unsafe class FilterTests
	{
		/// <summary>
		/// A null filterText leaves m_pFilterInfo null, and Preview_BuildQuery treats that as no
		/// condition.
		/// </summary>
		private static InterlayerFilter Filter(string tableName, string filterText)
		{
			InterlayerFilter filter = new InterlayerFilter();
			filter.m_pTableInfo = Native.Alloc<CFDTableInfo>();
			filter.m_pTableInfo->m_Object.m_szName = Native.Text(tableName);
			// Two fields match the two columns of ORDERS, which IsEqualsColumnCount compares
			// later.
			filter.m_pTableInfo->m_nFieldCount = 2;
			if (filterText != null)
			{
				filter.m_pFilterInfo = Native.Alloc<CFDFilterInfo>();
				filter.m_pFilterInfo->m_szFilter = Native.Text(filterText);
			}
			return filter;
		}

		[Fact]
		public void ConditionAndPrefixComeFromTheSelectedItems()
		{
			InterlayerFilter filter = new InterlayerFilter();
			using (ComboBox condition = new ComboBox())
			using (ComboBox prefix = new ComboBox())
			{
				// The enums declare no members, so the values are cast from numbers; each getter
				// must return the Tag of the selected item.
				condition.Items.Add(new ItemFilterCondition { Tag = (FilterCondition)4 });
				condition.SelectedIndex = 0;
				prefix.Items.Add(new ItemFilterConditionAdd { Tag = (FilterConditionAdd)1 });
				prefix.SelectedIndex = 0;
				Assert.Equal((FilterCondition)4, filter.Add_GetCondition(condition));
				Assert.Equal((FilterConditionAdd)1, filter.Add_GetConditionPref(prefix));
			}
		}

		[Fact]
		public void ConditionWithNothingSelectedThrows()
		{
			using (ComboBox condition = new ComboBox())
			{
				// The test requires a NullReferenceException when no item is selected.
				Assert.Throws<NullReferenceException>(() => new InterlayerFilter().Add_GetCondition(condition));
			}
		}

		[Fact]
		public void QueryTakesTheFilterTextAsItsCondition()
		{
			InterlayerFilter filter = Filter("ORDERS", "ID > 1");
			Assert.Equal("SELECT * FROM ORDERS WHERE ID > 1", filter.Preview_BuildQuery());
			Assert.Equal("SELECT COUNT(*) FROM ORDERS WHERE ID > 1", filter.Preview_BuildQuery(true));
		}

		[Fact]
		public void QueryHasNoConditionWithoutFilterText()
		{
			Assert.Equal("SELECT * FROM ORDERS", Filter("ORDERS", null).Preview_BuildQuery());
			// A null filter pointer and an empty string both leave out the WHERE clause, because
			// the query builder checks the first character against '\0'.
			Assert.Equal("SELECT * FROM ORDERS", Filter("ORDERS", "").Preview_BuildQuery());
		}

		[Fact]
		public void PreviewShowsTheRowsThatTheQueryReturns()
		{
			InterlayerFilter filter = Filter("ORDERS", "ID > 1");
			using (SqliteConnection connection = new SqliteConnection("Data Source=:memory:"))
			{
				connection.Open();
				new SqliteCommand("CREATE TABLE ORDERS (ID INTEGER, ITEM TEXT)", connection).ExecuteNonQuery();
				string[] items = { "tea", "milk", "bread" };
				for (int i = 0; i < items.Length; i++)
				{
					SqliteCommand insert = new SqliteCommand("INSERT INTO ORDERS VALUES (@id, @item)", connection);
					// IDs 1 to 3 go with tea, milk and bread, so "ID > 1" keeps milk and bread.
					insert.Parameters.AddWithValue("@id", i + 1);
					insert.Parameters.AddWithValue("@item", items[i]);
					insert.ExecuteNonQuery();
				}
				// SQLite returns COUNT(*) as a long, so the expected value is 2L.
				Assert.Equal(2L, new SqliteCommand(filter.Preview_BuildQuery(true), connection).ExecuteScalar());
				using (SqliteDataReader reader = new SqliteCommand(filter.Preview_BuildQuery(), connection).ExecuteReader())
				{
					filter.m_Preview.Load(reader);
				}
			}
			// These checks run after the connection is closed, which works because the preview
			// holds its own copy of the rows.
			Assert.Equal(2, filter.GetPreviewColumnCount());
			Assert.True(filter.IsEqualsColumnCount());
			// The query has no ORDER BY, so the checks expect rows in insertion order: row 0 is ID
			// 2 "milk", and row 1, column 0 is ID 3, shown as "3" through ToString.
			Assert.Equal("milk", filter.GetPreviewValue(0, 1));
			Assert.Equal("3", filter.GetPreviewValue(1, 0));
		}

		[Fact]
		public void DisposeAndFinalizationFreeTheNativeFilterInfo()
		{
			InterlayerFilter filter = Filter("ORDERS", "ID > 1");
			// A finalizer cannot be called directly, so it is invoked through reflection on the
			// base class's Finalize.
			typeof(InterlayerConfigOptions).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(filter, null);
			Assert.True(filter.m_pFilterInfo == null);
			// The real finalizer is suppressed so that the collector does not run it a second time
			// on this filter.
			GC.SuppressFinalize(filter);
			InterlayerFilter disposed = Filter("ORDERS", "ID > 1");
			disposed.Dispose();
			Assert.True(disposed.m_pFilterInfo == null);
		}
	}
}
