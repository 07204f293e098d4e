// Stand-in for CommonResourcesSharp, the maker's shared library, which no registry serves.
// It holds only the types that Interlayer uses; no code names an enum member, so none is declared.
namespace CommonResourcesSharp
{
	public enum FilterCondition
	{
	}

	public enum FilterConditionAdd
	{
	}

	/// <summary>
	/// An item of the filter's condition combo box.
	/// </summary>
	public class ItemFilterCondition
	{
		public FilterCondition Tag;
	}

	/// <summary>
	/// An item of the filter's condition prefix combo box.
	/// </summary>
	public class ItemFilterConditionAdd
	{
		public FilterConditionAdd Tag;
	}

	namespace Common
	{
		public enum DBTypes
		{
		}

		public enum DataTypes
		{
		}
	}
}
