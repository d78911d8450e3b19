/*
 * Tells the scene's MissionResultInfoBoard that the result effect has ended.
 */
using UnityEngine;

public class MissionResultStamp : MonoBehaviour
{
	public void End()
	{
		FindObjectOfType<MissionResultInfoBoard>().ResultEffectEnd();
	}
}
