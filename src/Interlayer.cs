/*
 * Wraps native database-transfer settings in managed option classes for filters, databases,
 * fields, indexes, foreign keys, queries and tables. Each class keeps raw pointers to native
 * structures and forwards reads and writes to NativeMethods. Load binds a tree element and the
 * source and destination structures from the settings object; getters then read flags through the
 * bound pointer, and a nonzero native int becomes true. The Cut*Names methods walk an enumerator
 * of tree elements and pass each element's native object to NativeMethods.CutName. Two fixed-size
 * structs expose native copy and destroy calls for account and application info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using CommonResourcesSharp;
using Microsoft.VisualC;


using System.Runtime;
using Interlayer.Options;
using CommonResourcesSharp.Common;
using Interlayer.Scheduler;
/// <summary>
/// Size = 16 makes the struct take 16 bytes even though only an 8-byte field is declared, so the
/// rest of the block is reserved without being visible to managed code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CSchedulerAccountInfo
{
	private long _value;

	/// <summary>
	/// Both pointers must refer to valid instances; the native routine does the whole copy, taking
	/// the target first and the source second.
	/// </summary>
	public static unsafe void CopyFrom(CSchedulerAccountInfo* target, CSchedulerAccountInfo* source)
	{
		NativeMethods.CopyAccountInfo(target, source);
	}

	/// <summary>
	/// This method makes no separate delete call, unlike ReleaseFilterInfo below.
	/// </summary>
	public static unsafe void Destroy(CSchedulerAccountInfo* info)
	{
		NativeMethods.DestroyAccountInfo(info);
	}
}
/// <summary>
/// Same pattern as CSchedulerAccountInfo, but 40 bytes: one visible long, and the rest is reserved
/// by Size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CSchedulerApplicationInfo
{
	private long _value;

	public static unsafe void CopyFrom(CSchedulerApplicationInfo* target, CSchedulerApplicationInfo* source)
	{
		NativeMethods.CopyApplicationInfo(target, source);
	}

	public static unsafe void Destroy(CSchedulerApplicationInfo* info)
	{
		NativeMethods.DestroyApplicationInfo(info);
	}
}
namespace Interlayer
{
	namespace Options
	{
		public partial class InterlayerFilter : InterlayerConfigOptions
		{
			/// <summary>
			/// Raw pointer into native table data; ReleaseFilterInfo and Dispose leave it
			/// untouched.
			/// </summary>
			public unsafe CFDTableInfo* m_pTableInfo;

			/// <summary>
			/// Native filter info that ReleaseFilterInfo destroys, deletes and then sets to null.
			/// </summary>
			public unsafe CFDFilterInfo* m_pFilterInfo;

			public DBTypes m_nSrcDBType;

			public DataTypes m_nAddDataType;

			public Interlayer.Settings.InterlayerSettings m_settings;

			/// <summary>
			/// Target of the preview accessors below; only Dispose(true) disposes it.
			/// </summary>
			public readonly InterlayerFilterPreview m_Preview;

			/// <summary>
			/// Order matters here: DestroyFilterInfo runs on the live object before delete frees
			/// its memory. Setting the field to null afterwards means repeated calls, such as a
			/// second Dispose, do nothing.
			/// </summary>
			private unsafe void ReleaseFilterInfo()
			{
				CFDFilterInfo* filterInfo = this.m_pFilterInfo;
				if (filterInfo != null)
				{
					NativeMethods.DestroyFilterInfo(filterInfo);
					NativeMethods.delete(filterInfo);
					this.m_pFilterInfo = null;
				}
			}

			/// <summary>
			/// The preview accessors pass straight through to m_Preview; row and column indexes are
			/// not checked here.
			/// </summary>
			public bool IsEqualsColumnCount()
			{
				return this.m_Preview.IsEqualsColumnCount();
			}

			public int GetPreviewColumnCount()
			{
				return this.m_Preview.GetColumnCount();
			}

			public string GetPreviewValue(int iRow, int iColumn)
			{
				return this.m_Preview.GetValue(iRow, iColumn);
			}

			/// <summary>
			/// Returns the same Tag that the ComboBox overload reads, but from an item the caller
			/// already holds.
			/// </summary>
			public FilterCondition Add_GetCondition(ItemFilterCondition conditionItem)
			{
				return conditionItem.Tag;
			}

			/// <summary>
			/// SelectedItem is cast directly. A null selection casts to null, and reading Tag from
			/// it throws NullReferenceException; an item of another type throws
			/// InvalidCastException.
			/// </summary>
			public FilterCondition Add_GetCondition(ComboBox comboAddCondition)
			{
				return ((ItemFilterCondition)comboAddCondition.SelectedItem).Tag;
			}

			public FilterConditionAdd Add_GetConditionPref(ItemFilterConditionAdd conditionPref)
			{
				return conditionPref.Tag;
			}

			/// <summary>
			/// Same casting rules as the condition overload, but the item must be an
			/// ItemFilterConditionAdd.
			/// </summary>
			public FilterConditionAdd Add_GetConditionPref(ComboBox comboAddConditionPref)
			{
				return ((ItemFilterConditionAdd)comboAddConditionPref.SelectedItem).Tag;
			}

			/// <summary>
			/// Shorthand for the bool overload called with false.
			/// </summary>
			public string Preview_BuildQuery()
			{
				return this.Preview_BuildQuery(false);
			}

			/// <summary>
			/// Only the disposing path disposes m_Preview, and the finally block runs it even if
			/// base.Dispose(true) throws. The native filter info is released on both paths.
			/// </summary>
			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						this.ReleaseFilterInfo();
						this.m_Preview.Dispose();
					}
					return;
				}
				// Finalizer path: m_Preview is a managed object and is not touched; only the
				// native filter info is released before the base runs.
				try
				{
					this.ReleaseFilterInfo();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// Read-only view of database-level transfer flags. Every getter reads m_pStructureCurrent,
		/// which Load sets, so Load must run first; on a fresh object the pointer is still null.
		/// </summary>
		public class InterlayerDBOptions : InterlayerConfigOptions
		{
			private unsafe CFDFieldTypeMapping* m_pTypeMapping;

			private unsafe CFDDatabaseInfo* m_pStructureCurrent;

			private DBTypes m_iDbTypeDest;

			public List<string> _stringMapList;

			[return: MarshalAs(UnmanagedType.U1)]
			public override unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
			{
				bool result = base.Load(pElement, settings);
				// Reads m_pStructureDest after base.Load, so the getters report the flags of the
				// destination structure as the base class left them.
				this.m_pStructureCurrent = this.m_pStructureDest;
				return result;
			}

			/// <summary>
			/// Native flags come back as integers, and any nonzero value counts as true; for
			/// example, both 1 and -1 give true. The other bool getters of this class follow the
			/// same rule.
			/// </summary>
			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetUseHistoryTableForSync()
			{
				return NativeMethods.GetUseHistoryTableForSync(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetBidirectionalSync()
			{
				return NativeMethods.GetBidirectionalSync(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetUseTriggersOnlyMaster()
			{
				return NativeMethods.GetUseTriggersOnlyMaster(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetModifiedTriggers()
			{
				return NativeMethods.GetModifiedTriggers(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetLogSavedEachCommit()
			{
				return NativeMethods.GetLogSavedEachCommit(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetCreateDiffFile()
			{
				return NativeMethods.GetCreateDiffFile(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetCreateUnDiffFile()
			{
				return NativeMethods.GetCreateUnDiffFile(this.m_pStructureCurrent) != 0;
			}

			/// <summary>
			/// Passes the object straight to NativeMethods.CutName and ignores m_pStructureCurrent;
			/// the Cut*Names loops in the list classes make the same call for each element.
			/// </summary>
			public unsafe void CutNames(CFDObjectInfo* pObjectInfo)
			{
				NativeMethods.CutName(pObjectInfo);
			}

			/// <summary>
			/// True only when both the source and the destination connection info report triggers.
			/// m_settings and both connection infos must be non-null.
			/// </summary>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsSchemaHaveTriggers()
			{
				return this.m_settings.m_InterLayerSourceConnectInfo.GetHaveTriggers() && this.m_settings.m_InterLayerDestConnectInfo.GetHaveTriggers();
			}

			/// <summary>
			/// Same both-sides rule as IsSchemaHaveTriggers, applied to bidirectional support.
			/// </summary>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsSchemaHaveDualSync()
			{
				return this.m_settings.m_InterLayerSourceConnectInfo.GetHaveBidirectional() && this.m_settings.m_InterLayerDestConnectInfo.GetHaveBidirectional();
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetOverwriteDatabase()
			{
				return NativeMethods.GetOverwriteDatabase(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetOverwriteTables()
			{
				return NativeMethods.GetOverwriteTables(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetCloseAllConnections()
			{
				return NativeMethods.GetCloseAllConnections(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetBulk()
			{
				return NativeMethods.GetBulk(this.m_pStructureCurrent) != 0;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetQuant()
			{
				return NativeMethods.GetQuant(this.m_pStructureCurrent) != 0;
			}

			public unsafe int GetMaxQuant()
			{
				return (int)NativeMethods.GetMaxQuant(this.m_pStructureCurrent);
			}

			/// <summary>
			/// Returns the raw short rather than a bool, so callers see the full native value.
			/// </summary>
			public unsafe short GetCaseState()
			{
				return NativeMethods.GetCaseState(this.m_pStructureCurrent);
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetUseThreads()
			{
				return NativeMethods.GetUseThreads(this.m_pStructureCurrent) != 0;
			}

			/// <summary>
			/// The count is passed through unchecked, so zero or negative values reach callers
			/// unchanged.
			/// </summary>
			public unsafe int GetThreadsCount()
			{
				return NativeMethods.GetThreadsCount(this.m_pStructureCurrent);
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool GetChunkTable()
			{
				return NativeMethods.GetChunkTable(this.m_pStructureCurrent) != 0;
			}

			public unsafe int GetChunkSize()
			{
				return NativeMethods.GetChunkSize(this.m_pStructureCurrent);
			}

			/// <summary>
			/// Both branches only forward the flag to the base; this class releases none of its
			/// native pointers itself.
			/// </summary>
			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// State for editing one field mapping. Load records the source and destination structures
		/// and also copies them into the *Prev fields, so a later Load with null settings reuses
		/// the last pair.
		/// </summary>
		public class InterlayerFieldOptions : InterlayerConfigOptions
		{
			public unsafe CFDFieldTypeMapping* m_pTypeMapping;

			public CILTreeElement m_pElementPrev;

			public unsafe CFDDatabaseInfo* m_pStructureSrcPrev;

			public unsafe CFDDatabaseInfo* m_pStructureDestPrev;

			public unsafe CFDFieldInfo* m_pCurrentFieldInfo;

			public unsafe _FIELDTYPESMAP* m_pCurrentFieldTypeMap;

			public DBTypes m_iDbTypeSrc;

			public DBTypes m_iDbTypeDest;

			public string m_strLengthMap;

			public string m_strScaleMap;

			public string m_strTypeMapped;

			public bool m_bDestNameChanged;

			public bool m_bMsgLength;

			public bool m_bLoaded;

			public bool m_bValidateLength;

			public bool m_bValidateIndex;

			public bool m_bScaleVisible;

			public bool m_bCheckSafeTypes;

			public bool m_bLoadMapping;

			public bool m_bHaveLength;

			public bool m_bHaveScale;

			public int m_nLengthMapped;

			public int m_nScaleMapped;

			public bool m_bCheckLengthScale;

			public List<string> _stringMapList;

			public List<string> _nameDestList;

			private InterlayerFieldOptions.MessageEventHandler _messageShow;

			private InterlayerFieldOptions.RestoreOldTypeEventHandler _restoreOldType;

			public event InterlayerFieldOptions.MessageEventHandler MessageShow
			{
				// Synchronized locks the instance while a handler is added or removed, so two
				// concurrent subscriptions cannot overwrite each other's Delegate.Combine result.
				[MethodImpl(MethodImplOptions.Synchronized)]
				add
				{
					this._messageShow = (InterlayerFieldOptions.MessageEventHandler)Delegate.Combine(this._messageShow, value);
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				remove
				{
					this._messageShow = (InterlayerFieldOptions.MessageEventHandler)Delegate.Remove(this._messageShow, value);
				}
			}

			/// <summary>
			/// Returns false when nobody has subscribed. With several handlers, the multicast call
			/// returns only the last handler's result. Copying the field to a local first keeps a
			/// concurrent unsubscribe from nulling it between the check and the call.
			/// </summary>
			[return: MarshalAs(UnmanagedType.U1)]
			protected bool raise_MessageShow()
			{
				InterlayerFieldOptions.MessageEventHandler handler = this._messageShow;
				return handler != null && handler();
			}

			public event InterlayerFieldOptions.RestoreOldTypeEventHandler RestoreOldType
			{
				[MethodImpl(MethodImplOptions.Synchronized)]
				add
				{
					this._restoreOldType = (InterlayerFieldOptions.RestoreOldTypeEventHandler)Delegate.Combine(this._restoreOldType, value);
				}
				[MethodImpl(MethodImplOptions.Synchronized)]
				remove
				{
					this._restoreOldType = (InterlayerFieldOptions.RestoreOldTypeEventHandler)Delegate.Remove(this._restoreOldType, value);
				}
			}

			/// <summary>
			/// Same local-copy pattern as raise_MessageShow; with no subscribers the call is simply
			/// skipped.
			/// </summary>
			protected void raise_RestoreOldType(string value)
			{
				InterlayerFieldOptions.RestoreOldTypeEventHandler handler = this._restoreOldType;
				if (handler != null)
				{
					handler(value);
				}
			}

			/// <summary>
			/// Exposes the enum as its underlying int value.
			/// </summary>
			public int GetDbTypeDest()
			{
				return (int)this.m_iDbTypeDest;
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public override unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
			{
				// Example: Load(el, s) followed by Load(el, null) binds s's old structure pointers
				// again, even if s has since switched to new ones. Before any earlier Load, both
				// *Prev pointers are still null.
				if (settings == null)
				{
					return this.Load(pElement, this.m_pStructureSrcPrev, this.m_pStructureDestPrev);
				}
				else
				{
					return this.Load(pElement, settings.m_pStructureSrc, settings.m_pStructureDest);
				}
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public unsafe bool Load(CILTreeElement pElement, CFDDatabaseInfo* pStructureSrc, CFDDatabaseInfo* pStructureDest)
			{
				// The structures are kept for a later Load without settings.
				this.m_pElement = pElement;
				this.m_pStructureSrc = this.m_pStructureSrcPrev = pStructureSrc;
				this.m_pStructureDest = this.m_pStructureDestPrev = pStructureDest;
				// The result only tells whether an element was supplied; null structure pointers
				// still count as a successful load.
				return pElement != null;
			}

			public unsafe void LoadCurrentFieldInfo()
			{
				// Needs m_pElement to be set by Load; its object pointer is reinterpreted as field
				// info without any check.
				this.m_pCurrentFieldInfo = (CFDFieldInfo*)this.m_pElement.m_pObject;
			}

			public void Store(string sName, string sTableType, string sCharset)
			{
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public delegate bool MessageEventHandler();

			public delegate void RestoreOldTypeEventHandler(string value);
		}

		public class InterlayerFieldsOptions : InterlayerConfigOptions
		{
			public ImageList m_ImageList;

			/// <summary>
			/// Load does not set this enumerator; CutFieldsNames returns at once while it is null.
			/// </summary>
			public IEnumerator _fieldsiEnumerator;

			[return: MarshalAs(UnmanagedType.U1)]
			public override unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
			{
				this.m_pElement = pElement;
				this.m_settings = settings;
				// settings must not be null here, because this Load has no fallback to earlier
				// structures, unlike InterlayerFieldOptions.
				this.m_pStructureSrc = settings.m_pStructureSrc;
				this.m_pStructureDest = settings.m_pStructureDest;
				return pElement != null;
			}

			public unsafe void CutFieldsNames()
			{
				if (this._fieldsiEnumerator == null)
				{
					return;
				}
				// Reset rewinds the enumerator so each call walks the whole collection from the
				// start; otherwise a second call would find the enumerator already at its end and
				// do nothing.
				this._fieldsiEnumerator.Reset();
				while (this._fieldsiEnumerator.MoveNext())
				{
					CILTreeElement element = (CILTreeElement)this._fieldsiEnumerator.Current;
					// A null element ends the walk early, so any elements after it are skipped. A
					// null native object skips only that one element.
					if (element == null)
					{
						break;
					}
					CFDFieldInfo* fieldInfo = (CFDFieldInfo*)element.m_pObject;
					if (fieldInfo != null)
					{
						NativeMethods.CutName((CFDObjectInfo*)fieldInfo);
					}
				}
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// Holds the current table, key and database pointers along with name lists for the UI;
		/// Dispose only forwards to the base.
		/// </summary>
		public class InterlayerForeignKeyOptions : InterlayerConfigOptions
		{
			protected unsafe CFDTableInfo* m_pCurTableInfoDest;

			protected unsafe CFDTableInfo* m_pCurTableInfo;

			protected unsafe CFDForeignKeyInfo* m_pCurForeignKeyInfo;

			protected unsafe CFDDatabaseInfo* m_pCurDatabaseInfo;

			public ImageList m_ImageList;

			public List<string> _stringIndexesList;

			public List<string> _stringFieldsList;

			public void Store(string sName, string sTableType, string sCharset)
			{
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		public class InterlayerForeignKeysOptions : InterlayerConfigOptions
		{
			public ImageList m_ImageList;

			/// <summary>
			/// Load does not set this enumerator; CutForeignKeysNames does nothing while it is
			/// null.
			/// </summary>
			public IEnumerator _foreignKeysiEnumerator;

			[return: MarshalAs(UnmanagedType.U1)]
			public override unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
			{
				this.m_pElement = pElement;
				this.m_settings = settings;
				this.m_pStructureSrc = settings.m_pStructureSrc;
				this.m_pStructureDest = settings.m_pStructureDest;
				return pElement != null;
			}

			public unsafe void CutForeignKeysNames()
			{
				if (this._foreignKeysiEnumerator == null)
				{
					return;
				}
				// Rewinds first so repeated calls cover every key; as with the fields list, a null
				// element stops the loop.
				this._foreignKeysiEnumerator.Reset();
				while (this._foreignKeysiEnumerator.MoveNext())
				{
					CILTreeElement element = (CILTreeElement)this._foreignKeysiEnumerator.Current;
					if (element == null)
					{
						break;
					}
					CFDForeignKeyInfo* foreignKeyInfo = (CFDForeignKeyInfo*)element.m_pObject;
					if (foreignKeyInfo != null)
					{
						NativeMethods.CutName((CFDObjectInfo*)foreignKeyInfo);
					}
				}
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// Per-index state with the same shape as the foreign-key options, without a database
		/// pointer; nothing here frees the native pointers.
		/// </summary>
		public class InterlayerIndexOptions : InterlayerConfigOptions
		{
			protected unsafe CFDTableInfo* m_pCurTableInfoDest;

			protected unsafe CFDTableInfo* m_pCurTableInfo;

			protected unsafe CFDIndexInfo* m_pCurIndexInfo;

			public ImageList m_ImageList;

			public List<string> _stringIndexesList;

			public List<string> _stringFieldsList;

			public void Store(string sName, string sTableType, string sCharset)
			{
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		public class InterlayerIndexesOptions : InterlayerConfigOptions
		{
			protected unsafe CFDTableInfo* m_pCurTableInfoDest;

			protected unsafe CFDTableInfo* m_pCurTableInfo;

			protected unsafe CFDIndexInfo* m_pCurIndexInfo;

			protected IEnumerator _indexesEnumerator;

			public ImageList m_ImageList;

			[return: MarshalAs(UnmanagedType.U1)]
			public override unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
			{
				this.m_pElement = pElement;
				this.m_settings = settings;
				this.m_pStructureSrc = settings.m_pStructureSrc;
				this.m_pStructureDest = settings.m_pStructureDest;
				// Unlike the fields and foreign-key lists, this Load builds its own enumerator
				// over the element's children, so CutIndexesName works right after Load. With a
				// null element the enumerator is null, and CutIndexesName does nothing.
				this._indexesEnumerator = pElement != null ? ((IEnumerable)pElement.m_Children).GetEnumerator() : null;
				return pElement != null;
			}

			public unsafe void CutIndexesName()
			{
				if (this._indexesEnumerator == null)
				{
					return;
				}
				this._indexesEnumerator.Reset();
				while (this._indexesEnumerator.MoveNext())
				{
					CILTreeElement element = (CILTreeElement)this._indexesEnumerator.Current;
					if (element == null)
					{
						break;
					}
					CFDIndexInfo* indexInfo = (CFDIndexInfo*)element.m_pObject;
					if (indexInfo != null)
					{
						NativeMethods.CutName((CFDObjectInfo*)indexInfo);
					}
				}
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// Binds the same four values as the other list Loads; settings must be non-null.
		/// </summary>
		public class InterlayerQueryOptions : InterlayerConfigOptions
		{
			public ImageList m_ImageList;

			[return: MarshalAs(UnmanagedType.U1)]
			public override unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
			{
				this.m_pElement = pElement;
				this.m_settings = settings;
				this.m_pStructureSrc = settings.m_pStructureSrc;
				this.m_pStructureDest = settings.m_pStructureDest;
				return pElement != null;
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		public class InterlayerQuerysOptions : InterlayerConfigOptions
		{
			public ImageList m_ImageList;

			/// <summary>
			/// Load does not set this enumerator; CutQuerysNames does nothing while it is null.
			/// </summary>
			public IEnumerator _queryiEnumerator;

			[return: MarshalAs(UnmanagedType.U1)]
			public override unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
			{
				this.m_pElement = pElement;
				this.m_settings = settings;
				this.m_pStructureSrc = settings.m_pStructureSrc;
				this.m_pStructureDest = settings.m_pStructureDest;
				return pElement != null;
			}

			public unsafe void CutQuerysNames()
			{
				if (this._queryiEnumerator == null)
				{
					return;
				}
				// Rewinds first so every query is visited on each call; a null element ends the
				// walk, while a null native object is skipped.
				this._queryiEnumerator.Reset();
				while (this._queryiEnumerator.MoveNext())
				{
					CILTreeElement element = (CILTreeElement)this._queryiEnumerator.Current;
					if (element == null)
					{
						break;
					}
					CFDQueryInfo* queryInfo = (CFDQueryInfo*)element.m_pObject;
					if (queryInfo != null)
					{
						NativeMethods.CutName((CFDObjectInfo*)queryInfo);
					}
				}
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// Holds separate source and destination query pointers; Dispose leaves both alone.
		/// </summary>
		public class InterlayerQueryView : InterlayerConfigOptions
		{
			protected DBTypes m_nSrcDBType;

			public unsafe CFDQueryInfo* m_pSourceQueryInfo;

			public unsafe CFDQueryInfo* m_pDestQueryInfo;

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}

		public class InterlayerTablesOptions : InterlayerConfigOptions
		{
			protected unsafe CFDTableInfo* m_pCurrentTableInfo;

			protected unsafe CFDDatabaseInfo* m_pDatabaseInfo;

			protected IEnumerator _tablesEnumerator;

			[return: MarshalAs(UnmanagedType.U1)]
			public override unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
			{
				bool result = base.Load(pElement, settings);
				// The database pointer is the destination structure left after base.Load. The
				// current table is the element's object, or null when no element is given.
				this.m_pDatabaseInfo = this.m_pStructureDest;
				this.m_pCurrentTableInfo = pElement != null ? (CFDTableInfo*)pElement.m_pObject : null;
				return result;
			}

			/// <summary>
			/// The setter writes 1 or 0 into the same native flag that the getter reads, so a set
			/// followed by a get returns the same value.
			/// </summary>
			public unsafe bool OverwriteTables
			{
				[return: MarshalAs(UnmanagedType.U1)]
				get
				{
					return NativeMethods.GetOverwriteTables(this.m_pDatabaseInfo) != 0;
				}
				[param: MarshalAs(UnmanagedType.U1)]
				set
				{
					NativeMethods.SetOverwriteTables(this.m_pDatabaseInfo, value ? 1 : 0);
				}
			}

			/// <summary>
			/// Reports only whether Load produced a non-null database pointer; it returns no data.
			/// </summary>
			public unsafe bool DatabaseInfo
			{
				[return: MarshalAs(UnmanagedType.U1)]
				get
				{
					return this.m_pDatabaseInfo != null;
				}
			}

			/// <summary>
			/// Per-table chunk size read through m_pCurrentTableInfo, not the database-wide value
			/// from InterlayerDBOptions.GetChunkSize. It needs Load to have been given a table
			/// element.
			/// </summary>
			public unsafe int ChunkSize
			{
				get
				{
					return NativeMethods.GetTableChunkSize(this.m_pCurrentTableInfo);
				}
				set
				{
					NativeMethods.SetTableChunkSize(this.m_pCurrentTableInfo, value);
				}
			}

			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					base.Dispose(true);
				}
				else
				{
					base.Dispose(false);
				}
			}
		}
	}
	namespace Scheduler
	{
		/// <summary>
		/// A combo box displays an item's ToString, so this item shows _text while Value carries
		/// the index. The public fields and the properties share the same storage.
		/// </summary>
		public class TriggersComboboxItem
		{
			public string _text;

			public int _index;

			public string Text
			{
				get
				{
					return this._text;
				}
				set
				{
					this._text = value;
				}
			}

			public int Value
			{
				get
				{
					return this._index;
				}
				set
				{
					this._index = value;
				}
			}

			/// <summary>
			/// Returns null while _text is unset.
			/// </summary>
			public override string ToString()
			{
				return this._text;
			}
		}
	}
}
