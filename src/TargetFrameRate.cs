/*
 * Shows a frames-per-second readout in FrameText. Update adds up per-frame rates, and the FPS
 * coroutine averages them, clears them every frequency seconds and colours the text. While
 * ActiveFPS is set, a second coroutine applies FrameRate once per second and writes it to the same
 * text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TargetFrameRate : MonoBehaviour 
{
	[Header("Target Frame Rate")]
	public bool ActiveFPS;
	public int FrameRate;
	public Text FrameText;

	[Header("FPS Counter")]
	public float updateInterval;
	public float frequency;
	public int nbDecimal;

	private float timeleft;
	private string TargetFRate;
	private float accum;
	private int frames;

	public static TargetFrameRate instance;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		timeleft = updateInterval;
		StartCoroutine (FPS ());
		StartCoroutine (StarPlay ());
	}
	IEnumerator StarPlay()
	{
		// ActiveFPS is checked only at the top of each pass, so if it is false at Start this
		// coroutine ends at once and setting it later does not restart it.
		while (ActiveFPS) 
		{
			yield return new WaitForSeconds (1f);
			Application.targetFrameRate = FrameRate;
			TargetFRate = Application.targetFrameRate.ToString ();
			FrameText.text = TargetFRate;
		}
	}
	IEnumerator FPS()
	{
		// Infinite loop executed every "frequency" secondes.
		while(true) 
		{
			//-----------------------------
			float fps = frames > 0 ? accum / frames : 0;
			FrameText.text = fps.ToString ("f" + Mathf.Clamp (nbDecimal, 0, 10));

			if (fps >= 30)
				FrameText.color = Color.green;
			else if (fps > 10)
				FrameText.color = Color.red;
			else
				FrameText.color = Color.yellow;

			accum = 0;
			frames = 0;
			yield return new WaitForSeconds(frequency);
		}

	}
	void Update()
	{
		// Adds this frame's rate scaled by timeScale: a 0.02 s frame at timeScale 1 adds 50, and a
		// paused game adds 0.
		accum += Time.timeScale / Time.unscaledDeltaTime;
		frames++;
	}
}
