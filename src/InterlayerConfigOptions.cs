using System;
using System.Runtime.InteropServices;

namespace Interlayer.Options
{
	/// <summary>
	/// The base of every options page: the tree element that the page shows and the structures of
	/// the source and destination databases.
	/// </summary>
	public class InterlayerConfigOptions : IDisposable
	{
		public CILTreeElement m_pElement;

		public Interlayer.Settings.InterlayerSettings m_settings;

		public unsafe CFDDatabaseInfo* m_pStructureSrc;

		public unsafe CFDDatabaseInfo* m_pStructureDest;

		~InterlayerConfigOptions()
		{
			this.Dispose(false);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool Load(CILTreeElement pElement, Interlayer.Settings.InterlayerSettings settings)
		{
			this.m_pElement = pElement;
			this.m_settings = settings;
			this.m_pStructureSrc = settings.m_pStructureSrc;
			this.m_pStructureDest = settings.m_pStructureDest;
			return pElement != null;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}
	}
}
