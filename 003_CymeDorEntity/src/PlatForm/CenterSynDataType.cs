using CymeDor.Entity;

namespace CymeDor.Entity.PlatForm
{
	/// <summary>
	/// 中心平台数据同步类型
	/// </summary>
	public enum ECenterDataSyncType
	{
		/// <summary>
		/// Tells which table a synced or uploaded record belongs to; the numbers are sent as they
		/// are, so the order must not change.
		/// </summary>
		Drill = 0,
		Well = 1,
		SingleWell = 2,
		SingleWellDetail = 3
	}

	/// <summary>
	/// 用户数据同步类型
	/// </summary>
	public enum EUserDataSyncType
	{
		/// <summary>
		/// 0 asks for all data and 1 for personal data only.
		/// </summary>
		All = 0,
		PersonData = 1
	}
}
