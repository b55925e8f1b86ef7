using UnityEngine;
using UnityEngine.UI;

public class StringConverter : MonoBehaviour {


	/// <summary>
	/// Splits seconds into whole minutes and seconds, truncating both: 125.7 gives 2.095 minutes,
	/// which becomes "2m 5s".
	/// </summary>
	public static string TimeToMinutesAndSeconds(float time)
    {
        float minutes = (time / 60);
        float seconds = ((time / 60) - (int)minutes) * 60;

        return string.Format("{0}m {1}s", (int)minutes,(int)seconds);
    } 




}
