/*
 * Tests the scheduler's combo box item and the byte-wise copy and destroy of its account and
 * application structures. Fill writes 1, 2, 3 and so on, and Bytes takes a snapshot, so a copy
 * that misses any byte, or a clear that leaves any byte set, shows up.
 */
using System.Windows.Forms;
using Interlayer.Scheduler;
using Xunit;

namespace Interlayer.Tests
{
	public unsafe class SchedulerTests
	{
		[Fact]
		public void TriggerItemShowsItsTextInAComboBoxAndCarriesItsIndex()
		{
			using (ComboBox combo = new ComboBox())
			{
				// The combo box must show the item's Text, and the selected item must carry its
				// Value unchanged.
				combo.Items.Add(new TriggersComboboxItem { Text = "Weekly", Value = 2 });
				combo.SelectedIndex = 0;
				Assert.Equal("Weekly", combo.GetItemText(combo.SelectedItem));
				Assert.Equal(2, ((TriggersComboboxItem)combo.SelectedItem).Value);
			}
		}

		private static byte[] Bytes(void* block, int size)
		{
			byte[] bytes = new byte[size];
			for (int i = 0; i < size; i++)
			{
				bytes[i] = ((byte*)block)[i];
			}
			return bytes;
		}

		private static void Fill(void* block, int size)
		{
			for (int i = 0; i < size; i++)
			{
				((byte*)block)[i] = (byte)(i + 1);
			}
		}

		[Fact]
		public void AccountInfoCopyTakesAllSixteenBytesAndDestroyClearsThem()
		{
			// The stack buffers are 16 bytes, the size that the copy and destroy helpers are
			// expected to cover for an account structure.
			byte* source = stackalloc byte[16];
			byte* target = stackalloc byte[16];
			Fill(source, 16);
			// CopyFrom takes the target first and the source second.
			CSchedulerAccountInfo.CopyFrom((CSchedulerAccountInfo*)target, (CSchedulerAccountInfo*)source);
			Assert.Equal(Bytes(source, 16), Bytes(target, 16));
			CSchedulerAccountInfo.Destroy((CSchedulerAccountInfo*)target);
			// After Destroy, every byte must be zero.
			Assert.Equal(new byte[16], Bytes(target, 16));
		}

		[Fact]
		public void ApplicationInfoIsCopiedWholeAndDestroyClearsIt()
		{
			// Application structures are covered with 40-byte buffers, so the whole 40-byte span
			// must be copied and then cleared.
			byte* source = stackalloc byte[40];
			byte* target = stackalloc byte[40];
			Fill(source, 40);
			CSchedulerApplicationInfo.CopyFrom((CSchedulerApplicationInfo*)target, (CSchedulerApplicationInfo*)source);
			Assert.Equal(Bytes(source, 40), Bytes(target, 40));
			CSchedulerApplicationInfo.Destroy((CSchedulerApplicationInfo*)target);
			Assert.Equal(new byte[40], Bytes(target, 40));
		}
	}
}
