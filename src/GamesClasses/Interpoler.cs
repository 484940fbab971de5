/*
 * Linear interpolation over time between two floats or two points: each getter adds the elapsed
 * time and returns the value at that fraction of the duration, returning the end value once the
 * duration is reached.
 */
using UnityEngine;

namespace GamesClasses{
public class Interpoler {
	
	private float mDuration = 0.0f;
	private float mTimeSpent = 0.0f; 
	private float mStartVal = 0.0f;
	private float mEndVal = 0.0f;
	private Vector3 mStartPoint = Vector3.zero;
	private Vector3 mEndPoint = Vector3.zero;
	
	public Interpoler(float startVal, float endVal, float duration){
		mStartVal = startVal;
		mEndVal = endVal;
		mDuration = duration;
		mTimeSpent = 0.0f;
	}
	
	
	public Interpoler(Vector3 startPoint, Vector3 endPoint, float duration){
		mStartPoint = startPoint;
		mEndPoint = endPoint;
		mDuration = duration;
		mTimeSpent = 0.0f;
	}
	
	
	public float getCurentValue(float deltaTime){
		mTimeSpent += deltaTime;
		// Both getters advance the same mTimeSpent. A zero duration returns the end value at once,
		// before any division. Example: 0 to 10 over 2 s returns 2.5 after 0.5 s.
		if(mTimeSpent >= mDuration)
			return mEndVal;
		
		return Mathf.Lerp(mStartVal, mEndVal, mTimeSpent / mDuration);
	}
	
	
	public Vector3 getCurentPoint(float deltaTime){
		mTimeSpent += deltaTime;
		if(mTimeSpent >= mDuration)
			return mEndPoint;
		
		return Vector3.Lerp(mStartPoint, mEndPoint, mTimeSpent / mDuration);
	}
	
}
}
