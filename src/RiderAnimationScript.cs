/*
 * Drives the rider animation from the root vehicle's state. A stun plays the stunned clip;
 * otherwise, steering beyond ±0.5 picks a left or right lean, and anything in between idles.
 */
using UnityEngine;

public class RiderAnimationScript : MonoBehaviour 
{
    private VehicleBehaviourScript RootVehicleScript;
    private bool wasStunned = false;
	// Use this for initialization
	void Start () 
    {
        RootVehicleScript = transform.root.gameObject.GetComponent<VehicleBehaviourScript>();
        // Starts the idle clip at a random point within its length.
        animation["idle"].time = Random.Range(0, animation["idle"].length);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (RootVehicleScript.StunTimer > 0.0f)
        {
            animation.CrossFade("stunned");
            // wasStunned limits the collision broadcast to the first frame of each stun.
            if (!wasStunned)
                Messenger.Broadcast(GameMessages.EventRaceVehicleCollision);
            wasStunned = true;
        }
        else
        {
            wasStunned = false;
            if (RootVehicleScript.SteerInput < -0.5f)
            {
                animation.CrossFade("turnL");
            }
            else if (RootVehicleScript.SteerInput > 0.5f)
            {
                animation.CrossFade("turnR");
            }
            else
            {
                animation.CrossFade("idle");
            }
        }
	}
}
