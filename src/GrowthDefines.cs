/*
 * Numeric tags for the growth and store systems: fighting statistics, a three-level item ID
 * hierarchy, purchase type, game mode, rating grade and promotion kind. The hierarchy shows in the
 * enum names: GItemIdTag_1 holds top-level categories, GItemIdTag_2_N the subcategories of
 * category N, and GItemIdTag_3_N_M the items under subcategory M of N; for example
 * GItemIdTag_3_1_2 lists pistols because Weapon = 1 and Pistol = 2. Every GItemIdTag enum starts
 * at 1, so 0 names no member in any of them.
 */
using UnityEngine;

/// <summary>
/// Values 1 to 11 are contiguous; the kill-count tags tTotalTwoKill to tTotalEightKill run 4 to 7
/// in rising order of kills.
/// </summary>
public enum FightingStatisticsTag {
	tTotalKillInWorldwideMultiplayer = 1,
	tTotalKillInLocalWifiMultiplayer = 2,
	tTotalHeadshotKill = 3,
	tTotalTwoKill = 4,
	tTotalFourKill = 5,
	tTotalSixKill = 6,
	tTotalEightKill = 7,
	tTotalGoldLikeKill = 8,
	tMaxDeadOneRound = 9,
	tTotalStrongholdModeVictory = 10,
	tLevelUp = 11,
}

/// <summary>
/// Top level of the item hierarchy; each value N picks the GItemIdTag_2_N enum for its
/// subcategories, e.g. Armor = 2 leads to GItemIdTag_2_2 with tBodyArmor and tHeadArmor.
/// </summary>
public enum GItemIdTag_1 {
	Weapon = 1,
	Armor = 2,
	tGunParts = 3,
	tGameAid = 4,
	tInGameItem = 5,
	tGameModeUnlock = 6,
	Decoration = 7,
}

public enum GItemIdTag_2_1 {
	Knife = 1,
	Pistol = 2,
	Rifle = 3,
	ShotGun = 4,
	SubmachineGun = 5,
	SniperRifle = 6,
	MachineGun = 7,
	Bazooka = 8,
	Thrown = 9,
}

public enum GItemIdTag_2_2 {
	tBodyArmor = 1,
	tHeadArmor = 2,
}

public enum GItemIdTag_2_3 {
	tGunPartMaterial = 1,
	tGunPartTips = 2,
	tGunPartSight = 3,
	tGunPartWrench = 4,
	tGunPartClip = 5,
}

/// <summary>
/// GItemIdTag_2_4, 2_5 and 2_6 have identical members, so tGameAid, tInGameItem and tGameModeUnlock
/// share one breakdown by mode; tInDefendMode = 3 means the same slot in all three, and the
/// third-level enums reuse these numbers, e.g. GItemIdTag_3_5_3 for tInGameItem in defend mode.
/// </summary>
public enum GItemIdTag_2_4 {
	tBase = 1,
	tInBattleMode = 2,
	tInDefendMode = 3,
	tInDeathMatchMode = 4,
	tInGunCraftMode = 5,
	tInShootTrainingMode = 6,
	tInCasinoMode = 7,
}

public enum GItemIdTag_2_5 {
	tBase = 1,
	tInBattleMode = 2,
	tInDefendMode = 3,
	tInDeathMatchMode = 4,
	tInGunCraftMode = 5,
	tInShootTrainingMode = 6,
	tInCasinoMode = 7,
}

public enum GItemIdTag_2_6 {
	tBase = 1,
	tInBattleMode = 2,
	tInDefendMode = 3,
	tInDeathMatchMode = 4,
	tInGunCraftMode = 5,
	tInShootTrainingMode = 6,
	tInCasinoMode = 7,
}

public enum GItemIdTag_2_7 {
	Skin = 1,
	Cape = 2,
	Glass = 3,
}

public enum GItemIdTag_3_1_1 {
	BallisticKnife = 1,
}

/// <summary>
/// Named models take the lowest values and generically named members continue the same count, so
/// DesertEagle = 1, GLOCK21 = 2 and tPistol_3 = 3 form one run.
/// </summary>
public enum GItemIdTag_3_1_2 {
	DesertEagle = 1,
	GLOCK21 = 2,
	tPistol_3 = 3,
	tPistol_4 = 4,
	tPistol_5 = 5,
	tPistol_6 = 6,
}

public enum GItemIdTag_3_1_3 {
	AK47 = 1,
	M4 = 2,
	G36K = 3,
	tRifle_4 = 4,
	tRifle_5 = 5,
	tRifle_6 = 6,
	tRifle_7 = 7,
}

public enum GItemIdTag_3_1_4 {
	M87T = 1,
	tShotGun_2 = 2,
	tShotGun_3 = 3,
}

public enum GItemIdTag_3_1_5 {
	MP5KA5 = 1,
	UZI = 2,
	tSubmachineGun_3 = 3,
	tSubmachineGun_4 = 4,
}

public enum GItemIdTag_3_1_6 {
	AWP = 1,
	tSniperRifle_2 = 2,
	tSniperRifle_3 = 3,
}

public enum GItemIdTag_3_1_7 {
	M249 = 1,
	tMachineGun_2 = 2,
	tMachineGun_3 = 3,
}

public enum GItemIdTag_3_1_8 {
	RPG = 1,
	tBazooka_2 = 2,
	tBazooka_3 = 3,
}

public enum GItemIdTag_3_1_9 {
	M67 = 1,
	MilkBomb = 2,
	tThrown_3 = 3,
}

public enum GItemIdTag_3_2_1 {
	tBodyArmor_1 = 1,
	tBodyArmor_2 = 2,
	tBodyArmor_3 = 3,
	tBodyArmor_4 = 4,
	tBodyArmor_5 = 5,
	tBodyArmor_6 = 6,
	tBodyArmor_7 = 7,
	tBodyArmor_8 = 8,
}

public enum GItemIdTag_3_2_2 {
	tHeadArmor_1 = 1,
	tHeadArmor_2 = 2,
	tHeadArmor_3 = 3,
	tHeadArmor_4 = 4,
	tHeadArmor_5 = 5,
	tHeadArmor_6 = 6,
}

public enum GItemIdTag_3_3_1 {
	tGunPartMaterial_1 = 1,
	tGunPartMaterial_2 = 2,
	tGunPartMaterial_3 = 3,
	tGunPartMaterial_4 = 4,
	tGunPartMaterial_5 = 5,
	tGunPartMaterial_6 = 6,
	tGunPartMaterial_7 = 7,
	tGunPartMaterial_8 = 8,
	tGunPartMaterial_9 = 9,
	tGunPartMaterial_10 = 10,
	tGunPartMaterial_11 = 11,
	tGunPartMaterial_12 = 12,
	tGunPartMaterial_13 = 13,
	tGunPartMaterial_14 = 14,
	tGunPartMaterial_15 = 15,
	tGunPartMaterial_16 = 16,
}

public enum GItemIdTag_3_3_2 {
	tGunPartTips_1 = 1,
	tGunPartTips_2 = 2,
	tGunPartTips_3 = 3,
	tGunPartTips_4 = 4,
	tGunPartTips_5 = 5,
	tGunPartTips_6 = 6,
	tGunPartTips_7 = 7,
	tGunPartTips_8 = 8,
	tGunPartTips_9 = 9,
	tGunPartTips_10 = 10,
	tGunPartTips_11 = 11,
	tGunPartTips_12 = 12,
}

public enum GItemIdTag_3_3_3 {
	tGunPartSight_1 = 1,
	tGunPartSight_2 = 2,
	tGunPartSight_3 = 3,
	tGunPartSight_4 = 4,
	tGunPartSight_5 = 5,
	tGunPartSight_6 = 6,
	tGunPartSight_7 = 7,
	tGunPartSight_8 = 8,
	tGunPartSight_9 = 9,
	tGunPartSight_10 = 10,
}

public enum GItemIdTag_3_3_4 {
	tGunPartWrench_1 = 1,
	tGunPartWrench_2 = 2,
	tGunPartWrench_3 = 3,
	tGunPartWrench_4 = 4,
	tGunPartWrench_5 = 5,
	tGunPartWrench_6 = 6,
	tGunPartWrench_7 = 7,
	tGunPartWrench_8 = 8,
	tGunPartWrench_9 = 9,
	tGunPartWrench_10 = 10,
}

public enum GItemIdTag_3_3_5 {
	tGunPartClip_1 = 1,
	tGunPartClip_2 = 2,
	tGunPartClip_3 = 3,
	tGunPartClip_4 = 4,
	tGunPartClip_5 = 5,
	tGunPartClip_6 = 6,
	tGunPartClip_7 = 7,
	tGunPartClip_8 = 8,
}

/// <summary>
/// GItemIdTag_3_4_1 to 3_4_3 follow GItemIdTag_2_4's tBase, tInBattleMode and tInDefendMode, each
/// with six numbered levels 1 to 6.
/// </summary>
public enum GItemIdTag_3_4_1 {
	tBaseWeaponCarryLimit_1 = 1,
	tBaseWeaponCarryLimit_2 = 2,
	tBaseWeaponCarryLimit_3 = 3,
	tBaseWeaponCarryLimit_4 = 4,
	tBaseWeaponCarryLimit_5 = 5,
	tBaseWeaponCarryLimit_6 = 6,
}

public enum GItemIdTag_3_4_2 {
	tBattlePropsCarryLimit_1 = 1,
	tBattlePropsCarryLimit_2 = 2,
	tBattlePropsCarryLimit_3 = 3,
	tBattlePropsCarryLimit_4 = 4,
	tBattlePropsCarryLimit_5 = 5,
	tBattlePropsCarryLimit_6 = 6,
}

public enum GItemIdTag_3_4_3 {
	tDefendPropsCarryLimit_1 = 1,
	tDefendPropsCarryLimit_2 = 2,
	tDefendPropsCarryLimit_3 = 3,
	tDefendPropsCarryLimit_4 = 4,
	tDefendPropsCarryLimit_5 = 5,
	tDefendPropsCarryLimit_6 = 6,
}

public enum GItemIdTag_3_5_2 {
	tCharacterTreatPack = 1,
	tBattleAmmoPack = 2,
}

public enum GItemIdTag_3_5_3 {
	tBaseTreatPack = 1,
	tFrozenProps = 2,
	tLightningProps = 3,
	tQuicksandProps = 4,
	tDefendAmmoPack = 5,
	/// <summary>
	/// tDefense_1 to tDefense_18 start at 21, leaving 6 to 20 unnamed, so tDefense_n = n + 20, e.g.
	/// tDefense_5 = 25.
	/// </summary>
	tDefense_1 = 21,
	tDefense_2 = 22,
	tDefense_3 = 23,
	tDefense_4 = 24,
	tDefense_5 = 25,
	tDefense_6 = 26,
	tDefense_7 = 27,
	tDefense_8 = 28,
	tDefense_9 = 29,
	tDefense_10 = 30,
	tDefense_11 = 31,
	tDefense_12 = 32,
	tDefense_13 = 33,
	tDefense_14 = 34,
	tDefense_15 = 35,
	tDefense_16 = 36,
	tDefense_17 = 37,
	tDefense_18 = 38,
}

public enum GItemIdTag_3_5_5 {
	/// <summary>
	/// tTrough_n uses 1 to 6, and each tPlatform value has two digits, the tens from 1 to 6 and the
	/// units from 1 to 6, so tPlatform_43 = 43; numbers with a units digit of 0 or 7 to 9, such as
	/// 10 or 17, name no member.
	/// </summary>
	tTrough_1 = 1,
	tTrough_2 = 2,
	tTrough_3 = 3,
	tTrough_4 = 4,
	tTrough_5 = 5,
	tTrough_6 = 6,
	tPlatform_11 = 11,
	tPlatform_12 = 12,
	tPlatform_13 = 13,
	tPlatform_14 = 14,
	tPlatform_15 = 15,
	tPlatform_16 = 16,
	tPlatform_21 = 21,
	tPlatform_22 = 22,
	tPlatform_23 = 23,
	tPlatform_24 = 24,
	tPlatform_25 = 25,
	tPlatform_26 = 26,
	tPlatform_31 = 31,
	tPlatform_32 = 32,
	tPlatform_33 = 33,
	tPlatform_34 = 34,
	tPlatform_35 = 35,
	tPlatform_36 = 36,
	tPlatform_41 = 41,
	tPlatform_42 = 42,
	tPlatform_43 = 43,
	tPlatform_44 = 44,
	tPlatform_45 = 45,
	tPlatform_46 = 46,
	tPlatform_51 = 51,
	tPlatform_52 = 52,
	tPlatform_53 = 53,
	tPlatform_54 = 54,
	tPlatform_55 = 55,
	tPlatform_56 = 56,
	tPlatform_61 = 61,
	tPlatform_62 = 62,
	tPlatform_63 = 63,
	tPlatform_64 = 64,
	tPlatform_65 = 65,
	tPlatform_66 = 66,
}

public enum GItemIdTag_3_6_2 {
	tBattleSceneUnlock_1 = 1,
	tBattleSceneUnlock_2 = 2,
	tBattleSceneUnlock_3 = 3,
	tBattleSceneUnlock_4 = 4,
}

public enum GItemIdTag_3_6_3 {
	tDefendBaseModeSceneUnlock_1 = 1,
	tDefendBaseModeSceneUnlock_2 = 2,
	tDefendBaseModeSceneUnlock_3 = 3,
	/// <summary>
	/// Strategy-mode unlocks start at 11, apart from the base-mode unlocks 1 to 3, so 4 to 10 name
	/// no member.
	/// </summary>
	tDefendStrategyModeSceneUnlock_1 = 11,
	tDefendStrategyModeSceneUnlock_2 = 12,
}

public enum GItemIdTag_3_6_4 {
	tDeathSceneUnlock_1 = 1,
	tDeathSceneUnlock_2 = 2,
	tDeathSceneUnlock_3 = 3,
	tDeathSceneUnlock_4 = 4,
}

public enum GItemIdTag_3_6_7 {
	tCasinoModeUnlock = 1,
}

public enum GItemIdTag_3_7_1 {
	Skin_1 = 1,
	Skin_2 = 2,
	Skin_3 = 3,
	Skin_4 = 4,
	Skin_5 = 5,
	Skin_6 = 6,
	Skin_7 = 7,
	Skin_8 = 8,
	Skin_9 = 9,
	Skin_10 = 10,
	Skin_11 = 11,
	Skin_12 = 12,
	Skin_13 = 13,
	Skin_14 = 14,
	Skin_15 = 15,
	Skin_16 = 16,
	Skin_17 = 17,
	Skin_18 = 18,
	Skin_19 = 19,
	Skin_20 = 20,
}

public enum GItemPurchaseType {
	CoinsPurchase = 0,
	OtherPurchase = 1,
}

public enum GrowthGameModeTag {
	tTeamDeathMatch = 0,
	tStronghold = 1,
}

/// <summary>
/// Grades rise with the value, from RatingTag_F = 1 to RatingTag_S = 7, so a numeric comparison
/// orders them; RatingTag_Nil = 0 is below every grade.
/// </summary>
public enum GrowthGameRatingTag {
	RatingTag_Nil = 0,
	RatingTag_F = 1,
	RatingTag_E = 2,
	RatingTag_D = 3,
	RatingTag_C = 4,
	RatingTag_B = 5,
	RatingTag_A = 6,
	RatingTag_S = 7,
}

public enum GrowthPrometType {
	/// <summary>
	/// Killing = 11 leaves 3 to 10 unnamed after the two additive kinds.
	/// </summary>
	CoinsAdd = 1,
	ExpAdd = 2,
	Killing = 11,
}
