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
		/// <summary>Rolling resistance: the car comes to rest by itself, and a throttle under 0.4 can't move it.</summary>
		public float Drag = 4;
		public float BrakeForce = 20;
		public float SteerDegrees = 60;

		/// <summary>
		/// Turns the car by steering (-1 left .. 1 right) and sets its Rigidbody's velocity along its forward
		/// direction: accel speeds it up (negative reverses), footbrake slows it. Per second of frame time.
		/// </summary>
		public void Move(float steering, float accel, float footbrake)
		{
			var body = GetComponent<Rigidbody>();
			transform.Rotate(Vector3.up, steering * SteerDegrees * Time.deltaTime);
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			float speed = Vector3.Dot(body.velocity, forward) + accel * Acceleration * Time.deltaTime;
			float slow = (Drag + Math.Clamp(footbrake, 0, 1) * BrakeForce) * Time.deltaTime;
			speed = Math.Abs(speed) <= slow ? 0 : speed - Math.Sign(speed) * slow;
			body.velocity = forward * Math.Clamp(speed, -MaxSpeed, MaxSpeed);
		}
	}
}
