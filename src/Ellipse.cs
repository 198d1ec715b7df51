using UnityEngine;

public class Ellipse : MonoBehaviour {
	Transform trans;
	Vector3 start = new Vector3(0, 5.5f, 1.5f);
	Vector3 end = new Vector3(0, 5.5f, -1.5f);
	float aspect = 1;
	
	void Awake () {
		//x = major axis along x axis
		//z = minor axis along z axis
		trans = transform;
		SetPoints(start, end);
	}
	
	public void SetAspect(float aspect) {
		Vector3 scale = transform.localScale;
		scale.z = scale.x*aspect;
		trans.localScale = scale;
		
		this.aspect = aspect;
	}
	
	public void SetPoints(Vector3 start, Vector3 end) {
		Vector3 dir = end-start;
		// The extra 90-degree turn lays the ring's local x axis along the start-end line.
		trans.rotation = Quaternion.LookRotation(dir)*Quaternion.AngleAxis(90, Vector3.up);
		trans.position = (start+end)*0.5f;
		
		Vector3 scale = trans.localScale;
		// The major axis is the distance and the minor axis that times the aspect, so with aspect 1
		// the shape is a circle: the default points, 3 apart, give diameter 3, since GetPosition
		// uses radius 0.5.
		scale.x = dir.magnitude;
		scale.z = dir.magnitude*aspect;
		trans.localScale = scale;
	}
	
	public Vector3 GetPosition(float t) {
		// t from 0 to 1 is one full turn; other values wrap.
		t *= Mathf.PI*2;
		Vector3 pos = new Vector3(Mathf.Cos(t)/2, 0, Mathf.Sin(t)/2);
		return trans.TransformPoint(pos);
	}
	
	public float Perimeter() {
		float x = trans.localScale.x;
		float y = trans.localScale.z;
		// The scale holds the axes' full lengths, so the semi-axes are half of them.
		return Mathf.PI*Mathf.Sqrt((x*x+y*y)/2);
	}
}
