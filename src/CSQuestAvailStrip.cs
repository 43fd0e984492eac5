/// <summary>
/// HUD badge with the number of quest cells the player can unlock; hidden at 0.
/// </summary>
public class CSQuestAvailStrip : CSAvailStrip {
}
