/// <summary>
/// HUD badge with the number of upgrades the player can afford; hidden at 0.
/// </summary>
public class CSUpgradeAvailStrip : CSAvailStrip {
}
