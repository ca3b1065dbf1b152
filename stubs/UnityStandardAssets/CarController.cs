// A small working replacement for Unity's standard-assets car script (UnityStandardAssets.Vehicles.Car.
// CarController), written from its one caller, CarControllerInput: Move(steering, accel, footbrake).
using System;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		public float Acceleration = 10;
		public float MaxSpeed = 20;
		/// <summary>
		/// Rolling resistance, every frame whether or not Move is called: the car comes to rest by itself,
		/// and a throttle under 0.4 can't move it.
		/// </summary>
		public float Drag = 4;
		public float SteerDegrees = 60;
		bool moved;

		/// <summary>
		/// Turns the car by steering (-1 left .. 1 right) and sets its Rigidbody's velocity along its forward
		/// direction: accel speeds it up (negative reverses). Per second of frame time. The caller's
		/// footbrake is always 0 and is not used.
		/// </summary>
		public void Move(float steering, float accel, float footbrake)
		{
			var body = GetComponent<Rigidbody>();
			transform.Rotate(Vector3.up, steering * SteerDegrees * Time.deltaTime);
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			float speed = Slowed(Vector3.Dot(body.velocity, forward) + accel * Acceleration * Time.deltaTime);
			body.velocity = forward * Math.Clamp(speed, -MaxSpeed, MaxSpeed);
			moved = true;
		}

		/// <summary>A frame without Move (no fuel, or HP 0) still slows the car.</summary>
		void LateUpdate()
		{
			var body = GetComponent<Rigidbody>();
			if (!moved) body.velocity = body.velocity.normalized * Slowed(body.velocity.magnitude);
			moved = false;
		}

		float Slowed(float speed)
		{
			float slow = Drag * Time.deltaTime;
			return Math.Abs(speed) <= slow ? 0 : speed - Math.Sign(speed) * slow;
		}
	}
}
