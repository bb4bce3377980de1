/*
 * Samples a cubic Bezier curve into a table of cumulative chord lengths, so that point(t) returns
 * the position at fraction t of the curve's length rather than at raw parameter t.
 */
using UnityEngine;

public class LTBezier {
	
	public float length;
	private Vector3 a;
	private Vector3 aa;
	private Vector3 bb;
	private Vector3 cc;
	private float len;
	private float[] arcLengths;
	
	public LTBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision) {
		this.a = a;
		// Coefficients of the cubic in power form, evaluated by Horner's rule in bezierPoint.
		this.aa = -a + 3f*(b - c) + d;
		this.bb = 3f*(a + c) - 6f*b;
		this.cc = 3f*(b - a);
		
		this.len = 1.0f / precision;
		
		arcLengths = new float[(int)len+1];
		arcLengths[0] = 0;
		
		Vector3 ov = a;
		Vector3 v;
		float clen = 0;
		for (int i = 1; i <= len; i++) {
			v = bezierPoint(i * precision);
			clen += (ov - v).magnitude;
			this.arcLengths[i] = clen;
			ov = v;
		}
		this.length = clen;
	}

	private float map(float u) {
		float targetLength = u * this.arcLengths[(int)this.len];
		
		int low = 0;
		int high = (int)this.len;
		int index = 0;
		while (low < high) {
			index = low + (high - low) / 2;
			if (this.arcLengths[index] < targetLength) {
				low = index + 1;
			} else {
				high = index;
			}
		}
		
		if (this.arcLengths[index] > targetLength) {
			index--;
		}
		
		if (index < 0) {
			index = 0;
		}
		
		// Interpolates between table entries: with len 10 and the target halfway between entries 3
		// and 4, the result is 3.5/10 = 0.35.
		return (index + (targetLength - this.arcLengths[index]) / (this.arcLengths[index + 1] - this.arcLengths[index])) / this.len;
	}

	private Vector3 bezierPoint(float t){
		return ((aa * t + bb) * t + cc) * t + a;
	}
	
	public Vector3 point(float t) {
		return bezierPoint(this.map(t));
	}
}
