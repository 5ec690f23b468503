using SelsaRen.Engine;

namespace SelsaRen.Log
{
	/// <summary>
	/// Properties of the system, containing information about environment, 
	/// versions and similar - non-modifyible.
	/// </summary>
	public sealed partial class SystemProperties : ISystemProperties
	{
		/// <summary>
		/// Every call creates a new instance; the object holds no state.
		/// </summary>
		public static SystemProperties Instance()
		{
			return new SystemProperties();
		}

		/// <summary>
		/// Static constructor, to make sure that "beforefieldinit" is not set.
		/// </summary>
		static SystemProperties()
		{
		}

		/// <summary>
		/// Private constructor, to prevent instantiation of this class externally.
		/// </summary>
		private SystemProperties()
		{
		}
	}
}
