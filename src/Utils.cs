/*
 * Static helpers for a UI laid out on a 960x640 reference screen. getX and getY, and their twins
 * percX and percY, scale a reference coordinate to the current screen. The multi-object helpers
 * widen x values by the ratio of the real aspect to the 1.5 reference aspect. Round and the
 * reachability check are small unrelated helpers.
 */
using UnityEngine;

public class Utils{

	public Utils()
	{

	}

	public static float Round(float value, int digits)
	{
		// Rounds to a number of decimal places: 3.14159 with 2 digits becomes 314.159, rounds to
		// 314, and divides back to 3.14.
		float mult = Mathf.Pow(10.0f, digits);
		return Mathf.Round(value * mult) / mult;
	}

	public static float getX(float valX)
	{
		// The percent step cancels out, leaving valX / 960 * Screen.width, so 180 on a 1920 wide
		// screen gives 360.
		float perc =  (((valX/960) * 100));
		return (perc/100) * Screen.width;
	}
	
	public static float getY(float valY)
	{
		float perc =  (((valY/640) * 100));
		return (perc/100) * Screen.height;
	}
	
	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}

	public static float percX(float valX)
	{
		float perc =  (((valX/960) * 100));
		return (perc/100) * Screen.width;
	}
	
	public static float percY(float valY)
	{
		float perc =  (((valY/640) * 100));
		return (perc/100) * Screen.height;
	}
	
	public static Vector3 getVector3(Vector3 vect)
	{
		vect.x = vect.x * 640/960 * Screen.width/Screen.height;
		
		return vect;
	}

	public static void makeMultiresObject(Transform obj) {
		float localScaleX = obj.localScale.x;
		float localScaleY = obj.localScale.y;
		// On a 1920x1080 screen the factor is 640/960 * 1920/1080, about 1.185. Only the x scale
		// and x position are changed.
		float new_obj_scale_x = (localScaleX * 640 / 960) * Screen.width / Screen.height;
		float new_obj_scale_y = (localScaleY * 960 / 640) * Screen.width / Screen.height;
		obj.localScale = new Vector3(new_obj_scale_x,obj.localScale.y,obj.localScale.z);
		float new_obj_pos_x = (obj.localPosition.x *  640 / 960) * Screen.width / Screen.height;
		obj.localPosition = new Vector3(new_obj_pos_x,obj.localPosition.y, obj.localPosition.z);
	}

	public static float getMultiObjectX(Transform obj)
	{
		float localScaleX = obj.localScale.x;
		return (localScaleX * 640 / 960) * Screen.width / Screen.height;
	}
	public static float getMultiObjectValueX(float oldObjectWidth_)
	{
		return (oldObjectWidth_ * 640 / 960) * Screen.width / Screen.height;
	}
	
	public static float getMultiObjectY(Transform obj) {
		float localScaleY = obj.localScale.y;
		// Unlike the x helpers, this multiplies by 960/640, so on 1920x1080 the factor is about
		// 2.67.
		return (localScaleY * 960 / 640) * Screen.width / Screen.height;
	}
	
	public static float getMultiObjPosX(float x)
	{
		return (x *  640 / 960) * Screen.width / Screen.height;
	}
	
	public static bool isInternetConnected()
	{
		// Counts either carrier data or a local network as connected.
		return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || 
			Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
