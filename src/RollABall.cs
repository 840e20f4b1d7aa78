/*
 * Pushes the ball with device tilt each frame, then in LateUpdate rotates it by the distance it
 * actually travelled, so it looks like it rolls.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(Rigidbody))]
public class RollABall : MonoBehaviour
{
	public	 Vector3	tilt			= Vector3.zero;
	public	 float		speed;
	private	 float		circ;
	private	 Vector3	previousPosition;
	
	public	void	Start()
	{
		circ = Mathf.PI * 2 * collider.bounds.extents.x;
		previousPosition = transform.position;
	}
	
	public	void	Update ()
	{
		tilt.x = -Input.acceleration.y;
		tilt.z = Input.acceleration.x;
		rigidbody.AddForce(tilt * speed * Time.deltaTime);
	}
	
	public	void	LateUpdate()
	{
		Vector3 movementThisStep = transform.position - previousPosition;
		movementThisStep = new Vector3(movementThisStep.z, 0, -movementThisStep.x);
		// The angle is distance over circumference times 360; with an x extent of 0.5 the
		// circumference is about 3.14, so moving 3.14 units turns it once.
		Vector3 angleRolled = movementThisStep / circ * 360;
		
		transform.Rotate(angleRolled, Space.World);
		previousPosition = transform.position;
	}
}
