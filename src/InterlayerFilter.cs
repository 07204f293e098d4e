using System;
using System.Data;
using System.Runtime.InteropServices;

namespace Interlayer.Options
{
	public partial class InterlayerFilter
	{
		public InterlayerFilter()
		{
			this.m_Preview = new InterlayerFilterPreview(this);
		}

		/// <summary>
		/// The query that the preview runs on the table: its rows, or their count when bCount is
		/// true, with the filter text as its WHERE condition.
		/// </summary>
		public unsafe string Preview_BuildQuery([MarshalAs(UnmanagedType.U1)] bool bCount)
		{
			string query = (bCount ? "SELECT COUNT(*) FROM " : "SELECT * FROM ") + new string(this.m_pTableInfo->m_Object.m_szName);
			CFDFilterInfo* filterInfo = this.m_pFilterInfo;
			if (filterInfo != null && filterInfo->m_szFilter != null && *filterInfo->m_szFilter != '\0')
			{
				query += " WHERE " + new string(filterInfo->m_szFilter);
			}
			return query;
		}
	}

	/// <summary>
	/// The rows that the filter's preview query returned.
	/// </summary>
	public class InterlayerFilterPreview : IDisposable
	{
		private readonly InterlayerFilter m_filter;

		private readonly DataTable m_table = new DataTable();

		public InterlayerFilterPreview(InterlayerFilter filter)
		{
			this.m_filter = filter;
		}

		public void Load(IDataReader reader)
		{
			this.m_table.Reset();
			this.m_table.Load(reader);
		}

		public int GetColumnCount()
		{
			return this.m_table.Columns.Count;
		}

		public string GetValue(int iRow, int iColumn)
		{
			return this.m_table.Rows[iRow][iColumn].ToString();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsEqualsColumnCount()
		{
			return this.m_table.Columns.Count == this.m_filter.m_pTableInfo->m_nFieldCount;
		}

		public void Dispose()
		{
			this.m_table.Dispose();
		}
	}
}
