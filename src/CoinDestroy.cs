/*
 * Groups the coins under one object so a whole shape can be shown, or hidden and switched off, in
 * one call.
 */
using UnityEngine;

public class CoinDestroy : MonoBehaviour {
    public Coin[] childCoins;
    Transform car;
	private Transform _transform;
	private GameObject _gameObject;
	
	void Awake(){
		_transform = transform;
		_gameObject = gameObject;
		
		// Passing true also finds coins on inactive children.
		childCoins = GetComponentsInChildren<Coin>(true);
	}
	
	void Start(){
		car = ControlScript.newVehicle.transform;
	}
	
    public void ShowShape()
    {
		
        for (int i = 0; i < childCoins.Length;i++ )
        {
            childCoins[i].ShowCoin();
        }
    }

    public void ResetObject()
    {
        for (int i = 0; i < childCoins.Length; i++)
        {
            childCoins[i].HideCoin ();
        }
		// Coins are hidden first, so they stay hidden if the object is switched back on without
		// ShowShape.
		_gameObject.SetActive(false);
    }
}
