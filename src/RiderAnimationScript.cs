using UnityEngine;

public class RiderAnimationScript : MonoBehaviour 
{
    private VehicleBehaviourScript RootVehicleScript;
	// Use this for initialization
	void Start () 
    {
        RootVehicleScript = transform.root.gameObject.GetComponent<VehicleBehaviourScript>();
        animation["idle"].time = Random.Range(0, animation["idle"].length);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (RootVehicleScript.StunTimer > 0.0f)
        {
            animation.CrossFade("stunned");
            Messenger.Broadcast(GameMessages.EventRaceVehicleCollision);
        }
        else
        {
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
