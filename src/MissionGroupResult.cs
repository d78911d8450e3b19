/*
 * Defines a component whose Start and Update methods are both empty.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルトに行ったときの演出開始地点
/// </summary>
public class MissionGroupResult : MonoBehaviour {

	void Start ()
    {

	}
	
	void Update () {
	
	}
}
