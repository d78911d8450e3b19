/*
 * Maps a left swipe to ArrowButtonPage.PushNext and a right swipe to PushBack; other directions do
 * nothing.
 */
using UnityEngine;

public class SwipeScrollPage : SwipeManager
{
    //生成系
    private ArrowButtonPage button;

    public override void Flick()  //フリックしたらコレ発生するよ〜
    {
        // Looked up on each flick, so the ArrowButtonPage must sit on the same object.
        button = GetComponent<ArrowButtonPage>();
        switch (direction)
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
