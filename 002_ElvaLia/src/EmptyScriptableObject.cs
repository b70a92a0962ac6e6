/*
 * Declares a ScriptableObject subclass with no members of its own.
 */
using UnityEngine;

public class  EmptyScriptableObject : ScriptableObject {
	
}
