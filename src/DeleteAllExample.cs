/*
 * An empty ScriptableObject type that declares no fields or methods.
 */
using UnityEngine;

public class DeleteAllExample : ScriptableObject{

}
