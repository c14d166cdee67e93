/*
 * Despawn deactivates an object and reparents it under this one.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour
{
	public void Despawn(GameObject Obj)
	{
		Obj.SetActive(false);
		Obj.transform.parent = transform;
	}
}
