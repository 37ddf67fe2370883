/*
 * Base behaviour that caches gameObject, transform and Rigidbody in Awake for subclasses. It also
 * offers trace, which logs its arguments joined by commas.
 */
using UnityEngine;

public class ExtendedMonoBehaviour : MonoBehaviour
{
    protected GameObject _cachedGameObject;
    protected Transform _cachedTransform;
    protected Rigidbody _cachedRigidBody;
	
	void Awake()
	{
		_cachedGameObject = gameObject;
		_cachedTransform = transform;
		_cachedRigidBody = GetComponent<Rigidbody>();
	}
	
	protected void trace(params object[] args)
	{
		string argsString = string.Empty;
		string delimiter = ", ";
		
		for(int i = 0; i < args.Length; i++)
		{
			if(i > 0) argsString += delimiter;
			argsString += args[i];
		}
		
		Debug.Log(argsString);
	}
}
