/*
 * Holds enemy settings as plain fields, with no behaviour of its own.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour
{
	public bool IsOut;
	public float DelayStart;
	public float BiteTriggerPlayerDistance;
	public float TimeInOutTrigger;
	public float GetOutSpeed;
}
