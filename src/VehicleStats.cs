/*
 * Keeps one rider's race statistics as public fields on a Unity component: two flags, integer
 * counters and two float totals, all starting at zero or false. Nothing here changes them, so
 * their values come only from other code or the Inspector.
 */
using UnityEngine;

public class VehicleStats : MonoBehaviour
{
	public bool GotHoleShot = false; //Did we start in 1st place?
	public bool PrematureStart = false; //Did we go into a race restart?
	
	public int	BoostsHit			= 0; // How many boosts did we hit per race
	public int	MudPuddlesHit		= 0; // How many mud puddles did we hit per race?
	public int	CollisionsFromOtherBikes	= 0; // How many collisions from other bikes that tipped us over?
	public int	CollisionsOnOtherBikes		= 0; // How many times did we fall on somebody else?
	public int	LapsInFirstPlace		= 0; // How many laps were we in first per race?
	public int	TimesIPassedSomeone		= 0; // How many times did we pass someone per race?
	public int	TimesPassed				= 0; // How many times did we get passed?
	public int	TimesHitOnThisLap		= 0; // How many collisions per lap?
	public int	CleanLaps				= 0; // How many laps without a wreck?

	public float TimeInFirstPlace	= 0.0f; // How long did we lead the race?
	public float MilesDriven		= 0.0f; // How many miles did we drive?

	/// <summary>
	/// Start and Update are empty, so the component does no work of its own each frame.
	/// </summary>
	void  Start ()
	{
	
	}
	
	void  Update ()
	{
	
	}
}
