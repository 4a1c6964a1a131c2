/*
 * Describes a car's prices, bonuses and paint options, and applies and remembers its paint. Paint
 * copies three colors and an optional decal texture onto a material and back again. CarInformation
 * scales its three price fields by fixed factors in Awake. On each enable it repaints the car with
 * the paint id saved in PlayerPrefs under "CarPaintID" plus the car id.
 */
using UnityEngine;
using System;

[Serializable]
public class Paint
{
	public int paintID;
	public int coinPrice;
	public int diamondPrice;
	public int AdsNumber;
	public Color diffuseColor;
	public Color reflectionColor;
	public Color specularColor;
	public Texture2D decals;
	public String thumbnailName;

	/// <summary>
	/// Writes the paint's diffuse, specular and reflection colors and its decal into the material;
	/// a null decal clears _MainTex rather than leaving the old texture in place.
	/// </summary>
	public static void ApplyPaintToMaterial(Material mat, Paint p)
	{
		mat.SetColor("_Color", p.diffuseColor);
		mat.SetColor("_SpecColor", p.specularColor);
		mat.SetColor("_ReflectColor", p.reflectionColor);

		if(p.decals != null)
			mat.SetTexture("_MainTex", p.decals);
		else
			mat.SetTexture("_MainTex", null);

	}

	/// <summary>
	/// Builds a Paint holding only the material's colors and texture, so its id and prices keep
	/// their default of 0.
	/// </summary>
	public static Paint GetPaintFromMaterial(Material mat)
	{
		Paint p = new Paint();
		p.diffuseColor = mat.GetColor("_Color");
		p.specularColor = mat.GetColor("_SpecColor");
		p.reflectionColor = mat.GetColor("_ReflectColor");
		p.decals = mat.GetTexture("_MainTex") as Texture2D;
		return p;

	}
}

public class CarInformation : MonoBehaviour 
{
	public int carID;
	public int coinPrice;
	private readonly int coinPriceKey = 55; 
	public int diamondPrice;
	private readonly int diamondPriceKey = 33; 
	public int AdsNumber;
	private readonly int AdsNumberKey = 77; 
	public int levelNeeded;
	public int distanceBonus;
	public int spinBonus;
	public int nearMissBonus;
	public int jumpBonus;
	public int destroyBonus;
	public int driftScorePerSecond;
	public float MoneyPrice;
	public String PackageID;
	public string carNameInResources;
	public Material paintMaterial;
	public Paint[] paints;
	
	[HideInInspector]
	public int currentPaintID;

	void OnEnable()
	{
		// With no saved value GetInt returns 0, so the paint with id 0 is looked up.
		PaintCar(PlayerPrefs.GetInt("CarPaintID" + carID));
	}

	void Awake()
	{
		// Runs once per component; a serialized coinPrice of 20 becomes 20 * 55 = 1100, and the
		// Get...Key methods return these factors.
		coinPrice = coinPrice * coinPriceKey;
		diamondPrice = diamondPrice * diamondPriceKey;
		AdsNumber = AdsNumber * AdsNumberKey;
	}
	public void PaintCar(Paint paint)
	{
		Paint.ApplyPaintToMaterial(paintMaterial, paint);
		currentPaintID = paint.paintID;
		// Saving here means the next OnEnable restores this same paint.
		PlayerPrefs.SetInt("CarPaintID" + carID, currentPaintID);
	}

	public void PaintCar(int paintID)
	{
		Paint p = paints[GameInformation.IndexAtId(paintID, paints)];
		PaintCar(p);
	}

	public Paint GetPaintByID(int pid)
	{
		 return paints[GameInformation.IndexAtId(pid, paints)];
	}

	public int[] GetAllPaintsID()
	{
		int[] ids = new int[paints.Length];
		for(int i=0;i<paints.Length;i++)
		{
			ids[i]=paints[i].paintID;
		}
		return ids;
	}	

	public int GetCoinPriceKey()
	{
		return coinPriceKey;
	}	
	public int GetDiamondPriceKey()
	{
		return diamondPriceKey;
	}	
	public int GetAdsNumberKey()
	{
		return AdsNumberKey;
	}	
}
