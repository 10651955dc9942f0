/*
 * A trigger that applies SlowAmount as mud drag to a vehicle whose root object is tagged Vehicle
 * when one of its colliders enters.
 */
using UnityEngine;

public class SlowPadBehaviourScript : MonoBehaviour {
    public float SlowAmount = 1.0f;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.CompareTag("Vehicle"))
        {
            VehicleBehaviourScript VehicleBehaviour = other.gameObject.transform.root.GetComponent<VehicleBehaviourScript>();
            VehicleBehaviour.TriggerDragAmountFromMud(SlowAmount);
        }
    }
}
