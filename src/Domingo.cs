/*
 * Plain serializable record of three position floats and four rotation floats.
 */
using UnityEngine;

[System.Serializable]
public class Domingo {
	
	public float px;
	public float py;
	public float pz;
	
	public float rx;
	public float ry;
	public float rz;
	public float rw;
}
