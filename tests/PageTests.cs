/*
 * Tests the options pages against native structures from the Native helpers. It covers what the
 * database page reads from the destination, how it combines the capabilities of both connections,
 * and where the tables page writes. It also covers how the field and query pages load and how the
 * list pages cut the names of their children to each name's limit. Parent wraps one native object
 * in a child element so that a list page has something to walk.
 */
using System.Collections;
using CommonResourcesSharp.Common;
using Interlayer.Options;
using Interlayer.Settings;
using Xunit;

namespace Interlayer.Tests
{
	public unsafe class PageTests
	{
		[Fact]
		public void DatabasePageReadsTheDestinationAndCutsNames()
		{
			CFDDatabaseInfo* dest = Native.Alloc<CFDDatabaseInfo>();
			dest->m_bBulk = 1;
			dest->m_nMaxQuant = 5000;
			dest->m_nCaseState = 2;
			// The source structure is zeroed apart from the destination, so a Quant read from
			// either one is false.
			InterlayerSettings settings = new InterlayerSettings { m_pStructureSrc = Native.Alloc<CFDDatabaseInfo>(), m_pStructureDest = dest };
			InterlayerDBOptions page = new InterlayerDBOptions();
			// Load succeeds for any non-null element, even one without an object.
			Assert.True(page.Load(new CILTreeElement(), settings));
			Assert.True(page.GetBulk());
			Assert.False(page.GetQuant());
			Assert.Equal(5000, page.GetMaxQuant());
			Assert.Equal(2, page.GetCaseState());
			// With a limit of 8, "CUSTOMER_ORDERS" is cut to "CUSTOMER".
			CFDObjectInfo* table = Native.Named("CUSTOMER_ORDERS", 8);
			page.CutNames(table);
			Assert.Equal("CUSTOMER", new string(table->m_szName));
		}

		[Fact]
		public void DatabasePageOffersTriggersAndTwoWaySyncOnlyWhenBothConnectionsHaveThem()
		{
			InterlayerSettings settings = new InterlayerSettings();
			settings.m_InterLayerDestConnectInfo.m_bHaveTriggers = true;
			settings.m_InterLayerSourceConnectInfo.m_bHaveBidirectional = true;
			InterlayerDBOptions page = new InterlayerDBOptions();
			// A null element still stores the settings. The later checks see the changes made
			// without a reload, so the page reads the connection infos at call time.
			page.Load(null, settings);
			// Each capability needs both connections. At this point the destination has triggers
			// but the source does not, and the source is bidirectional but the destination is not.
			Assert.False(page.IsSchemaHaveTriggers());
			Assert.False(page.IsSchemaHaveDualSync());
			settings.m_InterLayerSourceConnectInfo.m_bHaveTriggers = true;
			settings.m_InterLayerDestConnectInfo.m_bHaveBidirectional = true;
			Assert.True(page.IsSchemaHaveTriggers());
			Assert.True(page.IsSchemaHaveDualSync());
		}

		[Fact]
		public void TablesPageWritesChunkSizeIntoTheTableAndOverwriteTablesIntoTheDestination()
		{
			CFDTableInfo* table = Native.Alloc<CFDTableInfo>();
			CFDDatabaseInfo* dest = Native.Alloc<CFDDatabaseInfo>();
			InterlayerTablesOptions page = new InterlayerTablesOptions();
			page.Load(Native.Element(table), new InterlayerSettings { m_pStructureDest = dest });
			page.ChunkSize = 500;
			page.OverwriteTables = true;
			// ChunkSize lands in the table structure, and OverwriteTables lands in the destination
			// as 1.
			Assert.Equal(500, table->m_nChunkSize);
			Assert.Equal(1, dest->m_bOverwriteTables);
			Assert.True(page.DatabaseInfo);
			// Reloading with settings that have no destination turns DatabaseInfo false.
			page.Load(Native.Element(table), new InterlayerSettings());
			Assert.False(page.DatabaseInfo);
		}

		[Fact]
		public void FieldPageLoadsItsFieldAndDestinationType()
		{
			CFDFieldInfo* field = Native.Alloc<CFDFieldInfo>();
			CFDDatabaseInfo* dest = Native.Alloc<CFDDatabaseInfo>();
			// The destination type is set before Load, and GetDbTypeDest must return it as the
			// number 3.
			InterlayerFieldOptions page = new InterlayerFieldOptions { m_iDbTypeDest = (DBTypes)3 };
			Assert.True(page.Load(Native.Element(field), new InterlayerSettings { m_pStructureDest = dest }));
			// The field pointer is taken from the element's m_pObject, which is why it must equal
			// the allocated field.
			page.LoadCurrentFieldInfo();
			Assert.True(page.m_pCurrentFieldInfo == field);
			Assert.True(page.m_pStructureDest == dest);
			Assert.Equal(3, page.GetDbTypeDest());
		}

		[Fact]
		public void FieldPageReloadedWithoutSettingsKeepsTheEarlierStructures()
		{
			CFDDatabaseInfo* src = Native.Alloc<CFDDatabaseInfo>();
			CFDDatabaseInfo* dest = Native.Alloc<CFDDatabaseInfo>();
			InterlayerFieldOptions page = new InterlayerFieldOptions();
			page.Load(new CILTreeElement(), new InterlayerSettings { m_pStructureSrc = src, m_pStructureDest = dest });
			CILTreeElement next = new CILTreeElement();
			// Null settings must still take the new element while keeping the source and
			// destination pointers from the earlier load.
			Assert.True(page.Load(next, null));
			Assert.Same(next, page.m_pElement);
			Assert.True(page.m_pStructureSrc == src);
			Assert.True(page.m_pStructureDest == dest);
		}

		[Fact]
		public void QueryPageLoads()
		{
			CILTreeElement query = Native.Element(Native.Alloc<CFDQueryInfo>());
			InterlayerQueryOptions page = new InterlayerQueryOptions();
			Assert.True(page.Load(query, new InterlayerSettings()));
			Assert.Same(query, page.m_pElement);
			// A null element makes Load return false.
			Assert.False(page.Load(null, new InterlayerSettings()));
		}

		private static CILTreeElement Parent(CFDObjectInfo* child)
		{
			CILTreeElement parent = new CILTreeElement();
			parent.m_Children.Add(Native.Element(child));
			return parent;
		}

		[Fact]
		public void FieldsPageCutsTheNamesOfItsFields()
		{
			CFDObjectInfo* field = Native.Named("CUSTOMER_NAME", 8);
			CILTreeElement table = Parent(field);
			InterlayerFieldsOptions page = new InterlayerFieldsOptions();
			page.Load(table, new InterlayerSettings());
			// The enumerator is set by hand; CutFieldsNames walks whatever it yields.
			page._fieldsiEnumerator = ((IEnumerable)table.m_Children).GetEnumerator();
			page.CutFieldsNames();
			Assert.Equal("CUSTOMER", new string(field->m_szName));
		}

		[Fact]
		public void ForeignKeysPageCutsTheNamesOfItsForeignKeys()
		{
			// With a limit of 9, "FK_ORDERS_CUSTOMER" becomes "FK_ORDERS".
			CFDObjectInfo* foreignKey = Native.Named("FK_ORDERS_CUSTOMER", 9);
			CILTreeElement table = Parent(foreignKey);
			InterlayerForeignKeysOptions page = new InterlayerForeignKeysOptions();
			page.Load(table, new InterlayerSettings());
			page._foreignKeysiEnumerator = ((IEnumerable)table.m_Children).GetEnumerator();
			page.CutForeignKeysNames();
			Assert.Equal("FK_ORDERS", new string(foreignKey->m_szName));
		}

		[Fact]
		public void QueriesPageCutsTheNamesOfItsQueries()
		{
			// With a limit of 6, "ACTIVE_CUSTOMERS" becomes "ACTIVE".
			CFDObjectInfo* query = Native.Named("ACTIVE_CUSTOMERS", 6);
			CILTreeElement database = Parent(query);
			InterlayerQuerysOptions page = new InterlayerQuerysOptions();
			page.Load(database, new InterlayerSettings());
			page._queryiEnumerator = ((IEnumerable)database.m_Children).GetEnumerator();
			page.CutQuerysNames();
			Assert.Equal("ACTIVE", new string(query->m_szName));
		}

		[Fact]
		public void IndexesPageCutsTheNamesOfTheIndexesOfItsTable()
		{
			CFDObjectInfo* index = Native.Named("IX_ORDERS_DATE", 9);
			InterlayerIndexesOptions page = new InterlayerIndexesOptions();
			// No enumerator is set here, so the index page must walk its element's children by
			// itself.
			page.Load(Parent(index), new InterlayerSettings());
			page.CutIndexesName();
			Assert.Equal("IX_ORDERS", new string(index->m_szName));
		}

		[Fact]
		public void NamesWalkRestartsSkipsAnElementWithoutObjectAndStopsAtANullElement()
		{
			// The children are, in order: one without an object, which is skipped; FIRST_FIELD,
			// which is cut to "FIRST"; a null, which stops the walk; and AFTER_NULL, which is
			// never reached.
			CFDObjectInfo* first = Native.Named("FIRST_FIELD", 5);
			CFDObjectInfo* afterNull = Native.Named("AFTER_NULL", 5);
			CILTreeElement table = new CILTreeElement();
			table.m_Children.Add(new CILTreeElement());
			table.m_Children.Add(Native.Element(first));
			table.m_Children.Add(null);
			table.m_Children.Add(Native.Element(afterNull));
			InterlayerFieldsOptions page = new InterlayerFieldsOptions();
			page._fieldsiEnumerator = ((IEnumerable)table.m_Children).GetEnumerator();
			page.CutFieldsNames();
			// A fresh name is swapped in, so a second cut can only show if the walk starts over
			// from the first child.
			first->m_szName = Native.Text("FIRST_AGAIN");
			page.CutFieldsNames();
			Assert.Equal("FIRST", new string(first->m_szName));
			// AFTER_NULL stays whole after both walks, which proves each walk stopped at the null
			// element.
			Assert.Equal("AFTER_NULL", new string(afterNull->m_szName));
		}
	}
}
