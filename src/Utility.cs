using UnityEngine;
using System;

public static class Utility {
	
	/// <summary>
	/// floatのタイムをstringに変更
	/// </summary>
	/// <param name="time">Time.</param>
	public static string FloatToTimeText(float time){
		// Casting drops the fraction, and minutes are not capped: 125.7 gives "2:05", 3700 gives
		// "61:40".
		int min = (int)time / 60;
		int sec = (int)time % 60;
		string text = min+":";
		if (sec < 10) {
			text += "0" + sec;
		} else {
			text += sec;
		}
		return text;
	}

	/// <summary>
	/// year1, month1, day1 < year2, month2, day2の時は trueを返す
	/// </summary>
	/// <returns><c>true</c>, if date was compared, <c>false</c> otherwise.</returns>
	public static bool CompareDate(int year1, int month1, int day1,int year2, int month2, int day2){
		// Throws ArgumentOutOfRangeException for an invalid date such as month 13 or February 30.
		DateTime date1 = new DateTime(year1,month1,day1);
		DateTime date2 = new DateTime(year2,month2,day2);

		// Equal dates return false.
		if (date1 < date2) {
			Debug.Log ("一つ目の時刻のほうが時期が前");
			return true;
		}else{
			Debug.Log ("一つ目の時刻のほうが時期が後");
			return false;
		}
	}

	/// <summary>
	/// date1 < date2 の時 trueを返す
	/// </summary>
	/// <returns><c>true</c>, if date was compared, <c>false</c> otherwise.</returns>
	/// <param name="date1">Date1.</param>
	/// <param name="date2">Date2.</param>
	public static bool CompareDate(DateTime date1,DateTime date2){

		// Equal dates return false.
		if (date1 < date2) {
			Debug.Log ("一つ目の時刻のほうが時期が前");
			return true;
		} else {
			Debug.Log ("一つ目の時刻のほうが時期が後");
			return false;
			}
	}
}
