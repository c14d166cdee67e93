/*
 * Forces a full garbage collection on every frameFreq-th frame, every 30 by default.
 */
using UnityEngine;
using System;
 
class GarbageCollectManager : MonoBehaviour
{
	public int frameFreq = 30;
	
	void Update()
	{
		if (Time.frameCount % frameFreq == 0)
		{
			System.GC.Collect();
		}
	}
}
