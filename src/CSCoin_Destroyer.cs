/*
 * Destroys whatever collides with this object, first updating counters according to the object's
 * tag. Objects tagged FortWalls or IgnoreCollider are left alone. Every other object, matched or
 * not, raises shake power and is destroyed.
 */
using UnityEngine;

public class CSCoin_Destroyer : MonoBehaviour 
{
	public CSGUIManager GUI_Manager_ref;
	public CSSoundManager sound_Manager_ref;
	public CSCoin_Donater coin_Donater_ref;
	
	public bool	giftReInstantiate;

	void OnCollisionEnter( Collision collInfo )
	{
		if ( collInfo.gameObject.tag == "FortWalls" ) 
		{
			//This is not coin! Just fort walls
			return;
		}

		if( collInfo.gameObject.tag == ObjTags.TableGift.ToString() ) 
		{
			// The flag is only ever set to true here.
			giftReInstantiate = true;
			sound_Manager_ref.PlaySoundEffect((int)SoundEffects.sfx_gift_fell_off);

			//Update gifts record!
			GConstants.UpdateGiftsCount(UpdationType.Subtraction, 1);
		} 
		else if( collInfo.gameObject.tag == ObjTags.Coin.ToString() ) 
		{
			coin_Donater_ref.UpdatePrizeDropProgress( 0.4f );
		} 
		else if( IsSpecialCoin(collInfo.gameObject.tag) ) 
		{
            // ToLower makes the match ignore case. Special coins whose names contain "xp" skip the
            // sound and the count update but are still destroyed.
            bool isXpCoin = collInfo.gameObject.name.ToLower().Contains("xp");
            if(!isXpCoin)
            {
                sound_Manager_ref.PlaySoundEffect((int)SoundEffects.sfx_special_coin_fell_off);

                //Updating Special-Coins count!
                GConstants.UpdateSpecialCoinsCount(UpdationType.Subtraction, 1);
            }
		} 
		else if( collInfo.gameObject.tag == ObjTags.SantaGift.ToString() ) 
		{
			GUI_Manager_ref.RemoveCristmasItems(1);
		} 
		else if( collInfo.gameObject.tag == ObjTags.IgnoreCollider.ToString() ) 
		{
			return;
		}

		// Shake power grows by 0.5 to 0.8 only while it is at most 220, so it can end just above
		// 220, e.g. 219.9 + 0.8 = 220.7.
		if(GUI_Manager_ref.ShakePower <= 220f) 
		{
			GUI_Manager_ref.ShakePower = GUI_Manager_ref.ShakePower + Random.Range(0.5f, 0.8f);
		}
        Destroy( collInfo.gameObject );
	}

	private bool IsSpecialCoin ( string tag )
	{
		// Tags are compared with the enum member names through ToString, so a scene tag must match
		// its member's name exactly.
		if( tag == ObjTags.BonusCoin.ToString() 
		   || tag == ObjTags.CoinGift.ToString() 
		   || tag == ObjTags.CoinShower.ToString() 
		   || tag == ObjTags.CoinWalls.ToString() 
		   || tag == ObjTags.GiantCoin.ToString() 
		   || tag == ObjTags.RainbowCoin.ToString() 
		   || tag == ObjTags.BucksCoin.ToString() 
		   || tag == ObjTags.DiamondCoin.ToString() )
		{
			return true;
		}
		
		return false;
	}
}
