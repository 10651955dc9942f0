/*
 * A pickup that spins in place, gives one nitro to a touching vehicle, then hides its renderers
 * for a random delay before reappearing. Start, Collect and Update share IsEnabled, the delay and
 * the elapsed timer.
 */
using UnityEngine;

public class CollectableScript : MonoBehaviour 
{
    public bool IsEnabled = true;
    private float TimeTillEnabled = 10.0f;
    public int MinTimeTillEnabled = 15;
    public int MaxTimeTillEnabled = 30;
    private float TimeTillEnabledTimer;
	// Use this for initialization
	void Start () 
    {
	    if(!IsEnabled)
        {
            Hide();
            // The integer overload of Random.Range excludes the maximum, so the defaults give a
            // delay of 15 to 29 whole seconds.
            TimeTillEnabled = Random.Range(MinTimeTillEnabled, MaxTimeTillEnabled);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!IsEnabled)
        {
            TimeTillEnabledTimer += Time.deltaTime;
            if (TimeTillEnabledTimer >= TimeTillEnabled)
            {
                IsEnabled = true;
                UnHide();
            }
        }
        transform.RotateAround(Vector3.up, Time.deltaTime);
        
	}

    public void Collect(VehicleBehaviourScript vehicleThatCollectedMe)
    {
        IsEnabled = false;
        Hide();
        TimeTillEnabled = Random.Range(MinTimeTillEnabled, MaxTimeTillEnabled);
        vehicleThatCollectedMe.AddNitro(1);
        // Resetting the timer restarts the countdown that Update compares against the new delay.
        TimeTillEnabledTimer = 0.0f;
    }

    void OnTriggerEnter(Collider other)
    {
        // The vehicle is found through the collider's root object, so a hit on any child collider
        // of a vehicle counts.
        if (IsEnabled && other.gameObject.transform.root.CompareTag("Vehicle"))
        {
            Collect(other.gameObject.transform.root.GetComponent<VehicleBehaviourScript>());
        }
    }

    void Hide()
    {
        Renderer[] renderingComponents = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer rendererComponent in renderingComponents)
        {
            rendererComponent.enabled = false;
        }
    }
   
    void UnHide()
    {
		Renderer[] renderingComponents = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer rendererComponent in renderingComponents)
        {
            rendererComponent.enabled = true;
        }
    }

}
