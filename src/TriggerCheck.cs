/*
 * Records the latest 2D trigger event and the collider involved, for other code to poll.
 */
using UnityEngine;

public class TriggerCheck : MonoBehaviour {
	
    public enum Status
    {
      NONE,
      ENTER,
      STAY,
      EXIT  
    }  
    
    private Status status;
    private Collider2D collidedWith;
    
    /// <summary>
    /// Read-and-clear: returns the last event once, then resets to NONE, so a second call in the
    /// same frame sees NONE; the collider from GetObjectTriggered is not cleared.
    /// </summary>
    public Status GetStatus()
    {
        Status temp = status;
        // reset status
        status = Status.NONE;
        return temp;
    }
    
    public Collider2D GetObjectTriggered()
    {
        return collidedWith;
    }
        
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	

	void OnTriggerEnter2D(Collider2D other)
	{
		status = Status.ENTER;
	    collidedWith = other;
	}

   void OnTriggerExit2D(Collider2D other)
   {
       status = Status.EXIT;
       collidedWith = other;
   }
	
	void OnTriggerStay2D(Collider2D other)
	{
	    status = Status.STAY;
	    collidedWith = other;
	}
	
}
