/*
 * Helpers for random draws. One gives a hit or miss from a percentage that may have decimals. The
 * other gives a weighted pick of a key from a dictionary of weights.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ProbabilityCalclator
{
	public static bool DetectFromPercent(int percent)
	{
		return DetectFromPercent((float)percent);
	}

	/// <summary>
	/// The roll is scaled by the number of decimal digits so fractions count. For 12.5 there is one
	/// digit, so figure is 10, bound is 1000 and border is 125, giving a hit on 125 of 1000 values.
	/// </summary>
	public static bool DetectFromPercent(float percent)
	{
		int decimalPartLength = 0 ;
		//小数点がカンマの地域でも桁数がわかるように書式を固定する
		string text = percent.ToString(System.Globalization.CultureInfo.InvariantCulture);
		if(text.IndexOf(".") > 0){ decimalPartLength = text.Split('.')[1].Length ; }
		int figure = ( int )Mathf.Pow(10.0f , decimalPartLength ) ;
		int bound = 100 * figure ;
		int border = ( int )( figure * percent ) ;
		
		return Random.Range(0 , bound) < border ;
	}

    /// <summary>
    /// Copies integer weights into floats and uses the float overload.
    /// </summary>
    public static T DetermineFromDict<T>( Dictionary<T, int> targetDict )
    {
        Dictionary<T, float> weights = new Dictionary<T, float>();
        foreach (KeyValuePair<T, int> keypair in targetDict)
        {
            weights.Add(keypair.Key, keypair.Value);
        }
        return DetermineFromDict<T>(weights);
    }

	//辞書の辺ずな値から当選アイテムを抽選する
	public static T DetermineFromDict<T>( Dictionary<T, float> targetDict )
	{
        //最大値を取得
        float maxValue = 0.0f;
        // The sum of all weights is the upper end of the roll.
        foreach (float value in targetDict.Values)
        {
            maxValue += value;
        }

        // With weights A 1 and B 3 the total is 4. A roll of 2.5 leaves 1.5 after A and -0.5 after
        // B, so B wins.
        float randValue = UnityEngine.Random.Range(0.0f, maxValue); //ランダムな値を取得
        foreach (KeyValuePair<T, float> keyPair in targetDict)
        {
            //randValueに確率の数を引いていって,0以下になったらそのItemIDを返す
            randValue -= keyPair.Value;
            if (randValue <= 0.0f)
            {
                return keyPair.Key;
            }
        }

        // Reached only if the roll stays above zero after every weight. It then returns the first
        // key, which needs at least one entry.
        Debug.LogError("抽選ができませんでした");
        return new List<T>(targetDict.Keys)[0];
	}
}
