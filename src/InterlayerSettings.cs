/*
 * Holds what all pages share: the capabilities of the source and destination connections, which
 * the database page checks in pairs, and the two database structure pointers, which the base Load
 * copies into each page. Both connect infos are created with the settings, so their getters never
 * meet a null object.
 */
namespace Interlayer.Settings
{
	/// <summary>
	/// What the database of a connection supports.
	/// </summary>
	public class InterlayerConnectInfo
	{
		public bool m_bHaveTriggers;

		public bool m_bHaveBidirectional;

		public bool GetHaveTriggers()
		{
			return this.m_bHaveTriggers;
		}

		public bool GetHaveBidirectional()
		{
			return this.m_bHaveBidirectional;
		}
	}

	public class InterlayerSettings
	{
		public InterlayerConnectInfo m_InterLayerSourceConnectInfo = new InterlayerConnectInfo();

		public InterlayerConnectInfo m_InterLayerDestConnectInfo = new InterlayerConnectInfo();

		public unsafe CFDDatabaseInfo* m_pStructureSrc;

		public unsafe CFDDatabaseInfo* m_pStructureDest;
	}
}
