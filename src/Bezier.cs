/*
 * Samples a chain of cubic Bézier segments stored in the points array into point lists, either as
 * flat arrays or one segment at a time through a callback. Evaluate is the shared primitive, and
 * every sampler walks each segment at parameter steps of 0.05. Samples are kept either by
 * accumulated forward z travel or by accumulated turning angle and arc length. Clean evenly
 * respaces the control points along z.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bezier : MonoBehaviour {
	/// <summary>
	/// Control points in groups of three per segment plus a shared end point, so segment k reads
	/// indices 3k to 3k+3; for example, 7 points make 2 segments.
	/// </summary>
	public Vector3[] points;
	
	/// <summary>
	/// Standard cubic Bernstein form. t=0 returns points[3k] and t=1 returns points[3k+3], so
	/// neighbouring segments meet exactly.
	/// </summary>
	public Vector3 Evaluate(int segment, float t)
	{
		int i = segment * 3;
		float q = 1f-t;
		return (q*q*q) * points[i+0] + 
		3*t*(q*q) * points[i+1]   + 
		3*t*t*q * points[i+2] + 
		(t*t*t) * points[i+3];
	}
	
	/// <summary>
	/// Keeps a sample once the summed z advance since the last kept one exceeds minSegment. With
	/// 0.4 per step and minSegment 1, every third step is kept. Both ends of each segment are
	/// added, so shared joints appear twice.
	/// </summary>
	public Vector3[] GetPoints(float minSegment)
	{
		
		List<Vector3> result = new List<Vector3>();
		// With 7 points: 0<4 and 3<4 pass, 6<4 stops, giving segments 0 and 1.
		for (var segment = 0; segment*3 < points.Length-3; segment++) {
			result.Add(Evaluate(segment,0));
			float fi = 0.05f;
			float fj = 0;
			float fp = 0;
		
		
			for (var t = fi; t < 0.95f; t+=fi ) {
				Vector3 p0 = Evaluate(segment,t-fi);
				Vector3 p1 = Evaluate(segment,t);
				Vector3 p2 = Evaluate(segment,t+fi);
				
				fp += p2.z- p1.z;
				if (fp>minSegment) {
					result.Add(p2);
					fp = 0;
				}
			}
			result.Add(Evaluate(segment,1));
		}
		return result.ToArray();
	}
	
	public Vector3[] GetPylonsPoints(float minSegment)
	{
		
		List<Vector3> result = new List<Vector3>();
		// Starts high so the first sample is always kept. It is not reset per segment, so the
		// spacing carries across joints. No segment end points are added.
		float fp = 10000;
		for (var segment = 0; segment*3 < points.Length-3; segment++) {
			float fi = 0.05f;
			float fj = 0;
		
		
			for (var t = fi; t < 0.95f; t+=fi ) {
				Vector3 p0 = Evaluate(segment,t-fi);
				Vector3 p1 = Evaluate(segment,t);
				Vector3 p2 = Evaluate(segment,t+fi);
				
				fp += p2.z- p1.z;
				if (fp>minSegment) {
					result.Add(p2);
					fp = 0;
				}
			}
		}
		return result.ToArray();		
	}
	
	/// <summary>
	/// Receives one segment's kept points, from its t=0 point to its t=1 point.
	/// </summary>
	public delegate void SegmentHandler(Vector3[] points);
	
	public void EachSegment(float minSegment, SegmentHandler handler)
	{

		List<Vector3> result = new List<Vector3>();
		for (var segment = 0; segment*3 < points.Length-3; segment++) {
			result.Add(Evaluate(segment,0));
			float fi = 0.05f;
			float fj = 0;
			float angle = 0;
			float dist = 0;
		
		
			for (var t = fi; t < 0.95f; t+=fi ) {
				Vector3 p0 = Evaluate(segment,t-fi);
				Vector3 p1 = Evaluate(segment,t);
				Vector3 p2 = Evaluate(segment,t+fi);
				
				dist += (p2 - p1).magnitude;
				// Turning at p1 in degrees: 0 on a straight run, growing as the curve bends.
				angle += 180 - Vector3.Angle(p0-p1,p2-p1);
				 // Keeps a point after a moderate bend once the distance is long enough, or after
				 // any sharp bend regardless of distance.
				 if ((angle>5 && dist>minSegment) || angle >10) {
					result.Add(p2);
					angle = 0;
					dist = 0;
				}
			}
			result.Add(Evaluate(segment,1));
			handler(result.ToArray());
			// Cleared after the callback so each segment's array holds only its own points.
			result.Clear();
		}
	}
	
	/// <summary>
	/// Same selection as GetSpline, but each point is followed by its unit direction of travel, so
	/// the array holds position and direction pairs.
	/// </summary>
	public Vector3[] GetSpline2(float minSegment)
	{
		
		List<Vector3> result = new List<Vector3>();
		for (var segment = 0; segment*3 < points.Length-3; segment++) {
			result.Add(Evaluate(segment,0));
			// Start direction is taken from the chord between t=0 and 0.05, and the end direction
			// from 0.95 to 1.
			result.Add((Evaluate(segment,0.05f) - Evaluate(segment,0)).normalized);
			float fi = 0.05f;
			float fj = 0;
			float angle = 0;
			float dist = 0;
		
		
			for (var t = fi; t < 0.95f; t+=fi ) {
				Vector3 p0 = Evaluate(segment,t-fi);
				Vector3 p1 = Evaluate(segment,t);
				Vector3 p2 = Evaluate(segment,t+fi);
				
				dist += (p2 - p1).magnitude;
				angle += 180 - Vector3.Angle(p0-p1,p2-p1);
				
				if ((angle>5 && dist>minSegment) || angle >10) {
					result.Add(p2);
					result.Add((p2-p1).normalized);
					angle = 0;
					dist = 0;
				}
			}
			result.Add(Evaluate(segment,1));
			result.Add((Evaluate(segment,1) - Evaluate(segment,0.95f)).normalized);
		}
		return result.ToArray();
	}

	public Vector3[] GetSpline(float minSegment)
	{
		
		List<Vector3> result = new List<Vector3>();
		for (var segment = 0; segment*3 < points.Length-3; segment++) {
			result.Add(Evaluate(segment,0));
			float fi = 0.05f;
			float fj = 0;
			float angle = 0;
			float dist = 0;
		
		
			for (var t = fi; t < 0.95f; t+=fi ) {
				Vector3 p0 = Evaluate(segment,t-fi);
				Vector3 p1 = Evaluate(segment,t);
				Vector3 p2 = Evaluate(segment,t+fi);
				
				dist += (p2 - p1).magnitude;
				angle += 180 - Vector3.Angle(p0-p1,p2-p1);
				 if ((angle>5 && dist>minSegment) || angle >10) {
					result.Add(p2);
					angle = 0;
					dist = 0;
				}
			}
			result.Add(Evaluate(segment,1));
		}
		return result.ToArray();
	}
	
	/// <summary>
	/// Draws a red reference line on the z axis that extends 10 units past the first and last
	/// point. Each segment is drawn in yellow as chords from fj to t, with fj trailing t by one
	/// step.
	/// </summary>
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(new Vector3(0,0,points[0].z-10),new Vector3(0,0,points[points.Length-1].z+10));
		Gizmos.color = Color.yellow;
		for (var k = 0; k*3 < points.Length-3; k++) {
			float fi = 0.05f;
			float fj = 0;
			for (var t = fi; t < 1; t+=fi ) {
				Vector3 s1 = Evaluate(k,fj);
				Vector3 s2 = Evaluate(k,t);
				Gizmos.DrawLine(s1,s2);
				fj+=0.05f;
			}
		}
	}

	
	/// <summary>
	/// Spreads points evenly along z from the first point; n points have n-1 steps, so the last
	/// point keeps its z.
	/// </summary>
	public void Clean()
	{
		float z = (points[points.Length-1].z - points[0].z)/(points.Length-1);
		
		for (var k = 1; k < points.Length; k++) {
			// Copies x and y from the previous point, so every point ends with points[0]'s x and
			// y. For example, z values 0 and 30 over 4 points give a step of 10 and produce 0, 10,
			// 20, 30.
			points[k]= points[k-1] + new Vector3(0,0,z);
		}
		
	}
}
