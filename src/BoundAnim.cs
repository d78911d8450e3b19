/*
 * Plays a short squash-and-stretch on its own transform. SetAnim resets the scale to 1 and arms
 * the animation. Each later BoundUpdate call then advances a frame counter through three steps of
 * three calls each, and the scale ends back at (1, 1, 1).
 */
using UnityEngine;

public class BoundAnim : MonoBehaviour
{
	public enum STEP
	{
		STEP1,
		STEP2,
		STEP3
	}

	private bool play = false;
	private STEP step = STEP.STEP1;
	private int frame = 0;
	private int duration = 3;

	/// <summary>
	/// The largest shrink on an axis. With duration 3, step 1 takes Y through 0.867 and 0.733 to
	/// 0.6.
	/// </summary>
	private float change = 0.4f;

    public BoundAnim()
	{
	}

	public void SetAnim()
	{
		play = true;
		step = STEP.STEP1;
		Transform tr = this.gameObject.GetComponent<Transform>();
		tr.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		frame = 0;
	}

	/// <summary>
	/// Does nothing until SetAnim arms it. The frame is raised before the step runs, so each step's
	/// first call sees frame 1.
	/// </summary>
	public void BoundUpdate()
	{
		if( play == false ) return;

		frame++;
		switch( step )
		{
		case STEP.STEP1: UpdateStep1();break;
		case STEP.STEP2: UpdateStep2();break;
		case STEP.STEP3: UpdateStep3();break;
		}
	}

	private void UpdateStep1()
	{
		Transform tr = this.gameObject.GetComponent<Transform>();
		float a = change*frame/duration;
		tr.localScale = new Vector3( 1.0f, 1.0f-a, 1.0f );

		if( frame >= duration )
		{
			frame = 0;
			step = STEP.STEP2;
		}
	}

	/// <summary>
	/// X shrinks 1 to 0.6 while Y climbs back from 0.6 to 1, so the two axes trade size.
	/// </summary>
	private void UpdateStep2()
	{
		Transform tr = this.gameObject.GetComponent<Transform>();
		float a = change*frame/duration;
		float b = change*frame/duration;
		tr.localScale = new Vector3( 1.0f-a, 1.0f-change+b, 1.0f );

		if( frame >= duration )
		{
			frame = 0;
			step = STEP.STEP3;
		}
	}

	/// <summary>
	/// X returns from 0.6 to 1. At frame 3 the scale is exactly (1, 1, 1) and play stops.
	/// </summary>
	private void UpdateStep3()
	{
		Transform tr = this.gameObject.GetComponent<Transform>();
		float a = change*frame/duration;
		tr.localScale = new Vector3( 1.0f-change+a, 1.0f, 1.0f );

		if( frame >= duration )
		{
			play = false;
		}
	}
}
