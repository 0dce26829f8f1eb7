/*
 * Shared enums and one struct holding game constants and states: stage, item and goods kinds,
 * directions, animation sequences, particles, music and UI flow. Members with explicit values keep
 * their numbers if reordered, while the others renumber.
 */
using UnityEngine;




public struct WeaponOperation
{
	public eWeaponCondition 	m_Conditon;
	public bool					m_Last;
	public int					m_Damage;
}



public enum ePopupType
{
	Shop,
	Refresh,
	TimeCharge,
}

public enum eScoreType
{
	Normal,
	ClearStage,
	Bomb,
}

public enum eStageType
{
	Normal_Stage = 1,
	Bonus_Stage = 2,
	Boss_Stage = 3,
	Infinity_Stage = 4,
}

public enum eBonusBlockID
{
	Gold2 = 37,
	Gold5 = 38,
	Gold10 = 39,
}

/// <summary>
/// BonusMax and Refresh are both 10, and ItemMax and Gold2 are both 15, so a switch cannot tell
/// each pair apart and ToString may print either name.
/// </summary>
public enum eItemBlock
{
	B = 1,
	O = 2,
	N = 3,
	U = 4,
	S = 5,
	T = 6,
	I = 7,
	M = 8,
	E = 9,
	BonusMax = 10,
	Refresh = 10,
	SmallBomb = 11,
	BigBomb = 12,
	Time = 13,
	RefreshAndTime = 14,
	ItemMax = 15,
	Gold2 = 15,
	Gold5 = 16,
	Gold10 = 17,
	Point100 = 18,
	Point500 = 19,
	Point1000 = 20,
	Key = 21,
	GoodsMax = 22,
}

public enum eRandType
{
	Bonus = 1,
	Key = 2,
	Infinity_Item = 10,
	Item1 = 11,
}

/// <summary>
/// BlockController.ShiftBlock treats Top/Bottom as a floor step, Up/Down as a row step and
/// Left/Right as a column step. eMoveDirection orders its members differently.
/// </summary>
public enum eDirection
{
	Top, 
	Bottom,
	Up,
	Right,
	Down,
	Left
}

/// <summary>
/// Values repeat: RemainTimePoint, BlockClearGold and BlockClearAddTime are all 1, BlockClearPoint
/// and Gold5 are 5, and Time and RefreshAndTime are 15.
/// </summary>
public enum eGoods
{
	RemainTimePoint = 1,
	BlockClearPoint = 5,
	BlockClearGold = 1,
	BlockClearAddTime = 1,
	Time = 15,
	Gold2 = 2,
	Gold5 = 5,
	Gold10 = 10,
	Point100 = 100,
	Point500 = 500,
	Point1000 = 1000,
	RefreshAndTime = 15,
	
}

public enum eWeaponCondition
{
    None,
	NoMore,
	Refresh,
	Dead,
}

public enum eMoveObjectType
{
	None,
	EffectCombo,
	EffectDamage,
	EffectText,
}

public enum eMoveDirection
{
	Up, 
	Right,
	Down,
	Left,
}

public enum eSlimeCharAniSeq
{
	Faint,
	Hit,
	Walk,
}

public enum eBossCharAniSeq
{
	Faint,
	Hit_Leg,
	Hit_Face,
	Hit_Eye,
	Laugh,
	Walk,
}

public enum eBlockSelectAniSeq
{
	Idle,
	Click1,
	Succ1,
	Fail1,
	Click2,
}


public enum eBlockAni
{
	Idle,
	Click1,
	Succ1,
	Fail1,
	Succ2,
	Fail2,
	Click2,
	Del,
	Succ1_Item,
	Succ2_Item
}

public enum eParticleType
{
    None,
    SelectParticle,
    ClearParticle,
    BonusClearParticle,
    ItemClearParticle,
    DustParticle,
}




public enum eCharType
{
	Boss,
	Slime,
}

public enum eAlertType
{
	Stamina,
	Key,
	Gold,
}

public enum eBGM
{
	None,
	Main,
	Play,
	Bonus,
}

public enum eFlowState
{
    None,
    BossMent,
    SpiritMent,
    MissionMent,
	BossClearMent,
	BossFailMent,
	ShopGold,
}

public enum ePivot
{
	TopLeft,
	Center,
}

public enum eProgressBar
{
	Vertical,
	Horizontal,
}

public enum eScrollDirection
{
	None,
	Horizontal,
	Vertical,
	Both,
}

public enum eStrechMethod
{
	Both = 1,
	Height = 2,
	Width = 3,
}
