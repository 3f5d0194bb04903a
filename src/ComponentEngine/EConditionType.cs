/*
 * Condition kinds, stored as a short.
 */
namespace ComponentEngine
{
	public enum EConditionType : short
	{
		EInTime = 1,
		EBattleNumber,
		EHpMoreThan,
		EShiftTimeLessThan,
		EWithFashion,
		EBackHitMoreThan,
		EUseSkill,
		EKillMonster,
		EWithPet,
		EWithPetCount,
		EFinishFuben,
		EHurtTimeLessThan,
		/// <summary>
		/// Each reversed condition is its counterpart plus 100, so EHpMoreThan 3 gives EHpLessThan
		/// 103.
		/// </summary>
		EOutTime = 101,
		EHpLessThan = 103,
		EShiftTimeMoreThan = 104,
		EHurtTimeMoreThan = 112
	}
}
