/*
 * Sets every Rigidbody in this object's hierarchy to kinematic at start, so physics won't move
 * those bodies.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour {
	private Component[] components;
	private Component[] colliders;

	// Use this for initialization
	void Start () {
		this.components = transform.GetComponentsInChildren<Rigidbody>();
		this.colliders = transform.GetComponentsInChildren<SphereCollider>();
		for(int i=0; i < components.Length; i++) {
			components[i].rigidbody.isKinematic = true;
		}
	}
}
