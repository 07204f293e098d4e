/*
 * Declares the native structures that the pages read and write, together with helper functions
 * over them. Each tree object begins with a CFDObjectInfo at offset 0, so a pointer to a field,
 * index, foreign key, query or table can be read as a CFDObjectInfo pointer. CutName relies on
 * this. The database getters and setters pass values through unchanged. The scheduler helpers copy
 * or clear whole structures byte by byte, and DestroyFilterInfo and delete release blocks taken
 * with AllocHGlobal.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The head of every object of the tree: its name and the longest name that its destination
/// takes (0 for no limit).
/// </summary>
public struct CFDObjectInfo
{
	public unsafe char* m_szName;

	public int m_nMaxNameLength;
}

public struct CFDFieldInfo
{
	public CFDObjectInfo m_Object;
}

public struct CFDIndexInfo
{
	public CFDObjectInfo m_Object;
}

public struct CFDForeignKeyInfo
{
	public CFDObjectInfo m_Object;
}

public struct CFDQueryInfo
{
	public CFDObjectInfo m_Object;
}

public struct CFDTableInfo
{
	public CFDObjectInfo m_Object;

	public int m_nFieldCount;

	public int m_nChunkSize;
}

/// <summary>
/// The WHERE condition of a table's filter. The text is owned by the filter info.
/// </summary>
public struct CFDFilterInfo
{
	public unsafe char* m_szFilter;
}

public struct CFDDatabaseInfo
{
	public int m_bUseHistoryTableForSync;

	public int m_bBidirectionalSync;

	public int m_bUseTriggersOnlyMaster;

	public int m_bModifiedTriggers;

	public int m_bLogSavedEachCommit;

	public int m_bCreateDiffFile;

	public int m_bCreateUnDiffFile;

	public int m_bOverwriteDatabase;

	public int m_bOverwriteTables;

	public int m_bCloseAllConnections;

	public int m_bBulk;

	public int m_bQuant;

	public long m_nMaxQuant;

	public short m_nCaseState;

	public int m_bUseThreads;

	public int m_nThreadsCount;

	public int m_bChunkTable;

	public int m_nChunkSize;
}

/// <summary>
/// Only the size of these blocks is fixed, at 16 bytes; their single long field is private, so
/// nothing reads their contents.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CFDFieldTypeMapping
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct _FIELDTYPESMAP
{
	private long _value;
}

/// <summary>
/// The native functions behind the pages. Native memory is allocated with Marshal.AllocHGlobal.
/// </summary>
internal static class NativeMethods
{
	/// <summary>
	/// The destroy helpers use this to zero a whole structure one byte at a time.
	/// </summary>
	private static unsafe void Clear(void* block, int size)
	{
		for (int i = 0; i < size; i++)
		{
			((byte*)block)[i] = 0;
		}
	}

	public static unsafe void CopyAccountInfo(CSchedulerAccountInfo* target, CSchedulerAccountInfo* source)
	{
		// This is a raw byte copy of the whole structure, so if the structure holds pointers, the
		// source and the target point at the same memory afterwards.
		Buffer.MemoryCopy(source, target, sizeof(CSchedulerAccountInfo), sizeof(CSchedulerAccountInfo));
	}

	public static unsafe void DestroyAccountInfo(CSchedulerAccountInfo* info)
	{
		// The structure is cleared but not freed; the caller still owns the block.
		Clear(info, sizeof(CSchedulerAccountInfo));
	}

	public static unsafe void CopyApplicationInfo(CSchedulerApplicationInfo* target, CSchedulerApplicationInfo* source)
	{
		Buffer.MemoryCopy(source, target, sizeof(CSchedulerApplicationInfo), sizeof(CSchedulerApplicationInfo));
	}

	public static unsafe void DestroyApplicationInfo(CSchedulerApplicationInfo* info)
	{
		Clear(info, sizeof(CSchedulerApplicationInfo));
	}

	public static unsafe void DestroyFilterInfo(CFDFilterInfo* filterInfo)
	{
		// The pointer is set to null after it is freed, so a second call finds null and does
		// nothing. The CFDFilterInfo block itself is not released here.
		if (filterInfo->m_szFilter != null)
		{
			Marshal.FreeHGlobal((IntPtr)filterInfo->m_szFilter);
			filterInfo->m_szFilter = null;
		}
	}

	/// <summary>
	/// Only blocks from AllocHGlobal may be passed here.
	/// </summary>
	public static unsafe void delete(void* block)
	{
		Marshal.FreeHGlobal((IntPtr)block);
	}

	public static unsafe int GetUseHistoryTableForSync(CFDDatabaseInfo* info)
	{
		return info->m_bUseHistoryTableForSync;
	}

	public static unsafe int GetBidirectionalSync(CFDDatabaseInfo* info)
	{
		return info->m_bBidirectionalSync;
	}

	public static unsafe int GetUseTriggersOnlyMaster(CFDDatabaseInfo* info)
	{
		return info->m_bUseTriggersOnlyMaster;
	}

	public static unsafe int GetModifiedTriggers(CFDDatabaseInfo* info)
	{
		return info->m_bModifiedTriggers;
	}

	public static unsafe int GetLogSavedEachCommit(CFDDatabaseInfo* info)
	{
		return info->m_bLogSavedEachCommit;
	}

	public static unsafe int GetCreateDiffFile(CFDDatabaseInfo* info)
	{
		return info->m_bCreateDiffFile;
	}

	public static unsafe int GetCreateUnDiffFile(CFDDatabaseInfo* info)
	{
		return info->m_bCreateUnDiffFile;
	}

	public static unsafe int GetOverwriteDatabase(CFDDatabaseInfo* info)
	{
		return info->m_bOverwriteDatabase;
	}

	public static unsafe int GetOverwriteTables(CFDDatabaseInfo* info)
	{
		return info->m_bOverwriteTables;
	}

	/// <summary>
	/// The tables page writes 1 here when OverwriteTables is set to true.
	/// </summary>
	public static unsafe void SetOverwriteTables(CFDDatabaseInfo* info, int value)
	{
		info->m_bOverwriteTables = value;
	}

	public static unsafe int GetCloseAllConnections(CFDDatabaseInfo* info)
	{
		return info->m_bCloseAllConnections;
	}

	public static unsafe int GetBulk(CFDDatabaseInfo* info)
	{
		return info->m_bBulk;
	}

	public static unsafe int GetQuant(CFDDatabaseInfo* info)
	{
		return info->m_bQuant;
	}

	public static unsafe long GetMaxQuant(CFDDatabaseInfo* info)
	{
		return info->m_nMaxQuant;
	}

	public static unsafe short GetCaseState(CFDDatabaseInfo* info)
	{
		return info->m_nCaseState;
	}

	public static unsafe int GetUseThreads(CFDDatabaseInfo* info)
	{
		return info->m_bUseThreads;
	}

	public static unsafe int GetThreadsCount(CFDDatabaseInfo* info)
	{
		return info->m_nThreadsCount;
	}

	public static unsafe int GetChunkTable(CFDDatabaseInfo* info)
	{
		return info->m_bChunkTable;
	}

	public static unsafe int GetChunkSize(CFDDatabaseInfo* info)
	{
		return info->m_nChunkSize;
	}

	public static unsafe int GetTableChunkSize(CFDTableInfo* tableInfo)
	{
		return tableInfo->m_nChunkSize;
	}

	/// <summary>
	/// The chunk size is stored per table, apart from the database-wide m_nChunkSize.
	/// </summary>
	public static unsafe void SetTableChunkSize(CFDTableInfo* tableInfo, int value)
	{
		tableInfo->m_nChunkSize = value;
	}

	/// <summary>
	/// Cuts the object's name, in place, to the longest name that its destination takes.
	/// </summary>
	public static unsafe void CutName(CFDObjectInfo* objectInfo)
	{
		char* name = objectInfo->m_szName;
		int maxLength = objectInfo->m_nMaxNameLength;
		// A null name, or a limit of 0 or less, means the name stays whole.
		if (name == null || maxLength <= 0)
		{
			return;
		}
		// The scan stops at the first terminator, so a short name is never read past its end. For
		// example, "AB" with a limit of 8 returns at index 2.
		for (int i = 0; i < maxLength; i++)
		{
			if (name[i] == '\0')
			{
				return;
			}
		}
		// Example: for "CUSTOMER_ORDERS" with a limit of 8, indexes 0 to 7 hold no terminator, so
		// index 8 becomes '\0', which leaves "CUSTOMER". A name exactly 8 long is overwritten on
		// its own terminator, so it stays unchanged. The buffer is shortened in place and is not
		// reallocated.
		name[maxLength] = '\0';
	}
}
