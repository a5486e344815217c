/*
 * Destroys its game object four seconds after Start runs.
 */
using UnityEngine;
[System.Serializable]
 public class Particles : MonoBehaviour {
	 public void Start()
	 {
	 Destroy(this.gameObject ,4);
	 }
	 public void Update()
	 {
	 
	 }
}
