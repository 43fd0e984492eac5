// Stand-in for I2 MiniGames' MiniGame_Controller: only its static OnItemAwarded event, of the game's own
// ItemAwarded delegate. No mini-game is played here, so nothing raises it.
namespace I2.MiniGames
{
	public class MiniGame_Controller
	{
#pragma warning disable 0067 // never raised: there are no mini-games
		public static event ItemAwarded OnItemAwarded;
#pragma warning restore 0067
	}
}
