using UnityEngine;

/// <summary>
/// Reports how far the left mouse button is dragged each frame in dx and dy, scaled by frame time.
/// </summary>
public class SimpleSwipe : MonoBehaviour 
{
	public float dx, dy;
	   public bool isOn = true;
	
	 
    float mouseCurrX;
      float mousePrevX;
      float mouseCurrY;
      float mousePrevY;

	public bool isUnscaledDeltaTime;
	bool b;
	float dt;
	
	/// <summary>
	/// Switching off zeros every sample, so no old delta is read afterwards.
	/// </summary>
	public void SetIsOn (bool b)
	{
		isOn = b;
	 	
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
    			// Sampling lasts until release or until this 1000 s countdown runs out.
    			dt = 1000f;
   				b = true;
    			dy = 0;	
			  	
  		    	mouseCurrX = Input.mousePosition.x;
  		    	mousePrevX = mouseCurrX;
  		    	mouseCurrY = Input.mousePosition.y;
  		    	mousePrevY = mouseCurrY;
	   		}	
	   		
	 		if (Input.GetMouseButtonUp(0)) 	//отпустили левую
  			{
				// Release turns the component off, so SetIsOn(true) is needed before the next
				// swipe.
				isOn = false;
				b = false;
   				  dy = 0;
	    			dx = 0;
			}
        
	  		if (dt < 0) 
	  		{
   				dt = 0;
    				b = false;
   		 	}
     		else
			{
	  		    if (isUnscaledDeltaTime) dt -= Time.unscaledDeltaTime;
			    else dt -= Time.deltaTime;
				if (b)
	      		{
	   		     	mousePrevX = mouseCurrX;
		    	     	mouseCurrX = Input.mousePosition.x;
		      	    	dx = mouseCurrX - mousePrevX;
	        
	      	     		mousePrevY = mouseCurrY;
		    	     	mouseCurrY = Input.mousePosition.y;
		      	    	dy = mouseCurrY - mousePrevY;
			  	} 
			} 		
 		
    			// Cursor movement in pixels times frame time, e.g. 12 px at 0.02 s gives 0.24.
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
