/*
 * Turns keyboard and joystick input into throttle and steering for the CarController on the same
 * object each frame, and charges the player's MP for driving. Awake caches the rigidbody, which
 * Update reads for speed and heading. Input is read only while UMHar.PlayerHP and PlayerMP are
 * above zero and PlayerControllCar is set.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

[System.Serializable]
public class CarControllerInput : MonoBehaviour {
	
[System.NonSerialized]
public static bool PlayerControllCar = true;

GameObject Machine;
Transform MachineT;
Rigidbody MachineRB;

float h = 0;
float v = 0;
float b = 0;
float rv = 0; //Rotate velo
int DropTimeM;
int DropTimeR;
float GasolineL;
float MachineSpeed;
Vector3 MoveDir;
float MoveAngle;

	public virtual void Awake () {
		Machine = gameObject;
		MachineT = Machine.transform;
		MachineRB = (Rigidbody)Machine.GetComponent(typeof(Rigidbody));
	}
	
	public virtual void Update () {
		MachineSpeed= MachineRB.velocity.magnitude;
		MachineSpeed *=2.2369363f;
		
		// Magnitude is never negative, so this skips only a car that is standing still; MoveAngle
		// then keeps its last value.
		if(!(MachineSpeed <= 0)){
		MoveDir = MachineRB.velocity;
		// MoveAngle is the angle between velocity and the car's nose, from 0 to 180: near 0 when
		// rolling forward and near 180 when rolling backward.
		MoveAngle = Vector3.Angle(MoveDir,MachineT.TransformDirection( Vector3.forward) );
		}
		
		if(UMHar.PlayerHP > 0 && UMHar.PlayerMP > 0 && PlayerControllCar){
		if(Input.GetKey("w") || Connector.JoyInputY < 0){
			v = 1;
			DropTimeM = 2;
			GasolineL -= (1 * Time.deltaTime);
		}
		if(Input.GetKey("s") || Connector.JoyInputY > 0){
			v = -0.5f;
			DropTimeM = 2;
			// Holding reverse while moving forward (for example angle 10) gives full -1, like a
			// brake. While already rolling backward (for example angle 170) it gives -0.5 and
			// burns fuel.
			if(!(MoveAngle<=110))GasolineL -= (1 * Time.deltaTime);
			if(!(MoveAngle>=45))v=-1;
		}
		// When coasting, v pushes gently against the roll direction. Between 45 and 110 degrees, v
		// keeps its previous value.
		if(!Input.GetKey("w") && !Input.GetKey("s") && MachineSpeed!=0 && Connector.JoyInputY == 0){
			if(!(MoveAngle<=110))v=0.3f;
			if(!(MoveAngle>=45))v=-0.3f;
		}
		if(PlayerControllCar){
			if(Input.GetKey("a") || Connector.JoyInputX == 2){
				h = -0.99f;
				DropTimeR = 2;
			}
			else if(Connector.JoyInputX == 1)
			{
				h = -0.4f;
				DropTimeR = 2;
			}
			
			// D is checked after A, so D wins when both are held. A joystick value of ±2 steers
			// fully and ±1 steers partly.
			if(Input.GetKey("d") || Connector.JoyInputX == -2){
				h = 0.99f;
				DropTimeR = 2;
			}
			else if(Connector.JoyInputX == -1)
			{
				h = 0.4f;
				DropTimeR = 2;
			}}
			
		
			((CarController)GetComponent(typeof(CarController))).Move(h,v,b);
		}
		// Fuel falls 1 per second of throttle. Starting from 0, the first throttle frame costs one
		// MP, then about one more MP per second.
		if(GasolineL < 0){
		GasolineL = 1;
		UMHar.PlayerMP -= 1;
		}
		
		// Each steering input sets 2 frames, so h keeps its value for a couple of frames after
		// release before returning to 0.
		if(DropTimeR > 0)DropTimeR--;
		else h = 0;
	}
}
