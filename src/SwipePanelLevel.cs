/*
 * Drags a panel horizontally with the mouse. SetActiveSwipe(true) records the mouse and panel
 * start positions. Update then eases the panel toward its start plus the mouse's x travel, kept
 * between leftBorderX and half the screen width.
 */
using UnityEngine;

public class SwipePanelLevel : MonoBehaviour 
{
    public bool isOn;
    public float speed = 1;
    public float leftBorderX;
    
    Transform tr;
    
    Vector3 target;
    Vector3 targetStart;
    Vector3 posStart;
    
    float px;
    
    void Awake()
    {
        tr = GetComponent<Transform>();
    }   
    
    public void SetActiveSwipe(bool b)
    {   
        isOn = b;
        if(!isOn) return;
        targetStart = Input.mousePosition;
        posStart = tr.position;
        px = tr.position.x;
    }
    
    void Update () 
    {
        if(!isOn) return;
        
        target = posStart + new Vector3((Input.mousePosition - targetStart).x, 0, 0);
        // The Lerp factor is deltaTime * speed: speed 1 at 60 fps closes about 1.7% of the gap per
        // frame.
        px = Mathf.Lerp(px, target.x, Time.deltaTime * speed);
        tr.position = new Vector3(px, tr.position.y, tr.position.z);
        // Integer division: a 1080-pixel screen gives 540. The left border is tested first.
        int rightBorderX = Screen.width / 2;
        
        if (leftBorderX > tr.position.x) 
        {
            tr.position = new Vector3(leftBorderX, tr.position.y, tr.position.z);
            px = leftBorderX;
        } 
        else if (tr.position.x > rightBorderX) 
        {
            tr.position = new Vector3(rightBorderX, tr.position.y, tr.position.z);
            px = rightBorderX;
        }
        
    }     
}
