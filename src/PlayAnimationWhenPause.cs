/*
 * Advances Unity AnimationStates by real elapsed time rather than scaled game time, so they keep
 * playing while the game is paused. A single registered component keeps three parallel lists: the
 * playing states, their seconds left and optional end callbacks. playAnimation enables a state and
 * appends an entry to each list. Each frame, Update adds the real-time delta to every state, and
 * removes non-looping states whose time has run out. Removal resets the state and invokes its
 * callback, which stopAnimation also does on demand.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayAnimationWhenPause : MonoBehaviour 
{
	static private PlayAnimationWhenPause _instance;
	public delegate void AnimtionEndMethod(AnimationState anim);
	/// <summary>
	/// Kept parallel to animList and animTimeLeftList, with entry i of each belonging to one
	/// animation, so every add or remove must touch all three.
	/// </summary>
	List<AnimtionEndMethod> animEndDelegateList = new List<AnimtionEndMethod>();

	List<AnimationState> animList = new List<AnimationState>();
	List<float> animTimeLeftList = new List<float>();
	float lastRealTime;
	static public PlayAnimationWhenPause instance
	{
		get
		{
			if ( _instance == null )
			{
				Debug.LogError("PlayAnimationWhenPause instance is null, please assgin it to a gameobject");
			}
			return _instance;
		}
	}

	void Awake()
	{
		if ( _instance!= null )
		{
			Debug.LogError("PlayAnimationWhenPause should be singleton");
			return;
		}

		_instance = this;
	}

	bool isContinuousAnim( AnimationState anim )
	{
		return anim.wrapMode == WrapMode.Loop || anim.wrapMode == WrapMode.PingPong;
	}

	void onAnimEnd( AnimationState anim , AnimtionEndMethod endMetod )
	{
		// Rewinds and disables the state at zero weight so it stops affecting the pose.
		anim.time = 0;
		anim.enabled = false;
		anim.weight = 0;
		if(endMetod!=null)
		{
			endMetod( anim );
		}
	}

	void OnDestroy()
	{
		_instance = null;
	}

	public void playAnimation( AnimationState anim )
	{
		if(playAnimImp( anim ))
		{
			// Counts from the current position, e.g. length 2 and time 0.5 leaves 1.5 seconds.
			animTimeLeftList.Add( anim.length - anim.time );
			animEndDelegateList.Add( null );
		}
	}

	public void playAnimation( AnimationState anim, AnimtionEndMethod method )
	{
		if (playAnimImp (anim)) 
		{
			animTimeLeftList.Add( anim.length - anim.time );
			animEndDelegateList.Add( method );
		}
	}

	private bool playAnimImp( AnimationState anim )
	{
		// A state already playing is ignored, so its first callback stays.
		if ( animList.Contains(anim) )
		{
			return false;
		}
		
		anim.enabled = true;
		anim.weight = 1;
		animList.Add( anim );
		return true;
	}

	public void stopAnimation( AnimationState anim )
	{
		for( int i = 0; i < animList.Count; i ++ )
		{
			if ( animList[i] == anim )
			{
				onAnimEnd( animList[i] , animEndDelegateList[i] );
				animList.RemoveAt(i);
				animEndDelegateList.RemoveAt( i );
				animTimeLeftList.RemoveAt(i);
				break;
			}
		}
	}

	void Update()
	{
		float dt = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;

		// Runs backwards so RemoveAt never shifts entries not yet visited.
		for( int i = animList.Count - 1; i>=0; i -- )
		{
			// Loop and PingPong states never end here; only stopAnimation removes them.
			if ( animTimeLeftList[i] <0 && !isContinuousAnim(animList[i]) )
			{
				//stop anim
				onAnimEnd( animList[i] , animEndDelegateList[i] );
				animList.RemoveAt(i);
				animEndDelegateList.RemoveAt( i );
				animTimeLeftList.RemoveAt(i);
			}

			else
			{
				//play anime
				animList[i].time += dt;
				animTimeLeftList[i] -= dt;
			}
		}
	}

}
