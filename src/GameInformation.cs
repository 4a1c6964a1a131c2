/*
 * Tracks which cars are unlocked, and which paints of the current car are unlocked, storing each
 * unlock as a CryptoPlayerPrefs key; it also maps ids to array indices. Built-in unlocks come from
 * pre_UnlockedCarsIDs. Other unlocks are found through the key "Car" plus the id, checked only for
 * ids in pre_LockedCarsIDs.
 */
using UnityEngine;
using System.Collections.Generic;
using Parse;

public class GameInformation : MonoBehaviour
{
	public int[] pre_LockedCarsIDs;
	public int[] pre_UnlockedCarsIDs;
	
	public string[] CarNames;
	
	public CarInformation[] carInformation;
	
	public Customization customizationMenu;

	public int currentCarID;
	
	public CarInformation currentCar;

	public List<int> unlockedCarsID = new List<int>();
	public List<int> deviceUnlockedCars = new List<int>();
		/// <summary>
		/// Built-in unlocked ids come first, then saved unlocks from locked ids; GetUnlockedCars
		/// adds only ids not yet in the list.
		/// </summary>
		void Awake()
	{
		unlockedCarsID.AddRange (pre_UnlockedCarsIDs);
		deviceUnlockedCars.AddRange (GetDeviceCars ());
		Time.timeScale = 1f;
		GetUnlockedCars ();
	}

	void Start()
	{
		ParseManager.gi = this;
		// Reads the device cars again after Awake, each id once.
		deviceUnlockedCars = new List<int> (GetDeviceCars ());
	}

	public void UnlockCar(int carID)
	{
		Debug.Log ("unlocking Car number :" + carID);
		// Only ids listed in pre_LockedCarsIDs are later found by GetUnlockedCars and
		// GetDeviceCars.
		CryptoPlayerPrefs.SetInt("Car" + carID, 1);
		deviceUnlockedCars.Add (carID);
		GetUnlockedCars ();
	}

	public void GetUnlockedCars()
	{
		foreach(int i in pre_LockedCarsIDs)
		{
			if(CryptoPlayerPrefs.HasKey("Car" + i) && !unlockedCarsID.Contains(i))
			{
				unlockedCarsID.Add(i);
			}
		}
	}

	public int[] GetDeviceCars()
	{
		List<int> cars = new List<int> ();
		foreach(int i in pre_LockedCarsIDs)
		{
			if(CryptoPlayerPrefs.HasKey("Car" + i))
			{
				cars.Add(i);
			}
		}
		return cars.ToArray();
	}

	public List<int> GetUnlockedPaints(int[] allPaintIDs)
	{
		List<int> unlockedPaints = new List<int>();
		foreach(int paint in allPaintIDs)
		{
			// Each key is the car id, an underscore and the paint id, so paint 2 of car 3 is
			// "3_2"; currentCar must be set first.
			if(CryptoPlayerPrefs.HasKey( currentCar.carID + "_" + paint) )
			{
				unlockedPaints.Add(paint);
			}
		}

		return unlockedPaints;
	}

	public void UnlockPaint(int paintID)
	{
		CryptoPlayerPrefs.SetInt(currentCar.carID + "_" + paintID, 1);
	}


	/// <summary>
	/// Returns -1 when no paint has this id.
	/// </summary>
	public static int IndexAtId(int pID, Paint[] paints)
	{
		for(int i=0;i<paints.Length;i++)
		{
			if(pID == paints[i].paintID)
			{
				return i;
			}
		}

		return -1;
	}

	public static int IndexAtId(int pID, CarInformation[] cars)
	{
		// Ids one past either end wrap around before any carID match is tried: with 5 cars, -1
		// gives index 4 and 5 gives index 0.
		if(pID == -1)
		{
			return cars.Length - 1;
		}

		if(pID == cars.Length)
		{
			return 0;
		}

		for(int i=0;i<cars.Length;i++)
		{
			if(pID == cars[i].carID)
			{
				return i;
			}
		}
		
		return -1;
	}
}
