/*
 * Plain data: an unlock kind, plus the prize type and color it needs.
 */
using UnityEngine;

public class QuestUnlockCellModel{
	public CellUnlockType unlockType_;
	public PrizeType prizeType;
	public PrizeColorType prizeColorType;
}
