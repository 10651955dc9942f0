/*
 * Keeps the camera at a fixed offset from the watched bike and aims it at a ground point ahead of
 * the bike, toward its next path object. Start records the starting heights, and LateUpdate
 * repositions and re-aims the camera each frame after the bike has moved.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour 
{
    public Vector3 ForwardOffset;
    public VehicleBehaviourScript BikeToWatch;
    private Vector3 LookPosition;
    public float XFollow = 50.0f;
    public float ZFollow = 50.0f;
    public float CameraStartY;
    public float BikeStartY;
    public float forwardOffsetScalarOffX = 1.3f;
    private Vector3 LookForwardOffset = Vector3.zero;
	void Start () 
	{
        if(BikeToWatch != null)
        {
            LookPosition = BikeToWatch.transform.position;
            BikeStartY = BikeToWatch.transform.position.y;
        }

        CameraStartY = transform.position.y;
        LookForwardOffset = Vector3.zero;
	}

    
	void LateUpdate () 
    {
        if (BikeToWatch != null)
        {
            Vector3 newPosition = BikeToWatch.transform.position;
            newPosition.x += XFollow;
            newPosition.z -= ZFollow;
            // The height is pinned to the bike's starting height plus 21, so the camera does not
            // rise or fall with the bike.
            newPosition.y = BikeStartY + 21.0f;
            transform.position = newPosition;

			ForwardOffset = BikeToWatch.VectorToNextPathObject / 2f;
            // The offset is half the vector to the next path object, capped at length 8, with a
            // positive x side stretched further: (20,0,0) becomes (8,0,0), then (10.4,0,0).
            Vector3 tempOffset = Vector3.ClampMagnitude(ForwardOffset, 8f);
            if (tempOffset.x > 0f)
            {
                tempOffset *= forwardOffsetScalarOffX;
            }
            // A zero offset, as on the first frame, snaps straight to the target; after that it
            // eases toward the target at 10 units per second.
            if (LookForwardOffset == Vector3.zero)
            {
                LookForwardOffset = tempOffset;
            }

            LookForwardOffset = Vector3.MoveTowards(LookForwardOffset, tempOffset, Time.deltaTime * 10f);
            Vector3 forwardOffsetOnGround = BikeToWatch.transform.position + LookForwardOffset;
            forwardOffsetOnGround.y = BikeStartY;
            
			
			Debug.DrawLine(BikeToWatch.transform.position, BikeToWatch.transform.position + LookForwardOffset, Color.yellow);
		
			LookPosition = forwardOffsetOnGround;
            transform.LookAt(LookPosition, Vector3.up);
		}
	}
}
