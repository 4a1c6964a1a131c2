/*
 * Helpers for Transform hierarchies, TimeSpan values and PlayerPrefs bools stored as 1 or 0.
 */
using UnityEngine;
public static class ExtensionMethods {
	
	
	 public static Transform[] FindChildsWithTag(this Transform trans , string tag) { 
		
		 System.Collections.Generic.List<Transform> children = new System.Collections.Generic.List<Transform> ();
		
		 // GetComponentsInChildren includes the transform itself and, by default, only active
		 // objects. The parent is therefore skipped by hand, and inactive children are not
		 // returned.
		 foreach(Transform child in trans.GetComponentsInChildren<Transform>()){
			 
			 if(child.tag == tag && child != trans)
				 children.Add(child);
			 
		 }
		
		
		return children.ToArray(); 
	}
	
	
	 public static Transform[] GetAllChilds(this Transform trans) {
		
		 System.Collections.Generic.List<Transform> children = new System.Collections.Generic.List<Transform> ();
		
		
		 if(trans.GetComponentsInChildren<Transform>() != null)
			 foreach(Transform child in trans.GetComponentsInChildren<Transform>()){
			 
			
			 if(child != trans)
				 children.Add(child);
			 
		 }
		
		
		return children.ToArray(); 
	}
	
	
	public static int ConvertToSeconds( this System.TimeSpan ts ){
		
		// Only the Seconds and Minutes parts count, so 1 h 2 min 3 s gives 123.
		int seconds  = ts.Seconds;
		seconds += 60 * ts.Minutes;
		
		return seconds;
	}
	
	
	/*
	 * Get a bool from Playerpref
	 */
	public static bool GetBool(this string key)
	{

		// A missing key reads as 0 and gives false; any nonzero value gives true.
		if (PlayerPrefs.GetInt(key) == 0)
            return false;

		return true;
	}
	
	/*
	 * Get a bool from Playerpref
	 */
	public static bool GetBool(this string key, bool defaultValue)
	{

		    // Without the key, the default is returned instead of false.
		    if (!PlayerPrefs.HasKey(key))
		        return defaultValue;
		
		    if (PlayerPrefs.GetInt(key) == 0)
		        return false;
		
		    return true;
	}
	
	/*
	 * Set a bool to Playerpref
	 */
	public static void SetBool(this string key, bool value)
	{
		    // true is stored as 1 and false as 0, which is what GetBool reads.
		    if (value == true)
		        PlayerPrefs.SetInt(key, 1);
		    else
		        PlayerPrefs.SetInt(key, 0);		
	}
	
	
	
	


}
