/*
 * Maps a left swipe to ArrowButton.PushNext and a right swipe to PushBack; other directions do
 * nothing.
 */
using UnityEngine;

public class SwipeScroll : SwipeManager
{
	//生成系
	private ArrowButton button;
	public override void Flick()  //フリックしたらコレ発生するよ〜
	{
		button = GetComponent<ArrowButton>();
		switch(direction)
		{
			case DIRECTION.FLICK_LEFT:
				button.PushNext();
				break;
			case DIRECTION.FLICK_RIGHT:
				button.PushBack();
				break;
		}
	}
}
