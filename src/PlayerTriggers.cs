/*
 * When the player's trigger touches a Coin, Powerup or Gem, it sends CollectCoin, PickUpPowerUp or
 * PickupGem to that collider; other tags are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTriggers : MonoBehaviour
{
    static Dictionary<string , int>nw;
    

	void OnTriggerEnter(Collider other)
    {

        switch (other.gameObject.tag)
        {
            case "Coin":
          
                // DontRequireReceiver keeps a tagged object without the handler from causing an
                // error.
                other.SendMessage("CollectCoin", SendMessageOptions.DontRequireReceiver);
                break;
            case "Powerup":


                other.SendMessage("PickUpPowerUp", SendMessageOptions.DontRequireReceiver);
                break;
            case "Gem":

                other.SendMessage("PickupGem", SendMessageOptions.DontRequireReceiver);
                break;
            default:
                break;
        }

    }

    

    
}
