/*
 * Leans a vehicle body in FixedUpdate. Velocity per step comes from the position change since the
 * last step, and its change is expressed in local space. Steering set through UpdateInput maps to
 * one axis, forward acceleration plus the wheelie value maps to the other, and both ease toward
 * their targets before being applied as local rotation.
 */
using UnityEngine;

public class TruckLeanScript : MonoBehaviour 
{
    private Vector3 LastPosition;
    private Vector3 Velocity = Vector3.zero;
    private Vector3 LastVelocity = Vector3.zero;
    private Vector3 DeltaVelocity = Vector3.zero;
    private Vector3 LocalDirection = Vector3.zero;
    private float MaxRotationX = 60.0f;
    private float MaxRotationZ = 20.0f;
    public float MaxDeltaVelocityX = 0.01f;
    public float MaxDeltaVelocityZ = 0.02f;
    public float TargetRotationX;
    public float TargetRotationZ;
    public float FilteredRotationX;
    public float FilteredRotationZ;
    private float SteerInput;
    private float Wheelie;
	// Use this for initialization
	void Start () 
    {
        LastPosition = transform.position;
	}
	
    public void UpdateInput(float input, float wheelie)
    {
        SteerInput = input;
        Wheelie = wheelie;
    }
	void FixedUpdate () 
    {
        Velocity = transform.position - LastPosition;
        DeltaVelocity = Velocity - LastVelocity;
        LocalDirection = transform.InverseTransformDirection(DeltaVelocity);

        // Maps steering from -1..1 to -60..60 degrees; an input of 0.5 gives 30.
        TargetRotationX = Interpolate(-1.0f, 1.0f, -MaxRotationX, MaxRotationX, SteerInput);
        // A forward change of 0 to 0.02 per step maps to 0 to 20 degrees (0.01 gives 10). It is
        // clamped to ±20 before the wheelie is added, so the wheelie can push past the clamp.
        TargetRotationZ = Interpolate(0.0f, MaxDeltaVelocityZ, 0.0f, MaxRotationZ, LocalDirection.z);
        TargetRotationZ = Mathf.Clamp(TargetRotationZ, -MaxRotationZ, MaxRotationZ);
        TargetRotationZ += Wheelie;

        // Steering lean eases at 150 degrees per second and the other axis at 30; inside
        // FixedUpdate, Time.deltaTime is the fixed step.
        FilteredRotationX = Mathf.MoveTowards(FilteredRotationX, TargetRotationX, Time.deltaTime * 150.0f);
        FilteredRotationZ = Mathf.MoveTowards(FilteredRotationZ, TargetRotationZ, Time.deltaTime * 30.0f);
        transform.localRotation = Quaternion.Euler(-FilteredRotationZ, 0.0f, -FilteredRotationX);
        LastPosition = transform.position;
        LastVelocity = Velocity;
	}
    /// <summary>
    /// Returns the straight line through (x0,y0) and (x1,y1) evaluated at x; an x outside the range
    /// extrapolates.
    /// </summary>
    public float Interpolate(float x0, float x1, float y0, float y1, float x)
    {
        // Y = (x−x1) y0 − (x−x0) y1
        //     --------------------
        //           x0 − x1

        return ((x - x1) * y0 - (x - x0) * y1) / (x0 - x1);
    }
}
