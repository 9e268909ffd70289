/*
 * On receiving StartBlood, shows a blood overlay at half alpha and holds it for timeUntilFade
 * seconds. It then fades the material color toward clear every frame, and hides the renderer once
 * alpha reaches 0.1.
 */
using UnityEngine;

public class Blood : MonoBehaviour {
	
	public float timeUntilFade = 0.5f;
	// How long before the texture starts fading
	
	public float fadeLerpConstant = 0.01f;
	// The speed at which the texture fades
	
	public float clearThreshold;
	
	private int state; // The FSM State to operate in
	private float counter; // The counter for waiting
	private Color colOpacity; // The main color of the texture
	
	public bool start_flag;
	
	void Awake()
	{
		// Keeps the material's starting color, so each StartBlood restores its RGB at half alpha.
		colOpacity = renderer.material.color;
		renderer.enabled = false;
		counter = timeUntilFade;
	}
	
	void Update()
	{
		if(!start_flag)
			return;
		switch(state)
		{ 
		case 0:
			counter -= Time.deltaTime;
			if(counter < 0.0f)
				state = 1;
			
			break; 
			
		case 1:
			// lerpt the thing
			renderer.material.color = Color.Lerp(renderer.material.color, Color.clear, fadeLerpConstant);
			
			// Has it reached the point to terminate?
			if(renderer.material.color.a <= 0.10)
			{
				start_flag = false;
				renderer.enabled = false;
			}
			
			break;
		}
	}
	
	void StartBlood()
	{
		// A call while the effect is already running is ignored, so repeated hits don't restart
		// the hold timer.
		if(start_flag)
			return;
		colOpacity.a = 0.5f;
		renderer.material.SetColor("_Color",colOpacity);
		state = 0;
		start_flag = true;
		renderer.enabled = true;
		counter = timeUntilFade;
	}
}
