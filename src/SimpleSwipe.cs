/*
 * Samples mouse drag as per-frame deltas dx and dy, each multiplied by the frame time, scaled or
 * unscaled. A left press starts sampling. Releasing stops it and sets isOn false, so SetIsOn(true)
 * must run before the next swipe.
 */
using UnityEngine;

public class SimpleSwipe : MonoBehaviour 
{
	public float dx, dy;
	   public bool isOn = true;
	
	 
    float mouseCurrX;
      float mousePrevX;
      float mouseCurrY;
      float mousePrevY;

	public bool isUnscaledDeltaTime;
	bool isSampling;
	float sampleTimeLeft;
	
	public void SetIsOn (bool b)
	{
		isOn = b;
	 	
		// Turning off clears positions and deltas so no stale drag remains.
		if (!isOn)
		{	
			mouseCurrX = 0;
	        	mousePrevX = 0;
	       	mouseCurrY = 0;
	        	mousePrevY = 0;
 		
			dy = 0;
			dx = 0;
		}	 
	}
  	
	void Update () 
    {   
    	if(isOn)
      	{
			if (Input.GetMouseButtonDown(0)) 	//нажали левую
			{
    			// Sampling window in seconds; 1000 keeps it open for the whole press.
    			sampleTimeLeft = 1000f;
   				isSampling = true;
    			dy = 0;	
			  	
  		    	mouseCurrX = Input.mousePosition.x;
  		    	mousePrevX = mouseCurrX;
  		    	mouseCurrY = Input.mousePosition.y;
  		    	mousePrevY = mouseCurrY;
	   		}	
	   		
	 		if (Input.GetMouseButtonUp(0)) 	//отпустили левую
  			{
				isOn = false;
				isSampling = false;
   				  dy = 0;
	    			dx = 0;
			}
        
	  		if (sampleTimeLeft < 0) 
	  		{
   				sampleTimeLeft = 0;
    				isSampling = false;
   		 	}
     		else
			{
	  		    if (isUnscaledDeltaTime) sampleTimeLeft -= Time.unscaledDeltaTime;
			    else sampleTimeLeft -= Time.deltaTime;
				if (isSampling)
	      		{
	   		     	mousePrevX = mouseCurrX;
		    	     	mouseCurrX = Input.mousePosition.x;
		      	    	// Raw pixel movement since the last frame; the scaling below turns 12 px
		      	    	// in a 0.02 s frame into 0.24.
		      	    	dx = mouseCurrX - mousePrevX;
	        
	      	     		mousePrevY = mouseCurrY;
		    	     	mouseCurrY = Input.mousePosition.y;
		      	    	dy = mouseCurrY - mousePrevY;
			  	} 
			} 		
 		
    			if (isUnscaledDeltaTime) 
    			{
				dx *= Time.unscaledDeltaTime;
				dy *= Time.unscaledDeltaTime;
			}
			else 
			{
				dx *= Time.deltaTime;
				dy *= Time.deltaTime;
			}		
		}
		else
		{
			dx = 0;
			dy = 0;
		}
    }	
}
